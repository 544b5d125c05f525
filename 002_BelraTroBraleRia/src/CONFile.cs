/*
 * Reads whitespace-separated integers from a constraint file in groups of three, one CONFileInfo
 * per group, in file order. The three fields have the same shape as the arguments of
 * Constraint.Import.
 */
using System;
using System.Collections;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Implements a wrapper to the native CON file structure.
	/// </summary>
	internal class CONFile : ImportFile
	{
		public struct CONFileInfo
		{
			public int Field1;
			public int Field2;
			public int Field3;

			public CONFileInfo(int iField1, int iField2, int iField3)
			{
				Field1 = iField1;
				Field2 = iField2;
				Field3 = iField3;
			}
		};

		private ArrayList aoConstraints = new ArrayList();

		public CONFile.CONFileInfo[] Constraints
		{
			get
			{
				// Returns a new array, empty rather than null when no group was read.
				CONFileInfo[] aoCons = new CONFileInfo[aoConstraints.Count];
				aoConstraints.CopyTo(aoCons);
				return aoCons;
			}
		}
		
		public CONFile()
		{
		}

		public CONFile(string strFileName)
		{
			Open(strFileName);
			Read();
		}

		public void Read()
		{
			try
			{
				// Each pass takes three integers, so the file's token count is expected to be a
				// multiple of three.
				while (filData.PeekToken())
				{
					aoConstraints.Add(new CONFile.CONFileInfo(filData.ReadInt32(), filData.ReadInt32(), filData.ReadInt32()));
				}
			}
			finally
			{
				Close();
			}
		}
	}
}
