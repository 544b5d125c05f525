namespace BelraTro.NorraRo
{
	/// <summary>
	/// The host's side of the key exchange that unlocks a module
	/// </summary>
	public interface IRequireUnlock
	{
		/// <summary>
		/// Get the client's A key
		/// </summary>
		void			RequestUnlockA(out int[] anBuffer);

		/// <summary>
		/// Give the client the result of the A key check and the module's A key
		/// </summary>
		/// <returns>True if the client accepts the module</returns>
		bool			ReturnUnlockA(bool bSuccess, int[] anBuffer);

		/// <summary>
		/// Get the client's B key
		/// </summary>
		void			RequestUnlockB(out int[] anBuffer);

		/// <summary>
		/// Give the client the result of the B key check
		/// </summary>
		void			ReturnUnlockB(bool bSuccess);
	}
}
