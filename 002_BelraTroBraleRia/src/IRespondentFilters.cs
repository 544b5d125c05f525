namespace BelraTro.BraleRia
{
	/// <summary>
	/// The six comparators take the implicit values 0 to 5 in the order listed. Reordering them
	/// changes the number behind each existing filter.
	/// </summary>
	public enum RespondentFilterComparator
	{	Equal,				/// 0 LHS = RHS
		/// <summary>
		/// In each filter, the left side is the respondent variable chosen by index and the right
		/// side is the double compare value. An exact Equal or NotEqual test on that double depends
		/// on the stored value matching precisely.
		/// </summary>
		NotEqual,			/// 1 LHS != RHS
		GreaterThan,		/// 2 LHS > RHS
		LessThan,			/// 3 LHS < RHS
		GreaterThanOrEqual,	/// 4 LHS >= RHS
		LessThanOrEqual		/// 5 LHS <= RHS
	};

	/// <summary>
	/// Interface for respondent filter information
	/// </summary>
	public interface IRespondentFilters
	{
		/// <summary>
		/// Determine how many are defined
		/// </summary>
		int					GetRespondentFilterCount();

		/// <summary>
		/// Retrieve a respondent filter
		/// </summary>
		void				GetRespondentFilter(int iIdx, out int iVariable, out RespondentFilterComparator comparator, out double dCompareValue);

		/// <summary>
		/// Modify a respondent filter
		/// </summary>
		bool				SetRespondentFilter(int iIdx, int iVariable, RespondentFilterComparator comparator, double dCompareValue);

		/// <summary>
		/// Add a respondent filter
		/// </summary>
		bool				AddRespondentFilter(int iVariable, RespondentFilterComparator comparator, double dCompareValue);

		/// <summary>
		/// Remove a respondent filter
		/// </summary>
		bool				RemoveRespondentFilter(int iIdx);
	}
}
