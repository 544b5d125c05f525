// Stand-in for the tie-draws engine (CoTieDrawsLib). The engine is not here. This stand-in keeps
// the constraints it is given, rejects negative attribute or level numbers, checks that both
// input files exist and reports what it received; it draws nothing.
using System;
using System.IO;
using System.Collections;
using BelraTro.BraleRia;

namespace CoTieDrawsLib
{
	/// <summary>
	/// The tie-draws engine. Attribute and level numbers are 0-based.
	/// </summary>
	public interface ITieDraws
	{
		void		AddLevelConstraint(short wAtt, short wLev1, short wLev2);
		void		AddLinearZeroConstraint(short wAtt, ConstraintComparator comparator);
		void		AddTwoLinearsConstraint(short wAtt1, ConstraintComparator comparator, short wAtt2);
		bool		DoTieDraws(string strHbu, string strDra, ref string strResults);
	}

	public class TieDrawsClass : ITieDraws
	{
		private ArrayList astrConstraints = new ArrayList();

		public void AddLevelConstraint(short wAtt, short wLev1, short wLev2)
		{
			CheckNumber("attribute", wAtt);
			CheckNumber("level", wLev1);
			CheckNumber("level", wLev2);
			astrConstraints.Add(string.Format("level {0}: {1} > {2}", wAtt, wLev1, wLev2));
		}

		public void AddLinearZeroConstraint(short wAtt, ConstraintComparator comparator)
		{
			CheckNumber("attribute", wAtt);
			astrConstraints.Add(string.Format("linear {0} {1} 0", wAtt, comparator));
		}

		public void AddTwoLinearsConstraint(short wAtt1, ConstraintComparator comparator, short wAtt2)
		{
			CheckNumber("attribute", wAtt1);
			CheckNumber("attribute", wAtt2);
			astrConstraints.Add(string.Format("linear {0} {1} linear {2}", wAtt1, comparator, wAtt2));
		}

		public bool DoTieDraws(string strHbu, string strDra, ref string strResults)
		{
			foreach (string strFile in new string[] {strHbu, strDra})
			{
				if (!File.Exists(strFile))
				{
					strResults = string.Format("The file '{0}' does not exist.", strFile);
					return false;
				}
			}
			string[] astrList = (string[])astrConstraints.ToArray(typeof(string));
			strResults = string.Format("{0} constraints received for '{1}' and '{2}': {3}",
				astrList.Length, strHbu, strDra, string.Join("; ", astrList));
			return true;
		}

		private static void CheckNumber(string strWhat, short wNumber)
		{
			if (wNumber < 0)
				throw new ArgumentException(string.Format("The {0} number {1} is not valid.", strWhat, wNumber));
		}
	}
}
