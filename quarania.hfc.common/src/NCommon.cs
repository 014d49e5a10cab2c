/*
 * Shared data holders and helpers for a device-management program that uses SNMP types. It defines
 * serializable row classes for users, user groups, devices and parameter definitions, along with
 * IP search-range descriptors and an SNMP table container. NetDataProcess does IPv4 arithmetic: it
 * orders two addresses, steps one address forward or back with byte carry, and measures the
 * distance between two addresses. SearchIpInfo uses that ordering and distance to normalize a
 * range and count its addresses, and it converts to and from SimpleSearchInfo through the text
 * form of the endpoints. NetDataProcess also runs byte arrays through DES with a class-level key
 * and IV, and parses dotted-quad text into signed bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using adventnet.snmp.snmp2;
using System.Net.NetworkInformation;


namespace quarania.hfc.common
{
    /// <summary>
    /// Communication with parameters of device.
    /// </summary>
    [Serializable]
    public class CDeviceParam
    {
        /// <summary>
        /// These text fields are never filled by this class, so they stay null until a caller
        /// assigns them.
        /// </summary>
        public string sysName;
        public string sysObjectID;
        public string sysDescr;
        public string sysContact;
        public string sysLocation;
        public string sysUpTime;
        /// <summary>
        /// The parameterless constructor sets this to false; the other constructor lets the caller
        /// mark the parameters as already loaded.
        /// </summary>
        public bool isLoaded;
        public VariableSnmpVar[] simpleParamInfos;

        /// <summary>
        /// The field is protected, so derived classes can set it without going through the Type
        /// property.
        /// </summary>
        protected HFCTypes type;
        public HFCTypes Type
        {
            set
            {
                type = value;
            }
            get
            {
                return type;
            }
        }

        public CDeviceParam()
        {
            isLoaded = false;
        }

        public CDeviceParam(bool isParamLoaded)
        {
            isLoaded = isParamLoaded;
        }

    }


    public class CDataBasePropery
    {
        public CDataBasePropery()
        {
        }

        [Serializable]
        public class nojuUserGroupTableRow
        {
            /// <summary>
            /// The parameterless constructor leaves both ids at 0 and the name null.
            /// </summary>
            public int UserGroupID;
            public string UserGroupName;
            public int ParentGroupID;

            public nojuUserGroupTableRow()
            {
            }
            public nojuUserGroupTableRow(int thisid, string name, int parent)
            {
                this.UserGroupID = thisid;
                this.UserGroupName = name;
                this.ParentGroupID = parent;
            }
        }

        /// <summary>
        /// 关于参数的每一个单元信息, 其中包含参数名称,所属MIB库的OID等
        /// </summary>
        [Serializable]
        public class nojuParmsTableRow
        {
            /// <summary>
            /// No constructor sets offset, so it starts at 0 until a caller assigns it.
            /// </summary>
            public int offset;

            /// <summary>
            /// The label, display text, enable flag and coefficient are readonly, so only
            /// constructors can set them; a constructor that omits one leaves it null, false or 0.
            /// </summary>
            readonly string _ParamMibLabel;

            public string ParamMibLabel
            {
                get
                {
                    return _ParamMibLabel;
                }
            }

            /// <summary>
            /// Only the constructors that take a label, an OID and a paramInfor set
            /// ParamOrignalOID; the rest set ParamMibOID (except the parameterless one), so no
            /// constructor sets both.
            /// </summary>
            public string ParamOrignalOID { get; set; }

            public string ParamMibOID { get; set; }

            readonly string _ParamDispText;
            public string ParamDispText
            {
                get
                {
                    return _ParamDispText;
                }
            }

            readonly bool _IsFormatEnable;
            public bool IsFormatEnable
            {
                get
                {
                    return _IsFormatEnable;
                }
            }

            /// <summary>
            /// FormatCoff stays 0 when the row is built with a constructor that takes no format
            /// arguments.
            /// </summary>
            readonly float _FormatCoff;
            public float FormatCoff
            {
                get
                {
                    return _FormatCoff;
                }
            }

            /// <summary>
            /// FormatText and FormatUnit are the only format settings that can still be changed
            /// after construction.
            /// </summary>
            string _FormatText;
            public string FormatText
            {
                get
                {
                    return _FormatText;
                }
                set
                {
                    _FormatText = value;
                }
            }

            string _FormatUnit;
            public string FormatUnit
            {
                get
                {
                    return _FormatUnit;
                }
                set
                {
                    _FormatUnit = value;
                }
            }


            public nojuParmsTableRow(string miblabel, string miboid,
                                string disptxt,
                                bool fmten,
                                float fmtcoff, string fmttxt, string fmtunit)
            {
                _ParamMibLabel = miblabel;
                ParamMibOID = miboid;
                _ParamDispText = disptxt;
                _IsFormatEnable = fmten;
                _FormatCoff = fmtcoff;
                _FormatText = fmttxt;
                _FormatUnit = fmtunit;
            }

            public nojuParmsTableRow(string miblabel, string miboid,
                    bool fmten,
                    float fmtcoff, string fmttxt, string fmtunit)
            {
                _ParamMibLabel = miblabel;
                ParamMibOID = miboid;
                _IsFormatEnable = fmten;
                _FormatCoff = fmtcoff;
                _FormatText = fmttxt;
                _FormatUnit = fmtunit;
            }

            /// <summary>
            /// Label and display text are not set here, so both read as null.
            /// </summary>
            public nojuParmsTableRow(string miboid,
                bool fmten,
                float fmtcoff, string fmttxt, string fmtunit)
            {
                ParamMibOID = miboid;
                _IsFormatEnable = fmten;
                _FormatCoff = fmtcoff;
                _FormatText = fmttxt;
                _FormatUnit = fmtunit;
            }

            /// <summary>
            /// This copies the four format values but not paramInfor1.MibLabel, so ParamMibLabel
            /// stays null; a null paramInfor1 throws NullReferenceException.
            /// </summary>
            public nojuParmsTableRow(string miboid, paramInfor paramInfor1)
            {
                ParamMibOID = miboid;
                _IsFormatEnable = paramInfor1.fmten;
                _FormatCoff = paramInfor1.fmtcoff;
                _FormatText = paramInfor1.fmttxt;
                _FormatUnit = paramInfor1.fmtunit;
            }

            /// <summary>
            /// The label and display text come from the arguments rather than from
            /// paramInfor1.MibLabel, and ParamMibOID is left null.
            /// </summary>
            public nojuParmsTableRow(string pLabel, string disptxt, string POrignalOID, paramInfor paramInfor1)
            {
                this.ParamOrignalOID = POrignalOID;
                _IsFormatEnable = paramInfor1.fmten;
                _FormatCoff = paramInfor1.fmtcoff;
                _FormatText = paramInfor1.fmttxt;
                _FormatUnit = paramInfor1.fmtunit;
                _ParamMibLabel = pLabel;
                _ParamDispText = disptxt;
            }

            public nojuParmsTableRow(string pLabel, string POrignalOID, paramInfor paramInfor1)
            {
                this.ParamOrignalOID = POrignalOID;
                _IsFormatEnable = paramInfor1.fmten;
                _FormatCoff = paramInfor1.fmtcoff;
                _FormatText = paramInfor1.fmttxt;
                _FormatUnit = paramInfor1.fmtunit;
                _ParamMibLabel = pLabel;
            }

            /// <summary>
            /// With only an OID, formatting is disabled, the coefficient is 0, and the format text
            /// and unit are null.
            /// </summary>
            public nojuParmsTableRow(string miboid)
            {
                ParamMibOID = miboid;
            }

            public nojuParmsTableRow(string pLabel, string miboid)
            {
                ParamMibOID = miboid;
                _ParamMibLabel = pLabel;
            }

            public nojuParmsTableRow()
            {
            }
        }

        
        /// <summary>
        /// Holds format settings that are handed to nojuParmsTableRow constructors; its own
        /// constructor does not set MibLabel, and none of those constructors reads it.
        /// </summary>
        [Serializable]
        public class paramInfor
        {
            public string MibLabel { get; set; }

            public bool fmten { get; set; }

            public float fmtcoff { get; set; }

            public string fmttxt { get; set; }

            public string fmtunit { get; set; }

            public paramInfor(bool fmten, float fmtcoff, string fmttxt, string fmtunit)
            {
                this.fmten = fmten;
                this.fmtcoff = fmtcoff;
                this.fmttxt = fmttxt;
                this.fmtunit = fmtunit;
            }
        }


        #region "////@ USER表格结构"

        /// <summary>
        /// Equality is decided by UserID alone, so List Contains or IndexOf finds a row by its id
        /// whatever its name, role or password.
        /// </summary>
        public class nojuUserTableRow : System.IEquatable<nojuUserTableRow>
        {
            private int _UserID;
            public int UserID
            {
                set
                {
                    _UserID = value;
                }
                get
                {
                    return _UserID;
                }

            }

            private string _UserName;
            public string UserName
            {
                set
                {
                    _UserName = value;
                }
                get
                {
                    return _UserName;
                }
            }

            private int _RoleID;
            public int RoleID
            {
                set
                {
                    _RoleID = value;
                }
                get
                {
                    return _RoleID;
                }
            }

            /// <summary>
            /// Stores the password as ASCII bytes; the constructors encode the text, and any
            /// non-ASCII character becomes '?', so it will not decode back to the original.
            /// </summary>
            byte[] _PassWord;
            /// <summary>
            /// ASSCII格式的password
            /// </summary>
            public byte[] Passwd
            {
                set
                {
                    _PassWord = value;
                }
                get
                {
                    return _PassWord;
                }
            }
            /// <summary>
            /// string格式的password
            /// </summary>
            public string PassWord
            {
                // Decodes the bytes on every read; if Passwd has been set to null, GetString
                // throws ArgumentNullException.
                get
                {
                    return System.Text.Encoding.ASCII.GetString(_PassWord);
                }
            }

            /// <summary>
            /// No constructor sets this, so it is false until assigned, and nothing in this class
            /// changes Passwd according to it.
            /// </summary>
            bool _Encrypted;
            public bool Encrypted
            {
                set
                {
                    _Encrypted = value;
                }
                get
                {
                    return _Encrypted;
                }
            }

            /// <summary>
            /// for Create
            /// </summary>
            /// <param name="username"></param>
            /// <param name="roleID"></param>
            /// <param name="password"></param>
            public nojuUserTableRow(string username, int roleID, string password)
            {
                // UserID stays 0 in this constructor; only the four-argument constructor supplies
                // an id.
                _UserName = username;
                _RoleID = roleID;
                _PassWord = System.Text.Encoding.ASCII.GetBytes(password);
            }
            /// <summary>
            /// for Modify
            /// </summary>
            /// <param name="userid"></param>
            /// <param name="username"></param>
            /// <param name="roleID"></param>
            /// <param name="password"></param>
            public nojuUserTableRow(int userid, string username, int roleID, string password)
            {
                _UserID = userid;
                _UserName = username;
                _RoleID = roleID;
                _PassWord = System.Text.Encoding.ASCII.GetBytes(password);
            }


            public bool Equals(nojuUserTableRow other)
            {
                // A null other throws NullReferenceException, because UserID is read without a
                // check.
                return (UserID == other.UserID);
            }
        }

        #endregion
                
        #region//---@DEVICE表格结构

        /// <summary>
        /// NetAddress and NetType are fixed once constructed, while every other field can be
        /// changed later through its setter.
        /// </summary>
        [Serializable]
        public class nojuDeviceTableRow
        {
            readonly string _NetAddress;
            public string NetAddress
            {
                get
                {
                    return _NetAddress;
                }
            }

            /// <summary>
            /// HeadAddress and Name start as empty strings rather than null, so callers can read
            /// them without a null check.
            /// </summary>
            string _HeadAddress = string.Empty;
            public string HeadAddress
            {
                set
                {
                    _HeadAddress = value;
                }
                get
                {
                    return _HeadAddress;
                }
            }

            readonly NetTypes _NetType;
            public NetTypes NetType
            {
                get
                {
                    return _NetType;
                }
            }

            int _UserGroupID;
            public int UserGroupID
            {
                set
                {
                    _UserGroupID = value;
                }
                get
                {
                    return _UserGroupID;
                }
            }

            string _Name = string.Empty;
            public string Name
            {
                set
                {
                    _Name = value;
                }
                get
                {
                    return _Name;
                }
            }

            /// <summary>
            /// Both community strings default to "public" until a caller sets them, which lets a
            /// new row be queried without further setup.
            /// </summary>
            string _ROCommunity = "public";
            public string ROCommunity
            {
                set
                {
                    _ROCommunity = value;
                }
                get
                {
                    return _ROCommunity;
                }
            }

            string _RWCommunity = "public";
            public string RWCommunity
            {
                set
                {
                    _RWCommunity = value;
                }
                get
                {
                    return _RWCommunity;
                }
            }

            bool _IsRegister;
            public bool IsRegister
            {
                set
                {
                    _IsRegister = value;
                }
                get
                {
                    return _IsRegister;
                }
            }



            #region//----@Constructor
            /// <summary>
            /// For basic function
            /// </summary>
            /// <param name="netaddr"></param>
            /// <param name="nettype"></param>
            public nojuDeviceTableRow(string netaddr, NetTypes nettype)
            {
                // A new row starts unregistered and takes its address as its display name, so Name
                // is never empty right after construction.
                _IsRegister = false;
                _NetAddress = netaddr;
                _NetType = nettype;
                _Name = netaddr;
            }

            #endregion
        }

        #endregion

        #region USER-GROUP Table

        [Serializable]
        public class nojuUserDevGrpInfo
        {
            public int UID;
            public List<int> GRPIDList;

            public nojuUserDevGrpInfo()
            {
            }

            public nojuUserDevGrpInfo(int u, List<int> l)
            {
                UID = u;
                // The list reference is stored as given, so later changes the caller makes to that
                // list show up here.
                GRPIDList = l;
            }
        }

        #endregion

        #region USER-GROUP Table

        [Serializable]
        public class nojuUserPacket
        {
            public string userName;
            public int mGid;
            public bool[] aList;

            public nojuUserPacket(string name, int mGid, bool[] aList)
            {
                userName = name;
                this.mGid = mGid;
                // Like GRPIDList above, aList is stored by reference, not copied.
                this.aList = aList;
            }
        }

        #endregion
    }


    public class intBackInfo
    {
        /// <summary>
        /// The counters start at 0 and the strings at empty, so a reader sees no null unless a
        /// caller assigns one.
        /// </summary>
        public int ch1 = 0;
        public int ch2 = 0;
        public int ch3 = 0;
        public int ch4 = 0;
        public string rString = string.Empty;
        public string rString1 = string.Empty;
        public string rString2 = string.Empty;
        public string rString3 = string.Empty;
        public string rString4 = string.Empty;
    }

    public class NetDataProcess
    {

        public static int CompareIpAddress(IPAddress ip1, IPAddress ip2)
        {
            if (ip1.Equals(ip2))
            {
                return 0;
            }
            else
            {
                byte[] byteIp1 = ip1.GetAddressBytes();
                byte[] byteIp2 = ip2.GetAddressBytes();
                // The first byte that differs decides the order, and later bytes are not looked
                // at.
                for (int i = 0; i < 4; i++)
                {
                    if (byteIp1[i] != byteIp2[i])
                    {
                        if (byteIp1[i] < byteIp2[i])
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// 对于某个有效IP，获取它之后的一个IP地址
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static IPAddress IncIpAddress(IPAddress ip)
        {

            byte[] inc_ip1 = ip.GetAddressBytes();

            if (++inc_ip1[3] == 0)
            {
                if (++inc_ip1[2] == 0)
                {
                    if (++inc_ip1[1] == 0)
                    {
                        ++inc_ip1[0];
                    }
                }
            }

            return new IPAddress(inc_ip1);

        }
        /// <summary>
        /// 对于某个有效IP，获取它之前的一个IP地址
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static IPAddress DecIpAddress(IPAddress ip)
        {
            byte[] dec_ip = ip.GetAddressBytes();

            if (--dec_ip[3] == 255)
            {
                if (--dec_ip[2] == 255)
                {
                    if (--dec_ip[1] == 255)
                    {
                        --dec_ip[0];
                    }
                }
            }

            return new IPAddress(dec_ip);
        }
        public static long IpAddressDispersion(IPAddress ip1, IPAddress ip2)
        {
            byte[] byteIp1 = ip1.GetAddressBytes();
            byte[] byteIp2 = ip2.GetAddressBytes();

            // The most significant byte is cast to long before it is multiplied, because a byte of
            // 128 or more times 256^3 would overflow int.
            long longIp1 = byteIp1[3] + byteIp1[2] * 256 +
                byteIp1[1] * 256 * 256 + (long)byteIp1[0] * 256 * 256 * 256;
            long longIp2 = byteIp2[3] + byteIp2[2] * 256 +
                byteIp2[1] * 256 * 256 + (long)byteIp2[0] * 256 * 256 * 256;
            return longIp2 - longIp1;
        }




        /// <summary>
        /// EncryptData and DecryptData share this 8-byte key and IV, matching the DES key and block
        /// size, so only data encrypted with this pair decrypts here.
        /// </summary>
        private static byte[] _Key = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }; // 8 Bytes
        private static byte[] _IV = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };  // 8 Bytes

        /// <summary>
        /// Copies the input through a DES encrypting CryptoStream in chunks of up to 100 bytes.
        /// With the provider's default PKCS7 padding, the output length is rounded up to the next
        /// multiple of 8, and a full block is added when the input is already aligned: 10 bytes
        /// give 16 and 16 bytes give 24.
        /// </summary>
        public static byte[] EncryptData(byte[] iData)
        {
            MemoryStream inMs = new MemoryStream(iData);
            MemoryStream outMs = new MemoryStream();
            byte[] bData = new byte[100];
            long count = 0, len = inMs.Length;
            int nLen;

            DES des = new DESCryptoServiceProvider();
            CryptoStream encStream = new CryptoStream(outMs, des.CreateEncryptor(_Key, _IV), CryptoStreamMode.Write);

            // The loop runs until the number of bytes read equals the input length; a MemoryStream
            // returns whole chunks until the last, shorter one.
            while (count < len)
            {
                nLen = inMs.Read(bData, 0, 100);
                encStream.Write(bData, 0, nLen);

                count += nLen;
            }

            // Closing the CryptoStream writes the final padded block, so it must happen before
            // ToArray, or the last block would be missing; MemoryStream.ToArray still works after
            // Close.
            encStream.Close();
            outMs.Close();
            inMs.Close();

            return outMs.ToArray();
        }

        /// <summary>
        /// Reverses EncryptData with the same key and IV and removes the padding. Input that is not
        /// a whole number of 8-byte blocks, or whose padding does not check out, makes Close throw
        /// CryptographicException.
        /// </summary>
        public static byte[] DecryptData(byte[] iData)
        {
            MemoryStream inMs = new MemoryStream(iData);
            MemoryStream outMs = new MemoryStream();
            byte[] bData = new byte[100];
            long count = 0, len = inMs.Length;
            int nLen;

            DES des = new DESCryptoServiceProvider();
            CryptoStream encStream = new CryptoStream(outMs, des.CreateDecryptor(_Key, _IV), CryptoStreamMode.Write);

            while (count < len)
            {
                nLen = inMs.Read(bData, 0, 100);
                encStream.Write(bData, 0, nLen);

                count += nLen;
            }

            encStream.Close();
            outMs.Close();
            inMs.Close();

            return outMs.ToArray();
        }
        /// <summary>
        /// Splits dotted-quad text at its first three dots and parses each part as a byte. A
        /// missing dot makes IndexOf return -1 and Substring throw, and a part above 255 makes
        /// byte.Parse throw OverflowException.
        /// </summary>
        public static sbyte[] ParseIPAddress(string ipaddress)
        {
            string tmp;
            sbyte[] ip = new sbyte[4];
            int pos = ipaddress.IndexOf('.', 0);
            tmp = ipaddress.Substring(0, pos);
            ip[0] = (sbyte)byte.Parse(tmp);
            int pos1 = ipaddress.IndexOf('.', pos + 1);
            tmp = ipaddress.Substring(pos + 1, pos1 - pos - 1);
            ip[1] = (sbyte)byte.Parse(tmp);
            int pos2 = ipaddress.IndexOf('.', pos1 + 1);
            tmp = ipaddress.Substring(pos1 + 1, pos2 - pos1 - 1);
            ip[2] = (sbyte)byte.Parse(tmp);
            tmp = ipaddress.Substring(pos2 + 1, ipaddress.Length - pos2 - 1);
            ip[3] = (sbyte)byte.Parse(tmp);
            return ip;
        }
    }

    [Serializable]
    public class SearchIpInfo
    {
        public IPAddress ipbegin;
        public IPAddress ipend;
        public int searchnumbers;
        public string community;
        public bool isBroadCast;
        public int destiType;

        /// <summary>
        /// The community defaults to "public", and the endpoints are swapped when needed so that
        /// ipbegin is never higher than ipend.
        /// </summary>
        public SearchIpInfo(IPAddress ip1, IPAddress ip2, bool isBrdcst, int destiType)
        {
            community = "public";
            if (NetDataProcess.CompareIpAddress(ip1, ip2) <= 0)
            {
                ipbegin = ip1;
                ipend = ip2;
            }
            else
            {
                ipbegin = ip2;
                ipend = ip1;
            }
            searchnumbers = -1;
            long tmpLong = NetDataProcess.IpAddressDispersion(ipbegin, ipend);
            if (tmpLong <= 65535)
            {
                searchnumbers = ((int)tmpLong) + 1;
            }
            this.isBroadCast = isBrdcst;

            this.destiType = destiType;
        }

        /// <summary>
        /// Rebuilds the endpoints by parsing their text, and IPAddress.Parse throws on malformed
        /// text; isBroadCast and destiType are not copied, so they keep false and 0.
        /// </summary>
        public SearchIpInfo(SimpleSearchInfo inf)
        {
            ipbegin = IPAddress.Parse(inf.ipbegin.ToString());
            ipend = IPAddress.Parse(inf.ipend.ToString());
            searchnumbers = inf.searchnumbers;
            community = inf.community;
        }
    }

    [Serializable]
    public class SimpleSearchInfo
    {
        public string ipbegin;
        public string ipend;
        public int searchnumbers;
        public string community;

        /// <summary>
        /// Keeps the endpoints as text; the SearchIpInfo constructor that takes a SimpleSearchInfo
        /// turns them back into addresses.
        /// </summary>
        public SimpleSearchInfo(SearchIpInfo inf)
        {
            ipbegin = inf.ipbegin.ToString();
            ipend = inf.ipend.ToString();
            searchnumbers = inf.searchnumbers;
            community = inf.community;
        }
    }

    /// <summary>
    /// SNMP列表数据交换的类
    /// </summary>
    [Serializable]
    public class SnmpTableInfo
    {
        /// <summary>
        /// The list is created in the constructor and the field is readonly, so callers can add
        /// cells but cannot replace the list.
        /// </summary>
        readonly public List<SnmpVarBind> TableCells;
        public SnmpTableInfo()
        {
            TableCells = new List<SnmpVarBind>();
            ColNum = 0;
            RowNum = 0;
            IsNetErr = false;
        }

        /// <summary>
        /// StatusTableCells is not created by the constructor and stays null until a caller assigns
        /// it.
        /// </summary>
        public ArrayList StatusTableCells;
        public int ColNum;
        public int RowNum;
        public bool IsNetErr;
    }


    /// <summary>
    /// 基本创建工厂类
    /// </summary>
    public class PmFacty
    {

        /// <summary>
        /// 基于工厂创建参数类
        /// </summary>
        /// <param name="tp"></param>
        /// <returns></returns>
        public static CDeviceParam bornParam(HFCTypes tp)
        {
            // Every listed HFCTypes case falls through to default, so this returns null for every
            // value, listed or not.
            switch (tp)
            {
                case HFCTypes.Wos2k8s:
                case HFCTypes.HfcEdfa:
                case HFCTypes.Trans1310:
                case HFCTypes.HfcOSW:
                case HFCTypes.HfcOptrv:
                case HFCTypes.HfcWorkstation:

                case HFCTypes.Wos3k10s:
                case HFCTypes.Hfc1550Trans:
                case HFCTypes.HfcOpticalReceiver:
                case HFCTypes.HfcMinWorkstation:
                case HFCTypes.HfcEnhanceMinWorkStation:
                case HFCTypes.HfcPR0WorkStation:
                case HFCTypes.HfcWorkStationWR8604HJ:
                case HFCTypes.HfcSTDWorkStation:

                case HFCTypes.HfcRFswitch:
                case HFCTypes.wa8200rp:
                case HFCTypes.HfcFlyEdfa:
                case HFCTypes.SignalGenarator:
                default:
                    return null;
            }
        }
    }
}
