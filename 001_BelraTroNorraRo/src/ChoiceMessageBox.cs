using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelraTro.NorraRo
{
	/// <summary>
	/// A modal message box whose two buttons are named by the caller.
	/// </summary>
	public class ChoiceMessageBox : Form
	{
		/// <summary>
		/// The button the user pressed
		/// </summary>
		public enum ChoiceMessageBoxResult
		{	First,				/// 0 The first button, or the box was closed
			Second				/// 1 The second button
		};

		private ChoiceMessageBox(string strText, string strCaption, string strFirst, string strSecond)
		{
			Label lblText = new Label();
			lblText.Text = strText;
			lblText.Location = new Point(12, 12);
			lblText.Size = TextRenderer.MeasureText(strText, lblText.Font, new Size(420, 0), TextFormatFlags.WordBreak);

			Button btnFirst = new Button();
			btnFirst.Text = strFirst;
			btnFirst.DialogResult = DialogResult.Yes;
			Button btnSecond = new Button();
			btnSecond.Text = strSecond;
			btnSecond.DialogResult = DialogResult.No;

			int iWidth = Math.Max(lblText.Width + 24, 2 * btnFirst.Width + 36);
			int iTop = lblText.Height + 24;
			btnSecond.Location = new Point(iWidth - btnSecond.Width - 12, iTop);
			btnFirst.Location = new Point(btnSecond.Left - btnFirst.Width - 12, iTop);

			Controls.Add(lblText);
			Controls.Add(btnFirst);
			Controls.Add(btnSecond);
			ClientSize = new Size(iWidth, iTop + btnFirst.Height + 12);
			Text = strCaption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = btnFirst;
		}

		/// <summary>
		/// Shows the text and waits for one of the two buttons
		/// </summary>
		/// <param name="owner">The window that owns the box, may be null</param>
		public static ChoiceMessageBoxResult Show(IWin32Window owner, string strText, string strCaption, string strFirst, string strSecond)
		{
			using (ChoiceMessageBox oBox = new ChoiceMessageBox(strText, strCaption, strFirst, strSecond))
			{
				if (oBox.ShowDialog(owner) == DialogResult.No)
					return ChoiceMessageBoxResult.Second;
				return ChoiceMessageBoxResult.First;
			}
		}
	}
}
