/*
 * Reads respondent filter lines of the form "variable operator value" and collects them, in file
 * order, in FilterList, the same instance the property returns.
 */
using System;
using System.Globalization;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Implements a wrapper to the native QAL file structure.
	/// </summary>
	internal class QALFile : ImportFile
	{
		private RespondentFilterList oFilterList = new RespondentFilterList();

		public RespondentFilterList FilterList
		{
			get { return oFilterList; }
		}
	
		public QALFile()
		{
		}

		public QALFile(string strFileName)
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
					// Parts are taken by position, so a single space must separate them; "4 > 2.5"
					// filters variable 4 above 2.5.
					string[] aoParts = filData.ReadLine().Split(new char[] {});
					// Lines with any operator other than "=", ">" or "<" are skipped without
					// error.
					if (aoParts[1] == "=")
					{
						// Values parse in invariant culture, so a period is the decimal separator.
						oFilterList.Add(new RespondentFilter(Convert.ToInt32(aoParts[0]), RespondentFilterComparator.Equal, Convert.ToDouble(aoParts[2], CultureInfo.InvariantCulture))); 
					}
					else if (aoParts[1] == ">")
					{
						oFilterList.Add(new RespondentFilter(Convert.ToInt32(aoParts[0]), RespondentFilterComparator.GreaterThan, Convert.ToDouble(aoParts[2], CultureInfo.InvariantCulture))); 
					}
					else if (aoParts[1] == "<")
					{
						oFilterList.Add(new RespondentFilter(Convert.ToInt32(aoParts[0]), RespondentFilterComparator.LessThan, Convert.ToDouble(aoParts[2], CultureInfo.InvariantCulture))); 
					}
				}
			}
			finally
			{
				Close();
			}
		}
	}
}
