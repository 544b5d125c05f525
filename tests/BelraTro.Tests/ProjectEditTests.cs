/*
 * Exercises the project editing interface one area per test: the attribute table, interactions,
 * tasks, estimation settings, constraints, respondent filters, the prior covariance matrix, notes,
 * the data file and the error check. Each test edits a project built over the shared choice data
 * and reads it back. The checks cover label trimming, how indices shift on add and remove,
 * replacement in place, and the ArgumentException raised for out-of-range indices.
 */
using System;
using Xunit;
using BelraTro.BraleRia;

namespace BelraTro.Tests
{
	public class ProjectEditTests : IDisposable
	{
		private TestFolder oFolder = new TestFolder();
		private IBraleRia oProject;

		public ProjectEditTests()
		{
			// xUnit constructs the class anew for every test, so no edit made by one test is seen
			// by another.
			oProject = BraleRiaFactory.CreateProject(new string[] {oFolder.Write("s.cho", TestFolder.Cho)}, false, null);
		}

		public void Dispose()
		{
			oFolder.Dispose();
		}

		/// <summary>
		/// Tests call this just before asserting a setter's return value, since a project that is
		/// already dirty cannot show whether that one call changed anything.
		/// </summary>
		private void MakeClean()
		{
			oProject.SaveAs(oFolder.File("clean.miridex"));
		}

		[Fact]
		public void AttributesAndLevels()
		{
			// Labels are trimmed before storing, so "  Colour " reads back as "Colour"; the same
			// holds for level and task labels below.
			Assert.True(oProject.SetAttributeLabel(0, "  Colour "));
			Assert.Equal("Colour", oProject.GetAttributeLabel(0));
			Assert.True(oProject.SetAttributeCodingMethod(1, AttributeCodingMethod.Linear));
			Assert.Equal("Linear", oProject.GetAttributeCodingMethodString(1));
			Assert.Equal("User-specified", oProject.GetAttributeCodingMethodString(AttributeCodingMethod.UserSpecified));
			Assert.Equal("None", oProject.GetAttributeRankOrderString(0));
			Assert.Equal("Worst to Best", oProject.GetAttributeRankOrderString(AttributeRankOrder.WorstToBest));
			oProject.SetAttributeLevelLabel(0, 1, " Big ");
			oProject.SetAttributeLevelValue(0, 1, 4.5);
			Assert.Equal("Big", oProject.GetAttributeLevelLabel(0, 1));
			Assert.Equal(4.5, oProject.GetAttributeLevelValue(0, 1));

			oProject.AddAttribute("New", AttributeCodingMethod.Excluded, AttributeRankOrder.BestToWorst);
			Assert.Equal(AttributeRankOrder.BestToWorst, oProject.GetAttributeRankOrder(3));
			oProject.AddAttributeLevel(3, "x", 1);
			Assert.Equal(1, oProject.GetAttributeLevelCount(3));
			// Removing the only level leaves an attribute with zero levels; the attribute itself
			// stays.
			oProject.RemoveAttributeLevel(3, 0);
			Assert.Equal(0, oProject.GetAttributeLevelCount(3));
			// Later attributes shift down: the old second attribute, still with its default label,
			// is now at index 0 and the count drops back to 3.
			oProject.RemoveAttribute(0);
			Assert.Equal("Attribute 2", oProject.GetAttributeLabel(0));

			// Index 3 is past the end after the removal, and level 5 and attribute -1 are out of
			// range; each raises ArgumentException.
			Assert.Throws<ArgumentException>(() => oProject.GetAttributeLabel(3));
			Assert.Throws<ArgumentException>(() => oProject.SetAttributeLevelLabel(0, 5, "x"));
			Assert.Throws<ArgumentException>(() => oProject.RemoveAttribute(-1));

			// A column with a value that is not whole is user-specified
			oProject.SetDataFile(oFolder.Write("u.cho", "7 0 2 1 0\n2\n1 2.5\n2 1\n1\n"));
			// The rebuild replaces the edited table with one read from u.cho. Its first column
			// holds only 1 and 2, giving two levels and part-worth coding, while 2.5 in the second
			// column forces user-specified coding.
			Assert.True(oProject.BuildAttributeTableFromDataFile());
			Assert.Equal(2, oProject.GetAttributeCount());
			Assert.Equal("Attribute 1", oProject.GetAttributeLabel(0));
			Assert.Equal(2, oProject.GetAttributeLevelCount(0));
			Assert.Equal(AttributeCodingMethod.PartWorth, oProject.GetAttributeCodingMethod(0));
			Assert.Equal(AttributeCodingMethod.UserSpecified, oProject.GetAttributeCodingMethod(1));
		}

		[Fact]
		public void Interactions()
		{
			int iAtt1, iAtt2;
			// The pair is stored with the lower attribute first, so (2, 0) reads back as (0, 2).
			oProject.AddInteraction(2, 0);
			oProject.GetInteraction(0, out iAtt1, out iAtt2);
			Assert.Equal(new int[] {0, 2}, new int[] {iAtt1, iAtt2});

			MakeClean();
			// (0, 2) is the same pair in the other order, so it is refused and the count stays 1;
			// false shows the clean project was not changed.
			Assert.False(oProject.AddInteraction(0, 2));
			Assert.Equal(1, oProject.GetInteractionCount());

			Assert.True(oProject.SetInteraction(0, 1, 2));
			oProject.GetInteraction(0, out iAtt1, out iAtt2);
			Assert.Equal(new int[] {1, 2}, new int[] {iAtt1, iAtt2});
			oProject.RemoveInteraction(0);
			Assert.Equal(0, oProject.GetInteractionCount());
			Assert.Throws<ArgumentException>(() => oProject.GetInteraction(0, out iAtt1, out iAtt2));
		}

		[Fact]
		public void TaskList()
		{
			oProject.SetTaskLabel(0, " First ");
			oProject.SetTaskType(1, ChoiceTaskType.Fixed);
			oProject.SetIncludeTask(1, false);
			Assert.Equal("First", oProject.GetTaskLabel(0));
			Assert.Equal(ChoiceTaskType.Fixed, oProject.GetTaskType(1));
			Assert.False(oProject.GetIncludeTask(1));
			// The new task is added at the end as index 2, then index 0 is removed, so the count
			// is back to 2 and "Extra" sits at index 1.
			oProject.AddTask("Extra", ChoiceTaskType.Random, true);
			oProject.RemoveTask(0);
			Assert.Equal(2, oProject.GetTaskCount());
			Assert.Equal("Extra", oProject.GetTaskLabel(1));
			Assert.Throws<ArgumentException>(() => oProject.GetTaskType(2));

			// Rebuilding from the data file discards the edits: the two tasks get default labels
			// and are both included again.
			oProject.BuildTaskListFromDataFile();
			Assert.Equal(2, oProject.GetTaskCount());
			Assert.Equal("Task 1", oProject.GetTaskLabel(0));
			Assert.True(oProject.GetIncludeTask(1));
		}

		[Fact]
		public void EstimationSettings()
		{
			int[] ai = new int[4];
			double[] ad = new double[4];
			// Each numeric getter returns the current value, the default, the minimum and the
			// maximum, in that order; on a new project the value and the default are equal.
			oProject.GetBurnInIterations(out ai[0], out ai[1], out ai[2], out ai[3]);
			Assert.Equal(new int[] {10000, 10000, 0, 1000000}, ai);
			oProject.GetSavedDraws(out ai[0], out ai[1], out ai[2], out ai[3]);
			Assert.Equal(new int[] {10000, 10000, 1, 100000}, ai);
			oProject.GetSkipDraws(out ai[0], out ai[1], out ai[2], out ai[3]);
			Assert.Equal(new int[] {5, 5, 1, 100}, ai);
			oProject.GetSkipLog(out ai[0], out ai[1], out ai[2], out ai[3]);
			Assert.Equal(new int[] {100, 100, 1, 100000}, ai);
			oProject.GetPriorDegreesOfFreedom(out ai[0], out ai[1], out ai[2], out ai[3]);
			Assert.Equal(new int[] {5, 5, 2, 100000}, ai);
			oProject.GetRandomSeed(out ai[0], out ai[1], out ai[2], out ai[3]);
			Assert.Equal(new int[] {0, 0, 0, 10000}, ai);
			oProject.GetTaskWeight(out ad[0], out ad[1], out ad[2], out ad[3]);
			Assert.Equal(new double[] {5, 5, 1, 10}, ad);
			oProject.GetPriorVariance(out ad[0], out ad[1], out ad[2], out ad[3]);
			Assert.Equal(new double[] {2, 2, 0.1, 100}, ad);

			// The boolean getters return the current value and the default; only EstimateNone
			// starts as true.
			bool[] ab = new bool[12];
			oProject.GetSaveRandomDraws(out ab[0], out ab[1]);
			oProject.GetEstimateNone(out ab[2], out ab[3]);
			oProject.GetUseConstraints(out ab[4], out ab[5]);
			oProject.GetUseRespondentFilter(out ab[6], out ab[7]);
			oProject.GetUseSmartStarts(out ab[8], out ab[9]);
			oProject.GetUsePriorCovarianceMatrix(out ab[10], out ab[11]);
			Assert.Equal(new bool[] {false, false, true, true, false, false, false, false, false, false, false, false}, ab);
			VariableCoding enumCoding, enumDefault;
			oProject.GetVariableCoding(out enumCoding, out enumDefault);
			Assert.Equal(VariableCoding.Effects, enumDefault);

			// The setters report the dirty flag: unchanged on an equal value
			MakeClean();
			// 10000 is already the burn-in value and false is already the smart-starts setting, so
			// both calls return false; 50 differs from the skip-log default of 100.
			Assert.False(oProject.SetBurnInIterations(10000));
			Assert.False(oProject.SetUseSmartStarts(false));
			Assert.True(oProject.SetSkipLog(50));
			oProject.GetSkipLog(out ai[0], out ai[1], out ai[2], out ai[3]);
			Assert.Equal(50, ai[0]);
		}

		[Fact]
		public void Constraints()
		{
			int iAtt, iLev1, iLev2;
			ConstraintComparator enumComparator;
			// Constraints are indexed in the order added, whatever their type: level at 0,
			// linear-zero at 1, two-linears at 2.
			oProject.AddLevelConstraint(0, 0, 1);
			oProject.AddLinearZeroConstraint(2, ConstraintComparator.LessThan);
			oProject.AddTwoLinearsConstraint(1, ConstraintComparator.GreaterThan, 2);
			Assert.Equal(ConstraintType.TwoLinears, oProject.GetConstraintType(2));
			oProject.GetLevelConstraint(0, out iAtt, out iLev1, out iLev2);
			Assert.Equal(new int[] {0, 0, 1}, new int[] {iAtt, iLev1, iLev2});
			oProject.GetLinearZeroConstraint(1, out iAtt, out enumComparator);
			Assert.Equal(2, iAtt);
			Assert.Equal(ConstraintComparator.LessThan, enumComparator);
			oProject.GetTwoLinearsConstraint(2, out iAtt, out enumComparator, out iLev1);
			Assert.Equal(new int[] {1, 2}, new int[] {iAtt, iLev1});

			// Inside, attribute 0 is stored as 1, which QueryErrors finds valid
			oProject.SetUseConstraints(true);
			QueryErrorInfo[] aoErrors;
			oProject.QueryErrors(out aoErrors);
			// The check only requires that no warning names the first constraint; other messages,
			// such as the unsaved-project warning, may still be present.
			Assert.DoesNotContain(aoErrors, e => e.Text.StartsWith("Warning: Ignoring constraint #1"));

			// Another type at an index replaces the constraint
			oProject.SetLevelConstraint(1, 2, 2, 0);
			Assert.Equal(ConstraintType.Level, oProject.GetConstraintType(1));
			// The old linear-zero entry at index 1 is gone, so reading it with the linear-zero
			// getter raises ArgumentException.
			Assert.Throws<ArgumentException>(() => oProject.GetLinearZeroConstraint(1, out iAtt, out enumComparator));
			oProject.RemoveConstraint(0);
			Assert.Equal(2, oProject.GetConstraintCount());
			Assert.Throws<ArgumentException>(() => oProject.GetConstraintType(2));
		}

		[Fact]
		public void RespondentFilters()
		{
			int iVariable;
			RespondentFilterComparator enumComparator;
			double dValue;
			oProject.AddRespondentFilter(1, RespondentFilterComparator.Equal, 25);
			oProject.AddRespondentFilter(2, RespondentFilterComparator.GreaterThan, 1);
			oProject.SetRespondentFilter(0, 2, RespondentFilterComparator.NotEqual, 3);
			oProject.GetRespondentFilter(0, out iVariable, out enumComparator, out dValue);
			Assert.Equal(2, iVariable);
			Assert.Equal(RespondentFilterComparator.NotEqual, enumComparator);
			Assert.Equal(3.0, dValue);
			oProject.RemoveRespondentFilter(0);
			Assert.Equal(1, oProject.GetRespondentFilterCount());
			Assert.Throws<ArgumentException>(() => oProject.GetRespondentFilter(1, out iVariable, out enumComparator, out dValue));

			// Qualify: the variable is 1-based, every filter must hold, NaN fails a comparison
			RespondentFilterList oList = new RespondentFilterList();
			Assert.True(oList.Qualify(new double[0]));
			oList.Add(new RespondentFilter(1, RespondentFilterComparator.Equal, 25));
			oList.Add(new RespondentFilter(2, RespondentFilterComparator.GreaterThanOrEqual, 1));
			// Variable 1 is read from element 0 and variable 2 from element 1: {25, 1} passes both
			// filters, {25, 0} fails the second and {24, 1} fails the first.
			Assert.True(oList.Qualify(new double[] {25, 1}));
			Assert.False(oList.Qualify(new double[] {25, 0}));
			Assert.False(oList.Qualify(new double[] {24, 1}));
			Assert.False(oList.Qualify(new double[] {25, double.NaN}));
		}

		[Fact]
		public void PriorCovarianceMatrix()
		{
			oProject.SetNumPriorCovarianceMatrixVariables(2);
			Assert.Equal(new double[2, 2], oProject.GetPriorCovarianceMatrix());
			oProject.SetPriorCovarianceMatrix(new double[,] {{1, 2}, {3, 4}});
			// The project is dirty already; new values of the same size are still stored
			oProject.SetPriorCovarianceMatrix(new double[,] {{5, 6}, {7, 8}});
			Assert.Equal(new double[,] {{5, 6}, {7, 8}}, oProject.GetPriorCovarianceMatrix());

			// Growing the size keeps the stored values in the top-left corner and fills the new
			// row and column with zeros.
			oProject.SetNumPriorCovarianceMatrixVariables(3);
			Assert.Equal(3, oProject.GetNumPriorCovarianceMatrixVariables());
			Assert.Equal(new double[,] {{5, 6, 0}, {7, 8, 0}, {0, 0, 0}}, oProject.GetPriorCovarianceMatrix());
			// A 2 by 3 matrix is refused for a size of 3, as is a negative size.
			Assert.Throws<ArgumentException>(() => oProject.SetPriorCovarianceMatrix(new double[2, 3]));
			Assert.Throws<ArgumentException>(() => oProject.SetNumPriorCovarianceMatrixVariables(-1));
		}

		[Fact]
		public void NotesDataFileAndDirtyStatus()
		{
			oProject.SetNotes("A note");
			Assert.Equal("A note", oProject.GetNotes());
			Assert.False(oProject.IsConstantSumData());
			MakeClean();
			Assert.False(oProject.GetDirtyStatus());
			// The same path in upper case counts as unchanged and returns false, as does repeating
			// the notes text.
			Assert.False(oProject.SetDataFile(oProject.GetDataFile().ToUpper()));
			Assert.False(oProject.SetNotes("A note"));
			// s.chs is never written, so IsConstantSumData turning true comes from the file name,
			// not its contents.
			Assert.True(oProject.SetDataFile(oFolder.File("s.chs")));
			Assert.True(oProject.IsConstantSumData());
			Assert.Equal(oFolder.File("s.chs"), oProject.GetDataFile());
			Assert.True(oProject.GetDirtyStatus());
		}

		[Fact]
		public void QueryErrorsRules()
		{
			QueryErrorInfo[] aoErrors;
			MakeClean();
			oProject.QueryErrors(out aoErrors);
			Assert.Empty(aoErrors);

			// Each edit below triggers one message: attribute 0 drops to one level, the new linear
			// attribute has two levels both valued 0, attribute 1 is excluded while a constraint
			// names it, skip draws falls below 1, and the prior matrix gets 2 variables.
			oProject.RemoveAttributeLevel(0, 1);
			oProject.AddAttribute("Lin", AttributeCodingMethod.Linear, AttributeRankOrder.None);
			oProject.AddAttributeLevel(3, "a", 0);
			oProject.AddAttributeLevel(3, "b", 0);
			oProject.SetAttributeCodingMethod(1, AttributeCodingMethod.Excluded);
			oProject.SetUseConstraints(true);
			oProject.AddLevelConstraint(1, 0, 1);
			oProject.SetSkipDraws(0);
			oProject.SetUsePriorCovarianceMatrix(true);
			oProject.SetNumPriorCovarianceMatrixVariables(2);
			oProject.QueryErrors(out aoErrors);
			string[] astrTexts = Array.ConvertAll(aoErrors, e => e.Text);

			Assert.Contains("Error: 'Attribute 1' [Part Worth] requires at least two levels to be defined.", astrTexts);
			Assert.Contains("Error: 'Lin' [Linear] requires the level values to be defined.", astrTexts);
			Assert.Contains("Warning: Ignoring constraint #1 because the attribute is excluded.", astrTexts);
			Assert.Contains("Error: The 'Skip factor for using draws' (0) must be between 1 and 100.", astrTexts);
			// Parameters: 0 + 0 + 2 + 1 + None
			Assert.Contains("Error: The number of variables in the prior covariance matrix (2) does not match the number of parameters to be estimated (4).", astrTexts);
			// The edits leave the project dirty, which yields an unsaved-project message typed as
			// Warning rather than Error.
			Assert.Contains("Warning: The project has not been saved.", astrTexts);
			Assert.Equal(QueryErrorInfo.ErrorType.Warning, Array.Find(aoErrors, e => e.Text.Contains("not been saved")).Type);

			// Clearing the data file puts its error first in the list, ahead of all the others.
			oProject.SetDataFile(string.Empty);
			oProject.QueryErrors(out aoErrors);
			Assert.Equal("Error: No data file has been specified.", aoErrors[0].Text);
			Assert.Equal(QueryErrorInfo.ErrorType.Error, aoErrors[0].Type);
		}
	}
}
