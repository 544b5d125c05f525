using System.Windows.Forms;

namespace BelraTro.NorraRo
{
	/// <summary>
	/// How the host presents a request
	/// </summary>
	public enum InterfaceFeedbackStyle
	{	Information,		/// 0 A short message
		Report				/// 1 A long text, such as a build report
	};

	/// <summary>
	/// The answers the host offers
	/// </summary>
	public enum InterfaceFeedbackOptions
	{	None,				/// 0 No buttons, the text is only shown
		OKOnly,				/// 1 OK
		OKCancel,			/// 2 OK and Cancel
		YesNo				/// 3 Yes and No
	};

	/// <summary>
	/// Lets a module ask the user through the host application
	/// </summary>
	public interface IInterfaceFeedback
	{
		/// <summary>
		/// Show a text to the user and return the answer
		/// </summary>
		DialogResult		RequestFeedback(InterfaceFeedbackStyle style, string strText, string strCaption, InterfaceFeedbackOptions options);
	}
}
