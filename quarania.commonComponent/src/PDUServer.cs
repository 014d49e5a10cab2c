/*
 * Owns the SNMP session used for both blocking and fire-and-forget requests, and routes incoming
 * GET responses to device search. The constructor builds and opens the session and registers a
 * nested TestOnlineClient on it. That client receives each callback, keeps only GET responses and
 * passes them through a delegate to TestOnlineMessageCallback. The callback parses each response
 * with DeviceSearchEngine and shows the found device in the search dialog. The outer class also
 * implements the client and PduSevr interfaces, but only the nested client is added to the
 * session.
 */
using System;
using adventnet.snmp.snmp2;
using System.Threading;

using pduItfc;
using quarania.hfc.common;

namespace quarania.commonComponent
{
    class PDUServer : SnmpClient, PduSevr
    {
        private SnmpSession session;

        public PDUServer()
        {
            //Get the APi instance
            initSnmpAPI();
        }

        private void initSnmpAPI()
        {
            adventnet.snmp.snmp2.SnmpAPI snmpAPI = new adventnet.snmp.snmp2.SnmpAPI();
            session = new adventnet.snmp.snmp2.SnmpSession(snmpAPI);
            //Setting the port to 163
            adventnet.snmp.snmp2.UDPProtocolOptions option = new adventnet.snmp.snmp2.UDPProtocolOptions();
            // Replies arrive on the fixed local UDP port 163 rather than a random one, so another
            // process holding that port makes the open below fail.
            option.LocalPort = 163;
            session.ProtocolOptions = option;
            //Setting the thread as daemon thread
            session.IsBackground = true;
            //Setting the snmp call back thread true
            session.Callbackthread = true;

            //Setting the packet buffer size.
            session.PacketBufferSize = 262144;
            session.TimeToWait = 0;
            // A blocking request is sent again up to 2 more times after a timeout, so an
            // unreachable device holds the caller for about three timeouts.
            session.Timeout = 300;
            session.Retries = 2;
            session.Community = "public";
            session.WriteCommunity = "public";
            //Auto respond for agent traps.
            session.AutoInformResponse = true;
            //Enabling Broadcast feature for the session
            session.BroadcastFeatureEnable = true;
            //Adding our SnmpClient to session, so that responses are given to us
            myTestOnlineClient = new TestOnlineClient();
            myTestOnlineClient.TestOnlineMessageHandler = new TestOnlineMessage(TestOnlineMessageCallback);
            session.AddSnmpClient(myTestOnlineClient);
            //Open up the session before starting communication
            try
            {
                // An open failure is only logged, so the constructor still returns an object whose
                // session is not open.
                session.Open();
            }
            catch (Exception e)
            {
                Program.ErrorLog.ErrorFormat(e.ToString() + e.Message);
            }
        }

        public SnmpPDU SyncSendSnmpPdu(SnmpPDU outpdu)
        {
            SnmpPDU inpdu = null;
            try
            {
                outpdu.Reqid = 0;
                inpdu = session.SyncSend(outpdu);
            }
            catch (Exception e)
            {
                // Any exception becomes a null return, which IPSetEngine treats as failure.
                Console.Write(e.Source);
                return null;
            }
            return inpdu;
        }

        public bool AyncSendSnmpPdu(SnmpPDU outpdu)
        {
            try
            {
                session.Send(outpdu);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /////////////////////////////////////////////////
        //interface PduSevr imp
        public bool Authenticate(SnmpPDU pdu, string community)
        {
            // Accepts every community without checking.
            return true;
        }

        public virtual bool Callback(SnmpSession session, SnmpPDU pdu, int requestID)
        {
            return true;
        }

        public virtual void DebugPrint(System.String debugOutput)
        {
            System.Console.Out.WriteLine(debugOutput);
        }

        ////////////////////////
        //搜索设备消息回传处理
        public delegate void TestOnlineMessage(SnmpPDU pdu, int requestID);

        /// <summary>
        /// Every exception is swallowed, so replies of unknown type, malformed replies or a null
        /// CDialogSearchDev.me are dropped without notice. A device that answers several broadcasts
        /// is reported once per reply.
        /// </summary>
        void TestOnlineMessageCallback(SnmpPDU pdu, int requestID)
        {
            try
            {
                CDevice cdev = DeviceSearchEngine.parseSearchResponse(pdu);
                CDialogSearchDev.me.appearOneDevice(cdev);
            }
            catch (Exception)
            {
            }
        }

        private TestOnlineClient myTestOnlineClient;
        private readonly int TestOnlineClientID = 0;

       
        #region PduSevr 成员
        public SnmpTableInfo GetMibTableVariables(SnmpPDU outpdu)
        {
            // Returns a new, empty table for any input, and no request is sent.
            return new SnmpTableInfo();
        }
        #endregion

        public class TestOnlineClient : SnmpClient
        {
            public TestOnlineMessage TestOnlineMessageHandler;

            #region "SnmpClient Members"

            /// <summary> 
            /// Allow clients to specify authentication method. Most of the time just returning true 
            /// would suffice. 
            /// </summary> 
            public bool Authenticate(SnmpPDU pdu, System.String community)
            {
                return true;
            }

            //Callback method which has response information
            public bool Callback(SnmpSession session, SnmpPDU pdu, System.Int32 requestID)
            {
                // A null PDU returns false. Only GET responses reach the handler, and any other
                // PDU, such as a trap, is accepted and ignored.
                if (pdu == null)
                {
                    return false;
                }
                if (pdu.Command == SnmpAPI.GET_RSP_MSG)
                {
                    if (this.TestOnlineMessageHandler != null)
                    {
                        TestOnlineMessageHandler(pdu, requestID);
                    }
                }
                return true;
            }

            //Make the session object write debug information to this object
            public void DebugPrint(System.String debugOutput)
            {
            }

            #endregion
        }
    }

}
