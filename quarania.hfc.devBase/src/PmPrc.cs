/*
 * Sends a list of variable bindings to a device as one SNMP SET on UDP port 161 through the shared
 * PduSevr, and waits synchronously for the answer.
 */
using System.Net;
using adventnet.snmp.snmp2;
using pduItfc;

namespace quarania.hfc.devBase
{
    /// <summary>
    /// 参数设置引擎
    /// </summary>
    public class PmPrc
    {
        private readonly PduSevr pduSevr;

        public PmPrc(PduSevr pduSevr)
        {
            this.pduSevr = pduSevr;
        }

        /// <summary>
        /// 把全部绑定作为一个SET发送到设备；设备应答时返回true
        /// </summary>
        public bool setParam(SnmpVarBind[] vblist, IPAddress ip, string rwCommunity)
        {
            SnmpPDU pdu = new SnmpPDU();
            pdu.ProtocolOptions = new UDPProtocolOptions(ip, 161);
            pdu.Command = SnmpAPI.SET_REQ_MSG;
            pdu.WriteCommunity = rwCommunity;
            foreach (SnmpVarBind vb in vblist)
            {
                pdu.AddVariableBinding(vb);
            }
            // Success means only that some reply arrived; the reply's content is not examined.
            return pduSevr.SyncSendSnmpPdu(pdu) != null;
        }
    }
}
