using System;
using System.Collections;
using System.Globalization;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Implements a wrapper to the native ATT file structure.
	/// </summary>
	internal class ATTFile : ImportFile
	{
		/// <summary>
		/// Attributes in file order; ReadAttSection addresses them by position, so this order must
		/// match the "/@" section.
		/// </summary>
		private ArrayList aoAttributes = new ArrayList();
		private ChoiceTaskList oTaskList = new ChoiceTaskList();

		public const string Extension = "att";

		public Attribute[] Attributes
		{
			get
			{
				// Null rather than an empty array when no attribute was read, so callers must
				// check for it.
				if (aoAttributes.Count == 0)
				{
					return null;
				}
				
				// The array is new, but the Attribute objects in it are the stored ones.
				Attribute[] aoAtts = new Attribute[aoAttributes.Count];
				aoAttributes.CopyTo(aoAtts);
				return aoAtts;
			}
		}

		public ChoiceTaskList TaskList
		{
			get
			{
				// Null as well when no question list section filled the list.
				if (oTaskList.TaskCount == 0)
				{
					return null;
				}
				return oTaskList;
			}
		}

		public ATTFile()
		{
		}

		public ATTFile(string strFileName)
		{
			Open(strFileName);
			Read();
		}

		public void Read()
		{
			// Only the attributes are cleared here; the task list is reset by ReadQListSection
			// when a "/$" line is found.
			aoAttributes.Clear();

			string strLine = string.Empty;
			bool bFound = true;

			try
			{
				while (bFound)
				{
					// Null means end of file and ends the loop; blank lines between blocks fall
					// through every branch and are skipped.
					strLine = filData.ReadLine();
					if (strLine == null)
					{
						bFound = false;
					}
					else if (strLine.StartsWith("/@"))
					{
						ReadAttSection();
					}
					else if (strLine.StartsWith("/$"))
					{
						ReadQListSection();
					}
					else if (strLine.StartsWith("/*"))
					{
						ReadConditionalPriceSection();
					}
					else if (strLine.Length > 0)
					{
						aoAttributes.Add(ReadAttribute(strLine));
					}
				}
			}
			finally
			{
				// Close runs even when a section throws, so malformed input still releases the
				// file.
				Close();
			}
		}

		/// <summary>
		/// Reads one attribute block. Consecutive non-blank lines join with spaces into one level
		/// label, a single blank line starts the next level, and two blank lines in a row or end of
		/// file end the block. A first line of "/+" or "/-" only sets the rank order; any other
		/// first line becomes the start of the first level's text. Example: "/+", "Red", "",
		/// "Blue", "", "" yields levels "Red" and "Blue".
		/// </summary>
		private Attribute ReadAttribute(string strFirstLine)
		{
			Attribute oAttribute = new Attribute();

			string strLabel = string.Empty;
			if (strFirstLine.StartsWith("/+"))
			{
				oAttribute.RankOrder = AttributeRankOrder.BestToWorst;
			}
			else if (strFirstLine.StartsWith("/-"))
			{
				oAttribute.RankOrder = AttributeRankOrder.WorstToBest;
			}
			else
			{
				strLabel = strFirstLine;
			}

			// i counts the blank lines seen since the last non-blank one and is reset to 0 when a
			// new level begins.
			int i = 0;
			while (i < 2)
			{
				string strLine = filData.ReadLine();
				if (strLine == null)
				{
					break;
				}
				strLine = strLine.Trim();
				if (strLine.Length > 0)
				{
					if (i == 0)
					{
						// TrimStart drops the leading space left when the label is still empty, as
						// after a "/+" line.
						strLabel = (strLabel + " " + strLine).TrimStart();
					}
					else
					{
						// A non-blank line after exactly one blank line closes the current level;
						// each level starts with value 0 until the "/@" section fills it.
						oAttribute.AddLevel(new AttributeLevel(strLabel, 0));
						strLabel = strLine;
						i = 0;
					}
				}
				else
				{
					i++;
				}
			}
			// Adds the last pending level; a block that ends right after "/+" leaves an empty
			// label and adds no level.
			if (strLabel.Length > 0)
			{
				oAttribute.AddLevel(new AttributeLevel(strLabel, 0));
			}

			return (oAttribute);
		}

		/// <summary>
		/// Reads a count line that must equal the number of attributes already collected. Then it
		/// reads two lines per attribute: "&lt;level count&gt; &lt;label&gt;", which sets the
		/// attribute label, and a line of level values that replace the zeros set by ReadAttribute.
		/// Any count mismatch throws.
		/// </summary>
		private void ReadAttSection()
		{
			// An end of file here throws the message below.
			string strLine = filData.ReadLine();
			if ((strLine == null) || (strLine.Trim().Length == 0))
			{
				throw(new Exception("There was an error reading attribute information in the attribute section."));
			}

			int iLines = Convert.ToInt32(strLine); 
			if (iLines != aoAttributes.Count)
			{
				throw(new Exception("The number of attributes in the attribute section does not match the number of attributes read."));
			}

			for (int i = 0; i < iLines; i++)
			{
				strLine = filData.ReadLine().Trim();
				// Splits only at the first space, so the label may itself contain spaces.
				string[] aoStrings = strLine.Split(new char[] {' '}, 2);
				if (aoStrings.Length != 2)
				{
					throw(new Exception("There was an error reading attribute information in the attribute section."));
				}
				int iLevels = Convert.ToInt32(aoStrings[0]);
				((Attribute)aoAttributes[i]).Label = aoStrings[1].Trim();
				if (iLevels != ((Attribute)aoAttributes[i]).LevelCount)
				{
					throw(new Exception("The number of levels for an attribute in the attribute section does not match the number of levels read."));
				}

				strLine = filData.ReadLine().Trim();
				string[] astrLevelValues = strLine.Split(new char[] {' '});
				int iBufferIdx = 0;
				foreach (string strLevelValue in astrLevelValues)
				{
					// Empty tokens from repeated spaces are skipped so they do not take a level
					// slot; values parse in invariant culture, with a period as decimal point.
					if (strLevelValue.Length > 0)
					{
						((Attribute)aoAttributes[i])[iBufferIdx].Value = Convert.ToDouble(strLevelValue, CultureInfo.InvariantCulture);
						iBufferIdx++;
					}
				}
				// A values line with fewer numbers than the attribute has levels is rejected here.
				if (iBufferIdx != iLevels)
				{
					throw(new Exception("The number of level values for an attribute in the attribute section does not match the number of levels read."));
				}
			}
		}

		/// <summary>
		/// Reads a task count and then one "label type" line per task, replacing any tasks already
		/// in the list.
		/// </summary>
		private void ReadQListSection()
		{
			string strLine = filData.ReadLine();
			if ((strLine == null) || (strLine.Trim().Length == 0))
			{
				throw(new Exception("There was an error reading information in the question list section."));
			}

			int iLines = Convert.ToInt32(strLine); 

			oTaskList.RemoveAll();

			for (int i = 0; i < iLines; i++)
			{
				strLine = filData.ReadLine().Trim();
				// Splits on single spaces, so label and type must be separated by exactly one
				// space.
				string[] aoStrings = strLine.Split(new char[] {' '});
				if (aoStrings.Length != 2)
				{
					throw(new Exception("There was an error reading information in the question list section."));
				}

				// create a ChoiceTaskListItem variable for this task (setting random and include to true)
				ChoiceTaskList.ChoiceTaskListItem oTaskListItem = new ChoiceTaskList.ChoiceTaskListItem(aoStrings[0], ChoiceTaskType.Random, true);

				// adjust the task type
				if (aoStrings[1].CompareTo("CHOICE_TASK_FIXED") == 0)  // fixed task
				{
					// Only the exact text "CHOICE_TASK_FIXED" marks a fixed task; any other type
					// text leaves the task Random.
					oTaskListItem.TaskType = ChoiceTaskType.Fixed;
				}

				// adjust the include task flag and skip fixed tasks
				if (oTaskListItem.TaskType == ChoiceTaskType.Fixed)
				{
					// Fixed tasks stay in the list but are excluded, and their definition lines
					// are consumed: the first token of the next line gives how many lines follow,
					// so "3" skips the three lines after it.
					oTaskListItem.IncludeTask = false;

					// skip fixed tasks
					strLine = filData.ReadLine().Trim();
					string[] astrFixedTasks = strLine.Split(new char[] { ' ' });
					int iFixedTasks = Convert.ToInt32(astrFixedTasks[0]);
					for (int iFixedCtr = 0; iFixedCtr < iFixedTasks; iFixedCtr++)
						filData.ReadLine();
				}

				// add this task to the list
				oTaskList.Add(oTaskListItem);
			}
		}

		/// <summary>
		/// Conditional prices are not stored; the lines are only consumed, up to a blank line or
		/// end of file, so Read resumes after the section.
		/// </summary>
		private void ReadConditionalPriceSection()
		{
			// an empty line marks the end of the conditional price list
			string strLine = filData.ReadLine();
			while ((strLine != null) && (strLine.Trim().Length > 0))
				strLine = filData.ReadLine();
		}
	}
}
