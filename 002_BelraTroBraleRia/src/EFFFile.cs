/*
 * Reads an effects file. The first line lists which attributes get main effects and how each is
 * coded, and the remaining integers are read in pairs as attribute interactions. Main-effect
 * attribute numbers are kept as written, while interaction attributes are shifted to zero-based
 * indexes.
 */
using System;
using System.Collections;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Implements a wrapper to the native EFF file structure.
	/// </summary>
	internal class EFFFile : ImportFile
	{
		public struct EFFFileInfo
		{
			public int Attribute;
			public AttributeCodingMethod Coding;

			public EFFFileInfo(int iAtt, AttributeCodingMethod enumCoding)
			{
				Attribute = iAtt;
				Coding = enumCoding;
			}
		}

		/// <summary>
		/// Set when the first line contains a 0 token.
		/// </summary>
		private bool bEstimateNone = false;

		private ArrayList aoMainEffects = new ArrayList();
		private ArrayList aoInteractions = new ArrayList();

		public EFFFile.EFFFileInfo[] MainEffects
		{
			get 
			{
				EFFFileInfo[] aoEffs = new EFFFileInfo[aoMainEffects.Count];
				aoMainEffects.CopyTo(aoEffs);
				return aoEffs;
			}
		}

		public AttributeInteraction[] Interactions
		{
			get
			{
				AttributeInteraction[] aoInts = new AttributeInteraction[aoInteractions.Count];
				aoInteractions.CopyTo(aoInts);
				return aoInts;
			}
		}

		public bool EstimateNone
		{
			get { return bEstimateNone; }
		}
	
		public EFFFile()
		{
		}

		public EFFFile(string strFileName)
		{
			Open(strFileName);
			Read();
		}

		public void Read()
		{
			try
			{
				// An empty separator array splits on whitespace.
				string[] astrVEffs = filData.ReadLine().Split(new char[] {});
				foreach (string strEff in astrVEffs)
				{
					// Example: "1 -2 #3 0" gives attribute 1 part-worth, 2 linear and 3
					// user-specified coding, and turns on EstimateNone.
					if (strEff.StartsWith("-"))
					{
						aoMainEffects.Add(new EFFFileInfo(Convert.ToInt32(strEff.Remove(0, 1)), AttributeCodingMethod.Linear));
					}
					else if (strEff.StartsWith("#"))
					{
						aoMainEffects.Add(new EFFFileInfo(Convert.ToInt32(strEff.Remove(0, 1)), AttributeCodingMethod.UserSpecified));
					}
					else if (Convert.ToInt32(strEff) > 0)
					{
						aoMainEffects.Add(new EFFFileInfo(Convert.ToInt32(strEff), AttributeCodingMethod.PartWorth));
					}
					else if (Convert.ToInt32(strEff) == 0)
					{
						bEstimateNone = true;
					}
					else
					{
						throw(new System.IO.IOException(string.Format("There was an error reading the eff file.  The text '{0}' was not valid.", strEff)));
					}
				}

				while (filData.PeekToken())
				{
					// A pair such as "1 2" becomes interaction (0, 1).
					int iAtt1 = filData.ReadInt32();
					int iAtt2 = filData.ReadInt32();

					// Subtract one from the attribute indexes to convert it to a zero base.
					aoInteractions.Add(new AttributeInteraction(iAtt1 - 1, iAtt2  - 1));
				}
			}
			finally
			{
				Close();
			}
		}
	}
}
