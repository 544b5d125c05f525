/*
 * Holds an ordered list of constraints plus an Enabled flag that starts false. Constraints and
 * Enabled are the properties XmlSerializer handles; the indexer and count are marked XmlIgnore.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace BelraTro.BraleRia
{
	public class ConstraintList
	{
		private ArrayList aoConstraints = new ArrayList();
		private bool bEnabled=false;


		public Constraint[] Constraints
		{
			get 
			{
                // An empty array, never null, when the list is empty.
                if (aoConstraints.Count == 0)
                {
                    return new Constraint[0];
                }
				Constraint[] aoConstraint = new Constraint[aoConstraints.Count];
				aoConstraints.CopyTo(aoConstraint);
				return aoConstraint;
			}
			set
			{
				// Appends rather than replaces, so entries already present remain.
				foreach (Constraint oConstraint in value)
				{
					Add(oConstraint);
				}
			}
		}

		public bool Enabled
		{
			get { return bEnabled; }
			set 
            {
                bEnabled = value;
            }
		}

        [XmlIgnore]
        public Constraint this[int iIdx]
        {
            get { return (Constraint)aoConstraints[iIdx]; }
            set { aoConstraints[iIdx] = value; }
        }

        [XmlIgnore]
        public int ConstraintCount
        {
            get { return aoConstraints.Count; }
        }

		public ConstraintList()
		{
		}

		/// <summary>
		/// Returns the new entry's index.
		/// </summary>
		public int Add(Constraint item)
		{
			return (aoConstraints.Add(item));
		}

		public void Remove(int iIdx)
		{
			aoConstraints.RemoveAt(iIdx);
		}
	}
}
