/*
 * Builds a device IP manager window in code and runs each search on its own background thread. The
 * address range, broadcast flag and device kind go to DeviceSearchEngine as a SearchIpInfo.
 * appearOneDevice and appearOneLog accept results from any thread and move them onto the UI
 * thread. Set IP and Restart pass the selected row's address to Program.
 */
using System;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using quarania.hfc.common;

namespace quarania.commonComponent
{
    /// <summary>
    /// 设备IP管理主窗口：按地址段或广播搜索设备，列出找到的设备，设置IP参数，重启设备，显示日志
    /// </summary>
    public class CDialogSearchDev : Form
    {
        /// <summary>
        /// The window that the session's reply handler shows each found device in.
        /// </summary>
        public static CDialogSearchDev me;

        private readonly bool isEnglish;
        internal TextBox tbStartIP, tbEndIP;
        internal ComboBox cbDestiType;
        internal CheckBox ckBroadcast;
        internal Button btSearch, btSetIP, btReset;
        internal ListView lvDevices;
        internal ListBox lbLog;

        public CDialogSearchDev(bool isEnglish)
        {
            this.isEnglish = isEnglish;
            // Each new window replaces the previous reference.
            me = this;
            InitializeComponent();
        }

        private string T(string chinese, string english)
        {
            return isEnglish ? english : chinese;
        }

        /// <summary>
        /// Docking runs in reverse order of Controls.Add. So top, the log and the button bar take
        /// their edges first, and lvDevices, which is added first, fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            Text = T("设备IP管理", "Device IP Manager");
            ClientSize = new Size(900, 500);

            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            tbStartIP = new TextBox { Width = 110, Text = "127.0.0.1" };
            tbEndIP = new TextBox { Width = 110, Text = "127.0.0.10" };
            cbDestiType = new ComboBox { Width = 110, DropDownStyle = ComboBoxStyle.DropDownList };
            cbDestiType.Items.AddRange(new object[] { T("标准设备", "Standard"), T("厂家设备", "Vendor") });
            cbDestiType.SelectedIndex = 1;
            ckBroadcast = new CheckBox { Text = T("广播", "Broadcast"), AutoSize = true };
            btSearch = new Button { Text = T("搜索", "Search") };
            btSearch.Click += new EventHandler(btSearch_Click);
            top.Controls.AddRange(new Control[] {
                new Label { Text = T("起始地址", "Start"), AutoSize = true }, tbStartIP,
                new Label { Text = T("结束地址", "End"), AutoSize = true }, tbEndIP,
                cbDestiType, ckBroadcast, btSearch });

            lvDevices = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
            lvDevices.Columns.Add(T("IP地址", "Address"), 110);
            lvDevices.Columns.Add(T("设备类型", "Type"), 150);
            lvDevices.Columns.Add("ID", 120);
            lvDevices.Columns.Add(T("型号", "Model"), 120);
            lvDevices.Columns.Add(T("序列号", "Serial"), 120);

            FlowLayoutPanel actions = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            btSetIP = new Button { Text = T("设置IP", "Set IP"), AutoSize = true };
            btSetIP.Click += new EventHandler(btSetIP_Click);
            btReset = new Button { Text = T("重启设备", "Restart"), AutoSize = true };
            btReset.Click += new EventHandler(btReset_Click);
            actions.Controls.AddRange(new Control[] { btSetIP, btReset });

            lbLog = new ListBox { Dock = DockStyle.Bottom, Height = 120, HorizontalScrollbar = true };

            Controls.Add(lvDevices);
            Controls.Add(actions);
            Controls.Add(lbLog);
            Controls.Add(top);
        }

        /// <summary>
        /// 启动搜索，搜索在自己的线程上运行
        /// </summary>
        private void btSearch_Click(object sender, EventArgs e)
        {
            // Both ends start as the broadcast address. When Broadcast is checked, the
            // short-circuit skips parsing, so the text boxes are ignored.
            IPAddress ipBegin = IPAddress.Broadcast, ipEnd = IPAddress.Broadcast;
            if (!ckBroadcast.Checked && (!IPAddress.TryParse(tbStartIP.Text.Trim(), out ipBegin) || !IPAddress.TryParse(tbEndIP.Text.Trim(), out ipEnd)))
            {
                MessageBox.Show(T("IP地址格式错误！", "Invalid IP address!"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            SearchIpInfo sipIf = new SearchIpInfo(ipBegin, ipEnd, ckBroadcast.Checked, cbDestiType.SelectedIndex);
            // Background threads do not keep the process alive after the window closes. Each click
            // starts another such thread.
            Thread searchThread = new Thread(delegate() { DeviceSearchEngine.SearchDeviceThread(sipIf); });
            searchThread.IsBackground = true;
            searchThread.Start();
        }

        /// <summary>
        /// Returns the address column of the selected row; MultiSelect is off, so there is at most
        /// one. With no selection it warns and returns null, which both button handlers treat as
        /// nothing to do.
        /// </summary>
        private string SelectedAddress()
        {
            if (lvDevices.SelectedItems.Count == 0)
            {
                MessageBox.Show(T("请选择一个设备！", "Please choose a device!"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            return lvDevices.SelectedItems[0].Text;
        }

        private void btSetIP_Click(object sender, EventArgs e)
        {
            string address = SelectedAddress();
            if (address != null)
            {
                Program.setIP(address);
            }
        }

        private void btReset_Click(object sender, EventArgs e)
        {
            string address = SelectedAddress();
            if (address != null)
            {
                Program.resetNmsCell(address);
            }
        }

        /// <summary>
        /// 显示一个搜索到的设备；已列出的地址不再重复
        /// </summary>
        public void appearOneDevice(CDevice cdev)
        {
            // BeginInvoke queues the call on the UI thread and returns without waiting for the row
            // to be added.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<CDevice>(appearOneDevice), cdev);
                return;
            }
            // A second answer from an address that is already listed is dropped, even if its other
            // fields differ.
            foreach (ListViewItem item in lvDevices.Items)
            {
                if (item.Text == cdev.mNetAddress)
                {
                    return;
                }
            }
            string typeName = isEnglish ? OidToHFCType.GetHFCTypeStringEnglish(cdev.HFCType1) : OidToHFCType.GetHFCTypeString(cdev.HFCType1);
            ListViewItem lvi = new ListViewItem(new string[] { cdev.mNetAddress, typeName, cdev.ID, cdev.MD, cdev.SN });
            lvi.Tag = cdev;
            lvDevices.Items.Add(lvi);
        }

        /// <summary>
        /// 显示一条日志
        /// </summary>
        public void appearOneLog(string log)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(appearOneLog), log);
                return;
            }
            lbLog.Items.Add(log);
        }
    }
}
