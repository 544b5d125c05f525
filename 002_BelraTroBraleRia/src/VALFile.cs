/*
 * Reads a values file as pairs of lines, a label followed by a line of numbers, and stores one
 * VALFileInfo per pair in file order.
 */
using System;
using System.Collections;
using System.Globalization;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Implements a wrapper to the native VAL file structure.
	/// </summary>
	internal class VALFile : ImportFile
	{
		public struct VALFileInfo
		{
			public string Label;
			public double[] Values;
		};

		private ArrayList aoLevelValues = new ArrayList();

		/// <summary>
		/// The array is new, but each entry's Values array is shared with the stored data, since
		/// copying a struct copies only the array reference.
		/// </summary>
		public VALFile.VALFileInfo[] Values
		{
			get
			{
				VALFileInfo[] aoVals = new VALFileInfo[aoLevelValues.Count];
				aoLevelValues.CopyTo(aoVals);
				return aoVals;
			}
		}

		public VALFile()
		{
		}

		public VALFile(string strFileName)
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
					VALFileInfo oVInfo = new VALFileInfo();

					oVInfo.Label = filData.ReadLine();
					// A label on the last line, with no values line after it, throws an error
					// naming that label.
					if (!filData.PeekToken())
						throw new Exception(string.Format("The level values for the attribute '{0}' in the .val file are missing.", oVInfo.Label));

					string[] strValues = filData.ReadLine().Split(new char[] {});
					ArrayList AL = new ArrayList();
					foreach (string strValue in strValues)
					{
						// Empty parts from repeated whitespace are skipped; numbers parse in
						// invariant culture.
						if ((strValue != null) && (strValue.Trim() != null) && (strValue.Trim().Length > 0))
							AL.Add(Convert.ToDouble(strValue, CultureInfo.InvariantCulture));
					}
					oVInfo.Values = new double[AL.Count];
					AL.CopyTo(oVInfo.Values);

					aoLevelValues.Add(oVInfo);
				}
			}
			finally
			{
				Close();
			}
		}
	}
}
