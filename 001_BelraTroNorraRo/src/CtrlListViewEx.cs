/*
 * A ListView subclass that recolors every subitem whenever Enabled changes: disabling paints each
 * one with the system control background and inactive caption text, and enabling resets each one
 * back to the ListView's default style.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BelraTro.NorraRo
{
    //控件名：CtrlListViewEx
    //功能说明：增强型的ListView控件
    public class CtrlListViewEx : ListView
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CtrlListViewEx()
        {
            EnabledChanged += new EventHandler(CtrlListViewEx_EnabledChanged);
        }

        /// <summary>
        /// 当Enable属性改变时发生该事件，在处理中只让对可用显示为Active,对不可用显示为Inactive
        /// </summary>
        void CtrlListViewEx_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled == true)
            {
                foreach (ListViewItem lvi in this.Items)
                {
                    foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
                    {
                        // ResetStyle returns the subitem to the control's default colors and font
                        // rather than to any earlier per-item values.
                        lvsi.ResetStyle();
                    }
                }
            }
            else
            {
                // Only items present at the moment Enabled changes are recolored.
                foreach (ListViewItem lvi in this.Items)
                {
                    foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
                    {
                        lvsi.BackColor = SystemColors.Control;
                        lvsi.ForeColor = SystemColors.InactiveCaptionText;
                    }
                }
            }
        }
    }
}
