/*
 * Checks that disabling the extended list view paints every subitem in the system disabled
 * colours, and that enabling it resets subitems to the list view's colours, even one that had its
 * own colour.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using BelraTro.NorraRo;

namespace BelraTro.Tests
{
	public class ListViewTests
	{
		[Fact]
		public void DisablingGreysTheSubItemsAndEnablingResetsThem()
		{
			CtrlListViewEx lvw = new CtrlListViewEx();
			lvw.View = View.Details;
			lvw.Items.Add(new ListViewItem(new string[] {"a", "b", "c"}));
			lvw.Items.Add(new ListViewItem(new string[] {"d", "e"}));
			// Otherwise the subitem takes the item's style, and its red would not be its own.
			lvw.Items[0].UseItemStyleForSubItems = false;
			lvw.Items[0].SubItems[1].ForeColor = Color.Red;

			lvw.Enabled = false;
			foreach (ListViewItem lvi in lvw.Items)
				foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
				{
					Assert.Equal(SystemColors.Control, lvsi.BackColor);
					Assert.Equal(SystemColors.InactiveCaptionText, lvsi.ForeColor);
				}

			lvw.Enabled = true;
			Assert.Equal(lvw.ForeColor, lvw.Items[0].SubItems[1].ForeColor);
			Assert.Equal(lvw.BackColor, lvw.Items[1].SubItems[1].BackColor);
		}
	}
}
