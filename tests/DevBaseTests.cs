using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using adventnet.snmp.snmp2;
using devBaseExample;
using quarania.hfc.common;
using quarania.hfc.devBase;
using Xunit;

namespace HfcSuite.Tests
{
    /// <summary>The device view base as the example joins it, against the optical amplifier stand-in.</summary>
    [Collection("devices")]
    public class DevBaseTests
    {
        /// <summary>
        /// Scalar OID of the input optical power; the device holds tenths, so a typed -4.2 reads
        /// back as -42.
        /// </summary>
        private const string Value = ".1.3.6.1.4.1.17409.1.11.3.0";
        /// <summary>
        /// Table index of the threshold rows: the arc count 11 of the parameter OID followed by its
        /// 11 arcs, appended after Entry and a column number.
        /// </summary>
        private const string Row = ".11.1.3.6.1.4.1.17409.1.11.3.0";
        /// <summary>
        /// Prefix of the threshold table entry; a column and Row complete a cell OID, e.g. Entry +
        /// "4" + Row is the HIHI threshold, 5 HI, 7 LOLO, 2 the enable bits.
        /// </summary>
        private const string Entry = ".1.3.6.1.4.1.17409.1.1.1.1.";
        private static readonly IPAddress Edfa = IPAddress.Parse("127.0.0.3");
        /// <summary>
        /// Used only by Get for this class's own reads.
        /// </summary>
        private readonly SnmpSender sender = new SnmpSender();

        /// <summary>
        /// Reads one OID synchronously on port 161. A string value returns its first byte as an
        /// sbyte, which is how the enable-bit cell is compared; any other value returns ToValue().
        /// </summary>
        private object Get(string oid)
        {
            SnmpPDU pdu = new SnmpPDU { ProtocolOptions = new UDPProtocolOptions(Edfa, 161), Command = SnmpAPI.GET_REQ_MSG };
            pdu.AddNull(new SnmpOID(oid));
            SnmpVar v = sender.SyncSendSnmpPdu(pdu).GetVariable(0);
            return v.GetType() == SnmpVar.STRING ? (object)v.ToBytes()[0] : v.ToValue();
        }

        private object WaitFor(string oid, object expected)
        {
            // Polls every 100 ms, at most 20 times (about 2 s), then reads once more, so a
            // timed-out assertion reports the value actually held.
            for (int i = 0; i < 20 && !expected.Equals(Get(oid)); i++) Thread.Sleep(100);
            return Get(oid);
        }

        /// <summary>Answers the first dialog of type T that opens, inside the modal loop of the call that follows.</summary>
        private static System.Windows.Forms.Timer Answer<T>(Action<T> answer, Func<T, bool> match = null) where T : Form
        {
            // Tick runs on the UI thread's message loop, which the modal ShowDialog keeps pumping,
            // so the handler runs while the call under test is blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // With no match, any open form of type T is taken; a match lets two timers wait
                // for different forms of the same base type.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => match == null || match(f));
                if (dialog == null) return;
                // Stopped before answering, so the handler acts once even if the answer opens
                // another modal loop that keeps ticking.
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void ValueDialogSendsTheTypedValueOverTheCoefficient()
        {
            FExample example = new FExample(Edfa, true);
            // Armed before setDBValue, which blocks in the value dialog until the timer clicks OK;
            // what is written is the typed text, not the -8.7 passed in.
            Answer<FVarValue>(d => { d.tbValue.Text = "-4.2"; d.btOK.PerformClick(); });
            example.devBase.setDBValue("-8.7", example.inputPower);
            Assert.Equal(-42, WaitFor(Value, -42));

            Answer<FVarValue>(d => { d.tbValue.Text = "-5.0"; d.btOK.PerformClick(); });
            // This overload, with a name and 10, is asserted to store -60 for a typed -5.0.
            example.devBase.setDBValue("-4.2", example.inputPower, "输入光功率", 10);
            Assert.Equal(-60, WaitFor(Value, -60));

            string caption = null;
            // Non-numeric input: the first timer confirms the bad text, the second closes the
            // message box that follows, matched by type name, and keeps its caption.
            Answer<FVarValue>(d => { d.tbValue.Text = "abc"; d.btOK.PerformClick(); });
            Answer<Form>(f => { caption = f.Text; f.Close(); }, f => f.GetType().Name.Contains("MessageBox"));
            example.devBase.setDBValue("-6.0", example.inputPower);
            Assert.Equal("错误提示", caption);
            // Gives any write time to arrive before checking that the -60 from the step before is
            // unchanged.
            Thread.Sleep(300);
            Assert.Equal(-60, Get(Value));
        }

        [Fact]
        public void ViewerCannotApplyAValue()
        {
            // Built with false; its value dialog must show a disabled OK.
            FExample viewer = new FExample(Edfa, false);
            bool okEnabled = true;
            // Records OK's state, then cancels so setDBValue returns.
            Answer<FVarValue>(d => { okEnabled = d.btOK.Enabled; d.btCancel.PerformClick(); });
            object before = Get(Value);
            viewer.devBase.setDBValue("-8.7", viewer.inputPower);
            Assert.False(okEnabled);
            // The static isOked stays 0 after the cancelled dialog.
            Assert.Equal(0, FVarValue.isOked);
            // Gives any write time to arrive before comparing with the value read earlier.
            Thread.Sleep(300);
            Assert.Equal(before, Get(Value));
        }

        [Fact]
        public void AlarmDialogShowsAndSetsThresholdsAndEnableBits()
        {
            FExample example = new FExample(Edfa, true);
            string shown = null;
            Answer<CFVarAlarmForWos4000>(d =>
            {
                // Captures what the dialog loaded (HIHI, HI, LO, LOLO, deadband and two enable
                // boxes), then changes HIHI and LOLO and clears the LO enable before confirming.
                shown = string.Join(",", d.tbHIHI.Text, d.tbHI.Text, d.tbLO.Text, d.tbLOLO.Text, d.tbDeadband.Text, d.ckHIHI.Checked, d.ckLO.Checked);
                d.tbHIHI.Text = "6.5";
                d.tbLOLO.Text = "-13.0";
                d.ckLO.Checked = false;
                d.btOK.PerformClick();
            });
            example.devBase.setTholdValue("-8.7dBm", example.inputPower);
            // Raw tenths from the device shown with one decimal.
            Assert.Equal("5.0,3.0,-10.0,-12.0,0.5,True,True", shown);
            // 6.5 is written as 65 and -13.0 as -130; the untouched HI is written back as 30, and
            // clearing LO leaves the enable byte at 0x0B.
            Assert.Equal(65, WaitFor(Entry + "4" + Row, 65));
            Assert.Equal(-130, Get(Entry + "7" + Row));
            Assert.Equal(30, Get(Entry + "5" + Row));
            Assert.Equal((sbyte)0x0B, Get(Entry + "2" + Row));
        }

        [Fact]
        public void OffsetThresholdsUnchangedInTheDialogAreWrittenBackAsHeld()
        {
            FExample example = new FExample(Edfa, true);
            // A dBuV variable over the same OID, converted with dbTodbuv, with a raw current value
            // of -87.
            VariableSnmpVar v = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow("oaInputOpticalPower", ".1.3.6.1.4.1.17409.1.11.3",
                "输入光功率", true, 0.1f, "F1", "dBuV"), ".0", VariableSnmpVar.ToValueModes.dbTodbuv, true, true);
            v.CurrentVarBind = new SnmpVarBind(v.FullSnmpOid, new SnmpInt(-87));
            string[] columns = { "4", "5", "6", "7", "8" };
            // Threshold and deadband cells before any edit; every pass must write them back
            // unchanged.
            object[] held = columns.Select(c => Get(Entry + c + Row)).ToArray();
            // Cast to sbyte because Get returns the first byte of a string value.
            sbyte enable = (sbyte)Get(Entry + "2" + Row);
            // only the HIHI enable bit is toggled, and toggled back for the other tests
            foreach (sbyte expected in new[] { (sbyte)(enable ^ 0x1), enable })
            {
                // Flips only the HIHI box; the threshold fields are left as loaded.
                Answer<CFVarAlarmForWos4000>(d => { d.ckHIHI.Checked = !d.ckHIHI.Checked; d.btOK.PerformClick(); });
                // list row -1 is table index 0, the stand-in's instance
                example.devBase.setTholdTableValue("100.0dBuV", v, -1, 1087);
                // First pass expects enable ^ 0x1, the second the original byte, so the device
                // ends as it began.
                Assert.Equal(expected, WaitFor(Entry + "2" + Row, expected));
                Assert.Equal(held, columns.Select(c => Get(Entry + c + Row)));
            }
        }

        [Fact]
        public void CutBindingsFollowTableOids()
        {
            VariableSnmpVar v = new FExample(Edfa, true).inputPower;
            // The single cut's OID is the parameter's base OID followed by the index 4.
            Assert.Equal(".1.3.6.1.4.1.17409.1.11.3.4", SnmpEngine.cutTableVariableSingle(new[] { 7 }, v, 4)[0].ObjectID.ToString());
            // Five set values; the bind at position 4 is column 8, its row index the 11-arc index
            // ending in the given 2 instead of 0.
            WosParamForSetInfo info = new WosParamForSetInfo { pmSetList = new[] { 1, 2, 3, 4, 5 }, sByte = 0x09 };
            Assert.Equal(Entry + "8.11.1.3.6.1.4.1.17409.1.11.3.2", SnmpEngine.cutTableVariableWithThold(info, v, 2)[4].ObjectID.ToString());
        }

        [Fact]
        public void ThresholdTextsAndEnableBitsComeFromTheSubVariables()
        {
            VariableSnmpVar v = new FExample(Edfa, true).inputPower;
            VariableSnmpVar[] subs = v.subVariableSnmpVarS;
            // Raw tenths for HIHI, HI, LO, LOLO and deadband; subs[5] carries the enable bits.
            int[] raw = { 65, 30, -100, -120, 5 };
            for (int i = 0; i < 5; i++) subs[i].CurrentVarBind = new SnmpVarBind(subs[i].FullSnmpOid, new SnmpInt(raw[i]));
            // Enable bits as a one-byte string give 0x0B; an integer value is taken as is, as
            // checked below.
            subs[5].CurrentVarBind = new SnmpVarBind(subs[5].FullSnmpOid, new SnmpString(new sbyte[] { 0x0B }));
            Assert.Equal(new[] { "6.5", "3.0", "-10.0", "-12.0", "0.5" }, SnmpEngine.parseTholdValueFromTmpTagInfo(subs));
            Assert.Equal(0x0B, SnmpEngine.parseAlarmEnableFromTmpTagInfo(subs));
            subs[5].CurrentVarBind = new SnmpVarBind(subs[5].FullSnmpOid, new SnmpInt(6));
            Assert.Equal(6, SnmpEngine.parseAlarmEnableFromTmpTagInfo(subs));
            // One missing instance among the thresholds makes the whole parse return null.
            subs[3].CurrentVarBind = new SnmpVarBind(subs[3].FullSnmpOid, new SnmpNull(SnmpVar.NOSUCHINSTANCE));
            Assert.Null(SnmpEngine.parseTholdValueFromTmpTagInfo(subs));
        }

        [Fact]
        public void AlarmColoursRowLabelsAndWosSerial()
        {
            CompntDevBase devBase = new CompntDevBase();
            TextBox box = new TextBox { BackColor = Color.White };
            // Runs statuses 1 to 5 through one box: 1 green, 2 and 5 red, 3 and 4 yellow; 9,
            // outside that range, also turns red.
            Color[] colours = new[] { 1, 2, 3, 4, 5 }.Select(s => { devBase.fillAlarmStatus(s, box); return box.BackColor; }).ToArray();
            Assert.Equal(new[] { Color.Green, Color.Red, Color.Yellow, Color.Yellow, Color.Red }, colours);
            devBase.fillAlarmStatus(9, box);
            Assert.Equal(Color.Red, box.BackColor);

            CompntParamTable table = new CompntParamTable();
            table.Items.Add(new ListViewItem(new[] { "", "a", "b" }));
            table.Items.Add(new ListViewItem(new[] { "", "c", "d" }));
            // Cells fill down a column: cell 1 goes to row 0 column 1, cell 2 to row 1 column 1,
            // cell 3 to row 0 column 2; the fourth, a string, is not asserted.
            SnmpTableInfo status = new SnmpTableInfo { StatusTableCells = new System.Collections.ArrayList {
                new SnmpVarBind(new SnmpOID(".1"), new SnmpInt(1)), new SnmpVarBind(new SnmpOID(".1"), new SnmpInt(2)),
                new SnmpVarBind(new SnmpOID(".1"), new SnmpInt(3)), new SnmpVarBind(new SnmpOID(".1"), new SnmpString("x")) } };
            devBase.refillTableStatus(status, table, 2, 1);
            Assert.Equal(Color.Green, table.Items[0].SubItems[1].BackColor);
            Assert.Equal(Color.Red, table.Items[1].SubItems[1].BackColor);
            Assert.Equal(Color.Yellow, table.Items[0].SubItems[2].BackColor);
            // Writes a label into each row's first column; row 1's label carries the number 2.
            devBase.addIndex(table);
            Assert.Equal("第2路", table.Items[1].Text);

            // Nine bytes become their digits grouped 2-4-3 with hyphens; two bytes give an empty
            // string.
            Assert.Equal("12-3456-789", devBase.getWosSN(new sbyte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }));
            Assert.Equal(string.Empty, devBase.getWosSN(new sbyte[] { 1, 2 }));
        }
    }
}
