namespace BelraTro.BraleRia
{
	/// <summary>
	/// Interface for advanced hierarchical Bayes parameters
	/// </summary>
	public interface IAdvEstimationSettings
	{
		/// <summary>
		/// Get variable coding
		/// </summary>
		void			GetVariableCoding(out VariableCoding varcoding, out VariableCoding varcodingDefault);

		/// <summary>
		/// Set variable coding
		/// </summary>
		bool			SetVariableCoding(VariableCoding varcoding);

		/// <summary>
		/// Get use smart starting betas flag
		/// </summary>
		void			GetUseSmartStarts(out bool bValue, out bool bDefault);

		/// <summary>
		/// Set use smart starting betas flag
		/// </summary>
		bool			SetUseSmartStarts(bool bValue);

		/// <summary>
		/// Get prior degrees of freedom
		/// </summary>
		void			GetPriorDegreesOfFreedom(out int iValue, out int iDefault, out int iMin, out int iMax);

		/// <summary>
		/// Set prior degrees of freedom
		/// </summary>
		bool			SetPriorDegreesOfFreedom(int iValue);

		/// <summary>
		/// Get prior variance
		/// </summary>
		void			GetPriorVariance(out double dValue, out double dDefault, out double dMin, out double dMax);

		/// <summary>
		/// Set prior variance
		/// </summary>
		bool			SetPriorVariance(double dValue);

		/// <summary>
		/// Get use prior covariance matrix flag
		/// </summary>
		void			GetUsePriorCovarianceMatrix(out bool bValue, out bool bDefault);

		/// <summary>
		/// Set use prior covariance matrix flag
		/// </summary>
		bool			SetUsePriorCovarianceMatrix(bool bValue);

		/// <summary>
		/// Get random seed
		/// </summary>
		void			GetRandomSeed(out int iValue, out int iDefault, out int iMin, out int iMax);

		/// <summary>
		/// Set random seed
		/// </summary>
		bool			SetRandomSeed(int iValue);
	}
}
