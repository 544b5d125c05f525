// Stand-in for the estimation engine (CoMIRIDEXEngineLib). The engine is not here. This
// stand-in refuses to unlock, so Estimate is never reached; it throws if called.
using System;

namespace CoMIRIDEXEngineLib
{
	/// <summary>
	/// The utility graph as the engine sees it
	/// </summary>
	public interface IUtilityGraph2
	{
	}

	/// <summary>
	/// Status reporting from the engine to the host
	/// </summary>
	public interface ICBCHBStatus
	{
		void		SetStatusMessage(string bstrMsg);
		bool		CheckForCancel();
	}

	/// <summary>
	/// The estimation engine
	/// </summary>
	public interface ICBCHBEngine
	{
		void		Estimate(string strBuildFile, IUtilityGraph2 IUtilGraph, ICBCHBStatus IStatus);
	}

	/// <summary>
	/// Refuses both unlock steps; Estimate is not reachable.
	/// </summary>
	public class MIRIDEXEngineClass : ICBCHBEngine, SSIUnlockModuleLib.IUnlockModule
	{
		public bool UnlockA(out int[] anBuffer)
		{
			anBuffer = new int[0];
			return false;
		}

		public bool UnlockB(out int[] anBuffer)
		{
			anBuffer = new int[0];
			return false;
		}

		public void Estimate(string strBuildFile, IUtilityGraph2 IUtilGraph, ICBCHBStatus IStatus)
		{
			throw new InvalidOperationException("The estimation engine is locked.");
		}
	}
}
