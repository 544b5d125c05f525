/*
 * Defines utility constraints of three kinds that share a comparator and a read-only Type. Each
 * subclass sets Type in both of its constructors, so objects that XmlSerializer creates through
 * the parameterless constructor still report their kind. The XmlInclude attributes let the
 * serializer handle the subclasses wherever a Constraint is declared.
 */
using System;
using System.Xml.Serialization;

namespace BelraTro.BraleRia
{
	[XmlInclude(typeof(LevelConstraint)), 
	XmlInclude(typeof(TwoLinearsConstraint)), 
	XmlInclude(typeof(LinearZeroConstraint))]
	public abstract class Constraint
	{
		protected ConstraintType enumType;
		private ConstraintComparator enumComparator;

		public ConstraintComparator Comparator
		{
			get { return enumComparator; }
			set { enumComparator = value; }
		}

        /// <summary>
        /// Not serialized; it is restored by the subclass constructor instead.
        /// </summary>
        [XmlIgnore]
        public ConstraintType Type
        {
            get { return enumType; }
        }

		/// <summary>
		/// A third field of 0 gives a LinearZero constraint on attribute iField1: GreaterThan when
		/// iField2 is positive, LessThan otherwise, including 0. Any other third field gives a
		/// Level constraint. Example: (3, -1, 0) is attribute 3 LessThan; (2, 1, 4) is attribute 2
		/// with levels 1 and 4. Import never produces TwoLinears.
		/// </summary>
		public static Constraint Import(int iField1, int iField2, int iField3)
		{
			if (iField3 == 0)  // linear constraint
			{
				return (new LinearZeroConstraint(iField1, (iField2 > 0 ? ConstraintComparator.GreaterThan : ConstraintComparator.LessThan)));
			}
			else  // level constraint
			{
				return (new LevelConstraint(iField1, iField2, iField3));
			}
		}
	}

	public class LevelConstraint : Constraint
	{
		private int iAtt;
		private int iLev1;
		private int iLev2;

		public int Attribute
		{
			get {return iAtt;}
			set {iAtt = value;}
		}

		public int Level1
		{
			get {return iLev1;}
			set {iLev1 = value;}
		}

		public int Level2
		{
			get {return iLev2;}
			set {iLev2 = value;}
		}

		public LevelConstraint()
		{
			enumType = ConstraintType.Level;
			// Level constraints start as GreaterThan in both constructors; only the public setter
			// changes that.
			Comparator = ConstraintComparator.GreaterThan;
		}

		public LevelConstraint(int iAtt, int iLev1, int iLev2)
		{
			enumType = ConstraintType.Level;
			Comparator = ConstraintComparator.GreaterThan;
			this.iAtt = iAtt;
			this.iLev1 = iLev1;
			this.iLev2 = iLev2;
		}
	}

	public class LinearZeroConstraint : Constraint
	{
		private int iAtt;

		public int Attribute
		{
			get {return iAtt;}
			set {iAtt = value;}
		}

		public LinearZeroConstraint()
		{
			enumType = ConstraintType.LinearZero;
		}

		public LinearZeroConstraint(int iAtt, ConstraintComparator enumComparator)
		{
			enumType = ConstraintType.LinearZero;
			Comparator = enumComparator;
			this.iAtt = iAtt;
		}
	}

	public class TwoLinearsConstraint : Constraint
	{
		private int iAtt1;
		private int iAtt2;

		public int Attribute1
		{
			get {return iAtt1;}
			set {iAtt1 = value;}
		}

		public int Attribute2
		{
			get {return iAtt2;}
			set {iAtt2 = value;}
		}

		public TwoLinearsConstraint()
		{
			enumType = ConstraintType.TwoLinears;
		}
		
		public TwoLinearsConstraint(int iAtt1, ConstraintComparator enumComparator, int iAtt2)
		{
			enumType = ConstraintType.TwoLinears;
			Comparator = enumComparator;
			this.iAtt1 = iAtt1;
			this.iAtt2 = iAtt2;
		}
	}
}
