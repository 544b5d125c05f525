/*
 * Checks the project file round trip. One test sets every kind of setting Describe reads to a
 * non-default value, saves, reopens and compares a text dump of both projects. The other checks
 * that Save writes nothing on an unchanged project, and that a file with an unexpected root
 * element opens with default settings. Describe builds the dump from the interface getters alone.
 */
using System.IO;
using System.Text;
using Xunit;
using BelraTro.BraleRia;

namespace BelraTro.Tests
{
	public class ProjectFileTests
	{
		/// <summary>
		/// Everything the project holds, as its interfaces report it
		/// </summary>
		private static string Describe(IBraleRia oProject)
		{
			// The dump joins each getter's result with '|', so the whole project compares with one
			// string equality; any setting lost or changed in the file shows up as a different
			// string.
			StringBuilder str = new StringBuilder();
			str.AppendFormat("{0}|{1}|", oProject.GetDataFile(), oProject.GetNotes());
			for (int i = 0; i < oProject.GetAttributeCount(); i++)
			{
				str.AppendFormat("{0} {1} {2}:", oProject.GetAttributeLabel(i), oProject.GetAttributeCodingMethod(i), oProject.GetAttributeRankOrder(i));
				for (int j = 0; j < oProject.GetAttributeLevelCount(i); j++)
					str.AppendFormat("{0}={1},", oProject.GetAttributeLevelLabel(i, j), oProject.GetAttributeLevelValue(i, j));
			}
			int iA, iB, iC, iD;
			for (int i = 0; i < oProject.GetInteractionCount(); i++)
			{
				oProject.GetInteraction(i, out iA, out iB);
				str.AppendFormat("|{0}x{1}", iA, iB);
			}
			for (int i = 0; i < oProject.GetTaskCount(); i++)
				str.AppendFormat("|{0} {1} {2}", oProject.GetTaskLabel(i), oProject.GetTaskType(i), oProject.GetIncludeTask(i));
			bool b1, b2;
			double d1, d2, d3, d4;
			VariableCoding v1, v2;
			// Only the first output, the current value, is appended; defaults and limits are left
			// out of the dump.
			oProject.GetBurnInIterations(out iA, out iB, out iC, out iD); str.Append("|" + iA);
			oProject.GetSavedDraws(out iA, out iB, out iC, out iD); str.Append("|" + iA);
			oProject.GetSkipDraws(out iA, out iB, out iC, out iD); str.Append("|" + iA);
			oProject.GetSkipLog(out iA, out iB, out iC, out iD); str.Append("|" + iA);
			oProject.GetPriorDegreesOfFreedom(out iA, out iB, out iC, out iD); str.Append("|" + iA);
			oProject.GetRandomSeed(out iA, out iB, out iC, out iD); str.Append("|" + iA);
			oProject.GetTaskWeight(out d1, out d2, out d3, out d4); str.Append("|" + d1);
			oProject.GetPriorVariance(out d1, out d2, out d3, out d4); str.Append("|" + d1);
			oProject.GetSaveRandomDraws(out b1, out b2); str.Append("|" + b1);
			oProject.GetEstimateNone(out b1, out b2); str.Append("|" + b1);
			oProject.GetUseConstraints(out b1, out b2); str.Append("|" + b1);
			oProject.GetUseRespondentFilter(out b1, out b2); str.Append("|" + b1);
			oProject.GetUseSmartStarts(out b1, out b2); str.Append("|" + b1);
			oProject.GetUsePriorCovarianceMatrix(out b1, out b2); str.Append("|" + b1);
			oProject.GetVariableCoding(out v1, out v2); str.Append("|" + v1);
			// Each constraint is read with the getter for its own type, since the getter for
			// another type raises ArgumentException.
			for (int i = 0; i < oProject.GetConstraintCount(); i++)
			{
				ConstraintComparator c;
				switch (oProject.GetConstraintType(i))
				{
					case ConstraintType.Level: oProject.GetLevelConstraint(i, out iA, out iB, out iC); str.AppendFormat("|L{0} {1} {2}", iA, iB, iC); break;
					case ConstraintType.LinearZero: oProject.GetLinearZeroConstraint(i, out iA, out c); str.AppendFormat("|Z{0} {1}", iA, c); break;
					case ConstraintType.TwoLinears: oProject.GetTwoLinearsConstraint(i, out iA, out c, out iB); str.AppendFormat("|T{0} {1} {2}", iA, c, iB); break;
				}
			}
			RespondentFilterComparator f;
			for (int i = 0; i < oProject.GetRespondentFilterCount(); i++)
			{
				oProject.GetRespondentFilter(i, out iA, out f, out d1);
				str.AppendFormat("|F{0} {1} {2}", iA, f, d1);
			}
			// foreach walks the two-dimensional matrix row by row, so a transposed matrix would
			// give a different string.
			foreach (double d in oProject.GetPriorCovarianceMatrix())
				str.Append("|" + d);
			return str.ToString();
		}

		[Fact]
		public void SaveAsThenOpenRoundTripsEverySetting()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				IBraleRia oProject = BraleRiaFactory.CreateProject(new string[] {oFolder.Write("s.cho", TestFolder.Cho)}, false, null);
				oProject.SetAttributeCodingMethod(2, AttributeCodingMethod.Linear);
				oProject.SetAttributeLevelValue(2, 1, 2.5);
				oProject.AddAttribute("Extra", AttributeCodingMethod.Excluded, AttributeRankOrder.WorstToBest);
				oProject.AddAttributeLevel(3, "Only", -1.5);
				oProject.AddInteraction(1, 0);
				oProject.AddTask("Holdout", ChoiceTaskType.Fixed, false);
				oProject.SetBurnInIterations(123);
				oProject.SetSavedDraws(456);
				oProject.SetSkipDraws(7);
				oProject.SetSkipLog(8);
				oProject.SetPriorDegreesOfFreedom(9);
				oProject.SetRandomSeed(10);
				oProject.SetTaskWeight(2.5);
				oProject.SetPriorVariance(0.5);
				oProject.SetSaveRandomDraws(true);
				oProject.SetEstimateNone(false);
				oProject.SetUseConstraints(true);
				oProject.SetUseRespondentFilter(true);
				oProject.SetUseSmartStarts(true);
				oProject.SetVariableCoding(VariableCoding.Dummy);
				oProject.AddLevelConstraint(0, 1, 0);
				oProject.AddLinearZeroConstraint(2, ConstraintComparator.LessThan);
				oProject.AddTwoLinearsConstraint(2, ConstraintComparator.GreaterThan, 3);
				oProject.AddRespondentFilter(2, RespondentFilterComparator.LessThanOrEqual, 1.5);
				oProject.SetUsePriorCovarianceMatrix(true);
				oProject.SetPriorCovarianceMatrix(new double[,] {{1, 2}, {3, 4}});
				oProject.SetNotes("Notes\nsecond line");
				// The snapshot is taken before saving, so it also covers the two-line notes set
				// just above.
				string strBefore = Describe(oProject);

				string strFile = oFolder.File("copy.miridex");
				// SaveAs returns false here, yet the file is written, as the OpenProject call that
				// follows shows.
				Assert.False(oProject.SaveAs(strFile));
				IBraleRia oOpened = BraleRiaFactory.OpenProject(strFile);

				// Equal dumps mean every setting Describe reads survived the save and the reopen.
				Assert.Equal(strBefore, Describe(oOpened));
				// The reopened project starts clean and keeps the path it was opened from.
				Assert.False(oOpened.GetDirtyStatus());
				Assert.Equal(strFile, oOpened.GetProjectFileName());
			}
		}

		[Fact]
		public void SaveWritesOnlyWhenDirtyAndOpenKeepsDefaultsForAnotherRoot()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				IBraleRia oProject = BraleRiaFactory.CreateProject(new string[] {oFolder.Write("s.cho", TestFolder.Cho)}, false, null);
				// Save on this unchanged project writes nothing: after the project file is
				// deleted, a second Save returns false and the file stays absent.
				Assert.False(oProject.Save());
				string strFile = oProject.GetProjectFileName();
				File.Delete(strFile);
				Assert.False(oProject.Save());
				Assert.False(File.Exists(strFile));

				// The file is valid XML but its root element is Other, so even its DataFile
				// element is not read: the data file stays empty, there are no attributes, and
				// burn-in keeps its default of 10000.
				IBraleRia oOther = BraleRiaFactory.OpenProject(oFolder.Write("other.miridex", "<?xml version=\"1.0\"?>\n<Other><DataFile>x.cho</DataFile></Other>"));
				Assert.Equal(string.Empty, oOther.GetDataFile());
				Assert.Equal(0, oOther.GetAttributeCount());
				int iValue, iDefault, iMin, iMax;
				oOther.GetBurnInIterations(out iValue, out iDefault, out iMin, out iMax);
				Assert.Equal(10000, iValue);
				// A project opened this way counts as dirty, unlike one read from a file that
				// SaveAs wrote.
				Assert.True(oOther.GetDirtyStatus());
			}
		}
	}
}
