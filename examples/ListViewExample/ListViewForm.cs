using System;
using System.Windows.Forms;
using BelraTro.NorraRo;

namespace ListViewExample
{
	/// <summary>
	/// A window with a CtrlListViewEx and a check box that sets its Enabled, so that the greying
	/// of the rows and their restoring can be seen.
	/// </summary>
	public class ListViewForm : Form
	{
		private CtrlListViewEx lvwItems = new CtrlListViewEx();
		private CheckBox chkEnabled = new CheckBox();

		public ListViewForm()
		{
			Text = "CtrlListViewEx";
			ClientSize = new System.Drawing.Size(360, 200);

			lvwItems.View = View.Details;
			lvwItems.Dock = DockStyle.Fill;
			lvwItems.Columns.Add("Attribute", 120);
			lvwItems.Columns.Add("Coding", 100);
			lvwItems.Columns.Add("Levels", 80);
			lvwItems.Items.Add(new ListViewItem(new string[] {"Brand", "Part Worth", "3"}));
			lvwItems.Items.Add(new ListViewItem(new string[] {"Price", "Linear", "4"}));
			lvwItems.Items.Add(new ListViewItem(new string[] {"Size", "Part Worth", "2"}));

			chkEnabled.Text = "Enabled";
			chkEnabled.Checked = true;
			chkEnabled.Dock = DockStyle.Bottom;
			chkEnabled.CheckedChanged += new EventHandler(chkEnabled_CheckedChanged);

			Controls.Add(lvwItems);
			Controls.Add(chkEnabled);
		}

		private void chkEnabled_CheckedChanged(object sender, EventArgs e)
		{
			lvwItems.Enabled = chkEnabled.Checked;
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new ListViewForm());
		}
	}
}
