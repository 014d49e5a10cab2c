// Stand-in for the AdventNet SNMP API for .NET (namespace adventnet.snmp.snmp2): the SNMP values,
// object identifiers, variable bindings and the BER reader ASN1Parser, written from the suite's calls.
using System;
using System.Collections.Generic;
using System.Text;

namespace adventnet.snmp.snmp2
{
    /// <summary>An SNMP value; GetType() answers its ASN.1 tag.</summary>
    [Serializable]
    public abstract class SnmpVar
    {
        public const byte INTEGER = 0x02, STRING = 0x04, NULL = 0x05, OBJID = 0x06, IPADDRESS = 0x40,
            COUNTER = 0x41, GAUGE = 0x42, TIMETICKS = 0x43, OPAQUE = 0x44, COUNTER64 = 0x46,
            NOSUCHINSTANCE = 0x81;

        public new abstract byte GetType();
        public abstract sbyte[] ToBytes();
        public abstract object ToValue();

        /// <summary>Builds a value of the given tag from its text; the suite builds INTEGER values only.</summary>
        public static SnmpVar CreateVariable(string value, byte type)
        {
            if (type != INTEGER) throw new ArgumentException("unsupported SNMP type " + type);
            return new SnmpInt(int.Parse(value));
        }
    }

    [Serializable]
    public class SnmpInt : SnmpVar
    {
        private readonly int value;
        public SnmpInt(int value) { this.value = value; }
        public override byte GetType() { return INTEGER; }
        public override object ToValue() { return value; }
        public override sbyte[] ToBytes() { return AdventNetUtil.ToSByteArray(Ber.IntegerContent(value)); }
        public override string ToString() { return value.ToString(); }
    }

    /// <summary>COUNTER, GAUGE, TIMETICKS and COUNTER64 values.</summary>
    [Serializable]
    public class SnmpUnsigned : SnmpVar
    {
        private readonly byte type;
        private readonly ulong value;
        public SnmpUnsigned(byte type, ulong value) { this.type = type; this.value = value; }
        public override byte GetType() { return type; }
        public override object ToValue() { return (long)value; }
        public override sbyte[] ToBytes() { return AdventNetUtil.ToSByteArray(Ber.UnsignedContent(value)); }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public class SnmpString : SnmpVar
    {
        private readonly byte[] bytes;
        public SnmpString(sbyte[] value) { bytes = AdventNetUtil.ToByteArray(value); }
        public SnmpString(string value) { bytes = Encoding.Default.GetBytes(value); }
        internal SnmpString(byte[] value) { bytes = value; }
        public override byte GetType() { return STRING; }
        public override object ToValue() { return ToString(); }
        public override sbyte[] ToBytes() { return AdventNetUtil.ToSByteArray(bytes); }
        public override string ToString() { return Encoding.Default.GetString(bytes); }
    }

    [Serializable]
    public class SnmpIpAddress : SnmpVar
    {
        private readonly byte[] bytes;
        public SnmpIpAddress(byte[] value) { bytes = value; }
        public override byte GetType() { return IPADDRESS; }
        public override object ToValue() { return ToString(); }
        public override sbyte[] ToBytes() { return AdventNetUtil.ToSByteArray(bytes); }
        public override string ToString() { return string.Join(".", Array.ConvertAll(bytes, b => b.ToString())); }
    }

    /// <summary>NULL, and the v2c exceptions noSuchObject, noSuchInstance and endOfMibView.</summary>
    [Serializable]
    public class SnmpNull : SnmpVar
    {
        private readonly byte type;
        public SnmpNull(byte type) { this.type = type; }
        public override byte GetType() { return type; }
        public override object ToValue() { return null; }
        public override sbyte[] ToBytes() { return new sbyte[0]; }
        public override string ToString() { return type == NULL ? "NULL" : "noSuchObject"; }
    }

    /// <summary>An object identifier; prints dotted with a leading dot and compares by value.</summary>
    [Serializable]
    public class SnmpOID : SnmpVar
    {
        private readonly int[] arcs;

        public SnmpOID(string oid)
        {
            string[] parts = oid.Trim().TrimStart('.').Split('.');
            arcs = oid.Trim().TrimStart('.').Length == 0 ? new int[0] : Array.ConvertAll(parts, p => (int)uint.Parse(p));
        }

        public SnmpOID(int[] oid) { arcs = (int[])oid.Clone(); }

        public int[] ToIntArray() { return (int[])arcs.Clone(); }
        public override byte GetType() { return OBJID; }
        public override object ToValue() { return ToString(); }
        public override sbyte[] ToBytes() { return AdventNetUtil.ToSByteArray(Ber.OidContent(arcs)); }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (int a in arcs) sb.Append('.').Append((uint)a);
            return sb.ToString();
        }

        public override bool Equals(object obj)
        {
            SnmpOID o = obj as SnmpOID;
            return o != null && ToString() == o.ToString();
        }

        public override int GetHashCode() { return ToString().GetHashCode(); }
    }

    [Serializable]
    public class SnmpVarBind
    {
        public SnmpVarBind(SnmpOID oid, SnmpVar variable)
        {
            ObjectID = oid;
            Variable = variable;
        }

        public SnmpOID ObjectID { get; set; }
        public SnmpVar Variable { get; set; }

        public override string ToString() { return ObjectID + ": " + Variable; }
    }

    public class AdventNetUtil
    {
        public static byte[] ToByteArray(sbyte[] data)
        {
            if (data == null) return null;
            byte[] b = new byte[data.Length];
            Buffer.BlockCopy(data, 0, b, 0, data.Length);
            return b;
        }

        public static sbyte[] ToSByteArray(byte[] data)
        {
            if (data == null) return null;
            sbyte[] b = new sbyte[data.Length];
            Buffer.BlockCopy(data, 0, b, 0, data.Length);
            return b;
        }
    }

    /// <summary>
    /// Reads BER elements from a buffer. The public Decode methods start at an element's length
    /// byte (its tag already read); a shorter buffer than the length says is read as far as it goes.
    /// </summary>
    public class ASN1Parser
    {
        private readonly byte[] data;
        private int pos;

        public ASN1Parser(sbyte[] buffer) : this(AdventNetUtil.ToByteArray(buffer), 0) { }

        internal ASN1Parser(byte[] buffer, int start)
        {
            data = buffer;
            pos = start;
        }

        internal int Position { get { return pos; } }
        internal bool AtEnd(int end) { return pos >= end; }

        internal byte ReadTag()
        {
            if (pos >= data.Length) throw new FormatException("BER: unexpected end");
            return data[pos++];
        }

        internal int ReadLength()
        {
            int b = data[pos++];
            if ((b & 0x80) == 0) return b;
            int n = b & 0x7f, len = 0;
            for (int i = 0; i < n; i++) len = (len << 8) | data[pos++];
            return len;
        }

        internal byte[] ReadContent()
        {
            int len = Math.Min(ReadLength(), data.Length - pos);
            byte[] c = new byte[len];
            Array.Copy(data, pos, c, 0, len);
            pos += len;
            return c;
        }

        internal void Expect(byte tag)
        {
            byte t = ReadTag();
            if (t != tag) throw new FormatException("BER: tag " + t + " where " + tag + " was expected");
        }

        public int[] DecodeOID()
        {
            byte[] c = ReadContent();
            List<int> arcs = new List<int>();
            long v = 0;
            for (int i = 0; i < c.Length; i++)
            {
                v = (v << 7) | (long)(c[i] & 0x7f);
                if ((c[i] & 0x80) != 0) continue;
                if (arcs.Count == 0)
                {
                    int first = v < 80 ? (int)(v / 40) : 2;
                    arcs.Add(first);
                    arcs.Add((int)(v - first * 40));
                }
                else arcs.Add((int)v);
                v = 0;
            }
            return arcs.ToArray();
        }

        public int DecodeInteger()
        {
            byte[] c = ReadContent();
            long v = c.Length > 0 && (c[0] & 0x80) != 0 ? -1 : 0;
            foreach (byte b in c) v = (v << 8) | b;
            return (int)v;
        }

        internal ulong DecodeUnsigned()
        {
            ulong v = 0;
            foreach (byte b in ReadContent()) v = (v << 8) | b;
            return v;
        }

        /// <summary>Reads one complete value (tag, length, content).</summary>
        internal SnmpVar DecodeVariable()
        {
            byte tag = ReadTag();
            switch (tag)
            {
                case SnmpVar.INTEGER: return new SnmpInt(DecodeInteger());
                case SnmpVar.STRING: case SnmpVar.OPAQUE: return new SnmpString(ReadContent());
                case SnmpVar.OBJID: return new SnmpOID(DecodeOID());
                case SnmpVar.IPADDRESS: return new SnmpIpAddress(ReadContent());
                case SnmpVar.COUNTER: case SnmpVar.GAUGE: case SnmpVar.TIMETICKS: case SnmpVar.COUNTER64:
                    return new SnmpUnsigned(tag, DecodeUnsigned());
                default:
                    ReadContent();
                    return new SnmpNull(tag);
            }
        }
    }

    /// <summary>BER writing.</summary>
    internal static class Ber
    {
        internal static byte[] IntegerContent(long value)
        {
            List<byte> b = new List<byte>();
            do
            {
                b.Insert(0, (byte)value);
                value >>= 8;
            } while (!((value == 0 && (b[0] & 0x80) == 0) || (value == -1 && (b[0] & 0x80) != 0)));
            return b.ToArray();
        }

        internal static byte[] UnsignedContent(ulong value)
        {
            List<byte> b = new List<byte>();
            do
            {
                b.Insert(0, (byte)value);
                value >>= 8;
            } while (value != 0);
            if ((b[0] & 0x80) != 0) b.Insert(0, 0);
            return b.ToArray();
        }

        internal static byte[] OidContent(int[] arcs)
        {
            int[] a = arcs.Length >= 2 ? arcs : new int[] { arcs.Length > 0 ? arcs[0] : 0, 0 };
            List<byte> b = new List<byte>();
            for (int i = 1; i < a.Length; i++)
            {
                ulong v = i == 1 ? (ulong)(a[0] * 40 + a[1]) : (uint)a[i];
                List<byte> one = new List<byte> { (byte)(v & 0x7f) };
                for (v >>= 7; v != 0; v >>= 7) one.Insert(0, (byte)(0x80 | (v & 0x7f)));
                b.AddRange(one);
            }
            return b.ToArray();
        }

        internal static byte[] Element(byte tag, byte[] content)
        {
            List<byte> b = new List<byte> { tag };
            int len = content.Length;
            if (len < 0x80) b.Add((byte)len);
            else
            {
                List<byte> l = new List<byte>();
                for (; len != 0; len >>= 8) l.Insert(0, (byte)len);
                b.Add((byte)(0x80 | l.Count));
                b.AddRange(l);
            }
            b.AddRange(content);
            return b.ToArray();
        }

        internal static byte[] Concat(params byte[][] parts)
        {
            List<byte> b = new List<byte>();
            foreach (byte[] p in parts) b.AddRange(p);
            return b.ToArray();
        }

        internal static byte[] Variable(SnmpVar v)
        {
            return Element(v.GetType(), AdventNetUtil.ToByteArray(v.ToBytes()));
        }
    }
}
