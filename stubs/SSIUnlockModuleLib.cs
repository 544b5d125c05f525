// Stand-in for the engines' unlock interface (SSIUnlockModuleLib). The engines are not here:
// their stand-ins implement it and refuse both steps.
namespace SSIUnlockModuleLib
{
	/// <summary>
	/// The engine's side of the key exchange
	/// </summary>
	public interface IUnlockModule
	{
		bool		UnlockA(out int[] anBuffer);

		bool		UnlockB(out int[] anBuffer);
	}
}
