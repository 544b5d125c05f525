/*
 * Reads every integer in a file, in order, into a list of tasks to include. TasksToInclude returns
 * the list as a new array, which is empty when the file had no tokens.
 */
using System;
using System.Collections;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Implements a wrapper to the native SUB file structure.
	/// </summary>
	internal class SUBFile : ImportFile
	{
		private ArrayList aoFilter = new ArrayList();

		public int[] TasksToInclude
		{
			get
			{
				int[] aoTasks = new int[aoFilter.Count];
				aoFilter.CopyTo(aoTasks);
				return aoTasks;
			}
		}

		public SUBFile()
		{
		}

		public SUBFile(string strFileName)
		{
			Open(strFileName);
			Read();
		}

		public void Read()
		{
			try
			{
				while (filData.PeekToken())
				{
					aoFilter.Add(filData.ReadInt32());
				}
			}
			finally
			{
				Close();
			}
		}
	}
}
