/*
 * Tests building a project from a CHO data file, alone or with the legacy files, and what each
 * legacy file sets. It also covers the .bak option and aborting on a VAL that does not fit or a
 * missing file. Other tests check that the decimal point survives a comma locale and that a dialog
 * settles an ATT and VAL that disagree. CreateWithMismatch answers that dialog by clicking its
 * buttons from a Windows Forms timer while CreateProject waits.
 */
using System;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using BelraTro.BraleRia;

namespace BelraTro.Tests
{
	public class ImportTests
	{
		[Fact]
		public void CreateProjectFromDataFileAlone()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				string strCho = oFolder.Write("s.cho", TestFolder.Cho);
				// With no legacy files, every label and value is a default: "Attribute n", "Level
				// n" with the level number as its value, part worth coding, and "Task n", random
				// and included, all counted from 1.
				IBraleRia oProject = BraleRiaFactory.CreateProject(new string[] {strCho}, false, new RecordingHost());

				Assert.Equal(3, oProject.GetAttributeCount());
				Assert.Equal("Attribute 3", oProject.GetAttributeLabel(2));
				Assert.Equal(3, oProject.GetAttributeLevelCount(2));
				Assert.Equal("Level 3", oProject.GetAttributeLevelLabel(2, 2));
				Assert.Equal(3.0, oProject.GetAttributeLevelValue(2, 2));
				Assert.Equal(AttributeCodingMethod.PartWorth, oProject.GetAttributeCodingMethod(0));
				Assert.Equal(2, oProject.GetTaskCount());
				Assert.Equal("Task 2", oProject.GetTaskLabel(1));
				Assert.Equal(ChoiceTaskType.Random, oProject.GetTaskType(1));
				Assert.True(oProject.GetIncludeTask(1));
				Assert.Equal(strCho, oProject.GetDataFile());
				Assert.Equal(oFolder.File("s.miridex"), oProject.GetProjectFileName());
				// A newly created project is dirty because it has not been saved yet.
				Assert.True(oProject.GetDirtyStatus());
			}
		}

		/// <summary>
		/// Level labels, rank order and task list come from the .att, which has no "/@" section,
		/// so attribute labels and level values come from the .val.
		/// </summary>
		private static string[] WriteLegacyFiles(TestFolder oFolder)
		{
			// In this .att, one blank line separates levels and two separate attributes, and the
			// lines of a level join with a space, so "Small\nsize" becomes "Small size".
			return new string[] {
				oFolder.Write("s.cho", TestFolder.Cho),
				oFolder.Write("s.att", "Red\n\nBlue\n\n\n/+\nSmall\nsize\n\nLarge\n\n\nLow\n\nMid\n\nHigh\n\n\n" +
					"/$\n2\nT1 CHOICE_TASK_RANDOM\nT2 CHOICE_TASK_FIXED\n1\nskipped\n"),
				oFolder.Write("s.con", "1 1 2\n3 1 0\n"),
				oFolder.Write("s.eff", "1 -2 #3\n1 3\n"),
				oFolder.Write("s.mtrx", "1 0.5\n0.5 2\n"),
				oFolder.Write("s.qal", "1 = 25\n2 > 1\n"),
				oFolder.Write("s.set", "20000 5000 10 200 1 3.5 1 7 1.5 0 42\n"),
				oFolder.Write("s.sub", "2\n"),
				oFolder.Write("s.val", "Colour\n  1  2\nSize\n  5  7.5\nPrice\n  10  20  30\n") };
		}

		[Fact]
		public void CreateProjectFromDataAndLegacyFiles()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				IBraleRia oProject = BraleRiaFactory.CreateProject(WriteLegacyFiles(oFolder), false, null);

				// .att and .val
				Assert.Equal(3, oProject.GetAttributeCount());
				// The attribute label comes from the .val, while the level label comes from the
				// .att.
				Assert.Equal("Size", oProject.GetAttributeLabel(1));
				Assert.Equal("Small size", oProject.GetAttributeLevelLabel(1, 0));
				Assert.Equal(7.5, oProject.GetAttributeLevelValue(1, 1));
				Assert.Equal(30.0, oProject.GetAttributeLevelValue(2, 2));
				Assert.Equal(AttributeRankOrder.BestToWorst, oProject.GetAttributeRankOrder(1));
				Assert.Equal("T2", oProject.GetTaskLabel(1));
				Assert.Equal(ChoiceTaskType.Fixed, oProject.GetTaskType(1));
				// .sub includes task 2 only
				Assert.False(oProject.GetIncludeTask(0));
				Assert.True(oProject.GetIncludeTask(1));
				// .eff: coding, interactions (0-based), no None estimation
				Assert.Equal(AttributeCodingMethod.PartWorth, oProject.GetAttributeCodingMethod(0));
				Assert.Equal(AttributeCodingMethod.Linear, oProject.GetAttributeCodingMethod(1));
				Assert.Equal(AttributeCodingMethod.UserSpecified, oProject.GetAttributeCodingMethod(2));
				int iAtt1, iAtt2;
				oProject.GetInteraction(0, out iAtt1, out iAtt2);
				// The .eff codes the attributes as 1, -2 and #3, read back as PartWorth, Linear
				// and UserSpecified. Its line "1 3" becomes the 0-based pair {0, 2}.
				Assert.Equal(new int[] {0, 2}, new int[] {iAtt1, iAtt2});
				bool bValue, bDefault;
				oProject.GetEstimateNone(out bValue, out bDefault);
				Assert.False(bValue);
				// .con, enabled
				oProject.GetUseConstraints(out bValue, out bDefault);
				Assert.True(bValue);
				int iAtt, iLev1, iLev2;
				// The .con line "1 1 2" becomes attribute 0 with levels 0 and 1. "3 1 0" becomes a
				// linear-zero constraint on attribute 2 that reads back as GreaterThan.
				oProject.GetLevelConstraint(0, out iAtt, out iLev1, out iLev2);
				Assert.Equal(new int[] {0, 0, 1}, new int[] {iAtt, iLev1, iLev2});
				ConstraintComparator enumComparator;
				oProject.GetLinearZeroConstraint(1, out iAtt, out enumComparator);
				Assert.Equal(2, iAtt);
				Assert.Equal(ConstraintComparator.GreaterThan, enumComparator);
				// .mtrx: the imported matrix is the enabled one
				oProject.GetUsePriorCovarianceMatrix(out bValue, out bDefault);
				Assert.True(bValue);
				Assert.Equal(new double[,] {{1, 0.5}, {0.5, 2}}, oProject.GetPriorCovarianceMatrix());
				// .qal, enabled
				oProject.GetUseRespondentFilter(out bValue, out bDefault);
				Assert.True(bValue);
				int iVariable;
				RespondentFilterComparator enumFilter;
				double dCompareValue;
				// The .qal line "2 > 1" is filter index 1: GreaterThan with a compare value of 1.
				oProject.GetRespondentFilter(1, out iVariable, out enumFilter, out dCompareValue);
				Assert.Equal(RespondentFilterComparator.GreaterThan, enumFilter);
				Assert.Equal(1.0, dCompareValue);
				// .set
				int iValue, iDefault, iMin, iMax;
				// From the .set line, 20000 is the burn-in, 3.5 the task weight and 42 the random
				// seed.
				oProject.GetBurnInIterations(out iValue, out iDefault, out iMin, out iMax);
				Assert.Equal(20000, iValue);
				oProject.GetRandomSeed(out iValue, out iDefault, out iMin, out iMax);
				Assert.Equal(42, iValue);
				double dValue, dDefault, dMin, dMax;
				oProject.GetTaskWeight(out dValue, out dDefault, out dMin, out dMax);
				Assert.Equal(3.5, dValue);
				VariableCoding enumCoding, enumCodingDefault;
				oProject.GetVariableCoding(out enumCoding, out enumCodingDefault);
				Assert.Equal(VariableCoding.Dummy, enumCoding);
				// Without the bak flag, the imported files keep their own names.
				Assert.False(File.Exists(oFolder.File("s.att.bak")));
			}
		}

		[Fact]
		public void BakExtensionsMoveTheImportedFiles()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				// The data file keeps its name, while each of the eight legacy files is renamed
				// with .bak appended.
				BraleRiaFactory.CreateProject(WriteLegacyFiles(oFolder), true, null);

				foreach (string strExt in new string[] {"att", "con", "eff", "mtrx", "qal", "set", "sub", "val"})
				{
					Assert.False(File.Exists(oFolder.File("s." + strExt)));
					Assert.True(File.Exists(oFolder.File("s." + strExt + ".bak")));
				}
				Assert.True(File.Exists(oFolder.File("s.cho")));
			}
		}

		[Fact]
		public void ValFileWithAnotherAttributeCountOrAMissingFileAborts()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				string[] astrFiles = new string[] {
					oFolder.Write("s.cho", TestFolder.Cho),
					oFolder.Write("s.val", "Colour\n  1  2\n") };

				// The .val names one attribute where the data has three, so CreateProject throws
				// instead of building a project.
				Exception e = Assert.ThrowsAny<Exception>(() => BraleRiaFactory.CreateProject(astrFiles, false, null));
				Assert.Equal("The number of attributes from the VAL file does not match the ATT", e.Message);

				// A legacy file that does not exist throws FileNotFoundException with the file's
				// name in the message.
				e = Assert.Throws<FileNotFoundException>(() => BraleRiaFactory.CreateProject(new string[] {astrFiles[0], oFolder.File("x.att")}, false, null));
				Assert.Contains("x.att", e.Message);
			}
		}

		/// <summary>
		/// Legacy files use '.' as the decimal point whatever the user's locale: the .att and .qal
		/// are read, the .val written and read back under one that uses a comma.
		/// </summary>
		[Fact]
		public void LegacyFilesKeepTheDecimalPointUnderACommaLocale()
		{
			// The culture is saved and then restored in finally, so a failing assert cannot leave
			// de-DE in force for the tests that follow.
			CultureInfo oCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				using (TestFolder oFolder = new TestFolder())
				{
					string strCho = oFolder.Write("s.cho", TestFolder.Cho);
					// This .att has a "/@" section with labels and level values. "1.5" there reads
					// as one and a half even though de-DE uses a comma.
					IBraleRia oProject = BraleRiaFactory.CreateProject(new string[] {
						strCho,
						oFolder.Write("s.att", "A\n\nB\n\n\nC\n\nD\n\n\nE\n\nF\n\nG\n\n\n/@\n3\n2 Colour\n1.5 2\n2 Size\n1 2\n3 Price\n1 2 3\n"),
						oFolder.Write("s.qal", "1 > 2.5\n") }, false, null);
					Assert.Equal(1.5, oProject.GetAttributeLevelValue(0, 0));
					int iVariable;
					RespondentFilterComparator enumFilter;
					double dCompareValue;
					oProject.GetRespondentFilter(0, out iVariable, out enumFilter, out dCompareValue);
					Assert.Equal(2.5, dCompareValue);

					oProject.SetAttributeCodingMethod(0, AttributeCodingMethod.Linear);
					oProject.CreateVALFile(new RecordingHost(), null);
					// The VAL is written with a period too, and reading it back gives 1.5 again.
					Assert.Equal("  1.5  2", File.ReadAllLines(oFolder.File("s.val"))[1]);
					oProject = BraleRiaFactory.CreateProject(new string[] {strCho, oFolder.File("s.val")}, false, null);
					Assert.Equal(1.5, oProject.GetAttributeLevelValue(0, 0));
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = oCulture;
			}
		}

		/// <summary>
		/// The .att and the .val disagree on the values and the label of attribute 1. Each time
		/// a dialog opens, the button captioned strAnswer is clicked.
		/// </summary>
		private static IBraleRia CreateWithMismatch(TestFolder oFolder, string strAnswer, ref int iDialogs)
		{
			string[] astrFiles = new string[] {
				oFolder.Write("s.cho", TestFolder.Cho),
				oFolder.Write("s.att", "A\n\nB\n\n\nC\n\nD\n\n\nE\n\nF\n\nG\n\n\n/@\n3\n2 Colour\n1 2\n2 Size\n1 2\n3 Price\n1 2 3\n"),
				oFolder.Write("s.val", "Hue\n  10  20\nSize\n  1  2\nPrice\n  1  2  3\n") };

			int iOpened = 0;
			// A Windows Forms timer ticks through the message loop that a modal dialog runs, so it
			// can click while CreateProject is blocked on the dialog. Every 50 ms it looks for a
			// visible form with a button captioned strAnswer.
			System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer();
			oTimer.Interval = 50;
			oTimer.Tick += delegate
			{
				foreach (Form oForm in Application.OpenForms)
					foreach (Control oControl in oForm.Controls)
						if (oControl is Button && oControl.Text == strAnswer && oForm.Visible)
						{
							iOpened++;
							((Button)oControl).PerformClick();
							// Returning after one click means each tick answers at most one dialog
							// and counts it once.
							return;
						}
			};
			oTimer.Start();
			try
			{
				return BraleRiaFactory.CreateProject(astrFiles, false, null);
			}
			finally
			{
				// Stopping and counting in finally keeps the timer from running on after a
				// throwing CreateProject, and still reports how many dialogs were answered.
				oTimer.Stop();
				iDialogs = iOpened;
			}
		}

		[Fact]
		public void AttValMismatchIsDecidedByTheDialog()
		{
			int iDialogs = 0;
			using (TestFolder oFolder = new TestFolder())
			{
				IBraleRia oProject = CreateWithMismatch(oFolder, "VAL File", ref iDialogs);
				// Two dialogs open and the same answer settles both disagreements, so "VAL File"
				// keeps the value 20 and the label "Hue".
				Assert.Equal(2, iDialogs);
				Assert.Equal(20.0, oProject.GetAttributeLevelValue(0, 1));
				Assert.Equal("Hue", oProject.GetAttributeLabel(0));

				// The same folder is reused, since CreateWithMismatch writes its files again; "ATT
				// File" keeps the .att's value 2 and label "Colour".
				oProject = CreateWithMismatch(oFolder, "ATT File", ref iDialogs);
				Assert.Equal(2, iDialogs);
				Assert.Equal(2.0, oProject.GetAttributeLevelValue(0, 1));
				Assert.Equal("Colour", oProject.GetAttributeLabel(0));
			}
		}
	}
}
