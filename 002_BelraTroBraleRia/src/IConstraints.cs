using System;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Type of constraint
	/// </summary>
	public enum ConstraintType
	{	Level,				/// 0 Level based constraint
		/// <summary>
		/// LinearZero is 1, between Level (0) and TwoLinears (2). Inserting or reordering
		/// members shifts the integer values that any cast or stored value relies on.
		/// </summary>
		LinearZero,			/// 1 Linear combination of a attribute's levels compared to zero
		/// <summary>
		/// TwoLinears is the only type that relates two attributes. Its getter and setter each take
		/// two attribute indices around a single comparator.
		/// </summary>
		TwoLinears			/// 2 Linear combination of two attributes' levels compared with each other
	};

	/// <summary>
	/// Only two comparators exist, so no constraint type expresses equality. GreaterThan has the
	/// implicit value 0 and LessThan has 1.
	/// </summary>
	public enum ConstraintComparator
	{	GreaterThan,		/// 0 >, usually LHS > RHS
		/// <summary>
		/// The trailing comments say "usually" because what counts as the left or right side
		/// depends on the constraint type. For LinearZero, the right side is zero.
		/// </summary>
		LessThan			/// 1 <, usually LHS < RHS
	};

	/// <summary>
	/// Interface for defining a multinomial logit model
	/// </summary>
	public interface IConstraints
	{
		/// <summary>
		/// Get the current defined set of constraints
		/// </summary>
		int					GetConstraintCount();

		/// <summary>
		/// Get the type of a constraint
		/// </summary>
		ConstraintType		GetConstraintType(int iIdx);

		/// <summary>
		/// Get a level-level constraint
		/// </summary>
		void				GetLevelConstraint(int iIdx, out int iAtt, out int iLev1, out int iLev2);

		/// <summary>
		/// Set a level-level constraint
		/// </summary>
		bool				SetLevelConstraint(int iIdx, int iAtt, int iLev1, int iLev2);

		/// <summary>
		/// Add a level-level constraint
		/// </summary>
		bool				AddLevelConstraint(int iAtt, int iLev1, int iLev2);

		/// <summary>
		/// Get a linear vs zero constraint
		/// </summary>
		void				GetLinearZeroConstraint(int iIdx, out int iAtt, out ConstraintComparator comparator);

		/// <summary>
		/// Set a linear vs zero constraint
		/// </summary>
		bool				SetLinearZeroConstraint(int iIdx, int iAtt, ConstraintComparator comparator);

		/// <summary>
		/// Add a linear vs zero constraint
		/// </summary>
		bool				AddLinearZeroConstraint(int iAtt, ConstraintComparator comparator);

		/// <summary>
		/// Get a linear vs linear constraint
		/// </summary>
		void				GetTwoLinearsConstraint(int iIdx, out int iAtt1, out ConstraintComparator comparator, out int iAtt2);

		/// <summary>
		/// Set a linear vs linear constraint
		/// </summary>
		bool				SetTwoLinearsConstraint(int iIdx, int iAtt1, ConstraintComparator comparator, int iAtt2);

		/// <summary>
		/// Add a linear vs linear constraint
		/// </summary>
		bool				AddTwoLinearsConstraint(int iAtt1, ConstraintComparator comparator, int iAtt2);

		/// <summary>
		/// Delete a constraint
		/// </summary>
		bool				RemoveConstraint(int iIdx);
	}
}
