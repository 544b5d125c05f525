using System;
using System.IO;
using System.Text;
using System.Collections;
using BelraTro.NorraRo;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Reads a choice data file (.cho) or a constant sum data file (.chs): a sequence of
	/// respondent records up to the end of the file.
	/// </summary>
	public class ChoiceDataFile
	{
		private string strFileName;
		private CBCRespondentCollection oRespondents = new CBCRespondentCollection();

		public CBCRespondentCollection Respondents
		{
			get { return oRespondents; }
		}

		/// <summary>
		/// The first respondent's None option
		/// </summary>
		public ChoiceTaskNoneOption NoneOption
		{
			get
			{
				if (oRespondents.Count == 0)
					return ChoiceTaskNoneOption.None;
				return oRespondents[0].NoneOption;
			}
		}

		public ChoiceDataFile(string strFileName)
		{
			this.strFileName = strFileName;
		}

		public bool Read()
		{
			return Read(null);
		}

		public bool Read(IStatus IStatus)
		{
			return Read(IStatus, true);
		}

		/// <summary>
		/// Reads every respondent. Malformed data throws with the respondent number.
		/// </summary>
		/// <param name="IStatus">Status reporting, may be null</param>
		/// <param name="bShowProgress">Advance the meter one step a respondent and let the user cancel</param>
		/// <returns>False if the user canceled</returns>
		public bool Read(IStatus IStatus, bool bShowProgress)
		{
			bool bProgress = bShowProgress && IStatus != null;
			bool bConstantSum = IsConstantSumData(strFileName);

			oRespondents.Clear();
			TextFileReader filData = new TextFileReader(strFileName);
			try
			{
				if (bProgress)
					IStatus.Begin();
				while (filData.PeekToken())
				{
					CBCRespondent oResp = new CBCRespondent(filData, bConstantSum);
					oRespondents.Add(oResp);
					if (bProgress)
					{
						IStatus.IncrementPosition(string.Format("Reading respondent {0}...", oResp.RespondentNumber));
						if (IStatus.CheckForCancel())
							return false;
					}
				}
			}
			finally
			{
				filData.Close();
				if (bProgress)
					IStatus.End();
			}
			return true;
		}

		/// <summary>
		/// Releases the respondents read.
		/// </summary>
		public void Close()
		{
			oRespondents.Clear();
		}

		/// <summary>
		/// A text summary of the data: counts, the None option, unanswered tasks, and for each
		/// attribute how often each level was shown and chosen (the sum of the responses of the
		/// concepts showing it).
		/// </summary>
		public string Analyze()
		{
			int iAttributes = 0;
			int iMinTasks = int.MaxValue, iMaxTasks = 0;
			int iMinConcepts = int.MaxValue, iMaxConcepts = 0;
			int iUnanswered = 0;
			foreach (CBCRespondent oResp in oRespondents)
			{
				iAttributes = Math.Max(iAttributes, oResp.NumAttsPerConcept);
				iMinTasks = Math.Min(iMinTasks, oResp.NumTasks);
				iMaxTasks = Math.Max(iMaxTasks, oResp.NumTasks);
				foreach (ChoiceTask oTask in oResp.Tasks)
				{
					iMinConcepts = Math.Min(iMinConcepts, oTask.NumConcepts);
					iMaxConcepts = Math.Max(iMaxConcepts, oTask.NumConcepts);
					double dSum = 0;
					foreach (double dResponse in oTask.Responses)
						dSum += dResponse;
					if (dSum == 0)
						iUnanswered++;
				}
			}

			// For each attribute: level value -> { times shown, times chosen }
			SortedList[] aoLevels = new SortedList[iAttributes];
			for (int a = 0; a < iAttributes; a++)
				aoLevels[a] = new SortedList();
			foreach (CBCRespondent oResp in oRespondents)
				foreach (ChoiceTask oTask in oResp.Tasks)
					for (int c = 0; c < GetProductConceptCount(oTask); c++)
						for (int a = 0; a < oTask.NumAttsPerConcept; a++)
						{
							double[] adCounts = (double[])aoLevels[a][oTask.Concepts[c, a]];
							if (adCounts == null)
							{
								adCounts = new double[2];
								aoLevels[a].Add(oTask.Concepts[c, a], adCounts);
							}
							adCounts[0]++;
							adCounts[1] += oTask.Responses[c];
						}

			StringBuilder strSummary = new StringBuilder();
			strSummary.AppendFormat("Data file: {0}\n", strFileName);
			strSummary.AppendFormat("Respondents: {0}\n", oRespondents.Count);
			strSummary.AppendFormat("Tasks per respondent: {0}\n", FormatRange(iMinTasks, iMaxTasks));
			strSummary.AppendFormat("Concepts per task: {0}\n", FormatRange(iMinConcepts, iMaxConcepts));
			strSummary.AppendFormat("Attributes: {0}\n", iAttributes);
			strSummary.AppendFormat("None option: {0}\n", NoneOption);
			strSummary.AppendFormat("Unanswered tasks: {0}\n", iUnanswered);
			for (int a = 0; a < iAttributes; a++)
			{
				strSummary.AppendFormat("\nAttribute {0}\n", a + 1);
				for (int i = 0; i < aoLevels[a].Count; i++)
				{
					double[] adCounts = (double[])aoLevels[a].GetByIndex(i);
					strSummary.AppendFormat("  Level {0}: shown {1}, chosen {2}\n", aoLevels[a].GetKey(i), adCounts[0], adCounts[1]);
				}
			}
			return strSummary.ToString();
		}

		/// <summary>
		/// Finds an attribute table in the data: the number of attributes per concept, and for
		/// each the highest value in its column (the number of levels). An attribute is Part Worth
		/// when every value is a whole number, else User-specified. None rows are left out.
		/// </summary>
		public void BuildAttributeTable(out int iVariables, out int[] aiVariableCardinality, out AttributeCodingMethod[] aCoding)
		{
			iVariables = 0;
			foreach (CBCRespondent oResp in oRespondents)
				iVariables = Math.Max(iVariables, oResp.NumAttsPerConcept);

			double[] adMax = new double[iVariables];
			aCoding = new AttributeCodingMethod[iVariables];
			foreach (CBCRespondent oResp in oRespondents)
				foreach (ChoiceTask oTask in oResp.Tasks)
					for (int c = 0; c < GetProductConceptCount(oTask); c++)
						for (int a = 0; a < oTask.NumAttsPerConcept; a++)
						{
							adMax[a] = Math.Max(adMax[a], oTask.Concepts[c, a]);
							if (oTask.Concepts[c, a] != Math.Floor(oTask.Concepts[c, a]))
								aCoding[a] = AttributeCodingMethod.UserSpecified;
						}

			aiVariableCardinality = new int[iVariables];
			for (int a = 0; a < iVariables; a++)
				aiVariableCardinality[a] = (int)adMax[a];
		}

		/// <summary>
		/// A task list with one included task, "Task n", for each task in the data.
		/// </summary>
		public ChoiceTaskList BuildChoiceTaskList()
		{
			int iTasks = 0;
			foreach (CBCRespondent oResp in oRespondents)
				iTasks = Math.Max(iTasks, oResp.NumTasks);

			ChoiceTaskList oTaskList = new ChoiceTaskList();
			for (int i = 0; i < iTasks; i++)
				oTaskList.Add(new ChoiceTaskList.ChoiceTaskListItem(string.Format("Task {0}", i + 1), ChoiceTaskType.Random, true));
			return oTaskList;
		}

		/// <summary>
		/// True for an existing .cho or .chs file whose first header can be read.
		/// </summary>
		public static bool IsValidChoiceFile(string strFile)
		{
			string strExt = Path.GetExtension(strFile);
			if (string.Compare(strExt, ".cho", true) != 0 && string.Compare(strExt, ".chs", true) != 0)
				return false;
			ChoiceTaskNoneOption enumNone;
			return ReadFirstNoneOption(strFile, out enumNone);
		}

		public static bool IsConstantSumData(string strFile)
		{
			return (string.Compare(Path.GetExtension(strFile), ".chs", true) == 0);
		}

		/// <summary>
		/// The None flag of the first header, without reading the whole file; None when the file
		/// can't be read.
		/// </summary>
		public static ChoiceTaskNoneOption GetQuickNoneOption(string strFile)
		{
			ChoiceTaskNoneOption enumNone;
			ReadFirstNoneOption(strFile, out enumNone);
			return enumNone;
		}

		private static bool ReadFirstNoneOption(string strFile, out ChoiceTaskNoneOption enumNone)
		{
			enumNone = ChoiceTaskNoneOption.None;
			try
			{
				TextFileReader filData = new TextFileReader(strFile);
				try
				{
					for (int i = 0; i < 4; i++)
						filData.ReadInt32();
					enumNone = (ChoiceTaskNoneOption)filData.ReadInt32();
				}
				finally
				{
					filData.Close();
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The concepts of a task without its None row
		/// </summary>
		private static int GetProductConceptCount(ChoiceTask oTask)
		{
			if (oTask.NoneOption == ChoiceTaskNoneOption.Present || oTask.NoneOption == ChoiceTaskNoneOption.Ignored)
				return oTask.NumConcepts - 1;
			return oTask.NumConcepts;
		}

		private static string FormatRange(int iMin, int iMax)
		{
			if (iMin >= iMax)
				return iMax.ToString();
			return string.Format("{0} to {1}", iMin, iMax);
		}
	}
}
