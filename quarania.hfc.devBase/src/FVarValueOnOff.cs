/*
 * Lets the user pick one of the given items and returns its index in intBackInfo.ch1, with the
 * static isOked as the OK flag. rString1 supplies the title and is left unchanged; isOked is
 * shared by every instance and reset by each constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using quarania.hfc.common;

namespace quarania.hfc.devBase
{
    /// <summary>
    /// 开关或选择值设置对话框：确定后isOked为1，选中项的序号（从0开始）放在intBackInfo.ch1；非管理员不能确定
    /// </summary>
    public class FVarValueOnOff : Form
    {
        public static int isOked = 0;

        private readonly intBackInfo backInfo;
        internal ComboBox cbValue;
        internal Button btOK, btCancel;

        /// <param name="currentIndex">当前值的序号，从1开始</param>
        public FVarValueOnOff(intBackInfo backInfo, int currentIndex, bool isAdmin, object[] items)
        {
            this.backInfo = backInfo;
            isOked = 0;
            Text = backInfo.rString1 == string.Empty ? "参数设置" : backInfo.rString1;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(260, 90);

            Controls.Add(new Label { Text = "参数值", Location = new Point(10, 13), AutoSize = true });
            cbValue = new ComboBox { Location = new Point(80, 10), Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
            cbValue.Items.AddRange(items);
            // Converts the 1-based current value to a list index: currentIndex 2 selects items[1].
            // A value of 0 leaves nothing selected, and a value below 0 or past the end of the
            // list throws.
            cbValue.SelectedIndex = currentIndex - 1;
            btOK = new Button { Text = "确定", Location = new Point(80, 50), Enabled = isAdmin };
            btOK.Click += new EventHandler(btOK_Click);
            btCancel = new Button { Text = "取消", Location = new Point(165, 50), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { cbValue, btOK, btCancel });
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Written 0-based, so an unchanged choice that was shown from currentIndex 2 comes
            // back as 1. With nothing selected it is -1.
            backInfo.ch1 = cbValue.SelectedIndex;
            isOked = 1;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
