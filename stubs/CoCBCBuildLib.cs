// Stand-in for the data build engine (CoCBCBuildLib). The engine is not here. This stand-in
// refuses to unlock, so estimation stops at the licence check and its build members are never
// reached; they throw if called.
using System;
using BelraTro.BraleRia;

namespace CoCBCBuildLib
{
	/// <summary>
	/// Declares the build engine's members in the form estimation calls them. Both unlock steps
	/// return false with empty buffers, and every build member throws InvalidOperationException, so
	/// nothing is ever built.
	/// </summary>
	public enum ENUM_ENGINE_SIGNATURE
	{	ENGINE_SIGNATURE
	};

	/// <summary>
	/// The build engine, members as estimation calls them
	/// </summary>
	public interface ICBCBuild
	{
		void		AddAttribute(string strLabel, AttributeCodingMethod coding, AttributeRankOrder order);
		void		AddAttributeLevel(short wAtt, string strLabel, double dValue);
		void		AddInteraction(short wAtt1, short wAtt2);
		void		AddRespondentFilter(int iVariable, RespondentFilterComparator comparator, double dCompareValue);
		void		SetNoneOption(ChoiceTaskNoneOption none, bool bEstimateNone);
		void		SetTaskWeight(double dWeight);
		void		SetVariableCoding(VariableCoding coding);
		void		SetEngineInfo(ENUM_ENGINE_SIGNATURE signature, ref byte[] abParams);
		void		StartBuild(string strFile);
		bool		PrepRespondent(int iRespNum, ref double[] adDemographics, short wTasks, out string strChanges);
		bool		PrepTask(short wConcepts, short wAtts, ChoiceTaskNoneOption none, ref double[] adConcepts, ref double[] adResponses, DualNoneResponse dual, out string strChanges);
		bool		AddRespondent(out string strChanges);
		string		EndBuild(out int iIncluded, out int iOmitted);
	}

	/// <summary>
	/// Refuses both unlock steps; nothing else is reachable.
	/// </summary>
	public class CBCBuildClass : ICBCBuild, SSIUnlockModuleLib.IUnlockModule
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

		public void AddAttribute(string strLabel, AttributeCodingMethod coding, AttributeRankOrder order) { throw Locked(); }
		public void AddAttributeLevel(short wAtt, string strLabel, double dValue) { throw Locked(); }
		public void AddInteraction(short wAtt1, short wAtt2) { throw Locked(); }
		public void AddRespondentFilter(int iVariable, RespondentFilterComparator comparator, double dCompareValue) { throw Locked(); }
		public void SetNoneOption(ChoiceTaskNoneOption none, bool bEstimateNone) { throw Locked(); }
		public void SetTaskWeight(double dWeight) { throw Locked(); }
		public void SetVariableCoding(VariableCoding coding) { throw Locked(); }
		public void SetEngineInfo(ENUM_ENGINE_SIGNATURE signature, ref byte[] abParams) { throw Locked(); }
		public void StartBuild(string strFile) { throw Locked(); }
		public bool PrepRespondent(int iRespNum, ref double[] adDemographics, short wTasks, out string strChanges) { throw Locked(); }
		public bool PrepTask(short wConcepts, short wAtts, ChoiceTaskNoneOption none, ref double[] adConcepts, ref double[] adResponses, DualNoneResponse dual, out string strChanges) { throw Locked(); }
		public bool AddRespondent(out string strChanges) { throw Locked(); }
		public string EndBuild(out int iIncluded, out int iOmitted) { throw Locked(); }

		private static Exception Locked()
		{
			return new InvalidOperationException("The build engine is locked.");
		}
	}
}
