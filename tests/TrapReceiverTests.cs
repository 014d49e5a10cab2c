/*
 * Tests the trap receiver in two ways. One runs trapPrcss.exe under mono and sends it v1 traps
 * with the net-snmp snmptrap tool. The other calls TrapProCenter directly on hand-built trap PDUs.
 * One static TrapProCenter, created by the first test instance after the MIB objects are loaded
 * and three parameters registered, serves every direct test. AlarmBlock builds the bytes of the
 * HFC alarm bind: a header, a BER OID and a BER INTEGER, which ParseAlarmInform reads from the OID
 * tag on. Each decoding test checks the returned CTrap's log type and text, or that IsValid is
 * false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using adventnet.snmp.snmp2;
using IxsaLia;
using quarania.hfc.BaseLog;
using quarania.hfc.common;
using trapPrcss;
using Xunit;

namespace HfcSuite.Tests
{
    /// <summary>The trap receiver program, and the decoding rules of TrapProCenter.</summary>
    public class TrapReceiverTests
    {
        /// <summary>
        /// Static, shared by every test in the class; the receiver-process test does not use it.
        /// </summary>
        private static TrapProCenter center;

        public TrapReceiverTests()
        {
            if (center == null)
            {
                new trapData();
                center = new TrapProCenter();
                // MIB files are looked up in the build output directory, trailing slash removed.
                MibProcess.initMibOperObj(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
                // Name, OID, label, a flag, coefficient 0.1, format F1 and unit; these turn raw
                // alarm values into text, e.g. 300 into 30.0.
                center.AddParamInfo(new CDataBasePropery.nojuParmsTableRow("oaInputOpticalPower", ".1.3.6.1.4.1.17409.1.11.3", "输入光功率", true, 0.1f, "F1", "dBm"));
                center.AddParamInfo(new CDataBasePropery.nojuParmsTableRow("oaPumpTemp", ".1.3.6.1.4.1.17409.1.11.4.1.4", "泵浦温度", true, 0.1f, "F1", "℃"));
                center.AddParamInfo(new CDataBasePropery.nojuParmsTableRow("fnReverseOpticalPower", ".1.3.6.1.4.1.17409.1.10.3.1.7", "反向光功率", true, 0.1f, "F1", "dBm"));
            }
        }

        private static void SnmpTrap(string args)
        {
            Process.Start(new ProcessStartInfo("snmptrap", "-v1 -c public 127.0.0.1:162 " + args) { UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
        }

        /// <summary>
        /// Physical address bind in hex, placed before the ID bind in the HFC traps.
        /// </summary>
        private const string Phys = ".1.3.6.1.4.1.17409.1.3.2.1.1.1.0 x 001122334466 ";

        [Fact]
        public void ReceiverPrintsEachKnownTrapAndEachAlarmMessage()
        {
            // Every stdout line is collected under a lock, as OutputDataReceived fires on another
            // thread.
            Process receiver = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "trapPrcss.exe")) { UseShellExecute = false, RedirectStandardOutput = true });
            StringBuilder output = new StringBuilder();
            receiver.OutputDataReceived += (o, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            receiver.BeginOutputReadLine();
            try
            {
                // Startup time before the first trap; the process must still be running.
                Thread.Sleep(3000);
                Assert.False(receiver.HasExited);
                // Generic trap 0 from an enterprise with no rules.
                SnmpTrap(".1.3.6.1.4.1.9999 127.0.0.2 0 0 ''");
                SnmpTrap(".1.3.6.1.4.1.17409.1 127.0.0.2 6 0 '' " + Phys + ".1.3.6.1.4.1.17409.1.3.1.1.0 s FN-0001");
                SnmpTrap(".1.3.6.1.4.1.17409.1 127.0.0.3 6 1 '' " + Phys + ".1.3.6.1.4.1.17409.1.3.1.1.0 s OA-0002 .1.3.6.1.4.1.17409.1.2.3.1.2.0 x 000000000200060C2B06010401818801010B03000201A9");
                SnmpTrap(".1.3.6.1.4.1.2000.1.3000 127.0.0.5 6 4 '' .1.3.6.1.4.1.2000.1.1 i 0 .1.3.6.1.4.1.2000.1.2 i 3 .1.3.6.1.4.1.2000.1.3 i 9 .1.3.6.1.4.1.2000.1.4 s 'alarm state is Hi'");
                SnmpTrap(".1.3.6.1.4.1.5591.1.0 127.0.0.6 6 1 '' .1.3.6.1.4.1.5591.1.1 o .1.3.6.1.4.1.5591.1.11.1.2.1.1.1.1.2.1 .1.3.6.1.4.1.5591.1.2 i -35 .1.3.6.1.4.1.5591.1.3 i 4 .1.3.6.1.4.1.5591.1.4 i 1 .1.3.6.1.4.1.5591.1.5 s 'slot 1'");
                // Prints nothing: five traps print one line each except the HFC alarm, which
                // prints two, giving six.
                SnmpTrap(".1.3.6.1.4.1.9999 127.0.0.2 6 1 ''");
                // Lets the last traps be printed before the receiver is killed.
                Thread.Sleep(1500);
            }
            finally
            {
                // In finally, so a failed assert does not leave the receiver holding port 162.
                receiver.Kill();
                receiver.WaitForExit();
            }
            string[] lines = output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(6, lines.Length);
            Assert.EndsWith(" GenericTrap 127.0.0.1 标准冷启动", lines[0]);
            Assert.Contains(" HfcColdStart 127.0.0.1 HFC设备冷启动，物理地址：001122334466 逻辑ID：FN-0001", lines[1]);
            Assert.StartsWith("HFC设备参数告警，", lines[2]);
            Assert.EndsWith("告警类型：HIHI 参数名称：输入光功率.0 参数值：-8.7dBm", lines[2]);
            Assert.Contains(" HfcAlarmEventHiHi 127.0.0.1 " + lines[2], lines[3]);
            Assert.Contains(" WosTrapDeviceEvent 127.0.0.1 WOS3000光平台告警,第3号插槽的EDFA   高告警", lines[4]);
            Assert.Contains("参数名称：heOpRxInputPower; 参数值：-3.5dBm; 告警类型：LO; 详情：slot 1", lines[5]);
        }

        private static byte[] AlarmBlock(byte kind, string oid, byte[] value)
        {
            byte[] o = AdventNetUtil.ToByteArray(new SnmpOID(oid).ToBytes());
            // Four zero bytes, the alarm kind and a zero; then OID tag 6, one length byte, the
            // OID, INTEGER tag 2, one length byte and the value. The single length bytes keep this
            // helper to content under 128 bytes.
            return new byte[] { 0, 0, 0, 0, kind, 0, 6, (byte)o.Length }.Concat(o).Concat(new byte[] { 2, (byte)value.Length }).Concat(value).ToArray();
        }

        private static SnmpPDU Trap(string enterprise, int specific, params SnmpVar[] values)
        {
            SnmpPDU pdu = new SnmpPDU { Command = SnmpAPI.TRP_REQ_MSG, Enterprise = new SnmpOID(enterprise), TrapType = 6, SpecificType = specific, Address = IPAddress.Loopback };
            foreach (SnmpVar v in values) pdu.AddVariableBinding(new SnmpVarBind(new SnmpOID(".1.3.6.1.4.1.1.1"), v));
            return pdu;
        }

        private static SnmpString Bytes(byte[] b) { return new SnmpString(AdventNetUtil.ToSByteArray(b)); }

        [Fact]
        public void AlarmInformReadsShortAndLongLengths()
        {
            SnmpOID oid;
            int val;
            // Skip(6) starts at the OID tag; the value bytes 0xFF 0x89 are two's complement:
            // 0xFF89 - 0x10000 = -119.
            Assert.True(TrapProCenter.ParseAlarmInform(AlarmBlock(2, ".1.3.6.1.4.1.17409.1.11.3.0", new byte[] { 0xff, 0x89 }).Skip(6).ToArray(), out oid, out val));
            Assert.Equal(".1.3.6.1.4.1.17409.1.11.3.0", oid.ToString());
            Assert.Equal(-119, val);

            // 72 arcs; each 300 takes two bytes and 1.3 one, so the content is 141 bytes, over
            // 127, which needs the long length form 0x81 plus one length byte.
            int[] arcs = Enumerable.Repeat(300, 70).ToArray();
            byte[] content = AdventNetUtil.ToByteArray(new SnmpOID(new[] { 1, 3 }.Concat(arcs).ToArray()).ToBytes());
            byte[] longForm = new byte[] { 6, 0x81, (byte)content.Length }.Concat(content).Concat(new byte[] { 2, 2, 0x01 }).ToArray();
            Assert.True(TrapProCenter.ParseAlarmInform(longForm, out oid, out val));
            Assert.Equal(72, oid.ToIntArray().Length);
            Assert.Equal(1, val);

            // A block starting with the INTEGER tag instead of the OID tag fails and leaves oid
            // null.
            Assert.False(TrapProCenter.ParseAlarmInform(new byte[] { 2, 1, 5 }, out oid, out val));
            Assert.Null(oid);
        }

        [Fact]
        public void HfcAlarmNamesComeFromTheTableTheEdfaFallbackOrTheSwitchRules()
        {
            SnmpString phys = Bytes(new byte[] { 0, 1, 2, 3, 4, 5 });
            // Kind 3 gives the Hi type; 0x012C = 300, times 0.1, shows as 30.0 with the pump
            // temperature unit.
            CTrap pump = center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.1", 1, phys, new SnmpString("OA-1"),
                Bytes(AlarmBlock(3, ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.2.9.1", new byte[] { 0x01, 0x2c }))), 0);
            Assert.Equal(TrapLogTypes.HfcAlarmEventHi, pump.TrapLogType);
            Assert.Contains("参数名称：泵浦温度 参数值：30.0℃", pump.TrapLogContent);
            Assert.Equal("泵浦温度", pump.MibLabel);

            // With the ID EDFA_SWITCH these two input-power OIDs get channel A and B labels; 0xA9
            // as a signed byte is -87, shown as -8.7.
            CTrap a = center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.1", 1, phys, new SnmpString("EDFA_SWITCH"),
                Bytes(AlarmBlock(4, ".1.3.6.1.4.1.17409.1.11.3.0", new byte[] { 0xa9 }))), 0);
            Assert.Contains("参数名称：A通道输入光功率 参数值：-8.7dBm", a.TrapLogContent);
            CTrap b = center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.1", 1, phys, new SnmpString("EDFA_SWITCH"),
                Bytes(AlarmBlock(4, ".1.3.6.1.4.1.17409.1.11.4.1.5.1", new byte[] { 35 }))), 0);
            Assert.Contains("参数名称：B通道输入光功率 参数值：3.5dBm", b.TrapLogContent);

            // Kind 5 on a table OID: the label carries the instance .2 and the text ends with the
            // bare value 3.5.
            CTrap fn = center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.1", 1, phys, new SnmpString("FN-1"),
                Bytes(AlarmBlock(5, ".1.3.6.1.4.1.17409.1.10.3.1.7.2", new byte[] { 35 }))), 0);
            Assert.Contains("参数名称：反向光功率.2 参数值：3.5", fn.TrapLogContent);
            Assert.EndsWith("3.5", fn.TrapLogContent);

            // Specific type 8686 is a switch event; the value 2 names channel A for EDFA_SWITCH
            // and B for any other ID.
            CTrap edfaSwitch = center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.1", 8686, phys, new SnmpString("EDFA_SWITCH"), new SnmpInt(2)), 0);
            Assert.Equal(TrapLogTypes.HfcOptSwitch, edfaSwitch.TrapLogType);
            Assert.EndsWith("切换到通道：A", edfaSwitch.TrapLogContent);
            CTrap other = center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.1", 8686, phys, new SnmpString("OSW-1"), new SnmpInt(2)), 0);
            Assert.EndsWith("切换到通道：B", other.TrapLogContent);

            // Specific type 3 and a truncated alarm block both give invalid traps.
            Assert.False(center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.1", 3, phys, new SnmpString("x")), 0).IsValid);
            Assert.False(center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.1", 1, phys, new SnmpString("x"), Bytes(new byte[] { 0, 0, 0, 0, 2 })), 0).IsValid);
        }

        [Fact]
        public void Wos3000StateFollowsLengthThenText()
        {
            // Binds: a zero, slot 5, the alarm type and the state text.
            Func<int, string, CTrap> wos = (type, state) => center.ProcessTrapRequestPduHandler(
                Trap(".1.3.6.1.4.1.2000.1.3000", 4, new SnmpInt(0), new SnmpInt(5), new SnmpInt(type), new SnmpString(state)), 0);
            // A 24-character state is an alarm and a 29-character one normal, whatever the text;
            // the shorter texts below are judged by their words.
            CTrap alarm = wos(4, new string('x', 24));
            Assert.Equal(TrapLogTypes.WosTrapDeviceEvent, alarm.TrapLogType);
            Assert.Equal(5, alarm.slotIndex);
            Assert.Equal(TrapLogTypes.WosTrapDeviceNormal, wos(4, new string('x', 29)).TrapLogType);
            Assert.Equal(TrapLogTypes.WosTrapDeviceNormal, wos(4, "alarm state is Normal").TrapLogType);
            Assert.Equal(TrapLogTypes.WosTrapDeviceEventLo, wos(2, "alarm state is Lo").TrapLogType);
            // Type 6 is rejected, and so is a state text matching no rule.
            Assert.False(wos(6, new string('x', 24)).IsValid);
            Assert.False(wos(4, "alarm state is unknown").IsValid);
        }

        [Fact]
        public void WosRestartUpAndDownAndUnknownEnterprises()
        {
            // Restart trap: the integer 123 is shown as version 1.23.
            CTrap restart = center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.8888.1", 1, Bytes(new byte[6]), new SnmpInt(123)), 0);
            Assert.Equal(TrapLogTypes.WosTrapRestart, restart.TrapLogType);
            Assert.EndsWith("软件版本：1.23", restart.TrapLogContent);
            // Specific 2 is device up for 2000.1.3000, 3 is down for 17409.8888.1; the 5591.1 trap
            // with only an integer and the unknown enterprise are invalid.
            Assert.Equal(TrapLogTypes.WosTrapDeviceUp, center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.2000.1.3000", 2, new SnmpInt(1)), 0).TrapLogType);
            Assert.Equal(TrapLogTypes.WosTrapDeviceDown, center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.17409.8888.1", 3, new SnmpInt(1)), 0).TrapLogType);
            Assert.False(center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.5591.1", 1, new SnmpInt(1)), 0).IsValid);
            Assert.False(center.ProcessTrapRequestPduHandler(Trap(".1.3.6.1.4.1.9999", 1), 0).IsValid);
        }
    }
}
