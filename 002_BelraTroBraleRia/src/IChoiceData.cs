using BelraTro.NorraRo;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Interface for design project file
	/// </summary>
	public interface IChoiceData
	{
		/// <summary>
		/// Get the name of the current data file
		/// </summary>
		string			GetDataFile();

		/// <summary>
		/// Set the name of the current data file
		/// </summary>
		bool			SetDataFile(string strDataFile);

		/// <summary>
		/// Determine if the choice data is of constant sum type or not
		/// </summary>
		/// <returns>True if the data are constant sum data</returns>
		bool			IsConstantSumData();
		
		/// <summary>
		/// Get a summary of the choice data (descriptives, missing, choice data corrections)
		/// </summary>
		/// <param name="IStatus">Status reporting</param>
		/// <returns>A summary string</returns>
		string			GetChoiceDataSummary(IStatus IStatus);
	}
}
