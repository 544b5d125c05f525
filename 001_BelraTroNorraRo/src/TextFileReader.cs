using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace BelraTro.NorraRo
{
	/// <summary>
	/// Reads a text file by lines or as a stream of white space separated tokens. Numbers use
	/// '.' as the decimal point.
	/// </summary>
	public class TextFileReader
	{
		private StreamReader filData;

		/// <summary>
		/// Opens the file; a missing file throws FileNotFoundException.
		/// </summary>
		public TextFileReader(string strFileName)
		{
			filData = new StreamReader(strFileName, Encoding.Default, true);
		}

		/// <summary>
		/// Reads the rest of the current line
		/// </summary>
		/// <returns>The text, or null at the end of the file</returns>
		public string ReadLine()
		{
			return filData.ReadLine();
		}

		/// <summary>
		/// Skips white space and line breaks
		/// </summary>
		/// <returns>True if a token follows</returns>
		public bool PeekToken()
		{
			while (filData.Peek() >= 0 && char.IsWhiteSpace((char)filData.Peek()))
			{
				filData.Read();
			}
			return (filData.Peek() >= 0);
		}

		public int ReadInt32()
		{
			return int.Parse(ReadToken(), NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public double ReadDouble()
		{
			return double.Parse(ReadToken(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		public void Close()
		{
			filData.Close();
		}

		private string ReadToken()
		{
			if (!PeekToken())
			{
				throw new EndOfStreamException("The file ended before all values were read.");
			}
			StringBuilder strToken = new StringBuilder();
			while (filData.Peek() >= 0 && !char.IsWhiteSpace((char)filData.Peek()))
			{
				strToken.Append((char)filData.Read());
			}
			return strToken.ToString();
		}
	}
}
