// Example caller of the device view base (quarania.hfc.devBase): a CompntDevBase on a form for one device
// stand-in, showing the optical amplifier's input optical power (oaInputOpticalPower.0) and
// offering its set-value and set-threshold actions.
// usage: devBaseExample.exe [device address, default 127.0.0.3] [viewer: not admin, nothing is sent]
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using adventnet.snmp.snmp2;
using pduItfc;
using quarania.hfc.common;
using quarania.hfc.devBase;

namespace devBaseExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.3");
            // isAdmin is true unless the second argument is exactly "viewer"; the form copies it
            // to devBase.isAdmin.
            Application.Run(new FExample(address, !(args.Length > 1 && args[1] == "viewer")));
        }
    }

    /// <summary>
    /// The PduSevr that the device view base sends through: one SNMP session on a free local port.
    /// </summary>
    class SnmpSender : PduSevr
    {
        /// <summary>
        /// One session carries every send of the form: the GETs in readValue and whatever the
        /// device base and the PM engine send through this PduSevr.
        /// </summary>
        private readonly SnmpSession session = new SnmpSession(new SnmpAPI());

        public SnmpSender()
        {
            session.ProtocolOptions = new UDPProtocolOptions();
            session.IsBackground = true;
            session.Timeout = 1000;
            session.Retries = 1;
            session.Community = "public";
            session.WriteCommunity = "public";
            // Open is called last, after the protocol options, timeout, retries and both
            // communities are set.
            session.Open();
        }

        public SnmpPDU SyncSendSnmpPdu(SnmpPDU pdu)
        {
            // Blocks the calling thread until the session returns; readValue treats a null result
            // as no reply.
            return session.SyncSend(pdu);
        }

        public bool AyncSendSnmpPdu(SnmpPDU pdu)
        {
            // Reports true as soon as the PDU is handed to Send; no reply or error is awaited.
            session.Send(pdu);
            return true;
        }

        public SnmpTableInfo GetMibTableVariables(SnmpPDU outpdu)
        {
            // Returns an empty SnmpTableInfo without sending outpdu.
            return new SnmpTableInfo();
        }
    }

    class FExample : Form
    {
        internal readonly CompntDevBase devBase;
        internal readonly VariableSnmpVar inputPower;
        private readonly SnmpSender sender = new SnmpSender();
        private readonly IPAddress address;
        private readonly TextBox tbValue;

        public FExample(IPAddress address, bool isAdmin)
        {
            this.address = address;
            // the analog property table of the device: column prefixes for an 11-arc parameter instance
            string entry = ".1.3.6.1.4.1.17409.1.1.1.1.";
            // These are static fields of VariableSnmpVar, so the assignments apply to every
            // instance, not just inputPower.
            VariableSnmpVar.AlarmEnOidStr = entry + "2.11";
            VariableSnmpVar.AlarmSatOidStr = entry + "3.11";
            VariableSnmpVar.analogAlarmHIHI = entry + "4.11";
            VariableSnmpVar.analogAlarmHI = entry + "5.11";
            VariableSnmpVar.analogAlarmLo = entry + "6.11";
            VariableSnmpVar.analogAlarmLoLo = entry + "7.11";
            VariableSnmpVar.analogAlarmDeadband = entry + "8.11";
            inputPower = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow("oaInputOpticalPower", ".1.3.6.1.4.1.17409.1.11.3",
                "输入光功率", true, 0.1f, "F1", "dBm"), ".0", VariableSnmpVar.ToValueModes.FmtInteger, true);

            // The device base and the PM engine are given the same sender, so all traffic of the
            // form shares its session.
            devBase = new CompntDevBase(new WosBaseSnmp(sender, address, "public", "public"), new VtrLogSvr());
            devBase.isAdmin = isAdmin;
            devBase._pmEngine = new PmPrc(sender);

            Text = "设备参数 " + address;
            ClientSize = new Size(420, 120);
            // The label, value box and buttons are children of devBase, which is itself added to
            // the form below.
            devBase.Controls.Add(new Label { Text = "输入光功率", Location = new Point(10, 13), AutoSize = true });
            tbValue = new TextBox { Location = new Point(100, 10), Width = 120, ReadOnly = true };
            Button btValue = new Button { Text = "设置参数值", Location = new Point(10, 45), AutoSize = true };
            // The value comes from CurrentVarBind, which readValue replaces on each reply, so the
            // action works on the latest reading.
            btValue.Click += delegate { devBase.setDBValue(inputPower.ToFmtdIntWithoutUnit(inputPower.CurrentVarBind), inputPower, "输入光功率"); };
            Button btThold = new Button { Text = "设置告警门限", Location = new Point(120, 45), AutoSize = true };
            btThold.Click += delegate { devBase.setTholdValue(inputPower.ToDispString(inputPower.CurrentVarBind), inputPower); };
            devBase.Controls.AddRange(new Control[] { tbValue, btValue, btThold });
            Controls.Add(devBase);

            // This is the Windows Forms timer, so readValue and its blocking send run on the UI
            // thread once a second.
            Timer refresh = new Timer { Interval = 1000 };
            refresh.Tick += delegate { readValue(); };
            refresh.Start();
            // The first read runs at once instead of waiting a full interval.
            readValue();
        }

        /// <summary>
        /// Reads the value and its alarm state; the state colours the value box.
        /// </summary>
        private void readValue()
        {
            // One GET carries two bindings, so in the reply binding 0 is the value and binding 1
            // the alarm state.
            SnmpPDU pdu = new SnmpPDU();
            pdu.ProtocolOptions = new UDPProtocolOptions(address, 161);
            pdu.Command = SnmpAPI.GET_REQ_MSG;
            pdu.AddNull(inputPower.FullSnmpOid);
            pdu.AddNull(inputPower.AlarmSatOid);
            SnmpPDU reply = sender.SyncSendSnmpPdu(pdu);
            if (reply == null)
            {
                tbValue.Text = "无应答";
                return;
            }
            inputPower.CurrentVarBind = reply.GetVariableBinding(0);
            tbValue.Text = inputPower.ToDispString(inputPower.CurrentVarBind);
            // The alarm colour is applied only when binding 1 is an INTEGER; otherwise
            // fillAlarmStatus is not called and the box keeps whatever colour it had.
            if (reply.GetVariable(1).GetType() == SnmpVar.INTEGER)
            {
                devBase.fillAlarmStatus((int)reply.GetVariable(1).ToValue(), tbValue);
            }
        }
    }
}
