/*
 * Runs the device IP manager's search, set-IP and restart paths against the devices at 127.0.0.x.
 * Results are read from the search dialog's device list and log list. The constructor builds the
 * shared IPSetEngine once and gives its PDUServer to DeviceSearchEngine too, so searches and IP
 * reads share one server. It also installs a new CDialogSearchDev as log target for each test.
 * Dialogs are answered by WinForms timers ticking inside the modal loop of the call under test.
 * Search replies arrive asynchronously, so tests sleep or pump messages before reading the list.
 * The last test feeds hand-built replies to the search parser.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using adventnet.snmp.snmp2;
using quarania.commonComponent;
using quarania.hfc.common;
using Xunit;

namespace HfcSuite.Tests
{
    /// <summary>The Device IP Manager's jobs, joined as Program.Main joins them, against the device stand-ins.</summary>
    [Collection("devices")]
    public class IpManagerTests
    {
        public IpManagerTests()
        {
            // ipSetEngine is static on Program, so only the first test builds it and the rest
            // reuse it.
            if (Program.ipSetEngine == null)
            {
                Program.ipSetEngine = new IPSetEngine();
                Program.ipSetEngine.pduSevr = new PDUServer();
                DeviceSearchEngine.searcher = Program.ipSetEngine.pduSevr;
            }
            // Replaced in each test's constructor; log assertions below index
            // CDialogSearchDev.me's list from 0.
            Program.logAppender = new CDialogSearchDev(false);
        }

        private static string[][] Listed()
        {
            // Each listed device as its column texts: address, type text, ID, model and serial
            // number.
            return CDialogSearchDev.me.lvDevices.Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        private static void Search(string from, string to, int destiType)
        {
            // Replies fill the list after the call returns; the fixed 1 s wait gives them time.
            DeviceSearchEngine.SearchDeviceThread(new SearchIpInfo(IPAddress.Parse(from), IPAddress.Parse(to), false, destiType));
            Thread.Sleep(1000);
        }

        private static object Get(string address, string oid)
        {
            SnmpPDU pdu = new SnmpPDU();
            pdu.ProtocolOptions = new UDPProtocolOptions(IPAddress.Parse(address), 161);
            pdu.Command = SnmpAPI.GET_REQ_MSG;
            pdu.Community = "public";
            pdu.AddNull(new SnmpOID(oid));
            // Goes through the same PDUServer the search uses.
            return Program.ipSetEngine.pduSevr.SyncSendSnmpPdu(pdu).GetVariable(0).ToValue();
        }

        [Fact]
        public void RangeSearchListsEachDeviceOnce()
        {
            // Range .1 to .6 with type 1 lists only .2 and .3; the overlapping second search adds
            // no duplicates.
            Search("127.0.0.1", "127.0.0.6", 1);
            Search("127.0.0.2", "127.0.0.3", 1);
            Assert.Equal(new[] {
                new[] { "127.0.0.2", "光接收机", "FN-0001", "WR8602JL", "SN10001" },
                new[] { "127.0.0.3", "掺铒光纤放大器", "OA-0002", "WE1550-22", "SN20002" } }, Listed());

            // A range with no devices leaves the list at two.
            Search("127.0.0.20", "127.0.0.24", 1);
            Assert.Equal(2, Listed().Length);

            // Type 0 also lists .4, with the type text asserted and three empty fields.
            Search("127.0.0.1", "127.0.0.6", 0);
            Assert.Equal(new[] { "127.0.0.4", "未知设备类型", "", "", "" }, Listed()[2]);
        }

        [Fact]
        public void SetIpShowsCurrentValuesSendsNewOnesAndRestarts()
        {
            string shown = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            // Reads what setIP loaded into the dialog, enters a new address, gateway and mask,
            // ticks reset and confirms.
            timer.Tick += delegate
            {
                FNewNetParam dialog = Application.OpenForms.OfType<FNewNetParam>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                shown = dialog.tbIP.Text + "," + dialog.tbGW.Text + "," + dialog.tbSBT.Text;
                dialog.tbIP.Text = "10.1.2.3";
                dialog.tbGW.Text = "10.1.2.1";
                dialog.tbSBT.Text = "255.255.0.0";
                dialog.ckReset.Checked = true;
                dialog.btOK.PerformClick();
            };
            timer.Start();

            // Blocks in FNewNetParam until the timer confirms it.
            Program.setIP("127.0.0.2");

            Assert.Equal("192.168.1.100,192.168.1.1,255.255.255.0", shown);
            Assert.Equal("10.1.2.3", Program.ipSetEngine.getNetInfor("127.0.0.2", "public", IPSetEngine.IPAddressStrOid));
            Assert.Equal("10.1.2.1", Program.ipSetEngine.getNetInfor("127.0.0.2", "public", IPSetEngine.GatewayStrOid));
            Assert.Equal("255.255.0.0", Program.ipSetEngine.getNetInfor("127.0.0.2", "public", IPSetEngine.SubnetStrOid));
            // With reset ticked, the restart object reads 1 afterwards.
            Assert.Equal(1, Get("127.0.0.2", ".1.3.6.1.4.1.17409.1.3.3.1.2.0"));
            string[] log = CDialogSearchDev.me.lbLog.Items.Cast<string>().ToArray();
            // The first entry joins the old and new triples with an arrow; the second is the
            // restart record.
            Assert.Contains("192.168.1.100,192.168.1.1,255.255.255.0---->10.1.2.3,10.1.2.1,255.255.0.0", log[0]);
            Assert.StartsWith("重启应答器记录", log[1]);
        }

        [Fact]
        public void RestartWritesTheRestartObjectOrReportsItsFailure()
        {
            // On success the object reads 1 and the first log entry names the address.
            Program.resetNmsCell("127.0.0.3");
            Assert.Equal(1, Get("127.0.0.3", ".1.3.6.1.4.1.17409.1.3.3.1.2.0"));
            Assert.Contains("127.0.0.3", CDialogSearchDev.me.lbLog.Items[0].ToString());

            bool warned = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // A failed restart shows a message box, found by its runtime type name and closed
                // so resetNmsCell returns.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                timer.Stop();
                warned = true;
                box.Close();
            };
            timer.Start();
            Program.resetNmsCell("127.0.0.9");
            Assert.True(warned);
            // The failure adds no log entry.
            Assert.Single(CDialogSearchDev.me.lbLog.Items);
        }

        [Fact]
        public void IpReadWhileSearchRepliesArriveGetsItsAnswer()
        {
            // Reading Handle creates the dialog's window handle, which the search's list updates
            // from other threads need.
            IntPtr shown = CDialogSearchDev.me.Handle;
            DeviceSearchEngine.SearchDeviceThread(new SearchIpInfo(IPAddress.Parse("127.0.0.2"), IPAddress.Parse("127.0.0.3"), false, 1));
            // An IP read issued while replies to the running search arrive must still get its own
            // answer.
            Assert.NotNull(Program.ipSetEngine.getNetInfor("127.0.0.3", "public", IPSetEngine.IPAddressStrOid));
            Thread.Sleep(500);
            // Processes the list updates queued to the UI thread.
            Application.DoEvents();
            Assert.Equal(2, Listed().Length);
        }

        private static SnmpPDU Reply(params SnmpVar[] values)
        {
            // Source address and community, which the parser copies into the device.
            SnmpPDU pdu = new SnmpPDU { Address = IPAddress.Parse("10.0.0.7"), Community = "private" };
            // Every bind carries the same OID, so the parser reads values by position.
            foreach (SnmpVar v in values) pdu.AddVariableBinding(new SnmpVarBind(new SnmpOID(".1.3"), v));
            return pdu;
        }

        [Fact]
        public void SearchRepliesAreParsedByLayout()
        {
            // Two values: type from the first, an empty ID.
            CDevice shortReply = DeviceSearchEngine.parseSearchResponse(Reply(new SnmpOID(".1.3.6.1.4.1.7501.1.2.100"), new SnmpString("t")));
            Assert.Equal(HFCTypes.STimer, shortReply.HFCType1);
            Assert.Equal(string.Empty, shortReply.ID);
            Assert.Equal("private", shortReply.ROCommunity);
            Assert.Equal("10.0.0.7", shortReply.mNetAddress);

            // Four values: the serial comes from the fourth.
            CDevice four = DeviceSearchEngine.parseSearchResponse(Reply(new SnmpOID(".1.3.6.1.4.1.17409.1.11"), new SnmpString("id"), new SnmpString("md"), new SnmpString("sn")));
            Assert.Equal(HFCTypes.HfcEdfa, four.HFCType1);
            Assert.Equal("sn", four.SN);

            // Seven values with this enterprise and model give HfcEnhanceMinWorkStation; the model
            // comes from the third value.
            CDevice full = DeviceSearchEngine.parseSearchResponse(Reply(new SnmpOID(".1.3.6.1.4.1.17409.1.10"), new SnmpString("id"),
                new SnmpString("WR8602JDS"), new SnmpString("sn"), new SnmpOID(".1.3.6.1.4.1.17409.1.10"), new SnmpString("n"), new SnmpString("ScanID                         ")));
            Assert.Equal(HFCTypes.HfcEnhanceMinWorkStation, full.HFCType1);
            Assert.Equal("WR8602JDS", full.MD);

            // An unknown enterprise throws with the message asserted; a three-value reply also
            // throws.
            Exception unknown = Assert.Throws<Exception>(() => DeviceSearchEngine.parseSearchResponse(Reply(new SnmpOID(".1.3.6.1.4.1.1"), new SnmpString("x"))));
            Assert.Equal("解析设备类型失败", unknown.Message);
            Assert.Throws<Exception>(() => DeviceSearchEngine.parseSearchResponse(Reply(new SnmpOID(".1.3.6.1.4.1.17409.1.10"), new SnmpString("id"), new SnmpString("md"))));
        }
    }
}
