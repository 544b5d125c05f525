using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using BelraTro.NorraRo;

namespace BelraTro.Tests
{
	/// <summary>
	/// A temporary folder for the files a test writes, and the choice data most tests use.
	/// </summary>
	public class TestFolder : IDisposable
	{
		/// <summary>
		/// Two respondents, 3 attributes, 2 tasks of 3 concepts with a None row; respondent 101
		/// chooses None in task 1, respondent 102 leaves task 2 unanswered.
		/// </summary>
		public const string Cho =
			"101 2 3 2 1\n25 1\n3\n1 2 3\n2 1 1\n0 0 0\n3\n3\n2 2 1\n1 1 2\n0 0 0\n1\n" +
			"102 2 3 2 1\n31 2\n3\n2 1 2\n1 2 3\n0 0 0\n1\n3\n1 1 1\n2 2 3\n0 0 0\n0\n";

		public readonly string Path;

		public TestFolder()
		{
			Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
			Directory.CreateDirectory(Path);
		}

		public string Write(string strName, string strText)
		{
			string strFile = File(strName);
			System.IO.File.WriteAllText(strFile, strText);
			return strFile;
		}

		public string File(string strName)
		{
			return System.IO.Path.Combine(Path, strName);
		}

		public void Dispose()
		{
			Directory.Delete(Path, true);
		}
	}

	/// <summary>
	/// A host that records what the module tells it and answers Yes or OK. It holds no key.
	/// </summary>
	public class RecordingHost : IStatus, IInterfaceFeedback, IRequireUnlock
	{
		public ArrayList astrFeedback = new ArrayList();
		public ArrayList astrUnlockCalls = new ArrayList();
		public bool bCancel;

		public DialogResult RequestFeedback(InterfaceFeedbackStyle style, string strText, string strCaption, InterfaceFeedbackOptions options)
		{
			astrFeedback.Add(strText);
			return (options == InterfaceFeedbackOptions.YesNo ? DialogResult.Yes : DialogResult.OK);
		}

		public void RequestUnlockA(out int[] anBuffer) { anBuffer = new int[0]; astrUnlockCalls.Add("RequestUnlockA"); }
		public bool ReturnUnlockA(bool bSuccess, int[] anBuffer) { astrUnlockCalls.Add("ReturnUnlockA " + bSuccess); return false; }
		public void RequestUnlockB(out int[] anBuffer) { anBuffer = new int[0]; astrUnlockCalls.Add("RequestUnlockB"); }
		public void ReturnUnlockB(bool bSuccess) { astrUnlockCalls.Add("ReturnUnlockB " + bSuccess); }

		public void Begin() {}
		public void End() {}
		public void SetPosition(int iPosition) {}
		public void SetPosition(int iPosition, string strMessage) {}
		public void IncrementPosition(string strMessage) {}
		public void SetParameters(int iMin, int iMax, int iStep) {}
		public void EnableCancel(bool bEnable) {}
		public void EnableVisualProgress(bool bEnable) {}
		public void SetMessage(string strMessage) {}
		public void RestoreDefaultMessage() {}
		public bool CheckForCancel() { return bCancel; }
	}
}
