/*
 * Shows the address, gateway and mask of a DgBkNetInfo in three text boxes and writes them back
 * only when all three parse. The object passed in is the only channel for the result: its fields
 * change on OK alone.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace quarania.commonComponent
{
    /// <summary>
    /// 设置IP参数对话框：编辑IP地址、网关、子网掩码，可选择设置后重启设备。
    /// 确定时把地址写回DgBkNetInfo并置isAuthSuccess，取消时isAuthSuccess保持false
    /// </summary>
    public class FNewNetParam : Form
    {
        private readonly DgBkNetInfo netInfo;
        private readonly bool isEnglish;
        internal TextBox tbIP, tbGW, tbSBT;
        internal CheckBox ckReset;
        internal Button btOK, btCancel;

        public FNewNetParam(DgBkNetInfo netInfo, bool isEnglish)
        {
            this.netInfo = netInfo;
            this.isEnglish = isEnglish;

            Text = isEnglish ? "Set IP parameters" : "设置IP信息";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 170);

            tbIP = AddRow(isEnglish ? "IP address" : "IP地址", netInfo.IP, 10);
            tbGW = AddRow(isEnglish ? "Gateway" : "网关", netInfo.GW, 40);
            tbSBT = AddRow(isEnglish ? "Subnet mask" : "子网掩码", netInfo.SBT, 70);
            ckReset = new CheckBox { Text = isEnglish ? "Restart the device" : "设置后重启设备", Location = new Point(100, 100), AutoSize = true };
            btOK = new Button { Text = isEnglish ? "OK" : "确定", Location = new Point(100, 132) };
            btOK.Click += new EventHandler(btOK_Click);
            // Clicking Cancel closes the modal dialog through its DialogResult alone. No handler
            // runs, and netInfo is left untouched.
            btCancel = new Button { Text = isEnglish ? "Cancel" : "取消", Location = new Point(190, 132), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { ckReset, btOK, btCancel });
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        /// <summary>
        /// Places a label and a box at height y, with the label 3 pixels lower so it lines up with
        /// the box text. A null address shows as an empty box, which OK then rejects until it is
        /// filled.
        /// </summary>
        private TextBox AddRow(string label, IPAddress value, int y)
        {
            Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), AutoSize = true });
            TextBox tb = new TextBox { Location = new Point(100, y), Width = 180, Text = value == null ? string.Empty : value.ToString() };
            Controls.Add(tb);
            return tb;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            IPAddress ip, gw, sbt;
            // All three must parse before anything is written, so a bad gateway also leaves IP
            // unchanged. The dialog stays open after the error.
            if (!IPAddress.TryParse(tbIP.Text.Trim(), out ip) || !IPAddress.TryParse(tbGW.Text.Trim(), out gw) || !IPAddress.TryParse(tbSBT.Text.Trim(), out sbt))
            {
                MessageBox.Show(isEnglish ? "Invalid IP address!" : "IP地址格式错误！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            netInfo.IP = ip;
            netInfo.GW = gw;
            netInfo.SBT = sbt;
            netInfo.isResetDevice = ckReset.Checked;
            // Set only here, after the three addresses, so it is true only when the fields hold
            // parsed values.
            netInfo.isAuthSuccess = true;
            // Setting DialogResult ends ShowDialog with OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
