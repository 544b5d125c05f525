/*
 * Tests the module's entry points that reach the engines, plus its fixed file information.
 * Estimation is refused by the licence check in each of three calls. Tie draws pass the project's
 * constraints to the tie-draws engine. The last test checks the project file naming and the
 * required and optional import extensions.
 */
using System;
using System.IO;
using Xunit;
using BelraTro.BraleRia;

namespace BelraTro.Tests
{
	public class EstimationTests
	{
		[Fact]
		public void LicenceCheckRefusesEstimation()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				IBraleRia oProject = BraleRiaFactory.CreateProject(new string[] {oFolder.Write("s.cho", TestFolder.Cho)}, false, null);
				oProject.Save();
				string strProject = oProject.GetProjectFileName();
				RecordingHost oHost = new RecordingHost();

				// The five-argument call returns false without giving any feedback.
				Assert.False(BraleRiaEstimation.EstimateProject(strProject, oHost, null, null, oHost));
				Assert.Empty(oHost.astrFeedback);

				// With null in the second position, no key exchange starts and the host is told
				// that the module is locked.
				Assert.False(BraleRiaEstimation.EstimateProject(strProject, null, null, null, IntPtr.Zero, oHost, oHost, null));
				Assert.Equal(new object[] {"This module is locked."}, oHost.astrFeedback.ToArray());

				// Both logs are cleared so that the next asserts see only the next call.
				oHost.astrFeedback.Clear();
				oHost.astrUnlockCalls.Clear();
				// With the host in the second position, the exchange asks for its A key and
				// reports the failure back to it, and the client is refused.
				Assert.False(BraleRiaEstimation.EstimateProject(strProject, oHost, null, null, IntPtr.Zero, oHost, oHost, null));
				Assert.Equal(new object[] {"The client could not be validated."}, oHost.astrFeedback.ToArray());
				Assert.Equal(new object[] {"RequestUnlockA", "ReturnUnlockA False"}, oHost.astrUnlockCalls.ToArray());
			}
		}

		[Fact]
		public void TieDrawsPassesTheConstraintsToTheEngine()
		{
			using (TestFolder oFolder = new TestFolder())
			{
				IBraleRia oProject = BraleRiaFactory.CreateProject(new string[] {oFolder.Write("s.cho", TestFolder.Cho)}, false, null);
				oProject.AddLevelConstraint(0, 0, 1);
				oProject.AddLinearZeroConstraint(2, ConstraintComparator.LessThan);
				oProject.AddTwoLinearsConstraint(1, ConstraintComparator.GreaterThan, 2);
				string strHbu = oFolder.Write("s.hbu", "1");
				string strDra = oFolder.Write("s.dra", "1");
				string strResults = string.Empty;

				// With true, the three constraints reach the engine in the order they were added,
				// 0-based as the project keeps them; with false, none are passed.
				Assert.True(TieDraws.DoTieDraws(strHbu, strDra, true, oProject, ref strResults));
				Assert.Equal(string.Format("3 constraints received for '{0}' and '{1}': level 0: 0 > 1; linear 2 LessThan 0; linear 1 GreaterThan linear 2", strHbu, strDra), strResults);
				Assert.True(TieDraws.DoTieDraws(strHbu, strDra, false, oProject, ref strResults));
				Assert.StartsWith("0 constraints received", strResults);

				Assert.False(TieDraws.DoTieDraws(strHbu, oFolder.File("none.dra"), true, oProject, ref strResults));
				Assert.Equal(string.Format("The file '{0}' does not exist.", oFolder.File("none.dra")), strResults);

				// The project accepts attribute -1. The engine then throws, and DoTieDraws returns
				// false with the exception's message in strResults.
				oProject.AddLevelConstraint(-1, 0, 1);
				Assert.False(TieDraws.DoTieDraws(strHbu, strDra, true, oProject, ref strResults));
				Assert.Equal("The attribute number -1 is not valid.", strResults);
			}
		}

		[Fact]
		public void ModuleInformation()
		{
			Assert.Equal(".miridex", BraleRiaInfo.FileExtension);
			// The project file is the data file's name with the extension swapped, in the same
			// folder.
			Assert.Equal(Path.Combine("data", "s.miridex"), BraleRiaInfo.CreateProjectFileName(Path.Combine("data", "s.cho")));
			Assert.Contains("*.miridex", BraleRiaInfo.FileFilter);
			Assert.Contains("*.cho;*.chs", BraleRiaInfo.DataFileFilter);

			IImportFileInfo oInfo = ImportFileInfoFactory.CreateImportFileInfo();
			Assert.Equal(new string[] {".att"}, oInfo.GetRequiredExtensions());
			// Only .att is required; the optional extensions must come back in exactly this
			// alphabetical order.
			Assert.Equal(new string[] {".con", ".eff", ".mtrx", ".qal", ".set", ".sub", ".val"}, oInfo.GetOptionalExtensions());
		}
	}
}
