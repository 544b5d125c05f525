using System.IO;

namespace BelraTro.NorraRo
{
	/// <summary>
	/// Writes values in order into a byte buffer, as BinaryWriter lays them out.
	/// </summary>
	public class MemoryFile
	{
		private MemoryStream oStream = new MemoryStream();
		private BinaryWriter oWriter;

		/// <summary>
		/// The bytes written so far
		/// </summary>
		public byte[] BufferContents
		{
			get
			{
				oWriter.Flush();
				return oStream.ToArray();
			}
		}

		public MemoryFile()
		{
			oWriter = new BinaryWriter(oStream);
		}

		public void Write(int iValue)
		{
			oWriter.Write(iValue);
		}

		public void Write(short wValue)
		{
			oWriter.Write(wValue);
		}

		public void Write(double dValue)
		{
			oWriter.Write(dValue);
		}

		public void Write(bool bValue)
		{
			oWriter.Write(bValue);
		}

		/// <summary>
		/// Writes the length, then the characters in UTF-8.
		/// </summary>
		public void Write(string strValue)
		{
			oWriter.Write(strValue);
		}
	}
}
