/*
 * Finds SNMP agents on the network and turns their replies into CDevice objects. It sends GET
 * requests either as repeated broadcasts or to each address in a range. SearchDeviceThread picks
 * the mode and hands every request to the shared static searcher, which sends without waiting.
 * Replies come back later through the session callback in PDUServer, which calls
 * parseSearchResponse and passes each device to the search dialog. parseSearchResponse tells reply
 * shapes apart by how many variable bindings they carry.
 */
using System;

using pduItfc;
using System.Net;
using quarania.hfc.common;

namespace quarania.commonComponent
{
    /// <summary>
    /// 设备搜索引擎
    /// </summary>
    public class DeviceSearchEngine
    {


        /// <summary>
        /// Shared sender for every search request. Nothing here assigns it, so it must be set
        /// before SearchDeviceThread runs.
        /// </summary>
        public static PduSevr searcher;

        /// <summary>
        /// 搜索代理
        /// </summary>
        /// <param name="ipaddr"></param>
        /// <param name="commu"></param>
        private static void SearchAgentByIpAddressAsync(IPAddress ipaddr, string commu,int destiType)
        {
            adventnet.snmp.snmp2.SnmpPDU pdu;
            // destiType 0 asks for two objects and any other value asks for seven.
            // parseSearchResponse relies on these counts: it reads a two-binding reply by its
            // first value and a seven-binding reply by positions 0 to 6.
            if (destiType == 0)
            {
                pdu = new adventnet.snmp.snmp2.SnmpPDU();
                pdu.Version = 1; //Start searching with version 2 
                pdu.BroadCastEnable = true; //Enable broadcast request default for searching agent 
                pdu.ProtocolOptions = new adventnet.snmp.snmp2.UDPProtocolOptions(ipaddr, 161);
                pdu.Community = commu; //Setting community for session
                pdu.Command = adventnet.snmp.snmp2.SnmpAPI.GET_REQ_MSG; //Setting Command for session   
                pdu.AddNull(new adventnet.snmp.snmp2.SnmpOID(".1.3.6.1.2.1.1.2.0"));
                pdu.AddNull(new adventnet.snmp.snmp2.SnmpOID(".1.3.6.1.2.1.1.5.0"));
            }
            else
            {
                pdu = new adventnet.snmp.snmp2.SnmpPDU();
                pdu.BroadCastEnable = true; //Enable broadcast request default for searching agent 
                pdu.ProtocolOptions = new adventnet.snmp.snmp2.UDPProtocolOptions(ipaddr, 161);
                pdu.Community = commu; //Setting community for session
                pdu.Command = adventnet.snmp.snmp2.SnmpAPI.GET_REQ_MSG; //Setting Command for session   
                pdu.AddNull(new adventnet.snmp.snmp2.SnmpOID(".1.3.6.1.2.1.1.2.0"));
                pdu.AddNull(new adventnet.snmp.snmp2.SnmpOID(".1.3.6.1.4.1.17409.1.3.1.1.0"));
                pdu.AddNull(new adventnet.snmp.snmp2.SnmpOID(".1.3.6.1.4.1.17409.1.3.1.3.0"));
                pdu.AddNull(new adventnet.snmp.snmp2.SnmpOID(".1.3.6.1.4.1.17409.1.3.1.4.0"));
                pdu.AddNull(new adventnet.snmp.snmp2.SnmpOID(".1.3.6.1.4.1.17409.1.3.1.18.0"));
                pdu.AddNull(new adventnet.snmp.snmp2.SnmpOID(".1.3.6.1.2.1.1.5.0"));
                pdu.AddNull(new adventnet.snmp.snmp2.SnmpOID(".1.3.6.1.4.1.17409.1.3.1.19.0"));
            }

            // The returned success flag is ignored, and any reply is handled on the session's
            // callback thread, not by this method.
            searcher.AyncSendSnmpPdu(pdu);

        }

        private static void SearchAgentByIpAddressAsyncBrdcst(string commu)
        {
            //broadcast
            for (int i = 0; i < 3; i++)
            {
                System.Threading.Thread.Sleep(20);
                SearchAgentByIpAddressAsync(IPAddress.Broadcast, commu,1);
            }
        }

        /// <summary>
        /// Every failure is caught and replaced by one generic exception, so callers cannot tell
        /// the causes apart. This includes the Unknown type thrown below and any index past the end
        /// of a short reply.
        /// </summary>
        public static CDevice parseSearchResponse(adventnet.snmp.snmp2.SnmpPDU pdu)
        {
            try
            {
                HFCTypes hfctype;
                if (pdu.VariableBindings.Count == 4)
                {
                    hfctype = OidToHFCType.GetHFCTypeByOid(pdu.GetVariable(0).ToString(), null, null, null, null);
                }
                else if (pdu.VariableBindings.Count == 2)
                {
                    // A short reply is matched on its object ID string alone. An unmatched ID
                    // gives Unknown, which is rejected below.
                    if (pdu.GetVariable(0).ToString().Equals(".1.3.6.1.4.1.7501.1.2.100"))
                    {
                        hfctype = HFCTypes.STimer;
                    }
                    else if (pdu.GetVariable(0).ToString().Equals(".1.3.6.1.4.1.8072.3.2.10"))
                    {
                        hfctype = HFCTypes.PollingTag; 
                    }
                    else if (pdu.GetVariable(0).ToString().Equals(".1.3.6.1.4.1.5591.1.11.1.3"))
                    {
                        hfctype = HFCTypes.WaterMarkTag; 
                    }
                    else
                    {
                        hfctype = HFCTypes.Unknown;
                    }             
                }
                else
                {
                    // This is the seven-binding case: values 0, 4, 2, 5 and 6 feed the type
                    // lookup, while 1, 2 and 3 later fill ID, MD and SN. Any count other than 2, 4
                    // or seven or more ends in the generic exception, since some index it reads
                    // here is missing.
                    hfctype = OidToHFCType.GetHFCTypeByOid(pdu.GetVariable(0).ToString(), pdu.GetVariable(4).ToString(), pdu.GetVariable(2).ToString(),pdu.GetVariable(5).ToString(),pdu.GetVariable(6).ToString());

                }

                if (hfctype == HFCTypes.Unknown)
                {
                    throw new Exception("未知设备类型");
                }

                // Both communities start as "public". The read community is then replaced by the
                // one the reply carried, so a device that answered another community keeps it.
                CDevice cdev = new CDevice("public", "public", pdu.Address.ToString(),NetTypes.DeviceIP);
                cdev.ROCommunity = pdu.Community;

                switch (hfctype)
                {
                    // A two-binding reply has no values 1 to 3, so for these types the identity
                    // fields are set empty rather than read.
                    case HFCTypes.STimer: //定时器
                    case HFCTypes.PollingTag: //轮询
                    case HFCTypes.WaterMarkTag: //跟踪
                        cdev.ID = string.Empty;
                        cdev.MD = string.Empty;
                        cdev.SN = string.Empty;
                        break;
                    default:
                        cdev.ID = pdu.GetVariable(1).ToString();
                        cdev.MD = pdu.GetVariable(2).ToString();
                        cdev.SN = pdu.GetVariable(3).ToString();
                        break;
                }



                cdev.HFCType1 = hfctype;
                return cdev;
            }
            catch (Exception)
            {
                throw new Exception("解析设备类型失败");
            }
        }



        /// <summary>
        /// 启动搜索：广播搜索或按IP地址段搜索
        /// </summary>
        /// <param name="sipIf"></param>
        public static void SearchDeviceThread(SearchIpInfo sipIf)
        {
            if (sipIf.isBroadCast)
            {
                SearchAgentByIpAddressAsyncBrdcst(sipIf.community);
            }
            else
            {
                // Each address from ipbegin to ipend is probed, both ends included. An empty
                // range, where begin is greater than end, sends nothing. This changes sipIf.ipbegin
                // on the caller's object.
                while (NetDataProcess.CompareIpAddress(sipIf.ipbegin, sipIf.ipend) <= 0)
                {

                    SearchAgentByIpAddressAsync(sipIf.ipbegin, sipIf.community, sipIf.destiType);
                    // There is a 10 ms gap between probes, so a 254-address range takes at least
                    // about 2.5 s just to send.
                    System.Threading.Thread.Sleep(10);
                    sipIf.ipbegin = NetDataProcess.IncIpAddress(sipIf.ipbegin);

                }
            }
        }
    }
}
