/*
 * Shows one parameter value in an editable box and returns the trimmed text in the caller's
 * intBackInfo, with the static isOked as the OK flag. rString1 supplies the title and is left
 * unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using quarania.hfc.common;

namespace quarania.hfc.devBase
{
    /// <summary>
    /// 参数值设置对话框：确定后isOked为1，输入的值放在intBackInfo.rString；非管理员不能确定
    /// </summary>
    public class FVarValue : Form
    {
        /// <summary>
        /// Shared by every instance and reset in each constructor, so it reflects only the latest
        /// dialog.
        /// </summary>
        public static int isOked = 0;

        private readonly intBackInfo backInfo;
        internal TextBox tbValue;
        internal Button btOK, btCancel;

        public FVarValue(intBackInfo backInfo, string value, bool isAdmin)
        {
            this.backInfo = backInfo;
            isOked = 0;
            Text = backInfo.rString1 == string.Empty ? "参数设置" : backInfo.rString1;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(260, 90);

            Controls.Add(new Label { Text = "参数值", Location = new Point(10, 13), AutoSize = true });
            tbValue = new TextBox { Location = new Point(80, 10), Width = 160, Text = value };
            btOK = new Button { Text = "确定", Location = new Point(80, 50), Enabled = isAdmin };
            btOK.Click += new EventHandler(btOK_Click);
            btCancel = new Button { Text = "取消", Location = new Point(165, 50), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { tbValue, btOK, btCancel });
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // The text is not validated; an empty box gives an empty string.
            backInfo.rString = tbValue.Text.Trim();
            isOked = 1;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
