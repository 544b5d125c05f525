using System;
using System.IO;
using System.Windows.Forms;
using BelraTro.NorraRo;

namespace BelraTro.BraleRia
{
	abstract class ImportFile : IImportFileInfo, IDisposable
	{
		private static readonly string[] astrOptionalExtensions = {".con",".eff",".mtrx",".qal",".set",".sub",".val"};
		private static readonly string[] astrRequiredExtensions = {".att"};

		protected string strFileName;
		protected TextFileReader filData;

		public ImportFile() {}

		public ImportFile(string strFileName) 
		{
			Open(strFileName);
		}

		/************************************************************
		 * Opens the file, set some внутрений variables
		 */
		public void Open(string strFileName)
		{
			// A missing file passes its exception on to the caller; any other failure shows a
			// message first. Either way nothing is read from a file that did not open.
			try
			{
				// Set before the reader is created so the error message can name the file even
				// when opening fails.
				this.strFileName = strFileName;

				// opens the data file for reading
				filData = new TextFileReader(this.strFileName);
			} 
			catch (FileNotFoundException)
			{
				throw;
			}
			catch (Exception)
			{
				MessageBox.Show
					(string.Format("There was an error opening the file '{0}'.  Please be sure the file exists and is not open in another application.", this.strFileName),
					 "Unable to open file", 
					 MessageBoxButtons.OK,
					 MessageBoxIcon.Asterisk);					
				throw;
			}
		} // end Open()

		protected void Close()
		{
			filData.Close();
			filData = null;
		} // end Close

		public static ImportFile CreateImportFile(string strFile)
		{
			// Lower-cased, so ".ATT" and ".att" both match; unknown or missing extensions give
			// null.
			switch(Path.GetExtension(strFile).ToLower())
			{
				case ".att": return new ATTFile(strFile);
				case ".con": return new CONFile(strFile);
				case ".eff": return new EFFFile(strFile);
				case ".mtrx": return new MTRXFile(strFile);
				case ".qal": return new QALFile(strFile);
				case ".set": return new SETFile(strFile);
				case ".sub": return new SUBFile(strFile);
				case ".val": return new VALFile(strFile);
				default: 
					return null;
			}
		} // end CreateImportFile()



		public string[] GetOptionalExtensions()
		{
			// This is the shared static array, so a caller changing it changes it for every
			// instance.
			return astrOptionalExtensions;
		} // end GetOptionalExtensions()

		public string[] GetRequiredExtensions()
		{
			return astrRequiredExtensions;
		} // end GetRequiredExtensions()

		public void Dispose()
		{
			if(filData != null)
			{
				filData = null;
			}

			GC.Collect();
		} // end Dispose()
	}
}
