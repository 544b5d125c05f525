using System;
using BelraTro.NorraRo;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Interface for MIRIDEX Project object
	/// </summary>
	public interface IBraleRia: IChoiceData, IAttributeInfo, IAttributeLevelInfo, IAttributeInteractionInfo, IChoiceTaskInfo,			//	Attribute info
									IEstimationSettings, IAdvEstimationSettings, IConstraints, IRespondentFilters,						//	Estimation group
									IPriorCovarianceMatrix, IExportLegacyFiles
	{
		/// <summary>
		/// Get full filename of MIRIDEX project file
		/// </summary>
		string			GetProjectFileName();

		/// <summary>
		/// Get path of project
		/// </summary>
		/// <returns>Project path</returns>
		string			GetProjectPath();

		/// <summary>
		/// Get notes about the project
		/// </summary>
		/// <returns>The notes</returns>
		string			GetNotes();

		/// <summary>
		/// Save the notes about the project
		/// </summary>
		/// <param name="strNotes">The new notes</param>
		/// <returns>True if successful</returns>
		bool			SetNotes(string strNotes);

		#region Document management
		/// <summary>
		/// Save this study
		/// </summary>
		/// <returns>Returns true if successful</returns>
		bool			Save();
	
		/// <summary>
		/// Save this study with a new file location
		/// </summary>
		/// <param name="strNewProjectFile">Full path and filename of new location of this study</param>
		/// <returns>True if successful</returns>
		bool			SaveAs(string strNewProjectFile);

		/// <summary>
		/// Indicate if this study has been changed but not saved
		/// </summary>
		/// <returns>True if unsaved changes are available</returns>
		bool			GetDirtyStatus();
		#endregion

		/// <summary>
		/// Query project errors (if any)
		/// </summary>
		void			QueryErrors(out QueryErrorInfo[] aoErrors);


	}
}
