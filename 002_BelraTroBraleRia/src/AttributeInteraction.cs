/*
 * Represents an unordered pair of integer attributes. The two-argument constructor stores the
 * smaller value first, so (5,2) and (2,5) produce the same pair, and equality, hashing and
 * ordering then treat them alike. Sorting orders by the first attribute, then the second.
 */
using System;

namespace BelraTro.BraleRia
{
    public class AttributeInteraction : IComparable
    {
        #region Public Properties

        public int Attribute1
        {
            get { return iAttribute1; }
            set { iAttribute1 = value; }
        }

        public int Attribute2
        {
            get { return iAttribute2; }
            set { iAttribute2 = value; }
        }

        #endregion

        #region Private Data
        int iAttribute1;
        int iAttribute2;

        #endregion

        #region Constructor
        public AttributeInteraction()
        {
        }

        public AttributeInteraction(int iAtt1, int iAtt2)
        {
            // When both inputs are equal, the else branch runs, and both fields get the same value
            // either way.
            if (iAtt1 < iAtt2)
            {
                iAttribute1 = iAtt1;
                iAttribute2 = iAtt2;
            }
            else
            {
                iAttribute1 = iAtt2;
                iAttribute2 = iAtt1;
            }
        }
        #endregion


        #region IComparable Members

        public int CompareTo(object obj)
        {
            AttributeInteraction other = obj as AttributeInteraction;
            // Lexicographic order with Attribute2 breaking ties, so (1,9) sorts before (2,0).
            if (Attribute1 < other.Attribute1) return -1;
            if (Attribute1 > other.Attribute1) return +1;
            if (Attribute2 < other.Attribute2) return -1;
            if (Attribute2 > other.Attribute2) return +1;
            return 0;
        }
        #endregion

        #region Equality
        public static bool Equals(AttributeInteraction ai1, AttributeInteraction ai2)
        {
            if (ReferenceEquals(ai1, ai2)) return true;
            if (ReferenceEquals(ai1, null) || ReferenceEquals(ai2, null)) return false;
            return ai1.Attribute1 == ai2.Attribute1 && ai1.Attribute2 == ai2.Attribute2;
        }

        public override bool Equals(System.Object o)
        {
            // An argument of any other type becomes null through the as cast, so the static Equals
            // returns false for it.
            return Equals(this, o as AttributeInteraction);
        }
        public override int GetHashCode()
        {
            // Multiplication binds before XOR, so (1,2) hashes to 397 ^ 2 = 399.
            return Attribute1 * 397 ^ Attribute2;
        }

        /// <summary>
        /// Two null references compare equal here, while null against a pair compares unequal.
        /// </summary>
        public static bool operator ==(AttributeInteraction ai1, AttributeInteraction ai2)
        {
            return Equals(ai1, ai2);
        }
        public static bool operator !=(AttributeInteraction ai1, AttributeInteraction ai2)
        {
            return !(ai1 == ai2);
        }
        #endregion
    }
}
