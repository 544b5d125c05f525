#region using Statements

using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

#endregion

namespace BelraTro.BraleRia
{
    /// <summary>
    /// This serves as the base class for all other export types.  It contains
    /// none of the actual general purpose exporting code, it just provides
    /// the basic infrastructure.
    /// </summary>
    abstract class ExportFile : IDisposable
    {
        // The filename of the file to be exported
        protected string strFileName;

        // The file that will receive the data
        protected StreamWriter filData;

        // The default constructor, which doesn't open a file by default
        public ExportFile() { }

        // An alternate constructor that opens a file at creation
        public ExportFile(string strFileName)
        {
            Open(strFileName);
        }

        // Opens the file 'strFileName'
        public void Open(string strFileName)
        {
            try
            {
                // The name is stored before the writer is created, so it keeps the requested path
                // even when opening fails.
                this.strFileName = strFileName;
                // Passing false truncates an existing file instead of appending to it, and
                // Encoding.UTF8 writes a byte order mark at the start.
                filData = new StreamWriter(this.strFileName, false, System.Text.Encoding.UTF8);
            }
            catch (System.IO.FileNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format("There was an error opening the file '{0}'.  Please be sure the file exists and is not open in another application.", strFileName), "Unable to open file", MessageBoxButtons.OK, MessageBoxIcon.Information);
                throw;
            }
        }

        // Closes the file
        protected void Close()
        {
            filData.Close();
            // Clearing the field lets Dispose see that the file is already closed and skip closing
            // it again.
            filData = null;
        }

        // Disposes the file and calls any then needed finalizations
        public void Dispose()
        {
            // If the user hasn't manually closed the file, close it for them
            if (filData != null)
            {
                // Closing flushes buffered text to disk; text still in the buffer would otherwise
                // be lost.
                filData.Close();
                filData = null;
            }

            // Clean up
            GC.Collect();
        }
    }
}
