/*
 * Runs the tie-draws step of the CoTieDrawsLib component on the files named by strHbu and strDra.
 * When asked to, it first passes the component the project's constraints. It fetches those
 * constraints one at a time by index from IBraleRia and forwards each according to its kind.
 */
using System;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Starts the tie-draws process.
	/// </summary>
	public abstract class TieDraws
	{
		/// <summary>
		/// Returns false with a message in strResults when adding a constraint fails or the
		/// component reports failure; otherwise returns true.
		/// </summary>
		public static bool DoTieDraws(string strHbu, string strDra, bool bUseConstraints, IBraleRia IProject, ref string strResults)
		{
            CoTieDrawsLib.ITieDraws oTieDraws = new CoTieDrawsLib.TieDrawsClass();

			if (bUseConstraints)
			{
				int iConstCount = IProject.GetConstraintCount();
				// Constraint indexes run from 0 to GetConstraintCount() - 1.
				for (int i=0; i<iConstCount; i++)
				{
					// Constraint kinds outside these three cases are skipped without a message.
					switch (IProject.GetConstraintType(i))
					{
                        case ConstraintType.Level:
                            int iAtt = 0, iLev1 = 0, iLev2 = 0;
                            IProject.GetLevelConstraint(i, out iAtt, out iLev1, out iLev2);
                            try
                            {
                                // Attribute and level numbers are narrowed to short, so they must
                                // lie within the short range.
                                oTieDraws.AddLevelConstraint((short)iAtt, (short)iLev1, (short)iLev2);
                            }
                            catch (Exception eEx)
                            {
                                strResults = eEx.Message;
                                // The first failing constraint ends the call before any draws are
                                // made.
                                return false;
                            }
						    break;
                        case ConstraintType.LinearZero:
                            int iAtt1 = 0;
                            ConstraintComparator enumComp1 = ConstraintComparator.GreaterThan;
                            IProject.GetLinearZeroConstraint(i, out iAtt1, out enumComp1);
                            try
                            {
                                oTieDraws.AddLinearZeroConstraint((short)iAtt1, enumComp1);
                            }
                            catch (Exception eEx)
                            {
                                strResults = eEx.Message;
                                return false;
                            }
						    break;
                        case ConstraintType.TwoLinears:
                            int iAtt2 = 0;
                            int iAtt3 = 0;
                            ConstraintComparator enumComp2 = ConstraintComparator.GreaterThan;
                            IProject.GetTwoLinearsConstraint(i, out iAtt2, out enumComp2, out iAtt3);
                            try
                            {
                                oTieDraws.AddTwoLinearsConstraint((short)iAtt2, enumComp2, (short)iAtt3);
                            }
                            catch (Exception eEx)
                            {
                                strResults = eEx.Message;
                                return false;
                            }
						    break;
					}
				}
			}

			// strResults is passed by reference, so the component's message reaches the caller.
			if (!oTieDraws.DoTieDraws(strHbu, strDra, ref strResults))
			{
				return (false);
			}

			return (true);
		}
	}
}
