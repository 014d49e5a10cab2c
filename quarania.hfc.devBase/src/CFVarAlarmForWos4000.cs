/*
 * Builds an alarm-threshold dialog for one parameter and reports through a shared static flag and
 * the caller's intBackInfo. The constructor fills the boxes from strings and the check boxes from
 * the bits of alarmEnable. OK copies the trimmed texts and check states back without validating
 * them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using quarania.hfc.common;

namespace quarania.hfc.devBase
{
    /// <summary>
    /// 告警门限设置对话框：显示当前值、四个门限、回差和告警使能位；确定后isOked为1，
    /// 门限和回差放在intBackInfo.rString..rString4，使能位放在ch1..ch4（0x1..0x8）；非管理员不能确定
    /// </summary>
    public class CFVarAlarmForWos4000 : Form
    {
        /// <summary>
        /// Static, so every instance shares it. Each constructor resets it to 0, so only the last
        /// dialog's outcome is visible.
        /// </summary>
        public static int isOked = 0;

        private readonly intBackInfo backInfo;
        internal TextBox tbCurrent, tbHIHI, tbHI, tbLO, tbLOLO, tbDeadband;
        internal CheckBox ckHIHI, ckHI, ckLO, ckLOLO;
        internal Button btOK, btCancel;

        public CFVarAlarmForWos4000(intBackInfo backInfo, string current, string hihi, string hi, string lo, string lolo,
            string deadband, sbyte alarmEnable, bool withDeadband, bool isAdmin)
        {
            this.backInfo = backInfo;
            isOked = 0;
            // rString1 is read here as the title, but OK overwrites it with the HI text, so
            // afterwards it no longer holds the title.
            Text = backInfo.rString1 == string.Empty ? "告警门限设置" : backInfo.rString1;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 250);

            tbCurrent = AddRow("当前值", current, 10, null);
            tbCurrent.ReadOnly = true;
            // Each check box is created before its row so that AddRow can place it on the same
            // line at x 220. Checked is set once all rows exist.
            ckHIHI = new CheckBox();
            tbHIHI = AddRow("HIHI", hihi, 40, ckHIHI);
            ckHI = new CheckBox();
            tbHI = AddRow("HI", hi, 70, ckHI);
            ckLO = new CheckBox();
            tbLO = AddRow("LO", lo, 100, ckLO);
            ckLOLO = new CheckBox();
            tbLOLO = AddRow("LOLO", lolo, 130, ckLOLO);
            tbDeadband = AddRow("回差", deadband, 160, null);
            // A disabled deadband box keeps its initial text, and OK still copies that text to
            // rString4.
            tbDeadband.Enabled = withDeadband;
            // For example, alarmEnable 0x5 (binary 0101) checks HIHI and LO; bits above 0x8 are
            // ignored.
            ckHIHI.Checked = (alarmEnable & 0x1) != 0;
            ckHI.Checked = (alarmEnable & 0x2) != 0;
            ckLO.Checked = (alarmEnable & 0x4) != 0;
            ckLOLO.Checked = (alarmEnable & 0x8) != 0;

            btOK = new Button { Text = "确定", Location = new Point(90, 205), Enabled = isAdmin };
            btOK.Click += new EventHandler(btOK_Click);
            btCancel = new Button { Text = "取消", Location = new Point(180, 205), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { btOK, btCancel });
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        private TextBox AddRow(string label, string value, int y, CheckBox enable)
        {
            Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), AutoSize = true });
            TextBox tb = new TextBox { Location = new Point(90, y), Width = 120, Text = value };
            Controls.Add(tb);
            if (enable != null)
            {
                enable.Text = "告警使能";
                enable.Location = new Point(220, y);
                enable.AutoSize = true;
                Controls.Add(enable);
            }
            return tb;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            backInfo.rString = tbHIHI.Text.Trim();
            backInfo.rString1 = tbHI.Text.Trim();
            backInfo.rString2 = tbLO.Text.Trim();
            backInfo.rString3 = tbLOLO.Text.Trim();
            backInfo.rString4 = tbDeadband.Text.Trim();
            // Each flag comes back as 1 or 0 in its own field, not as a bit mask.
            backInfo.ch1 = ckHIHI.Checked ? 1 : 0;
            backInfo.ch2 = ckHI.Checked ? 1 : 0;
            backInfo.ch3 = ckLO.Checked ? 1 : 0;
            backInfo.ch4 = ckLOLO.Checked ? 1 : 0;
            isOked = 1;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
