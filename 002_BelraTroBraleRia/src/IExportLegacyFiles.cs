using BelraTro.NorraRo;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Interface to exporting legacy files
	/// </summary>
	public interface IExportLegacyFiles
	{
		/// <summary>
		/// Create a .VAL file
		/// </summary>
		/// <param name="status">Status reporting</param>
		/// <param name="callback">Callback for user opportunities</param>
		void CreateVALFile(IStatus status, IInterfaceFeedback callback);

	}
}
