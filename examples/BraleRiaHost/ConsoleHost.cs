/*
 * Runs the module from the console in place of the host application. It builds a project from the
 * files on the command line, saves it and reopens it from its project file. It then prints the
 * attributes, tasks, errors and data summary, writes the VAL file and asks for an estimation. The
 * one ConsoleHost object is passed for every host interface: its status members print messages,
 * its feedback answers every dialog without waiting, and its unlock members hold no key. The exit
 * code is 1 without arguments, 2 when the project cannot be created, and 0 otherwise, whatever the
 * estimation returns.
 */
using System;
using System.Windows.Forms;
using BelraTro.NorraRo;
using BelraTro.BraleRia;

namespace BraleRiaHost
{
	/// <summary>
	/// Does the host application's part for the module on the console: creates a project from a
	/// data file and legacy files, saves and opens it, prints it, writes the VAL file and asks for
	/// an estimation. The host holds no key, so the module's licence check refuses the estimation.
	/// </summary>
	public class ConsoleHost : IStatus, IInterfaceFeedback, IRequireUnlock, IUserID, IApplicationSettings
	{
		public static int Main(string[] astrArgs)
		{
			if (astrArgs.Length == 0)
			{
				Console.WriteLine("Usage: BraleRiaHost data.cho [data.att data.eff data.con ...]");
				return 1;
			}
			ConsoleHost oHost = new ConsoleHost();

			IBraleRia oProject;
			try
			{
				// The false keeps the imported legacy files under their own names; ImportTests
				// shows that true renames each one with .bak appended.
				oProject = BraleRiaFactory.CreateProject(astrArgs, false, oHost);
			}
			catch (Exception e)
			{
				// The module refused the input: show its message as the host's other feedback
				Console.WriteLine("[Create Project] {0}", e.Message);
				return 2;
			}
			// Saving and then reopening means everything printed below comes back through the
			// project file, so it shows what the file keeps.
			oProject.Save();
			string strProjectFile = oProject.GetProjectFileName();
			Console.WriteLine("Saved {0}", strProjectFile);
			oProject = BraleRiaFactory.OpenProject(strProjectFile);

			Console.WriteLine("\nAttributes");
			for (int i = 0; i < oProject.GetAttributeCount(); i++)
			{
				Console.WriteLine("{0} [{1}]", oProject.GetAttributeLabel(i), oProject.GetAttributeCodingMethodString(i));
				for (int j = 0; j < oProject.GetAttributeLevelCount(i); j++)
					Console.WriteLine("  {0} = {1}", oProject.GetAttributeLevelLabel(i, j), oProject.GetAttributeLevelValue(i, j));
			}
			Console.WriteLine("\nTasks");
			for (int i = 0; i < oProject.GetTaskCount(); i++)
				Console.WriteLine("{0} {1} {2}", oProject.GetTaskLabel(i), oProject.GetTaskType(i), oProject.GetIncludeTask(i) ? "included" : "excluded");

			QueryErrorInfo[] aoErrors;
			// Length is read straight away, so an empty result prints a count of 0 and no lines.
			oProject.QueryErrors(out aoErrors);
			Console.WriteLine("\nErrors and warnings: {0}", aoErrors.Length);
			foreach (QueryErrorInfo oError in aoErrors)
				Console.WriteLine(oError.Text);

			Console.WriteLine("\nData summary");
			Console.WriteLine(oProject.GetChoiceDataSummary(oHost));

			oProject.CreateVALFile(oHost, oHost);

			// The estimation gets the file name, not oProject, so it sees only what Save wrote; a
			// false result still ends with exit code 0.
			bool bEstimated = BraleRiaEstimation.EstimateProject(strProjectFile, oHost, oHost, null, IntPtr.Zero, oHost, oHost, oHost);
			Console.WriteLine("\nEstimation result: {0}", bEstimated);
			return 0;
		}

		// IStatus
		public void Begin() {}
		public void End() {}
		public void SetPosition(int iPosition) {}
		public void SetPosition(int iPosition, string strMessage) { Console.WriteLine(strMessage); }
		public void IncrementPosition(string strMessage) { Console.WriteLine(strMessage); }
		public void SetParameters(int iMin, int iMax, int iStep) {}
		public void EnableCancel(bool bEnable) {}
		public void EnableVisualProgress(bool bEnable) {}
		public void SetMessage(string strMessage) { Console.WriteLine(strMessage); }
		public void RestoreDefaultMessage() {}
		public bool CheckForCancel() { return false; }

		// IInterfaceFeedback
		public DialogResult RequestFeedback(InterfaceFeedbackStyle style, string strText, string strCaption, InterfaceFeedbackOptions options)
		{
			Console.WriteLine("[{0}] {1}", strCaption, strText);
			// YesNo questions get Yes and every other kind gets OK, so no dialog ever waits for a
			// console answer.
			return (options == InterfaceFeedbackOptions.YesNo ? DialogResult.Yes : DialogResult.OK);
		}

		// IRequireUnlock: the host holds no key
		public void RequestUnlockA(out int[] anBuffer) { anBuffer = new int[0]; }
		/// <summary>
		/// Returning false ends the key exchange on the host's side.
		/// </summary>
		public bool ReturnUnlockA(bool bSuccess, int[] anBuffer) { return false; }
		public void RequestUnlockB(out int[] anBuffer) { anBuffer = new int[0]; }
		public void ReturnUnlockB(bool bSuccess) {}

		// IUserID
		public ProductSize Size { get { return ProductSize.Academic; } }

		// IApplicationSettings
		public bool[] Include { get { return new bool[0]; } }
		public MemoryManagementScheme MemoryScheme { get { return MemoryManagementScheme.Specified; } }
		public int[] Sizes { get { return new int[0]; } }
		public int GraphData { get { return 0; } }
		public bool ShouldWriteExt(string strExt) { return true; }
	}
}
