namespace BelraTro.BraleRia
{
	/// <summary>
	/// Interface for attribute interactions
	/// </summary>
	public interface IAttributeInteractionInfo
	{
		/// <summary>
		/// Determine how many interactions are defined
		/// </summary>
		int				GetInteractionCount();

		/// <summary>
		/// Get the two attributes of an interaction
		/// </summary>
		void			GetInteraction(int iIdx, out int iAtt1, out int iAtt2);

		/// <summary>
		/// Modify an interaction
		/// </summary>
		bool			SetInteraction(int iIdx, int iAtt1, int iAtt2);

		/// <summary>
		/// Add an interaction
		/// </summary>
		bool			AddInteraction(int iAtt1, int iAtt2);

		/// <summary>
		/// Remove an interaction
		/// </summary>
		bool			RemoveInteraction(int iIdx);
	}
}
