namespace BelraTro.BraleRia
{
	/// <summary>
	/// Creates implementations of the IImportFileInfo.
	/// </summary>
	public sealed class ImportFileInfoFactory
	{
		private ImportFileInfoFactory()
		{
		}

		/// <summary>
		/// Always returns an empty ATTFile. The caller opens and reads it.
		/// </summary>
		public static IImportFileInfo CreateImportFileInfo()
		{
			return (new ATTFile());
		}
	}
}
