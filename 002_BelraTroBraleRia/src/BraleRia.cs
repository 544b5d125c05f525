namespace BelraTro.BraleRia
{
	using System;
	using System.IO;
	using Microsoft.Win32;

	using BelraTro.NorraRo;

	/// <summary>
	/// Describes an error or warning found by a query.
	/// </summary>
	public struct QueryErrorInfo
	{
		public ErrorType Type;
		public string Text;

		public QueryErrorInfo(ErrorType enumType, string strText)
		{
			Type = enumType;
			// string.Copy throws ArgumentNullException on a null text, so every error info must
			// carry a string.
			Text = string.Copy(strText);
		}

		public enum ErrorType
		{
			Warning = 0,
			Error = 1,
		}
	}
    
  /// <summary>
  /// Factory for creating and opening CBC/HB projects.
  /// </summary>
	public sealed class BraleRiaFactory
	{
		/// <summary>
		/// Private constructor: only the static factory methods are meant to be used.
		/// </summary>
		private BraleRiaFactory() {}

		/// <summary>
		/// Factory method for creating a new CBC/HB project.
		/// </summary>
		/// <param name="astrFiles">The names of the data files for the new project.</param>
		/// <param name="bAddBakExtensions">Move any existing "_fil" directories to "_fil.bak". Users are asked through a message dialog when this is false and there is an existing "_fil" directory.</param>
		/// <param name="IStatus">An optional status interface to update progress.</param>
		/// <returns>A newly created CBC/HB project instance.</returns>
		public static IBraleRia CreateProject(string[] astrFiles, bool bAddBakExtensions, IStatus IStatus)
		{
			// When bAddBakExtensions is false and a "_fil" directory exists, this may show a
			// message dialog, so call it from a thread that can show UI.
			return BraleRia.Create(astrFiles, bAddBakExtensions, IStatus);
		}

		/// <summary>
		/// Factory method for opening an existing CBC/HB project.
		/// </summary>
		/// <param name="strMIRIDEXFile">The path name of an existing CBC/HB project file.</param>
		/// <returns>A CBC/HB project instance.</returns>
		public static IBraleRia OpenProject(string strMIRIDEXFile)
		{
			return BraleRia.Open(strMIRIDEXFile);
		}
	}

	/// <summary>
	/// Provides some static information about the CBC/HB project
	/// that might be useful to the user interfaces.
	/// </summary>
	public sealed class BraleRiaInfo
	{
		/// <summary>
		/// No instances; all members forward to BraleRia statics.
		/// </summary>
		private BraleRiaInfo() {}

		public static string FileExtension
		{ get { return BraleRia.FileExtension; } }
		public static string FileFilter
		{ get { return BraleRia.FileFilter; } }
		public static string DataFileFilter
		{ get { return BraleRia.DataFileFilter; } }

		/// <summary>
		/// Derives the project file name from the choice data file name.
		/// </summary>
		public static string CreateProjectFileName(string strChoiceFile)
		{ return BraleRia.CreateProjectFileName(strChoiceFile); }
	}

	/// <summary>
	/// A static class that provides static methods used to estimate a project.
	/// </summary>
	public sealed class BraleRiaEstimation
	{
		private BraleRiaEstimation() {}

        /// <summary>
        /// This method performs an estimation without utility graphs or interface feedback.
        /// </summary>
        /// <param name="strProject">The path name of the project.</param>
        /// <param name="IUnlock">A reference to an IRequireUnlock instance.</param>
        /// <param name="IUserID">A reference to an IUserID instance.</param>
        /// <param name="IAppSettings">A reference to an IApplicationSettings instance.</param>
        /// <param name="IStatus">A reference to an IStatus instance used to access the
        /// progress meter and status bar.</param>
        /// <returns>A 'true' or 'false' value depending on whether the operation was canceled
        /// or not.</returns>
        public static bool EstimateProject(string strProject, IRequireUnlock IUnlock,
           IUserID IUserID, IApplicationSettings IAppSettings, IStatus IStatus)
        {
            // The true flag selects estimation without graphs or feedback, which is why the graph,
            // window handle and callback are passed as null and IntPtr.Zero.
            return BraleRia.Estimate(strProject, IUnlock, IUserID, true, null,
                IntPtr.Zero, IStatus, null, IAppSettings);
        }

        /// <summary>
        /// This method performs a full estimation with utility graphs and interface feedback.
        /// </summary>
        /// <param name="strProject">The path name of the project.</param>
        /// <param name="IUnlock">A reference to an IRequireUnlock instance.</param>
        /// <param name="IUserID">A reference to an IUserID instance.</param>
        /// <param name="IUtilGraph">A reference to an IUtilityGraph2 instance.</param>
        /// <param name="ipParentWindowHandle">A handle to the parent window.</param>
        /// <param name="IStatus">A reference to an IStatus instance used to access the
        /// progress meter and status bar.</param>
        /// <param name="ICallback">A reference to an IInterfaceFeedback instance.</param>
        /// <param name="IAppSettings">A reference to an IApplicationSettings instance.</param>
        /// <returns>A 'true' or 'false' value depending on whether the operation was canceled
        /// or not.</returns>
        public static bool EstimateProject(string strProject, IRequireUnlock IUnlock, IUserID IUserID,
            CoUtilGraphLib.IUtilityGraph2 IUtilGraph,
            IntPtr ipParentWindowHandle,
            IStatus IStatus, IInterfaceFeedback ICallback,
            IApplicationSettings IAppSettings)
        {
            // Same path as the short overload with the flag false, so graphs and interface
            // feedback are produced.
            return BraleRia.Estimate(strProject, IUnlock, IUserID, false, IUtilGraph, ipParentWindowHandle, IStatus, ICallback, IAppSettings);
        }
	}
}
