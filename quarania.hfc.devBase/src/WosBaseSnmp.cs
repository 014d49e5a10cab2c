/*
 * Holds one device's address and its read and write communities for threshold reads and parameter
 * sets over a shared PduSevr. Reads fill each sub-variable's CurrentVarBind for SnmpEngine to
 * parse. Sets take the bindings SnmpEngine builds and hand them to PmPrc.
 */
using System;
using System.Net;
using adventnet.snmp.snmp2;
using pduItfc;
using quarania.hfc.common;

namespace quarania.hfc.devBase
{
    /// <summary>
    /// 设备的基本SNMP读写：读取参数的门限子变量，发送设置
    /// </summary>
    public class WosBaseSnmp
    {
        private readonly PduSevr pduSevr;
        private readonly IPAddress devAddress;
        private readonly string roCommunity;
        private readonly string rwCommunity;

        public WosBaseSnmp(PduSevr pduSevr, IPAddress devAddress, string roCommunity, string rwCommunity)
        {
            this.pduSevr = pduSevr;
            this.devAddress = devAddress;
            this.roCommunity = roCommunity;
            this.rwCommunity = rwCommunity;
        }

        /// <summary>
        /// 读取变量的七个子变量（HIHI、HI、LO、LOLO、回差、告警使能、告警状态）到各自的CurrentVarBind；设备无应答时抛出异常
        /// </summary>
        public void getSubVarsWithTagInfo(VariableSnmpVar tagInfo)
        {
            SnmpPDU pdu = new SnmpPDU();
            pdu.ProtocolOptions = new UDPProtocolOptions(devAddress, 161);
            pdu.Command = SnmpAPI.GET_REQ_MSG;
            pdu.Community = roCommunity;
            foreach (VariableSnmpVar sub in tagInfo.subVariableSnmpVarS)
            {
                pdu.AddNull(sub.FullSnmpOid);
            }
            // All sub-variables travel in one GET, and answers are matched to them by position, so
            // the reply must keep the request order. A count mismatch throws before any
            // CurrentVarBind changes.
            SnmpPDU reply = pduSevr.SyncSendSnmpPdu(pdu);
            if (reply == null || reply.VariableBindings.Count != tagInfo.subVariableSnmpVarS.Length)
            {
                throw new Exception("获取门限参数失败");
            }
            for (int i = 0; i < tagInfo.subVariableSnmpVarS.Length; i++)
            {
                tagInfo.subVariableSnmpVarS[i].CurrentVarBind = reply.GetVariableBinding(i);
            }
        }

        /// <summary>
        /// 读取表格变量第row行的七个子变量
        /// </summary>
        public void getSubvarsTableWithTagInfo(VariableSnmpVar tagInfo, int row)
        {
            foreach (VariableSnmpVar sub in tagInfo.subVariableSnmpVarS)
            {
                // The row suffix is set on every sub-variable and stays set after the read.
                sub.ExtraOidString = "." + row.ToString();
            }
            getSubVarsWithTagInfo(tagInfo);
        }

        /// <summary>
        /// 设置线程：把SnmpEngine生成的绑定（SnmpVarBind[]）作为一个SET发送
        /// </summary>
        public void setParam(object vblist)
        {
            // The object parameter fits ParameterizedThreadStart. Anything other than an
            // SnmpVarBind[] throws InvalidCastException, and PmPrc's success result is discarded.
            new PmPrc(pduSevr).setParam((SnmpVarBind[])vblist, devAddress, rwCommunity);
        }
    }
}
