namespace BelraTro.BraleRia
{
	using System.IO;
	using System.Globalization;

	/// <summary>
	/// Writes labelled level values to a file.
	/// </summary>
	internal class VALFileExport : ExportFile
	{
		private VALFileInfo[] asLevelValues;

		public VALFileInfo[] Values
		{ set { asLevelValues = value; } }

		/// <summary>
		/// Constructor
		/// </summary>
		public VALFileExport()
		{
		}

		/// <summary>
		/// Constructor that automatically opens the specified file.
		/// </summary>
		/// <param name="strFileName">Path name of file.</param>
		public VALFileExport(string strFileName)
		{
			// The file is opened here, so Write can be called straight after Values is set.
			Open(strFileName);
		}

		public void Write()
		{
			double dTempVal;
			// Values must be set before Write; a null array throws NullReferenceException.
			foreach (VALFileInfo vLabel in asLevelValues)
			{
				filData.WriteLine(vLabel.Label);
				foreach (double dVal in vLabel.Values)
				{
					dTempVal = (double)dVal;
					// Each value is written with two leading spaces and '.' as the decimal point,
					// so a label line is followed by, for 1.5 and -2, "  1.5  -2".
					filData.Write("  {0}", dTempVal.ToString(CultureInfo.InvariantCulture));
				}
				filData.WriteLine();
			}
			// Write closes the file, so it can only be called once per open file.
			Close();
		}

		public struct VALFileInfo
		{
			public string Label;
			public double[] Values;
		}
	}

	/// <summary>
	/// Forwards engine status messages and cancel checks to an IStatus instance.
	/// </summary>
	internal class MIRIDEXStatusHelper : CoMIRIDEXEngineLib.ICBCHBStatus
	{
		private BelraTro.NorraRo.IStatus IStatus;

		public MIRIDEXStatusHelper(BelraTro.NorraRo.IStatus IStatus)
		{
			this.IStatus = IStatus;
		}

		public void SetStatusMessage(string bstrMsg)
		{
			// A null IStatus is allowed; messages are then dropped.
			if (IStatus != null)
				IStatus.SetMessage(bstrMsg);
		}

		public bool CheckForCancel()
		{
			// With no IStatus the engine is never told to cancel.
			if (IStatus == null)
				return false;

			return IStatus.CheckForCancel();
		}
	}
}
