using System;
using System.Xml.Serialization;
using System.Collections;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// An attribute with its coding method, rank order and levels.
	/// </summary>
	public class Attribute
	{
		private ArrayList aoLevels = new ArrayList();

		public string Label = string.Empty;
		public AttributeCodingMethod CodingMethod;
		public AttributeRankOrder RankOrder;

		public AttributeLevel[] Levels
		{
			get
			{
				AttributeLevel[] aoLevel = new AttributeLevel[aoLevels.Count];
				aoLevels.CopyTo(aoLevel);
				return aoLevel;
			}
			// Like ChoiceTaskList, the setter appends so that XML deserialization can fill the
			// list.
			set
			{
				foreach (AttributeLevel oLevel in value)
				{
					AddLevel(oLevel);
				}
			}
		}

		[XmlIgnore]
		public AttributeLevel this[int iLev]
		{
			get { return (AttributeLevel)aoLevels[iLev]; }
		}

		[XmlIgnore]
		public int LevelCount
		{
			get { return aoLevels.Count; }
		}

		/// <summary>
		/// The .att reader gives every level the value 0 until its "/@" section sets the real
		/// values, so the values count as set once any of them differs from 0.
		/// </summary>
		[XmlIgnore]
		public bool LevelValuesInitialized
		{
			get
			{
				foreach (AttributeLevel oLevel in aoLevels)
				{
					if (oLevel.Value != 0)
						return true;
				}
				return false;
			}
		}

		public Attribute()
		{
		}

		public Attribute(string strLabel, AttributeCodingMethod enumCoding, AttributeRankOrder enumRank)
		{
			Label = strLabel;
			CodingMethod = enumCoding;
			RankOrder = enumRank;
		}

		public int AddLevel(AttributeLevel oLevel)
		{
			return (aoLevels.Add(oLevel));
		}

		public void RemoveLevel(int iLev)
		{
			aoLevels.RemoveAt(iLev);
		}
	}
}
