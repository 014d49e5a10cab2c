/*
 * Listens for SNMP traps on UDP port 162, hands each one to a TrapProCenter and prints the valid
 * results to the console. The constructor first configures and opens the session through
 * initSnmpAPI. It then creates the processing center and feeds it every row of the device
 * parameter table, throwing if that table cannot be read. Incoming PDUs arrive through Callback,
 * because the session registers itself as its own SnmpClient. The two send methods wrap SyncSend
 * and Send and log failures to the console.
 */
using System;
using System.Collections.Generic;
using adventnet.snmp.snmp2;


namespace trapPrcss
{
    /// <summary>
    /// 处理从不同端口进来的Trap信息
    /// </summary>
    public class TrapPduServer : SnmpSession, SnmpClient
    {
        private int _AsyncClientID;

        public int AsyncClientID
        {
            get { return _AsyncClientID; }
        }


        TrapProCenter tpPrcss;

        public TrapPduServer()
            : base( new SnmpAPI( false ) )
        {
            initSnmpAPI();
            // 初始化Trap处理中心
            tpPrcss = new TrapProCenter( true );
            List<quarania.hfc.common.CDataBasePropery.nojuParmsTableRow> paramTableAllRows = new IxsaLia.CParamRows().ParmsTableAllRows;
            if ( null != paramTableAllRows )
            {
                foreach ( quarania.hfc.common.CDataBasePropery.nojuParmsTableRow v in paramTableAllRows )
                {
                    tpPrcss.AddParamInfo( v );
                }
            }
            else
            {
                throw new Exception( "数据库中的设备参数表访问错误！" );
            }

        }

        private void initSnmpAPI()
        {
            // Port 162 is the standard SNMP trap port; PacketBufferSize 0x40000 is 262144 bytes.
            UDPProtocolOptions udp = new UDPProtocolOptions();
            udp.LocalPort = 162;
            this.ProtocolOptions = udp;
            this.IsBackground = true;
            this.Callbackthread = true;
            this.PacketBufferSize = 0x40000;
            this.TimeToWait = 0;
            this.Timeout = 300;
            this.Retries = 2;
            this.Community = "public";
            this.WriteCommunity = "public";
            this.AutoInformResponse = true;
            this.BroadcastFeatureEnable = true;
            this.AddSnmpClient( this );
            //添加此SnmpClient
            _AsyncClientID = this.AddSnmpClientWithID( this );
            // Open comes last so that the port and options set above are in place before the
            // session starts receiving.
            this.Open();
        }

        /// <summary>
        /// Returns the response PDU, or null when SyncSend throws; only the exception's Source is
        /// written to the console, without a newline.
        /// </summary>
        public SnmpPDU SyncSendSnmpPdu( SnmpPDU outpdu )
        {
            SnmpPDU responsepdu = null;
            try
            {
                outpdu.Reqid = 0;//同步发送
                responsepdu = this.SyncSend( outpdu );
            }
            catch ( System.Exception _ex )
            {
                Console.Write( _ex.Source );
                return null;
            }
            return responsepdu;
        }

        /// <summary>
        /// Returns false only when Send throws, and true otherwise; the exception's Source is
        /// written to the console.
        /// </summary>
        public bool AyncSendSnmpPdu( SnmpPDU outpdu )
        {
            try
            {
                this.Send( outpdu );
            }
            catch ( System.Exception _ex )
            {
                Console.Write( _ex.Source );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts every PDU, whatever its community string.
        /// </summary>
        public bool Authenticate( SnmpPDU pdu, String community )
        {
            return true;
        }

        public bool Callback( SnmpSession session, SnmpPDU pdu, int requestID )
        {
            if ( null == pdu )
            {
                return false;
            }
            // Only SNMPv1 traps (TRP_REQ_MSG) and SNMPv2 traps (TRP2_REQ_MSG) are processed; any
            // other command is ignored.
            if ( ( SnmpAPI.TRP_REQ_MSG == pdu.Command ) || ( SnmpAPI.TRP2_REQ_MSG == pdu.Command ) )
            {
                IxsaLia.CTrap trap = tpPrcss.ProcessTrapRequestPduHandler( pdu, requestID );
                if ( trap.IsValid )
                {
                    Console.WriteLine( trap.TrapLogTime.ToString( "yyyy-MM-dd HH:mm:ss" ) + " " + trap.TrapLogType + " " + trap.TrapDevAddress + " " + trap.TrapLogContent );
                }
            }

            // Returns false in every case, including after a trap has been handled.
            return false;
        }

        public void DebugPrint( string debugOutput )
        {
        }

        /// <summary>
        /// 始终返回一个长度为零的列表
        /// </summary>
        /// <param name="outpdu"></param>
        /// <returns></returns>
        public quarania.hfc.common.SnmpTableInfo GetMibTableVariables( SnmpPDU outpdu )
        {
            return new quarania.hfc.common.SnmpTableInfo();
        }
    }
}
