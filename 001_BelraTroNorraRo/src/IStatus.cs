namespace BelraTro.NorraRo
{
	/// <summary>
	/// Progress meter and status bar of the host application
	/// </summary>
	public interface IStatus
	{
		/// <summary>
		/// Start showing progress
		/// </summary>
		void			Begin();

		/// <summary>
		/// Stop showing progress
		/// </summary>
		void			End();

		/// <summary>
		/// Move the meter to a position
		/// </summary>
		void			SetPosition(int iPosition);

		/// <summary>
		/// Move the meter to a position and show a message
		/// </summary>
		void			SetPosition(int iPosition, string strMessage);

		/// <summary>
		/// Advance the meter by one step and show a message
		/// </summary>
		void			IncrementPosition(string strMessage);

		/// <summary>
		/// Set the range and the step size of the meter
		/// </summary>
		void			SetParameters(int iMin, int iMax, int iStep);

		/// <summary>
		/// Let the user cancel the current operation
		/// </summary>
		void			EnableCancel(bool bEnable);

		/// <summary>
		/// Show or hide the meter
		/// </summary>
		void			EnableVisualProgress(bool bEnable);

		/// <summary>
		/// Show a message on the status bar
		/// </summary>
		void			SetMessage(string strMessage);

		/// <summary>
		/// Show the host's default message on the status bar
		/// </summary>
		void			RestoreDefaultMessage();

		/// <summary>
		/// Determine if the user asked to cancel
		/// </summary>
		/// <returns>True if the operation should stop</returns>
		bool			CheckForCancel();
	}
}
