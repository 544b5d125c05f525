namespace BelraTro.BraleRia
{
	/// <summary>
	/// Interface for basic hierarchical Bayes parameters
	/// </summary>
	public interface IEstimationSettings
	{
		/// <summary>
		/// Get burn in iterations
		/// </summary>
		void			GetBurnInIterations(out int iValue, out int iDefault, out int iMin, out int iMax);
		
		/// <summary>
		/// Set burn in iterations
		/// </summary>
		bool			SetBurnInIterations(int iValue);

		/// <summary>
		/// Get saved draws
		/// </summary>
		void			GetSavedDraws(out int iValue, out int iDefault, out int iMin, out int iMax);

		/// <summary>
		/// Set saved draws
		/// </summary>
		bool			SetSavedDraws(int iValue);

		/// <summary>
		/// Get skipped draws
		/// </summary>
		void			GetSkipDraws(out int iValue, out int iDefault, out int iMin, out int iMax);

		/// <summary>
		/// Set skipped draws
		/// </summary>
		bool			SetSkipDraws(int iValue);

		/// <summary>
		/// Get skipped log transitions
		/// </summary>
		void			GetSkipLog(out int iValue, out int iDefault, out int iMin, out int iMax);

		/// <summary>
		/// Set skipped log transitions
		/// </summary>
		bool			SetSkipLog(int iValue);

		/// <summary>
		/// Get saving of draws flag
		/// </summary>
		void			GetSaveRandomDraws(out bool bValue, out bool bDefault);

		/// <summary>
		/// Set saving of draws flag
		/// </summary>
		bool			SetSaveRandomDraws(bool bValue);

		/// <summary>
		/// Get task weight
		/// </summary>
		void			GetTaskWeight(out double dValue, out double dDefault, out double dMin, out double dMax);

		/// <summary>
		/// Set task weight
		/// </summary>
		bool			SetTaskWeight(double dValue);

		/// <summary>
		/// Get use none value
		/// </summary>
		void			GetEstimateNone(out bool bValue, out bool bDefault);

		/// <summary>
		/// Set use none value
		/// </summary>
		bool			SetEstimateNone(bool bValue);

		/// <summary>
		/// Get use constraints flag
		/// </summary>
		void			GetUseConstraints(out bool bValue, out bool bDefault);

		/// <summary>
		/// Set use constraints flag
		/// </summary>
		bool			SetUseConstraints(bool bValue);

		/// <summary>
		/// Get use respondent filters flag
		/// </summary>
		void			GetUseRespondentFilter(out bool bValue, out bool bDefault);

		/// <summary>
		/// Set use respondent filters flag
		/// </summary>
		bool			SetUseRespondentFilter(bool bValue);
   }
}
