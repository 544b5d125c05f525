namespace BelraTro.BraleRia
{
	/// <summary>
	/// Interface for attribute level information
	/// </summary>
	public interface IAttributeLevelInfo
	{
		/// <summary>
		/// Determine how many levels an attribute has
		/// </summary>
		int				GetAttributeLevelCount(int iAtt);

		/// <summary>
		/// Get the name of a level
		/// </summary>
		string			GetAttributeLevelLabel(int iAtt, int iLev);

		/// <summary>
		/// Set the name of a level
		/// </summary>
		bool			SetAttributeLevelLabel(int iAtt, int iLev, string strLabel);

		/// <summary>
		/// Get the value of a level
		/// </summary>
		double			GetAttributeLevelValue(int iAtt, int iLev);

		/// <summary>
		/// Set the value of a level
		/// </summary>
		bool			SetAttributeLevelValue(int iAtt, int iLev, double dValue);

		/// <summary>
		/// Add a level to an attribute
		/// </summary>
		bool			AddAttributeLevel(int iAtt, string strLabel, double dValue);

		/// <summary>
		/// Remove a level from an attribute
		/// </summary>
		bool			RemoveAttributeLevel(int iAtt, int iLev);
	}
}
