using System.IO;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Reads the header of the estimation engine's restart file.
	/// </summary>
	internal class RestartFile
	{
		private RestartFile()
		{
		}

		/// <summary>
		/// The file starts with three Int32 values: respondents, effects and saved draws.
		/// </summary>
		public static void Read(string strFileName, out int iRespondents, out int iEffects, out int iDraws)
		{
			BinaryReader oReader = new BinaryReader(File.OpenRead(strFileName));
			try
			{
				iRespondents = oReader.ReadInt32();
				iEffects = oReader.ReadInt32();
				iDraws = oReader.ReadInt32();
			}
			finally
			{
				oReader.Close();
			}
		}
	}
}
