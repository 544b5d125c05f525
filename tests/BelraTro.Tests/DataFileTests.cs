/*
 * Tests reading and summarising choice data: the summary counts, the VAL file written for each
 * coding method, and CHO to CHS conversion with and without a response file. ReaderRules covers
 * None options, dual responses, truncated files, cancelling and the quick file checks. Each test
 * works inside its own TestFolder, which the using block disposes, and builds its files from
 * TestFolder.Cho or from inline text.
 */
using System;
using System.IO;
using Xunit;
using BelraTro.BraleRia;

namespace BelraTro.Tests
{
	public class DataFileTests
	{
		[Fact]
		public void ChoiceDataSummaryCountsTheData()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				// CreateProject accepts a null host; the summary gets its own RecordingHost as
				// status.
				IBraleRia oProject = BraleRiaFactory.CreateProject(new string[] {oFolder.Write("s.cho", TestFolder.Cho)}, false, null);
				string strSummary = oProject.GetChoiceDataSummary(new RecordingHost());

				// Each expected line ends in a bare "\n", so the summary must join its lines with
				// a line feed and not with Environment.NewLine.
				Assert.Contains("Respondents: 2\n", strSummary);
				Assert.Contains("Concepts per task: 3\n", strSummary);
				Assert.Contains("None option: Present\n", strSummary);
				Assert.Contains("Unanswered tasks: 1\n", strSummary);
				Assert.Contains("Attribute 3\n  Level 1: shown 3, chosen 1\n  Level 2: shown 2, chosen 1\n  Level 3: shown 3, chosen 0\n", strSummary);

				// Setting a new data file on the same project changes what the summary reads. The
				// "x" in the concept row makes respondent 101 unreadable, and the summary reports
				// this as text instead of throwing.
				oProject.SetDataFile(oFolder.Write("bad.cho", "101 0 3 1 0\n2\n1 x 3\n"));
				// A null status is accepted here.
				strSummary = oProject.GetChoiceDataSummary(null);
				Assert.StartsWith("The data file could not be read, or the file is not a valid data file.\n", strSummary);
				Assert.Contains("respondent 101", strSummary);
			}
		}

		[Fact]
		public void ValFileHoldsTheValuesByCodingMethod()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				IBraleRia oProject = BraleRiaFactory.CreateProject(new string[] {oFolder.Write("s.cho", TestFolder.Cho)}, false, null);
				// Attribute 1 (index 0) stays part worth and writes its default values, which are
				// its level numbers 1 and 2. Index 1 is switched to Linear before its values are
				// set.
				oProject.SetAttributeCodingMethod(1, AttributeCodingMethod.Linear);
				oProject.SetAttributeLevelValue(1, 0, 5);
				oProject.SetAttributeLevelValue(1, 1, 7.5);
				oProject.SetAttributeCodingMethod(2, AttributeCodingMethod.UserSpecified);
				RecordingHost oHost = new RecordingHost();

				oProject.CreateVALFile(oHost, oHost);

				// The user-specified attribute gets the minimum and maximum of the data, None rows left out
				Assert.Equal(new string[] {"Attribute 1", "  1  2", "Attribute 2", "  5  7.5", "Attribute 3", "  1  3"},
					File.ReadAllLines(oFolder.File("s.val")));
				// Only the last feedback message is compared, so any earlier messages do not
				// matter.
				Assert.Equal(string.Format("The file '{0}' was written successfully.", oFolder.File("s.val")), oHost.astrFeedback[oHost.astrFeedback.Count - 1]);
			}
		}

		[Fact]
		public void ChoToChsConversion()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				string strCho = oFolder.Write("s.cho", TestFolder.Cho);
				string strChs = oFolder.File("s.chs");
				string strResults = string.Empty;
				char[] achDelimiters = new char[] {' ', ','};

				// With no response file, the CHS keeps the responses read from the CHO: respondent
				// 101's first task has its 1 on the third row, as ReaderRules also finds.
				Assert.True(ChoToChsConverter.Convert(strChs, strCho, string.Empty, achDelimiters, ref strResults));
				ChoiceDataFile oChs = new ChoiceDataFile(strChs);
				oChs.Read();
				Assert.Equal(2, oChs.Respondents.Count);
				Assert.Equal(new double[] {25, 1}, oChs.Respondents[0].Demographics);
				Assert.Equal(new double[] {0, 0, 1}, oChs.Respondents[0].Tasks[0].Responses);
				Assert.Equal(new double[] {2, 1, 2}, new double[] {oChs.Respondents[1].Tasks[0].Concepts[0, 0], oChs.Respondents[1].Tasks[0].Concepts[0, 1], oChs.Respondents[1].Tasks[0].Concepts[0, 2]});

				// The commas work because achDelimiters holds both ',' and ' '. Each line is a
				// respondent number followed by three responses per task, so 101's 0,100,0 are its
				// second task, and the blank line is passed over.
				string strResponses = oFolder.Write("r.txt", "101,50,30,20,0,100,0\n\n102,10,10,80,1,2,97\n");
				Assert.True(ChoToChsConverter.Convert(strChs, strCho, strResponses, achDelimiters, ref strResults));
				// Read on the same ChoiceDataFile object picks up the rewritten file.
				oChs.Read();
				Assert.Equal(new double[] {0, 100, 0}, oChs.Respondents[0].Tasks[1].Responses);
				Assert.Equal(new double[] {1, 2, 97}, oChs.Respondents[1].Tasks[1].Responses);

				// A response file that lacks a respondent from the CHO fails, and the message
				// names the missing respondent, 102.
				Assert.False(ChoToChsConverter.Convert(strChs, strCho, oFolder.Write("one.txt", "101 1 2 3 4 5 6\n"), achDelimiters, ref strResults));
				Assert.Equal("The respondent (102) was not found in the response file.", strResults);
				Assert.False(ChoToChsConverter.Convert(strChs, strCho, oFolder.Write("dup.txt", "101 1\n101 2\n"), achDelimiters, ref strResults));
				Assert.Equal("At least two respondents have the same respondent number (101).  Please correct this before continuing.", strResults);
				// A failed conversion returns false and leaves its reason in strResults; each
				// reason is compared word for word, including its punctuation.
				Assert.False(ChoToChsConverter.Convert(strChs, oFolder.Write("d.cho", "5 0 2 1 3\n2\n1 2\n2 1\n1\n2\n"), string.Empty, achDelimiters, ref strResults));
				Assert.Equal("Using a dual response none option is not compatible with chip allocation.  Conversion cannot continue;", strResults);
			}
		}

		[Fact]
		public void ReaderRules()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				ChoiceDataFile oFile = new ChoiceDataFile(oFolder.Write("s.cho", TestFolder.Cho));
				Assert.True(oFile.Read());
				// None present: the last row is the None concept and can be chosen
				Assert.Equal(ChoiceTaskNoneOption.Present, oFile.NoneOption);
				ChoiceTask oTask = oFile.Respondents[0].Tasks[0];
				Assert.Equal(3, oTask.NumConcepts);
				Assert.Equal(new double[] {0, 0, 1}, oTask.Responses);
				// Unanswered task: no response
				Assert.Equal(new double[] {0, 0, 0}, oFile.Respondents[1].Tasks[1].Responses);

				// Dual response: no None row, the buy answer follows the choice
				oFile = new ChoiceDataFile(oFolder.Write("d.cho", "5 0 2 2 3\n2\n1 2\n2 1\n1\n2\n2\n2 2\n1 1\n2\n1\n"));
				oFile.Read();
				// With dual response a task holds only its two concepts, with no None row.
				Assert.Equal(2, oFile.Respondents[0].Tasks[0].NumConcepts);
				Assert.Equal(new double[] {0, 1}, oFile.Respondents[0].Tasks[1].Responses);
				Assert.Equal(DualNoneResponse.WouldNotBuy, oFile.Respondents[0].Tasks[0].DualResponseChoice);
				Assert.Equal(DualNoneResponse.WouldBuy, oFile.Respondents[0].Tasks[1].DualResponseChoice);

				// A truncated file names the respondent
				oFile = new ChoiceDataFile(oFolder.Write("t.cho", TestFolder.Cho + "103 0 3 1 0\n2\n1 2 3\n2 1"));
				Exception e = Assert.ThrowsAny<Exception>(() => oFile.Read());
				Assert.Contains("respondent 103", e.Message);

				// The user cancels through the status
				RecordingHost oHost = new RecordingHost();
				oHost.bCancel = true;
				// When the status asks to cancel, Read returns false instead of throwing.
				Assert.False(new ChoiceDataFile(oFolder.File("s.cho")).Read(oHost));

				// The check ignores the case of the extension. It rejects an empty file, a .txt
				// extension even when the content is valid, and a missing file, without throwing.
				Assert.True(ChoiceDataFile.IsValidChoiceFile(oFolder.Write("U.CHO", TestFolder.Cho)));
				Assert.False(ChoiceDataFile.IsValidChoiceFile(oFolder.Write("e.cho", "")));
				Assert.False(ChoiceDataFile.IsValidChoiceFile(oFolder.Write("s.txt", TestFolder.Cho)));
				Assert.False(ChoiceDataFile.IsValidChoiceFile(oFolder.File("missing.chs")));
				Assert.Equal(ChoiceTaskNoneOption.DualResponse, ChoiceDataFile.GetQuickNoneOption(oFolder.File("d.cho")));
				// An empty path gives ChoiceTaskNoneOption.None, not an exception.
				Assert.Equal(ChoiceTaskNoneOption.None, ChoiceDataFile.GetQuickNoneOption(string.Empty));
			}
		}
	}
}
