namespace BelraTro.BraleRia
{
	/// <summary>
	/// How an attribute enters the estimation
	/// </summary>
	public enum AttributeCodingMethod
	{	PartWorth,			/// 0 One parameter for each level but one
		Linear,				/// 1 One parameter for the level values
		UserSpecified,		/// 2 One parameter for the values found in the data
		Excluded			/// 3 Not estimated
	};

	/// <summary>
	/// The a priori order of an attribute's levels
	/// </summary>
	public enum AttributeRankOrder
	{	None,				/// 0 No order
		BestToWorst,		/// 1 The first level is the best
		WorstToBest			/// 2 The first level is the worst
	};

	/// <summary>
	/// Interface for attribute information
	/// </summary>
	public interface IAttributeInfo
	{
		/// <summary>
		/// Determine how many attributes are defined
		/// </summary>
		int				GetAttributeCount();

		/// <summary>
		/// Get the name of an attribute
		/// </summary>
		string			GetAttributeLabel(int iAtt);

		/// <summary>
		/// Set the name of an attribute
		/// </summary>
		bool			SetAttributeLabel(int iAtt, string strLabel);

		/// <summary>
		/// Get the coding method of an attribute
		/// </summary>
		AttributeCodingMethod	GetAttributeCodingMethod(int iAtt);

		/// <summary>
		/// Set the coding method of an attribute
		/// </summary>
		bool			SetAttributeCodingMethod(int iAtt, AttributeCodingMethod coding);

		/// <summary>
		/// Get the display name of a coding method
		/// </summary>
		string			GetAttributeCodingMethodString(AttributeCodingMethod coding);

		/// <summary>
		/// Get the display name of an attribute's coding method
		/// </summary>
		string			GetAttributeCodingMethodString(int iAtt);

		/// <summary>
		/// Get the rank order of an attribute
		/// </summary>
		AttributeRankOrder	GetAttributeRankOrder(int iAtt);

		/// <summary>
		/// Get the display name of a rank order
		/// </summary>
		string			GetAttributeRankOrderString(AttributeRankOrder order);

		/// <summary>
		/// Get the display name of an attribute's rank order
		/// </summary>
		string			GetAttributeRankOrderString(int iAtt);

		/// <summary>
		/// Create the attribute table from the data in the data file
		/// </summary>
		bool			BuildAttributeTableFromDataFile();

		/// <summary>
		/// Add an attribute
		/// </summary>
		bool			AddAttribute(string strLabel, AttributeCodingMethod coding, AttributeRankOrder order);

		/// <summary>
		/// Remove an attribute
		/// </summary>
		bool			RemoveAttribute(int iAtt);
	}
}
