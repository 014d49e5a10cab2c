/*
 * Models SNMP parameters and a group/device tree. VariableSnmpVar ties one parameter row to its
 * full OID and keeps the last var-bind. ToDispString renders that var-bind as text in the mode the
 * variable holds. Its table constructors also build seven sub-variables, each addressed by a
 * static prefix string placed in front of the parameter's own MIB OID. CVarAlarmInfo stores one
 * threshold snapshot for such a variable. CtopdGroup, CDevice, ListNode, Group, Device and the tag
 * classes carry the tree, and DProcess holds static helpers for IPv4 arithmetic, uptime and MAC
 * text, and alarm-state names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using adventnet.snmp.snmp2;
using System.Net.NetworkInformation;
using quarania.hfc.common;

namespace quarania.hfc.common
{
	/// <summary>
	/// Wraps one SNMP parameter: its protocol row, the MIB OID, the full OID with its instance
	/// suffix, the last var-bind read, and the rule used to render that var-bind as text. Table
	/// instances also own seven sub-variables in subVariableSnmpVarS, indexed 0 HIHI, 1 HI, 2 Lo, 3
	/// LoLo, 4 Deadband, 5 AlarmEnOidStr, 6 AlarmSatOidStr.
	/// </summary>
	[Serializable]
	public class VariableSnmpVar
	{
		public bool withNoThreashold { get; set; }
		public string LoOid;
		public string HiOid;
        /// <summary>
        /// These static prefixes are shared by every instance and are read only when a table
        /// constructor runs, so they must hold their values before the first such instance is
        /// built. A null prefix adds nothing to the concatenation, and the sub-variable then gets
        /// the parent's own MIB OID.
        /// </summary>
        public static string analogAlarmHIHI;
        public static string analogAlarmHI;
        public static string analogAlarmLo;
        public static string analogAlarmLoLo;
        public static string analogAlarmDeadband;
        public static string AlarmEnOidStr;
        public static string AlarmSatOidStr;
        public int maxValue;
        public int minValue;
        /// <summary>
        /// Selects the branch ToDispString takes; Default, and any value without its own case,
        /// falls back to the var-bind's own string form.
        /// </summary>
        public enum ToValueModes
        {
            Default,
            PhyAddr,
            FmtInteger,
            FmtString,
            Gugue,
            dbmvTodbuv,
            dbTodbuv,
            opsitATT
        };


        /// <summary>
        /// Default instance suffix: with it, a parameter whose MIB OID is .1.2.3 is addressed at
        /// .1.2.3.0.
        /// </summary>
        private string _ExtraOidString = ".0";//对于表格类型的链表,这个属性有用.       
        /// <summary>
        /// Kept equal to the MIB OID text plus _ExtraOidString; only the constructor and the
        /// ExtraOidString setter rebuild it.
        /// </summary>
        private SnmpOID _FullSnmpOid;
        private readonly SnmpOID _MibDefinedOid;
        private SnmpVarBind _CurrentVarBind;
        private ToValueModes _ToValueMode;
        private readonly CDataBasePropery.nojuParmsTableRow _VarInfo;
        /// <summary>
        /// Delegate used by the FmtString mode; it stays null until StringFormatter is set.
        /// </summary>
        private Formatter _formatter;
        public bool readWritable{get;set;}
        public bool isTableVar { get; set; }
        /// <summary>
        /// Null for instances made by the single-argument constructor; the two table constructors
        /// fill all seven slots.
        /// </summary>
        public VariableSnmpVar[] subVariableSnmpVarS { get; set; }

        //主要是采集的协议信息和数据
        public CDataBasePropery.nojuParmsTableRow VarInfo
        {
            get
            {
                return _VarInfo;
            }
        }

        public Formatter StringFormatter
        {
            get
            {
                return _formatter;
            }
            set
            {
                _formatter = value;
            }
        }


        /// <summary>
        /// Builds an OID under a fixed prefix whose tail is the sub-identifier count of FullSnmpOid
        /// followed directly by that OID's text, so a full OID of 12 components contributes ".12"
        /// and then its own string. It is recomputed on every read.
        /// </summary>
        public SnmpOID AlarmSatOid
        {
            get
            {

                SnmpOID FullOidTmp= FullSnmpOid;            

                string ustr = "."+FullOidTmp.ToIntArray().Length.ToString()+FullOidTmp.ToString();

                return new SnmpOID(".1.3.6.1.4.1.17409.1.1.1.1.3" + ustr);
            }
        }


        /// <summary>
        /// Changing the suffix also rebuilds FullSnmpOid from the unchanged MIB OID text; setting
        /// the same value returns early and keeps the current OID object.
        /// </summary>
        public string ExtraOidString
        {
            get { return _ExtraOidString; }

            set
            {
                if (_ExtraOidString == value)
                {
                    return;
                }

                // Locks the instance so the suffix and the full OID are replaced together for any
                // other code that locks on the same object.
                lock (this)
                {
                    _ExtraOidString = value;
                    _FullSnmpOid = new SnmpOID(_VarInfo.ParamMibOID + _ExtraOidString);
                }

            }

        }

        public SnmpOID FullSnmpOid
        {
            get { return _FullSnmpOid; }
        }

        public SnmpOID MibDefinedOid
        {
            get { return _MibDefinedOid; }
        }

        public SnmpVarBind CurrentVarBind
        {
            get { return _CurrentVarBind; }
            set { _CurrentVarBind = value; }
        }

        public VariableSnmpVar.ToValueModes ToValueMode
        {
            get { return _ToValueMode; }
            set { _ToValueMode = value; }
        }



        /// <summary>
        /// Base constructor. The MIB OID and the full OID (with the default ".0" suffix) are fixed
        /// here, and CurrentVarBind starts as an integer 0 bound to ".0", so it is not null before
        /// the first read. A null row throws at once.
        /// </summary>
        public VariableSnmpVar(CDataBasePropery.nojuParmsTableRow varinfo)
        {
            if (varinfo == null)
            {
                throw new Exception("create VariableTagInfo Failed!");
            }

            _VarInfo = varinfo;//采集协议信息

            _MibDefinedOid = new SnmpOID(varinfo.ParamMibOID);//得到OID
            // The full OID is built by plain text concatenation, so a suffix must begin with a dot
            // to form a separate sub-identifier; "0" instead of ".0" would merge into the last
            // number.
            _FullSnmpOid = new SnmpOID(varinfo.ParamMibOID + _ExtraOidString);//附加OID

            CurrentVarBind = new SnmpVarBind(new SnmpOID(".0"), SnmpVar.CreateVariable("0", SnmpVar.INTEGER));
           
        }

        /// <summary>
        /// 针对表格的例外构造函数
        /// </summary>
        public VariableSnmpVar(CDataBasePropery.nojuParmsTableRow varinfo, string pExtraOidString, ToValueModes PmODE,bool pWithThreashold)
            : this(varinfo)
        {
           
            // Runs the base constructor first, then applies the caller's suffix and mode. Each
            // sub-variable gets a new row formed by a static prefix plus this parameter's MIB OID,
            // then takes the same suffix, so parent and children address the same table instance.
            this.withNoThreashold = pWithThreashold;
            //对封装的附加字符赋值
            this.ExtraOidString = pExtraOidString;

            //赋值ToValueMode
            this._ToValueMode = PmODE;

            // The format flag, coefficient and text are copied into every sub-variable's row, so
            // thresholds render at the same scale as the value itself; the fourth argument is
            // passed as an empty string.
            CDataBasePropery.paramInfor pifmp = new CDataBasePropery.paramInfor( this._VarInfo.IsFormatEnable, this.VarInfo.FormatCoff, this.VarInfo.FormatText, "");
            int indextmp = 0;

            //子变量的构造
            this.subVariableSnmpVarS = new VariableSnmpVar[7];

            // Slots 0 to 4 (HIHI, HI, Lo, LoLo, Deadband) use the parent's mode; slots 5 and 6 are
            // forced to FmtInteger.
            subVariableSnmpVarS[indextmp] = new  VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(analogAlarmHIHI + this.VarInfo.ParamMibOID , pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = PmODE;
            // The suffix is applied through the setter after the mode is set, which rebuilds the
            // child's full OID; with the default ".0" suffix the setter returns early because
            // nothing changed.
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;
            indextmp++;

            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(analogAlarmHI + this.VarInfo.ParamMibOID , pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = PmODE;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;
            indextmp++;

            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(analogAlarmLo + this.VarInfo.ParamMibOID , pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = PmODE;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(analogAlarmLoLo + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = PmODE;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow( analogAlarmDeadband + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = PmODE;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow( AlarmEnOidStr + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = ToValueModes.FmtInteger;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(AlarmSatOidStr + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = ToValueModes.FmtInteger;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
        }


        /// <summary>
        /// Same steps as the table constructor above, except that slot 4 (Deadband) uses FmtInteger
        /// instead of the parent's mode.
        /// </summary>
        public VariableSnmpVar(CDataBasePropery.nojuParmsTableRow varinfo, string pExtraOidString, ToValueModes PmODE, bool pWithThreashold, bool isDbuvDead)
            : this(varinfo)
        {

            this.withNoThreashold = pWithThreashold;
            //对封装的附加字符赋值
            this.ExtraOidString = pExtraOidString;

            //赋值ToValueMode
            this._ToValueMode = PmODE;

            CDataBasePropery.paramInfor pifmp = new CDataBasePropery.paramInfor(this._VarInfo.IsFormatEnable, this.VarInfo.FormatCoff, this.VarInfo.FormatText, "");
            int indextmp = 0;

            //子变量的构造
            this.subVariableSnmpVarS = new VariableSnmpVar[7];

            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(analogAlarmHIHI + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = PmODE;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;
            indextmp++;

            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(analogAlarmHI + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = PmODE;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;
            indextmp++;

            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(analogAlarmLo + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = PmODE;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(analogAlarmLoLo + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = PmODE;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(analogAlarmDeadband + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = ToValueModes.FmtInteger;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(AlarmEnOidStr + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = ToValueModes.FmtInteger;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
            subVariableSnmpVarS[indextmp] = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow(AlarmSatOidStr + this.VarInfo.ParamMibOID, pifmp));
            subVariableSnmpVarS[indextmp].ToValueMode = ToValueModes.FmtInteger;
            subVariableSnmpVarS[indextmp].ExtraOidString = pExtraOidString;

            indextmp++;
        }


 

        /// <summary>
        /// Adds a fixed 1087 to the raw integer before the optional scaling. A raw 100 becomes
        /// 1187, and with coefficient 0.1, format text "F1" and unit "dB" it shows as "118.7dB". A
        /// null or non-integer var-bind gives an empty string.
        /// </summary>
        private string TodbTodbuvString(SnmpVarBind tmpvb)
        {
            if (tmpvb == null || tmpvb.Variable.GetType() != SnmpVar.INTEGER)
            {
                return string.Empty;
            }

            string retstr;
            int intValue = (int)tmpvb.Variable.ToValue();
            intValue = intValue + 1087;
            if (_VarInfo.IsFormatEnable)
            {
                // The product is a float, so the display precision is that of a float.
                retstr = (_VarInfo.FormatCoff * intValue).ToString(_VarInfo.FormatText) + _VarInfo.FormatUnit;
            }
            else
            {
                retstr = intValue.ToString();
            }

            return retstr;
        }


        /// <summary>
        /// Same steps as TodbTodbuvString with an offset of 600: a raw 50 becomes 650, shown as
        /// "65.0" plus the unit at coefficient 0.1 and format "F1".
        /// </summary>
        private string TodbmvTodbuvString(SnmpVarBind tmpvb)
        {
            if (tmpvb == null || tmpvb.Variable.GetType() != SnmpVar.INTEGER)
            {
                return string.Empty;
            }

            string retstr;
            int intValue = (int)tmpvb.Variable.ToValue();
            intValue = intValue + 600;
            if (_VarInfo.IsFormatEnable)
            {
                retstr = (_VarInfo.FormatCoff * intValue).ToString(_VarInfo.FormatText) + _VarInfo.FormatUnit;
            }
            else
            {
                retstr = intValue.ToString();
            }

            return retstr;
        }


        /// <summary>
        /// Plain scaling. With formatting on, the value is multiplied by FormatCoff, formatted with
        /// FormatText and followed by FormatUnit, so a raw 235 at coefficient 0.1 and "F1" reads
        /// "23.5" plus the unit. With formatting off, the raw integer is returned.
        /// </summary>
        private string ToFormattedIntegerValue(SnmpVarBind tmpvb)
        {
            if (tmpvb == null || tmpvb.Variable.GetType() != SnmpVar.INTEGER)
            {
                return string.Empty;
            }

            string retstr;
            int intValue = (int)tmpvb.Variable.ToValue();
            if (_VarInfo.IsFormatEnable)
            {
                retstr = (_VarInfo.FormatCoff * intValue).ToString(_VarInfo.FormatText) + _VarInfo.FormatUnit;
            }
            else
            {
                retstr = intValue.ToString();
            }

            return retstr;
        }

        /// <summary>
        /// Public variant of the scaling that also accepts COUNTER values and never appends the
        /// unit, so the result can be parsed back as a number. ToDispString does not call it.
        /// </summary>
        public string ToFmtdIntWithoutUnit(SnmpVarBind tmpvb)
        {
            if (tmpvb == null || (tmpvb.Variable.GetType() != SnmpVar.INTEGER && tmpvb.Variable.GetType() != SnmpVar.COUNTER))
            {
                return string.Empty;
            }

            string retstr;
            int intValue ;
            if (tmpvb.Variable.GetType() == SnmpVar.INTEGER)
            {

                intValue  = (int)tmpvb.Variable.ToValue();
            }
            else
            {

                // Counters are read through their text; int.Parse throws an OverflowException for
                // a counter above int.MaxValue.
                intValue = int.Parse((tmpvb.Variable).ToString());
            }

            if (_VarInfo.IsFormatEnable)
            {
                retstr = (_VarInfo.FormatCoff * intValue).ToString(_VarInfo.FormatText);
            }
            else
            {
                retstr = intValue.ToString();
            }

            return retstr;
        }
        /// <summary>
        /// Renders an octet-string var-bind as PhysicalAddress text (hex digits without
        /// separators). A NULL variable gives an empty string; any conversion exception prints its
        /// source to the console and also yields an empty string.
        /// </summary>
        private string ToPhyAddressValue(SnmpVarBind tmpvb)
        {
            if (tmpvb == null || tmpvb.Variable.GetType() == SnmpVar.NULL)
            {
                return string.Empty;
            }

            String sretPhyAddr;
            try
            {
                sretPhyAddr = new PhysicalAddress(AdventNetUtil.ToByteArray(tmpvb.Variable.ToBytes())).ToString();

            }
            catch (Exception e)
            {
                Console.Write(e.Source);
                return string.Empty;
            }

            return sretPhyAddr;
        }

        private string ToEngineDefaultValue(SnmpVarBind tmpvb)
        {
            if (tmpvb == null)
            {
                return string.Empty;
            }
            return (tmpvb.Variable).ToString();
        }



        /// <summary>
        /// Single entry point for display text. Every converter returns an empty string for a null
        /// var-bind. The modes FmtInteger, FmtString, dbmvTodbuv, dbTodbuv and opsitATT also return
        /// empty for a non-INTEGER variable, and PhyAddr returns empty for a NULL variable.
        /// </summary>
        public string ToDispString(SnmpVarBind tmpvb)
        {
            switch (_ToValueMode)
            {
                case ToValueModes.PhyAddr:
                    return ToPhyAddressValue(tmpvb);

                case ToValueModes.FmtInteger:
                    return ToFormattedIntegerValue(tmpvb);
                case ToValueModes.FmtString:
                    return ToFormattedString(tmpvb);
                case ToValueModes.Gugue:
                    return ToGugueString(tmpvb);
                case ToValueModes.dbmvTodbuv :
                    return TodbmvTodbuvString(tmpvb);
                case ToValueModes.dbTodbuv:
                    return TodbTodbuvString(tmpvb);
                case ToValueModes.opsitATT:
                    return ToopsitATT(tmpvb);             
                default:
                    return ToEngineDefaultValue(tmpvb);

            }
        }

        /// <summary>
        /// Hands the raw integer to the formatter delegate; StringFormatter must be set first, or
        /// invoking the null delegate throws a NullReferenceException.
        /// </summary>
        private string ToFormattedString(SnmpVarBind tmpvb)
        {
            if (tmpvb == null || tmpvb.Variable.GetType() != SnmpVar.INTEGER)
            {
                return string.Empty;
            }

            int intval = (int)(tmpvb.Variable.ToValue());

            return _formatter(intval);
        }

        /// <summary>
        /// Maps three integer states: 1 and 3 to the two Chinese labels, and 2 to "-6dB". Any other
        /// value shows as an empty string.
        /// </summary>
        private string ToopsitATT(SnmpVarBind tmpvb)
        {
            if (tmpvb == null || tmpvb.Variable.GetType() != SnmpVar.INTEGER)
            {
                return string.Empty;
            }

            int intval = (int)(tmpvb.Variable.ToValue());
            switch (intval)
            {
                case 1:
                    return "开";
                case 2:
                    return "-6dB";
                case 3:
                    return "关";
                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// Unlike the display converters, this does no null or type check and casts the value
        /// straight to int.
        /// </summary>
        public int toInteger(SnmpVarBind tmpvb)
        {
            return (int)tmpvb.Variable.ToValue();

        }
    
        /// <summary>
        /// Appends FormatUnit to the variable's text whatever the format flag says; no scaling is
        /// applied and any SNMP type is accepted.
        /// </summary>
        private string ToGugueString(SnmpVarBind tmpvb)
        {
            if (tmpvb == null )
            {
                return string.Empty;
            }

               String  GugueString  = (tmpvb.Variable).ToString();
            

                if (_VarInfo.IsFormatEnable)
                {
                    GugueString = (tmpvb.Variable).ToString() + _VarInfo.FormatUnit;
                }
                else
                {
                    GugueString = (tmpvb.Variable).ToString() + _VarInfo.FormatUnit;
                }

            return GugueString;
        }

    };


	
    /// <summary>
    /// Snapshot of one variable's alarm settings and current reading, kept as raw integers. The
    /// one-argument constructor leaves AlarmEn and all thresholds at zero.
    /// </summary>
    [Serializable]
    public class CVarAlarmInfo
    {
        public VariableSnmpVar VarTagInfo;
        public SByte AlarmEn;
        public int CurrVal;
        public int HIHI;
        public int HI;
        public int LO;
        public int LOLO;
        public int DeadB;
        public CVarAlarmInfo(VariableSnmpVar varinfo)
        {
            VarTagInfo = varinfo;
        }

        public CVarAlarmInfo(VariableSnmpVar info, SByte alarmEn, int currVal, int hihi, int hi, int lo, int lolo, int deadB)
        {
            AlarmEn = alarmEn;
            CurrVal = currVal;
            HIHI = hihi;
            HI = hi;
            LO = lo;
            LOLO = lolo;
            DeadB = deadB;
            VarTagInfo = info;
        }

    }



	/// <summary>
	/// Node of the group tree built from a user-group row. The row constructor sets only the id,
	/// parent id and name; mParent stays null and mChildren stays an empty list until other code
	/// links them.
	/// </summary>
	[Serializable]
	public class CtopdGroup
	{
		public int mNodeId;
		public int mParentId;
		public string mName;
		public CtopdGroup mParent;
		public NodeType mNodeType = NodeType.DEVICEGROUP;
        public List<CtopdGroup> mChildren = new List<CtopdGroup>();


        public CtopdGroup(CDataBasePropery.nojuUserGroupTableRow row)
		{
			mNodeId = row.UserGroupID;
			mParentId = row.ParentGroupID;
			mName = row.UserGroupName;

		}

        public CtopdGroup()
        {
        }
	}

	/// <summary>
	/// Device node in the same tree. Its parameter object pm stays null until setOpen(true) creates
	/// it, so code reading Pm before opening sees null.
	/// </summary>
	[Serializable]
	public class CDevice : CtopdGroup
	{
        
        public int openTimeOut;

		public string mNetAddress;
		public int mNetType;
		public string mHeadAddress;
		public string mROCommunity;
		public string mRWCommunity;
        /// <summary>
        /// Kept apart from mROCommunity/mRWCommunity: the row constructor fills only the m-prefixed
        /// pair, and the address constructor fills only this pair.
        /// </summary>
        public string ROCommunity;
        public string RWCommunity;
        private bool isOline;
        private int OnlineCount; //// 设备存在时间
        public string DEVICEID ;
        public string FullPath="test ";
        private HFCTypes HFCType;
        public string ID=string.Empty;
        public string MD=string.Empty;
        public string SN=string.Empty;

        //参数 对象
        private CDeviceParam pm;
        //这个是标识设备是否打开的
        private bool isOpened;

        public bool IsOline
        {
            get { return isOline; }
            set { isOline = value; }
        }

        public int OnlineCount1
        {
            get { return OnlineCount; }
            set { OnlineCount = value; }
        }

        public HFCTypes HFCType1
        {
            get { return HFCType; }
            set { HFCType = value; }
        }

        public CDeviceParam Pm
        {
            get { return pm; }
            set { pm = value; }
        }

        public bool IsOpened
        {
            get { return isOpened; }
            set { isOpened = value; }
        }

		public CDevice()
		{

		}


		/// <summary>
		/// Marks the node as DEVICE. HFCType is not taken from the row and keeps its default until
		/// HFCType1 is set.
		/// </summary>
		public CDevice(CDataBasePropery.nojuDeviceTableRow row)
		{
			mName = row.Name;
			mNodeType = NodeType.DEVICE;
			mParentId = row.UserGroupID;
			mNetAddress = row.NetAddress;
			mNetType = (int)row.NetType;
			mHeadAddress = row.HeadAddress;
			mROCommunity = row.ROCommunity;
			mRWCommunity = row.RWCommunity;

			// The parameter object is created later, by setOpen.
			pm = null;//在设备全部注册入树视图的时候才开始为其创建参数对象

			isOpened = false;//在设备打开的时候才为其申请资源

		}


        public CDevice(string roc, string rwc, string address, NetTypes type)
        {
            ROCommunity = roc;
            RWCommunity = rwc;
            mNetAddress = address;
            mNetType = (int)type;
            pm = null;
            isOpened = false;

        }


        /// <summary>
        /// Only true has an effect: it marks the device open and asks PmFacty for a parameter
        /// object matching the current HFCType, so HFCType1 must be set beforehand. Passing false
        /// leaves both isOpened and pm unchanged; each call with true creates a new object.
        /// </summary>
        public void setOpen(bool isOpened)
        {
            if (isOpened == true)
            {
                this.isOpened = isOpened;
                this.pm = PmFacty.bornParam(HFCType);
                
            }
        }
    };

    /// <summary>
    /// Generic named tree node. Both constructors create an empty Nodes list, so children can be
    /// added without a null check; Tag carries the node's InodeInterface object.
    /// </summary>
    [Serializable]
    public class ListNode
    {
        public List<ListNode> Nodes { get; set; }
        public string name { get; set; }
        public InodeInterface Tag { get; set; }
        public ListNode(string name)
        {
            this.name = name;
            this.Nodes = new List<ListNode>();
        }

        public ListNode()
        {
            this.Nodes = new List<ListNode>();
        }
    };


	/// <summary>
	/// Group entry implementing InodeInterface as a group. The bound DataRow is not serialized, so
	/// a deserialized copy has it null; both constructors start with UserDevGrpPriv.NOPRIV.
	/// </summary>
	[Serializable]
	public class Group : InodeInterface
	{
		public int UserGroupID;
		public string UserGroupName;
		public int ParentGroupID;
        [NonSerialized]
        public DataRow bindDataRow;

        public UserDevGrpPriv userDevGrpPriv { get; set; }

        public Group(int thisid, string name, int parent, DataRow datarow)
		{
			UserGroupID = thisid;
			UserGroupName = name;
			ParentGroupID = parent;
            this.bindDataRow = datarow;
            this.userDevGrpPriv = UserDevGrpPriv.NOPRIV;
		}

        public Group(int thisid, string name, int parent)
        {
            UserGroupID = thisid;
            UserGroupName = name;
            ParentGroupID = parent;
            this.userDevGrpPriv = UserDevGrpPriv.NOPRIV;
        }
        #region InodeInterface 成员

        public bool  isGroup()
        {
            return true;
        }

        public bool  isPropety()
        {
            return false;
        }
        #endregion
        };


	/// <summary>
	/// Device entry implementing InodeInterface as neither a group nor a property. Both communities
	/// default to "public", the head address to an empty string, and IsRegister starts false;
	/// bindDataRow is not serialized.
	/// </summary>
	[Serializable]
	public class Device : InodeInterface
	{
		private string _NetAddress = String.Empty;
		private string _HeadAddress = String.Empty;
		private string _Name = String.Empty;
		private string _ROCommunity = "public";
		private string _RWCommunity = "public";
		private int _UserGroupID;
		private bool _IsRegister = false;
        [NonSerialized]
        public DataRow bindDataRow;

        public NetTypes mNetType;

		public string NetAddress
		{
			get { return _NetAddress; }

			set { _NetAddress = value; }
		}

		public int UserGroupID
		{
			get { return _UserGroupID; }

			set { _UserGroupID = value; }
		}

		public string HeadAddress
		{
			get { return _HeadAddress; }

			set { _HeadAddress = value; }
		}

		public string Name
		{
			get { return _Name; }

			set { _Name = value; }
		}

		public string ROCommunity
		{
			get { return _ROCommunity; }

			set { _ROCommunity = value; }
		}

		public string RWCommunity
		{
			get { return _RWCommunity; }
			set { _RWCommunity = value; }
		}

		public bool IsRegister
		{
			get { return _IsRegister; }
			set { _IsRegister = value; }
		}


        public Device(string netaddr, int groupID, string Name, NetTypes mNetType, DataRow datarow)
		{
			_IsRegister = false;
			_NetAddress = netaddr;
            _Name = Name;
            UserGroupID = groupID;
            this.bindDataRow = datarow;
            this.mNetType = mNetType;
        }


        #region InodeInterface 成员

        public bool isGroup()
        {
            return false;
        }

        public bool isPropety()
        {
            return false;
        }

        #endregion
	}


	/// <summary>
	/// Stateless static helpers. The address arithmetic treats addresses as four bytes.
	/// </summary>
	public class DProcess
	{
		//设备的IP地址无格式解析实现
		#region IPformat
		//格式IP字符串
		public static string MatchFormatIP(string inaddr)
		{
			// Parses and reprints the address, so equivalent forms collapse to one; for example,
			// "0:0:0:0:0:0:0:1" becomes "::1". A null or unparsable input is caught, its source is
			// printed, and null is returned.
			try
			{
				//IP地址的格式化
				IPAddress p = IPAddress.Parse(inaddr);

				return p.ToString();

			}
			catch (Exception e)
			{

				Console.Write(e.Source);

				return null;
			}
		}

		//比较IP地址
		public static int CompareIpAddress(IPAddress ip1, IPAddress ip2)
		{
			if (ip1.Equals(ip2))
			{
				return 0;
			}

			// Assumes that an address is never less than 4 bytes.
			byte[] ip1Bytes = ip1.GetAddressBytes();
			byte[] ip2Bytes = ip2.GetAddressBytes();

			for (int i = 0; i < 4; i++)
			{
				if (ip1Bytes[i] != ip2Bytes[i])
				{
					if (ip1Bytes[i] < ip2Bytes[i])
					{
						return -1;
					}
					return 1;
				}
			}
			return 0;
		}

		//IP自增
		public static IPAddress IncIpAddress(IPAddress ip)
		{
			byte[] ipBytes = ip.GetAddressBytes();

			// Overflows from the last byte to the first.
			if (++ipBytes[3] == 0)
				if (++ipBytes[2] == 0)
					if (++ipBytes[1] == 0)
						ipBytes[0]++;

			return new IPAddress(ipBytes);
		}

		//IP自减
		public static IPAddress DecIpAddress(IPAddress ip)
		{
			byte[] ipBytes = ip.GetAddressBytes();

			// Overflows from the first byte to the last.
			if (--ipBytes[3] == 0xff)
				if (--ipBytes[2] == 0xff)
					if (--ipBytes[1] == 0xff)
						ipBytes[0]--;

			return new IPAddress(ipBytes);
		}

		//返回两个ip之间的绝对差值
		public static long IpAddressDispersion(IPAddress ip1, IPAddress ip2)
		{
			byte[] ip1Bytes = ip1.GetAddressBytes();
			byte[] ip2Bytes = ip2.GetAddressBytes();

			long Bip1 = ip1Bytes[3]
                + ip1Bytes[2] * 256
                + ip1Bytes[1] * 256 * 256
                + (long)ip1Bytes[0] * 256 * 256 * 256;
			long Bip2 = ip2Bytes[3]
                + ip2Bytes[2] * 256
                + ip2Bytes[1] * 256 * 256
                + (long)ip2Bytes[0] * 256 * 256 * 256;

			return Bip2 - Bip1;
		}

		#endregion

		//运行时间(百分之一秒)转为天/小时/分/秒
		public static string GetUptimeString(long uptime)
		{
			int days, hours, minutes, seconds;
			// Input is in hundredths of a second. For example, 9000000 gives 90000 seconds, which
			// is 0 seconds, 0 minutes, 1 hour and 1 day, printed as "1天1小时0分0秒".
			int rest = (int)(uptime / 100L);

			seconds = rest % 60;
			rest /= 60;
			minutes = rest % 60;
			rest /= 60;
			hours = rest % 24;
			rest /= 24;
			days = rest;

			return days.ToString() + "天" + hours.ToString() + "小时" + minutes.ToString() + "分" + seconds.ToString() + "秒";
		}

		//物理地址字符串
		public static string GetPhyAddressString(byte[] phyarray)
		{
			// Anything other than six bytes yields twelve zeros; a six-byte array is printed by
			// PhysicalAddress as twelve upper-case hex digits without separators.
			if (phyarray.Length != 6)
			{
				return "000000000000";
			}

			PhysicalAddress phyAddr = new PhysicalAddress(phyarray);
			return phyAddr.ToString();
		}

		//告警类型字符串
		public static string GetAlarmEnumString(byte num)
		{
			// Maps the alarm-state codes 1 to 7 to names; any other byte gives "Unkown Alarm".
			switch (num)
			{
				case 1:
					return "NORMAL";
				case 2:
					return "HIHI";
				case 3:
					return "HI";
				case 4:
					return "LO";
				case 5:
					return "LOLO";
				case 6:
					return "Discrete Major";
				case 7:
					return "Discrete Minor";
				default:
					return "Unkown Alarm";
			}
		}
	};



	//对象的一般定义

	public class GrpTag : InodeInterface
	{
		#region InodeInterface 成员

		/// <summary>
		/// Marker tags for tree nodes: GrpTag answers as a group, DevTag as neither, and
		/// PropertyTag as a property.
		/// </summary>
		public bool isGroup()
		{
			return true;
		}

		public bool isPropety()
		{
			return false;
		}

		#endregion
	};

	public class DevTag : InodeInterface
	{
		#region InodeInterface 成员

		public bool isGroup()
		{
			return false;
		}

		public bool isPropety()
		{
			return false;
		}

		#endregion
	};

	public class PropertyTag : InodeInterface
	{
		#region InodeInterface 成员

		public bool isGroup()
		{
			return false;
		}

		public bool isPropety()
		{
			return true;
		}

		#endregion
	};
}
