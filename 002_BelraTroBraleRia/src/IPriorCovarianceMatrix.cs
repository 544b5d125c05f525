namespace BelraTro.BraleRia
{
	/// <summary>
	/// Possible ways for assigning values on the prior covariance matrix on the HierBayesSettings Advanced dialog
	/// </summary>
	public enum VariableCoding
	{	Effects,		/// 0 Effects coding
		/// <summary>
		/// Effects is 0 and Dummy is 1, following declaration order. Keep that order if these
		/// values are cast or persisted as integers.
		/// </summary>
		Dummy			/// 1 Dummy coding
	}

	/// <summary>
	/// Prior covariance matrix interface
	/// </summary>
	public interface IPriorCovarianceMatrix
	{
		/// <summary>
		/// Query number variables included in the prior covariance matrix
		/// </summary>
		int		GetNumPriorCovarianceMatrixVariables();
		
		/// <summary>
		/// Set how many variables to include in the prior covariance matrix
		/// </summary>
		bool	SetNumPriorCovarianceMatrixVariables(int iNumVars);

		/// <summary>
		/// Retrieve the prior covariance matrix
		/// </summary>
		double[,]		GetPriorCovarianceMatrix();

		/// <summary>
		/// Save the prior covariance matrix
		/// </summary>
		bool	SetPriorCovarianceMatrix(double[,] matrix);
	}

}
