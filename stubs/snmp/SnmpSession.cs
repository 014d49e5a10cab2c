// Stand-in for the AdventNet SNMP API for .NET (namespace adventnet.snmp.snmp2): SnmpAPI, SnmpPDU
// with its SNMP v1/v2c BER message coding, and SnmpSession over UDP, written from the suite's calls.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace adventnet.snmp.snmp2
{
    public class SnmpAPI
    {
        public const byte GET_REQ_MSG = 0xA0, GET_RSP_MSG = 0xA2, SET_REQ_MSG = 0xA3,
            TRP_REQ_MSG = 0xA4, TRP2_REQ_MSG = 0xA7;

        public SnmpAPI() { }
        public SnmpAPI(bool start) { }
    }

    public class ProtocolOptions { }

    public class UDPProtocolOptions : ProtocolOptions
    {
        public UDPProtocolOptions() { }

        public UDPProtocolOptions(IPAddress remoteHost, int remotePort)
        {
            RemoteHost = remoteHost;
            RemotePort = remotePort;
        }

        public IPAddress RemoteHost { get; set; }
        public int RemotePort { get; set; }
        public int LocalPort { get; set; }
    }

    public interface SnmpClient
    {
        bool Authenticate(SnmpPDU pdu, string community);
        bool Callback(SnmpSession session, SnmpPDU pdu, int requestID);
        void DebugPrint(string debugOutput);
    }

    public class SnmpPDU
    {
        private static readonly SnmpOID snmpTrapOID = new SnmpOID(".1.3.6.1.6.3.1.1.4.1.0");
        private static readonly string snmpTraps = ".1.3.6.1.6.3.1.1.5.";
        private readonly List<SnmpVarBind> bindings = new List<SnmpVarBind>();

        public ProtocolOptions ProtocolOptions { get; set; }
        public byte Command { get; set; }
        public string Community { get; set; }
        public string WriteCommunity { get; set; }
        /// <summary>0 = v1, 1 = v2c.</summary>
        public int Version { get; set; }
        public bool BroadCastEnable { get; set; }
        public int Reqid { get; set; }
        /// <summary>The peer: the sender of a received message.</summary>
        public IPAddress Address { get; set; }
        public SnmpOID Enterprise { get; set; }
        public int TrapType { get; set; }
        public int SpecificType { get; set; }
        public List<SnmpVarBind> VariableBindings { get { return bindings; } }

        public void AddVariableBinding(SnmpVarBind vb) { bindings.Add(vb); }
        public void AddNull(SnmpOID oid) { bindings.Add(new SnmpVarBind(oid, new SnmpNull(SnmpVar.NULL))); }
        public SnmpVarBind GetVariableBinding(int index) { return bindings[index]; }
        public SnmpVar GetVariable(int index) { return bindings[index].Variable; }

        internal byte[] Encode(string community)
        {
            byte[] head = Ber.Concat(Ber.Variable(new SnmpInt(Reqid)), Ber.Variable(new SnmpInt(0)), Ber.Variable(new SnmpInt(0)));
            List<byte> list = new List<byte>();
            foreach (SnmpVarBind vb in bindings)
            {
                list.AddRange(Ber.Element(0x30, Ber.Concat(Ber.Variable(vb.ObjectID), Ber.Variable(vb.Variable))));
            }
            byte[] pdu = Ber.Element(Command, Ber.Concat(head, Ber.Element(0x30, list.ToArray())));
            return Ber.Element(0x30, Ber.Concat(Ber.Variable(new SnmpInt(Version)),
                Ber.Variable(new SnmpString(System.Text.Encoding.Default.GetBytes(community ?? ""))), pdu));
        }

        /// <summary>Decodes one message; a v2c trap also gets the v1 fields its snmpTrapOID names.</summary>
        internal static SnmpPDU Decode(byte[] data, IPAddress from)
        {
            ASN1Parser p = new ASN1Parser(data, 0);
            SnmpPDU pdu = new SnmpPDU();
            pdu.Address = from;
            p.Expect(0x30);
            p.ReadLength();
            p.Expect(SnmpVar.INTEGER);
            pdu.Version = p.DecodeInteger();
            pdu.Community = p.DecodeVariable().ToString();
            pdu.Command = p.ReadTag();
            int end = p.ReadLength();
            end += p.Position;
            if (pdu.Command == SnmpAPI.TRP_REQ_MSG)
            {
                p.Expect(SnmpVar.OBJID);
                pdu.Enterprise = new SnmpOID(p.DecodeOID());
                p.DecodeVariable();
                pdu.TrapType = (int)p.DecodeVariable().ToValue();
                pdu.SpecificType = (int)p.DecodeVariable().ToValue();
                p.DecodeVariable();
            }
            else
            {
                p.Expect(SnmpVar.INTEGER);
                pdu.Reqid = p.DecodeInteger();
                p.DecodeVariable();
                p.DecodeVariable();
            }
            p.Expect(0x30);
            p.ReadLength();
            while (!p.AtEnd(end))
            {
                p.Expect(0x30);
                p.ReadLength();
                p.Expect(SnmpVar.OBJID);
                SnmpOID oid = new SnmpOID(p.DecodeOID());
                pdu.bindings.Add(new SnmpVarBind(oid, p.DecodeVariable()));
            }
            if (pdu.Command == SnmpAPI.TRP2_REQ_MSG && pdu.bindings.Count >= 2 && pdu.bindings[1].ObjectID.Equals(snmpTrapOID))
            {
                int[] trap = ((SnmpOID)pdu.bindings[1].Variable).ToIntArray();
                string text = pdu.bindings[1].Variable.ToString();
                if (text.StartsWith(snmpTraps))
                {
                    pdu.TrapType = trap[trap.Length - 1] - 1;
                }
                else
                {
                    pdu.TrapType = 6;
                    pdu.SpecificType = trap[trap.Length - 1];
                    int cut = trap.Length >= 2 && trap[trap.Length - 2] == 0 ? 2 : 1;
                    pdu.Enterprise = new SnmpOID(new List<int>(trap).GetRange(0, trap.Length - cut).ToArray());
                }
                pdu.bindings.RemoveRange(0, 2);
            }
            return pdu;
        }
    }

    /// <summary>
    /// One UDP socket: Open binds the local port; a receive thread hands each reply of a synchronous
    /// send to its waiter, and every other reply and each trap to each client once.
    /// </summary>
    public class SnmpSession
    {
        private static int lastReqid = new Random().Next(1, 100000);
        private readonly List<SnmpClient> clients = new List<SnmpClient>();
        private readonly Dictionary<int, SnmpPDU> replies = new Dictionary<int, SnmpPDU>();
        private Socket socket;

        public SnmpSession(SnmpAPI api)
        {
            Timeout = 5000;
            Retries = 0;
            PacketBufferSize = 65536;
        }

        public ProtocolOptions ProtocolOptions { get; set; }
        public bool IsBackground { get; set; }
        public bool Callbackthread { get; set; }
        public int PacketBufferSize { get; set; }
        public int TimeToWait { get; set; }
        /// <summary>Milliseconds to wait for each try of a synchronous send.</summary>
        public int Timeout { get; set; }
        public int Retries { get; set; }
        public string Community { get; set; }
        public string WriteCommunity { get; set; }
        public bool AutoInformResponse { get; set; }
        public bool BroadcastFeatureEnable { get; set; }

        public void AddSnmpClient(SnmpClient client)
        {
            lock (clients)
            {
                if (!clients.Contains(client)) clients.Add(client);
            }
        }

        public int AddSnmpClientWithID(SnmpClient client)
        {
            AddSnmpClient(client);
            lock (clients) return clients.IndexOf(client) + 1;
        }

        public void Open()
        {
            UDPProtocolOptions opt = ProtocolOptions as UDPProtocolOptions;
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            s.ReceiveBufferSize = PacketBufferSize;
            s.Bind(new IPEndPoint(IPAddress.Any, opt == null ? 0 : opt.LocalPort));
            socket = s;
            Thread t = new Thread(ReceiveLoop);
            t.IsBackground = IsBackground;
            t.Start();
        }

        /// <summary>Sends without waiting; the reply goes to the clients. Returns the request id.</summary>
        public int Send(SnmpPDU pdu)
        {
            if (socket == null) throw new InvalidOperationException("session is not open");
            if (pdu.Reqid == 0)
            {
                pdu.Reqid = Interlocked.Increment(ref lastReqid);
            }
            UDPProtocolOptions opt = pdu.ProtocolOptions as UDPProtocolOptions;
            IPEndPoint to = new IPEndPoint(opt != null ? opt.RemoteHost : pdu.Address, opt != null && opt.RemotePort != 0 ? opt.RemotePort : 161);
            string community = pdu.Command == SnmpAPI.SET_REQ_MSG ? (pdu.WriteCommunity ?? WriteCommunity) : (pdu.Community ?? Community);
            socket.EnableBroadcast = pdu.BroadCastEnable && BroadcastFeatureEnable;
            socket.SendTo(pdu.Encode(community), to);
            return pdu.Reqid;
        }

        /// <summary>Sends and waits Timeout ms for the reply, Retries more times; null when none comes.</summary>
        public SnmpPDU SyncSend(SnmpPDU pdu)
        {
            if (pdu.Reqid == 0) pdu.Reqid = Interlocked.Increment(ref lastReqid);
            int id = pdu.Reqid;
            lock (replies)
            {
                replies[id] = null;
                try
                {
                    for (int i = 0; i <= Retries; i++)
                    {
                        Send(pdu);
                        DateTime until = DateTime.Now.AddMilliseconds(Timeout);
                        TimeSpan left;
                        while (replies[id] == null && (left = until - DateTime.Now) > TimeSpan.Zero)
                        {
                            Monitor.Wait(replies, left);
                        }
                        if (replies[id] != null) return replies[id];
                    }
                    return null;
                }
                finally
                {
                    replies.Remove(id);
                }
            }
        }

        private void ReceiveLoop()
        {
            byte[] buffer = new byte[65536];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n;
                try
                {
                    n = socket.ReceiveFrom(buffer, ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                SnmpPDU pdu;
                try
                {
                    byte[] data = new byte[n];
                    Array.Copy(buffer, data, n);
                    pdu = SnmpPDU.Decode(data, ((IPEndPoint)from).Address);
                }
                catch (Exception)
                {
                    continue;
                }
                lock (replies)
                {
                    if (pdu.Command == SnmpAPI.GET_RSP_MSG && replies.ContainsKey(pdu.Reqid))
                    {
                        replies[pdu.Reqid] = pdu;
                        Monitor.PulseAll(replies);
                        continue;
                    }
                }
                SnmpClient[] list;
                lock (clients) list = clients.ToArray();
                foreach (SnmpClient c in list)
                {
                    try
                    {
                        if (c.Authenticate(pdu, pdu.Community)) c.Callback(this, pdu, pdu.Reqid);
                    }
                    catch (Exception e)
                    {
                        c.DebugPrint(e.ToString());
                    }
                }
            }
        }
    }
}
