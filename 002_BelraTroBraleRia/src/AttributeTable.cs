using System;
using System.Xml.Serialization;
using System.Collections;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// The attributes of a project and the interactions between them. Interactions hold 0-based
	/// attribute indexes.
	/// </summary>
	public class AttributeTable
	{
		private ArrayList aoAttributes = new ArrayList();
		private ArrayList aoInteractions = new ArrayList();

		public Attribute[] Attributes
		{
			get
			{
				Attribute[] aoAtts = new Attribute[aoAttributes.Count];
				aoAttributes.CopyTo(aoAtts);
				return aoAtts;
			}
			// The setters append, so that XML deserialization can fill the lists.
			set
			{
				AddAttributeArray(value);
			}
		}

		/// <summary>
		/// The array is a copy, but its elements are the stored interactions, so changing one
		/// changes the table.
		/// </summary>
		public AttributeInteraction[] Interactions
		{
			get
			{
				AttributeInteraction[] aoInts = new AttributeInteraction[aoInteractions.Count];
				aoInteractions.CopyTo(aoInts);
				return aoInts;
			}
			set
			{
				foreach (AttributeInteraction oInteraction in value)
				{
					AddInteraction(oInteraction);
				}
			}
		}

		[XmlIgnore]
		public Attribute this[int iAtt]
		{
			get { return (Attribute)aoAttributes[iAtt]; }
		}

		[XmlIgnore]
		public int AttributeCount
		{
			get { return aoAttributes.Count; }
		}

		[XmlIgnore]
		public int InteractionCount
		{
			get { return aoInteractions.Count; }
		}

		[XmlIgnore]
		public bool AttributeLevelValuesInitialized
		{
			get
			{
				foreach (Attribute oAtt in aoAttributes)
				{
					if (!oAtt.LevelValuesInitialized)
						return false;
				}
				return true;
			}
		}

		[XmlIgnore]
		public bool AttributeLabelsInitialized
		{
			get
			{
				foreach (Attribute oAtt in aoAttributes)
				{
					if (oAtt.Label == null || oAtt.Label.Length == 0)
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// The number of parameters to estimate, None left out: a part-worth attribute gives one
		/// for each level but one, a linear or user-specified attribute one, an excluded attribute
		/// none, and an interaction the product of its two attributes' counts.
		/// </summary>
		[XmlIgnore]
		public int VariableCount
		{
			get
			{
				int iCount = 0;
				foreach (Attribute oAtt in aoAttributes)
				{
					iCount += GetVariableCount(oAtt);
				}
				foreach (AttributeInteraction oIac in aoInteractions)
				{
					// Interactions with an attribute that does not exist are ignored.
					if (oIac.Attribute1 >= 0 && oIac.Attribute1 < aoAttributes.Count &&
						oIac.Attribute2 >= 0 && oIac.Attribute2 < aoAttributes.Count)
						iCount += GetVariableCount(this[oIac.Attribute1]) * GetVariableCount(this[oIac.Attribute2]);
				}
				return iCount;
			}
		}

		public AttributeTable()
		{
		}

		public int AddAttribute(Attribute oAttribute)
		{
			return (aoAttributes.Add(oAttribute));
		}

		public void AddAttributeArray(Attribute[] aoAtts)
		{
			aoAttributes.AddRange(aoAtts);
		}

		public void RemoveAttribute(int iAtt)
		{
			aoAttributes.RemoveAt(iAtt);
		}

		/// <summary>
		/// An interaction equal to one already in the table is not added again.
		/// </summary>
		/// <returns>True if the interaction was added</returns>
		public bool AddInteraction(AttributeInteraction oInteraction)
		{
			if (aoInteractions.Contains(oInteraction))
				return false;
			aoInteractions.Add(oInteraction);
			return true;
		}

		public void RemoveInteraction(int iIdx)
		{
			aoInteractions.RemoveAt(iIdx);
		}

		private static int GetVariableCount(Attribute oAtt)
		{
			switch (oAtt.CodingMethod)
			{
				case AttributeCodingMethod.PartWorth:		return Math.Max(oAtt.LevelCount - 1, 0);
				case AttributeCodingMethod.Linear:			return 1;
				case AttributeCodingMethod.UserSpecified:	return 1;
				default:									return 0;
			}
		}
	}
}
