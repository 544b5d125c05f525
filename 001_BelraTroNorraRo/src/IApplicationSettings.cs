namespace BelraTro.NorraRo
{
	/// <summary>
	/// How the engines manage memory
	/// </summary>
	public enum MemoryManagementScheme
	{	Specified			/// 0 Buffer sizes are given by the user
	};

	/// <summary>
	/// Settings of the host application passed on to the engines
	/// </summary>
	public interface IApplicationSettings
	{
		/// <summary>
		/// Get the flags for future file support
		/// </summary>
		bool[]					Include { get; }

		/// <summary>
		/// Get the memory management scheme
		/// </summary>
		MemoryManagementScheme	MemoryScheme { get; }

		/// <summary>
		/// Get the buffer sizes for the Specified scheme
		/// </summary>
		int[]					Sizes { get; }

		/// <summary>
		/// Get the graphics options
		/// </summary>
		int						GraphData { get; }

		/// <summary>
		/// Determine if files with an extension are to be written
		/// </summary>
		bool					ShouldWriteExt(string strExt);
	}
}
