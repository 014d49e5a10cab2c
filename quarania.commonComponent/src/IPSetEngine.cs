/*
 * Reads and writes network settings on one device over SNMP using blocking requests. The requests
 * go through the pduSevr instance field, which must be set before any call. setNMSNetInfo writes
 * address, gateway and mask in one SET, and resetNmsCell writes the integer 1 to a single object.
 * getNetInfor reads one object and turns its first four bytes into a dotted address string.
 * Failures come back as false or null rather than as exceptions, except for an unparsable
 * destination address in getNetInfor.
 */
using System;
using pduItfc;
using System.Net;
using quarania.hfc.common;
using adventnet.snmp.snmp2;

namespace quarania.commonComponent
{
    public class IPSetEngine
    {
        /// <summary>
        /// setNMSNetInfo writes to these three OIDs. They are static and not readonly, so a change
        /// here affects every instance.
        /// </summary>
        public static  string IPAddressStrOid = ".1.3.6.1.4.1.17409.1.100.1.0";
       
        public static  string GatewayStrOid = ".1.3.6.1.4.1.17409.1.100.2.0";
       
        public static  string SubnetStrOid = ".1.3.6.1.4.1.17409.1.100.3.0";
       

        /// <summary>
        /// 对返回的数据进行重处理
        /// </summary>
        /// <param name="inpdu">要处理的数据</param>
        /// <returns>返回处理后的ip信息（String)</returns>
        private string ReParseNetParam(SnmpPDU inpdu)
        {
                try
                {
                    SnmpVarBind snIPAdd =inpdu.GetVariableBinding(0);

                    byte[] sbtmp= new byte[4];
                    // The value arrives as signed bytes, and the cast to byte restores 0–255; for
                    // example, -64 becomes 192. Only the first four bytes are used. Fewer than
                    // four cause an index error, which is rewrapped below and turned into null by
                    // getNetInfor.
                    sbyte[] sbIPAdd = snIPAdd.Variable.ToBytes();
                    for (int i = 0; i < 4; i++)
                    {
                        sbtmp[i] = (byte)sbIPAdd[i];
                    }
                    return new IPAddress(sbtmp).ToString();
                }
                catch (Exception)
                {

                    throw new Exception("从inpdu解析IP信息错误");
                }               
                
        }

        /// <summary>
        /// 设置nmsL
        /// </summary>
        /// <param name="sIP">Nms的ＩＰ地址</param>
        /// <param name="sGw">Nms的网关地址</param>
        /// <param name="sSubnet">Nms子网掩码地址</param>
        /// <param name="destDeviceIP">目标设备的ＩＰ地址</param>
        /// <param name="RWCommunity">读写的信息</param>
        /// <returns>false when the SET fails or gets no reply</returns>
        public bool setNMSNetInfo(IPAddress sIP, IPAddress sGw, IPAddress sSubnet, string destDeviceIP, string RWCommunity)
        {
       
            try
            {
                SnmpVarBind vbForIP;
                SnmpVarBind vbForGateway;
                SnmpVarBind vbForSubnet;
                SnmpPDU spSetPdu = new SnmpPDU();

                spSetPdu.ProtocolOptions = new UDPProtocolOptions(IPAddress.Parse(destDeviceIP), 161);
                spSetPdu.Command = SnmpAPI.SET_REQ_MSG;

                // Only the write community is set here, as the request is a SET.
                spSetPdu.WriteCommunity = RWCommunity;

                sbyte[] ip = NetDataProcess.ParseIPAddress(sIP.ToString());
                sbyte[] gw = NetDataProcess.ParseIPAddress(sGw.ToString());
                sbyte[] subnet = NetDataProcess.ParseIPAddress(sSubnet.ToString());

                vbForIP = new SnmpVarBind(new SnmpOID(IPAddressStrOid), new SnmpString(ip));
                vbForGateway = new SnmpVarBind(new SnmpOID(GatewayStrOid), new SnmpString(gw));
                vbForSubnet = new SnmpVarBind(new SnmpOID(SubnetStrOid), new SnmpString(subnet));
                spSetPdu.AddVariableBinding(vbForIP);
                spSetPdu.AddVariableBinding(vbForGateway);
                spSetPdu.AddVariableBinding(vbForSubnet);

                // True only means a reply object came back. A null from SyncSendSnmpPdu, including
                // the null it returns after a send exception, gives false.
                return this.pduSevr.SyncSendSnmpPdu(spSetPdu) != null;
            }
            catch (Exception)
            {
                return false;
            }

        }//设置NMS信息

        public bool resetNmsCell(string destDeviceIP, string RWCommunity)
        {
       
            SnmpVarBind resetCell;
            resetCell = new SnmpVarBind(new SnmpOID(".1.3.6.1.4.1.17409.1.3.3.1.2.0"), new SnmpInt(1));
            try
            {
                SnmpPDU spSetPdu = new SnmpPDU();

                spSetPdu.ProtocolOptions = new UDPProtocolOptions(IPAddress.Parse(destDeviceIP), 161);
                spSetPdu.Command = SnmpAPI.SET_REQ_MSG;
    
                spSetPdu.WriteCommunity = RWCommunity;
                spSetPdu.AddVariableBinding(resetCell);

                return this.pduSevr.SyncSendSnmpPdu(spSetPdu) != null;
            }
            catch (Exception)
            {
                return false;
            }

        }

        public string  getNetInfor(string destDeviceIP, string ROCommunity, string oidString)
        {
            // These steps sit outside the try, so a destDeviceIP that IPAddress.Parse rejects
            // throws to the caller instead of yielding null.
            SnmpPDU spGetPdu = new SnmpPDU();
            spGetPdu.ProtocolOptions = new UDPProtocolOptions(IPAddress.Parse(destDeviceIP), 161);
            spGetPdu.Command = SnmpAPI.GET_REQ_MSG;
            spGetPdu.Community = ROCommunity;
            spGetPdu.AddNull(new SnmpOID(oidString));
            SnmpPDU spAckPdu = pduSevr.SyncSendSnmpPdu(spGetPdu);
            if (spAckPdu==null )
            {
                return null;
            }

            try
            {

                return ReParseNetParam(spAckPdu);

            }
            catch (Exception)
            {
                return null;
            }
        }//get NMS信息


        public PduSevr pduSevr;
    }

}
