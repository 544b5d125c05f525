namespace BelraTro.NorraRo
{
	/// <summary>
	/// Licensed product size
	/// </summary>
	public enum ProductSize
	{	Academic,			/// 0 Academic license
		Demonstration		/// 1 Demonstration mode
	};

	/// <summary>
	/// The user's license
	/// </summary>
	public interface IUserID
	{
		/// <summary>
		/// Get the licensed product size
		/// </summary>
		ProductSize		Size { get; }
	}
}
