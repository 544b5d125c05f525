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
		void			GetBurnInIterations(ref int iValue, ref int iDefault, ref int iMin, ref int iMax);
		
		/// <summary>
		/// Set burn in iterations
		/// </summary>
		bool			SetBurnInIterations(int iValue);

		/// <summary>
		/// Get saved draws
		/// </summary>
		void			GetSavedDraws(ref int iValue, ref int iDefault, ref int iMin, ref int iMax);

		/// <summary>
		/// Set saved draws
		/// </summary>
		bool			SetSavedDraws(int iValue);

		/// <summary>
		/// Get skipped draws
		/// </summary>
		void			GetSkipDraws(ref int iValue, ref int iDefault, ref int iMin, ref int iMax);

		/// <summary>
		/// Set skipped draws
		/// </summary>
		bool			SetSkipDraws(int iValue);

		/// <summary>
		/// Get skipped log transitions
		/// </summary>
		void			GetSkipLog(ref int iValue, ref int iDefault, ref int iMin, ref int iMax);

		/// <summary>
		/// Set skipped log transitions
		/// </summary>
		bool			SetSkipLog(int iValue);

		/// <summary>
		/// Get saving of draws flag
		/// </summary>
		void			GetSaveRandomDraws(ref bool bValue, ref bool bDefault);

		/// <summary>
		/// Set saving of draws flag
		/// </summary>
		bool			SetSaveRandomDraws(bool bValue);

		/// <summary>
		/// Get task weight
		/// </summary>
		void			GetTaskWeight(ref double dValue, ref double dDefault, ref double dMin, ref double dMax);

		/// <summary>
		/// Set task weight
		/// </summary>
		bool			SetTaskWeight(double dValue);

		/// <summary>
		/// Get use none value
		/// </summary>
		void			GetEstimateNone(ref bool bValue, ref bool bDefault);

		/// <summary>
		/// Set use none value
		/// </summary>
		bool			SetEstimateNone(bool bValue);

		/// <summary>
		/// Get use constraints flag
		/// </summary>
		void			GetUseConstraints(ref bool bValue, ref bool bDefault);

		/// <summary>
		/// Set use constraints flag
		/// </summary>
		bool			SetUseConstraints(bool bValue);

		/// <summary>
		/// Get use respondent filters flag
		/// </summary>
		void			GetUseRespondentFilter(ref bool bValue, ref bool bDefault);

		/// <summary>
		/// Set use respondent filters flag
		/// </summary>
		bool			SetUseRespondentFilter(bool bValue);
   }
}
