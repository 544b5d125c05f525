/*
 * Keeps an ordered list of task entries, each with a label, a type and an include flag. Tasks is
 * the property that XmlSerializer reads and writes; the indexer and the counts are marked
 * XmlIgnore.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace BelraTro.BraleRia
{
	public class ChoiceTaskList
	{
		public class ChoiceTaskListItem
		{
			public string TaskLabel;
			public ChoiceTaskType TaskType;
			public bool IncludeTask;

			public ChoiceTaskListItem()
			{
			}

			public ChoiceTaskListItem(string strLabel, ChoiceTaskType enumType, bool bInclude)
			{
				TaskLabel = string.Copy(strLabel);
				TaskType = enumType;
				IncludeTask = bInclude;
			}
		}

		private ArrayList aoTaskInfo = new ArrayList();

		public ChoiceTaskListItem[] Tasks
		{
			get
			{
                // Returns an empty array rather than null, and a copy of the list otherwise.
                if (aoTaskInfo.Count == 0)
                {
                    return new ChoiceTaskList.ChoiceTaskListItem[0];
                }
				ChoiceTaskListItem[] aoTasks = new ChoiceTaskListItem[aoTaskInfo.Count];
				aoTaskInfo.CopyTo(aoTasks);
				return aoTasks;
			}
			set
			{
				// Appends to the existing entries instead of replacing them, so assigning twice
				// doubles the list.
				foreach (ChoiceTaskListItem oTask in value)
				{
					Add(oTask);
				}
			}
		}

        [XmlIgnore]
        public ChoiceTaskListItem this[int iIdx]
        {
            get { return (ChoiceTaskListItem)aoTaskInfo[iIdx]; }
            set { aoTaskInfo[iIdx] = value; }
        }

        [XmlIgnore]
        public int TaskCount
        {
            get { return aoTaskInfo.Count; }
        }

        [XmlIgnore]
        public int IncludedTaskCount
        {
            // Counts only entries whose IncludeTask is set; fixed tasks read by ATTFile have it
            // cleared.
            get 
            {
                int iCount=0;
                foreach (ChoiceTaskListItem o in aoTaskInfo)
                {
                    if (o.IncludeTask)
                        iCount++;
                }
                return iCount;
            }
        }

		public ChoiceTaskList()
		{
		}

		/// <summary>
		/// Returns the index from ArrayList.Add, which is the new entry's position.
		/// </summary>
		public int Add(ChoiceTaskListItem item)
		{
			return (aoTaskInfo.Add(item));
		}

		public void Remove(int iTask)
		{
			aoTaskInfo.RemoveAt(iTask);
		}

		public void RemoveAll()
		{
			aoTaskInfo.Clear();
		}
	}
}
