// Stand-in for the licensing library's UnlockModule, the key exchange that unlocks this module
// and its engines. The real library is not here, so this stand-in holds no keys: it generates
// empty keys and every Verify... refuses. The licence check stays in force.
namespace BelraTro.BraleRia
{
	/// <summary>
	/// The prime sets of the modules that take part in the key exchange
	/// </summary>
	public enum ModulePrimes
	{	BraleRia_v4,		/// 0 This module
		CBCBuild_v4,		/// 1 The data build engine
		MIRIDEXEngine_v4	/// 2 The estimation engine
	};

	/// <summary>
	/// The module's side of the key exchange. It refuses every key.
	/// </summary>
	internal class UnlockModule
	{
		private ModulePrimes enumPrimes;

		public void Init()
		{
			enumPrimes = ModulePrimes.BraleRia_v4;
		}

		public void SetPrimes(ModulePrimes enumPrimes)
		{
			this.enumPrimes = enumPrimes;
		}

		public void GenerateServerUnlockAKey(out int[] anBuffer)
		{
			anBuffer = new int[0];
		}

		public void GenerateClientUnlockAKey(out int[] anBuffer)
		{
			anBuffer = new int[0];
		}

		public void GenerateClientUnlockBKey(out int[] anBuffer)
		{
			anBuffer = new int[0];
		}

		public bool VerifyClientUnlockAKey(int[] anBuffer)
		{
			return false;
		}

		public bool VerifyClientUnlockBKey(int[] anBuffer)
		{
			return false;
		}

		public bool VerifyServerUnlockAKey(int[] anBuffer)
		{
			return false;
		}
	}
}
