namespace BelraTro.BraleRia
{
	/// <summary>
	/// Import file provider information
	/// </summary>
	public interface IImportFileInfo
	{
		/// <summary>
		/// Query optional extensions
		/// </summary>
		string[]				GetOptionalExtensions();

		/// <summary>
		/// Query required extensions
		/// </summary>
		string[]				GetRequiredExtensions();
	}
}
