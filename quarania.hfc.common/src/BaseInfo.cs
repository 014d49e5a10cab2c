/*
 * Defines parameter holders derived from CDeviceParam, one per device family, that bundle arrays
 * of VariableSnmpVar and SnmpTableInfo tables for a device. Every constructor that takes arguments
 * stores them and sets the inherited Type to that family's HFCTypes value. The parameterless
 * constructors, where present, assign nothing. The table properties are plain pass-throughs to
 * private backing fields, with no checks and no copying. Arrays and tables are held by reference,
 * so the holder and the caller share the same objects. BaseInfo only hosts the paramModel enum
 * that names parameter groups.
 */
using System;

namespace quarania.hfc.common
{
    #region ES26

    /// <summary>
    /// Parameter container for ES26 devices. majorInfos goes into the inherited simpleParamInfos,
    /// and each of the other groups gets its own array.
    /// </summary>
    public class Es26Param : CDeviceParam
    {
        /// <summary>
        /// Assigns none of the five group arrays, so each stays null until a caller sets the public
        /// field.
        /// </summary>
        public Es26Param()
        {
        }

        public Es26Param(VariableSnmpVar[] majorInfos, VariableSnmpVar[] DCParamInfo,
            VariableSnmpVar[] RWParamInfo, VariableSnmpVar[] Limit1ParamInfo,
            VariableSnmpVar[] Limit2ParamInfo, VariableSnmpVar[] TrapParamInfo)
        {
            simpleParamInfos = majorInfos;
            // Arrays are stored by reference, so later edits to the caller's array show through
            // this object.
            this.DCParamInfo = DCParamInfo;
            this.RWParamInfo = RWParamInfo;
            this.Limit1ParamInfo = Limit1ParamInfo;
            this.Limit2ParamInfo = Limit2ParamInfo;
            this.TrapParamInfo = TrapParamInfo;
            Type = HFCTypes.ES26;
        }
        /// <summary>
        /// These fields are public and writable, so any code can replace a group after construction
        /// without Type changing.
        /// </summary>
        public VariableSnmpVar[] DCParamInfo;
        public VariableSnmpVar[] RWParamInfo;
        public VariableSnmpVar[] Limit1ParamInfo;
        public VariableSnmpVar[] Limit2ParamInfo;
        public VariableSnmpVar[] TrapParamInfo;
    }
    #endregion Add end

    #region Wos4000

    [Serializable]
    public class Wos4000Param : CDeviceParam
    {
        public VariableSnmpVar[] cmParamInfo;
        public VariableSnmpVar[] majorParamInfo;
        /// <summary>
        /// Private backing fields that are reached only through table0, table1 and trapTable. The
        /// field names say which device table each one holds.
        /// </summary>
        private SnmpTableInfo TableViewDCPowerPDUTable;
        private SnmpTableInfo TableViewPumpTable;
        private SnmpTableInfo TableViewTrapAddrsTable;

        /// <summary>
        /// table0 exposes the DC power PDU table. The constructor fills it from its second
        /// argument, so the names are shifted by one.
        /// </summary>
        public SnmpTableInfo table0
        {
            set
            {
                TableViewDCPowerPDUTable = value;
            }
            get
            {
                return TableViewDCPowerPDUTable;
            }
        }

        public SnmpTableInfo table1
        {
            set
            {
                TableViewPumpTable = value;
            }
            get
            {
                return TableViewPumpTable;
            }
        }

        public SnmpTableInfo trapTable
        {
            set
            {
                TableViewTrapAddrsTable = value;
            }
            get
            {
                return TableViewTrapAddrsTable;
            }
        }

        /// <summary>
        /// The table arguments are numbered 1 to 3, while the properties are named table0, table1
        /// and trapTable. cmParamInfo is never set here.
        /// </summary>
        public Wos4000Param(VariableSnmpVar[] majorParamInfo, SnmpTableInfo table1, SnmpTableInfo table2, SnmpTableInfo table3)
        {
            this.majorParamInfo = majorParamInfo;
            TableViewDCPowerPDUTable = table1;
            TableViewPumpTable = table2;
            TableViewTrapAddrsTable = table3;
            // Type is set last, after all three tables, so a fully built instance always reports
            // wos4000.
            Type = HFCTypes.wos4000;
        }
        /// <summary>
        /// Leaves majorParamInfo, cmParamInfo and all three tables null, and does not set Type.
        /// </summary>
        public Wos4000Param()
        {
        }


    }
    #endregion Add end

    #region edfa
    [Serializable]
    public class EDFAParam : CDeviceParam
    {
        /// <summary>
        /// The full constructor fills these five arrays. The short overload leaves all of them
        /// null.
        /// </summary>
        public VariableSnmpVar[] cmParamInfo;
        public VariableSnmpVar[] majorParamInfo;
        public VariableSnmpVar[] Limit1ParamInfo;
        public VariableSnmpVar[] Limit2ParamInfo;
        public VariableSnmpVar[] ShelfParamInfo;
        private SnmpTableInfo TableViewDCPowerPDUTable;
        private SnmpTableInfo TableViewPumpTable;
        private SnmpTableInfo TableViewTrapAddrsTable;

        /// <summary>
        /// The property names add a trailing 1 to the private field names, so
        /// TableViewDCPowerPDUTable1 reads and writes TableViewDCPowerPDUTable.
        /// </summary>
        public SnmpTableInfo TableViewDCPowerPDUTable1
        {
            set
            {
                TableViewDCPowerPDUTable = value;
            }
            get
            {
                return TableViewDCPowerPDUTable;
            }
        }

        public SnmpTableInfo TableViewPumpTable1
        {
            set
            {
                TableViewPumpTable = value;
            }
            get
            {
                return TableViewPumpTable;
            }
        }

        public SnmpTableInfo TableViewTrapAddrsTable1
        {
            set
            {
                TableViewTrapAddrsTable = value;
            }
            get
            {
                return TableViewTrapAddrsTable;
            }
        }
        /// <summary>
        /// In the full constructor, table1 is the DC power table and table2 is the pump table.
        /// </summary>
        public EDFAParam(VariableSnmpVar[] majorParamInfo, VariableSnmpVar[] Limit1ParamInfo,
            VariableSnmpVar[] Limit2ParamInfo, SnmpTableInfo table1, SnmpTableInfo table2,
            SnmpTableInfo table3, VariableSnmpVar[] cmParamInfo, VariableSnmpVar[] shelfPm)
        {
            // This overload fills majorParamInfo and does not assign the inherited
            // simpleParamInfos. Code that reads simpleParamInfos gets nothing from it.
            this.majorParamInfo = majorParamInfo;
            this.cmParamInfo = cmParamInfo;
            this.Limit1ParamInfo = Limit1ParamInfo;
            this.Limit2ParamInfo = Limit2ParamInfo;
            this.ShelfParamInfo = shelfPm;
            TableViewPumpTable = table2;
            TableViewDCPowerPDUTable = table1;
            TableViewTrapAddrsTable = table3;
            Type = HFCTypes.HfcEdfa;
        }
        /// <summary>
        /// Sets no arrays, no tables and no Type. Callers must assign them before the object is
        /// used.
        /// </summary>
        public EDFAParam()
        {
        }


        /// <summary>
        /// This overload uses the reverse order: table1 is the pump table and table2 is the DC
        /// power table. Callers must match the overload they call.
        /// </summary>
        public EDFAParam(VariableSnmpVar[] infos, SnmpTableInfo table1, SnmpTableInfo table2, SnmpTableInfo table3)
        {
            TableViewPumpTable = table1;
            TableViewDCPowerPDUTable = table2;
            TableViewTrapAddrsTable = table3;
            // Only simpleParamInfos receives the infos array, so majorParamInfo, cmParamInfo, both
            // limit arrays and ShelfParamInfo stay null. For example, new EDFAParam(a, p, d, t)
            // gives PumpTable p, DCPowerPDUTable d and a null majorParamInfo.
            simpleParamInfos = infos;
            Type = HFCTypes.HfcEdfa;
        }
    }
    #endregion end

    #region miniStation

    [Serializable]
    public class miniStationParam : CDeviceParam
    {
        /// <summary>
        /// Unlike the EDFA holders, the second table here is a port table, not a pump table.
        /// </summary>
        private SnmpTableInfo TableViewDCPowerPDUTable;
        private SnmpTableInfo TableViewPortTable;
        private SnmpTableInfo TableViewTrapAddrsTable;

        /// <summary>
        /// Leaves all three tables null and Type unset.
        /// </summary>
        public miniStationParam()
        {
        }


        /// <summary>
        /// table1 is the DC power table and table2 the port table.
        /// </summary>
        public miniStationParam(VariableSnmpVar[] infos, SnmpTableInfo table1, SnmpTableInfo table2, SnmpTableInfo table3)
        {
            // This class has no named group arrays of its own, so its scalar parameters live only
            // in the inherited simpleParamInfos.
            simpleParamInfos = infos;
            TableViewDCPowerPDUTable = table1;
            TableViewPortTable = table2;
            TableViewTrapAddrsTable = table3;
            Type = HFCTypes.HfcMinWorkstation;
        }
        /// <summary>
        /// This is a pass-through accessor. Setting it after construction replaces the DC power
        /// table that the constructor's table1 filled.
        /// </summary>
        public SnmpTableInfo TableViewDCPowerPDUTable1
        {
            set
            {
                TableViewDCPowerPDUTable = value;
            }
            get
            {
                return TableViewDCPowerPDUTable;
            }
        }

        public SnmpTableInfo TableViewPortTable1
        {
            set
            {
                TableViewPortTable = value;
            }
            get
            {
                return TableViewPortTable;
            }
        }

        public SnmpTableInfo TableViewTrapAddrsTable1
        {
            set
            {
                TableViewTrapAddrsTable = value;
            }
            get
            {
                return TableViewTrapAddrsTable;
            }
        }
    }
    #endregion Add end

    #region cisco 64667 edfa

    [Serializable]
    public class CiscoEDFAParam : CDeviceParam
    {
        /// <summary>
        /// The fields and properties duplicate EDFAParam one for one, so a change to either class
        /// has to be repeated in the other by hand.
        /// </summary>
        public VariableSnmpVar[] cmParamInfo;
        public VariableSnmpVar[] majorParamInfo;
        public VariableSnmpVar[] Limit1ParamInfo;
        public VariableSnmpVar[] Limit2ParamInfo;
        public VariableSnmpVar[] ShelfParamInfo;
        private SnmpTableInfo TableViewDCPowerPDUTable;
        private SnmpTableInfo TableViewPumpTable;
        private SnmpTableInfo TableViewTrapAddrsTable;

        public SnmpTableInfo TableViewDCPowerPDUTable1
        {
            set
            {
                TableViewDCPowerPDUTable = value;
            }
            get
            {
                return TableViewDCPowerPDUTable;
            }
        }

        public SnmpTableInfo TableViewPumpTable1
        {
            set
            {
                TableViewPumpTable = value;
            }
            get
            {
                return TableViewPumpTable;
            }
        }

        public SnmpTableInfo TableViewTrapAddrsTable1
        {
            set
            {
                TableViewTrapAddrsTable = value;
            }
            get
            {
                return TableViewTrapAddrsTable;
            }
        }
        /// <summary>
        /// This mirrors EDFAParam, including the swapped table order between overloads. Type is set
        /// to HfcEdfa, not CiscoEDFA, so code keyed on Type treats this as a plain EDFA.
        /// </summary>
        public CiscoEDFAParam(VariableSnmpVar[] majorParamInfo, VariableSnmpVar[] Limit1ParamInfo,
            VariableSnmpVar[] Limit2ParamInfo, SnmpTableInfo table1, SnmpTableInfo table2,
            SnmpTableInfo table3, VariableSnmpVar[] cmParamInfo, VariableSnmpVar[] shelfPm)
        {
            this.majorParamInfo = majorParamInfo;
            this.cmParamInfo = cmParamInfo;
            this.Limit1ParamInfo = Limit1ParamInfo;
            this.Limit2ParamInfo = Limit2ParamInfo;
            this.ShelfParamInfo = shelfPm;
            TableViewPumpTable = table2;
            TableViewDCPowerPDUTable = table1;
            TableViewTrapAddrsTable = table3;
            Type = HFCTypes.HfcEdfa;
        }
        public CiscoEDFAParam()
        {
        }

        /// <summary>
        /// As in EDFAParam, table1 becomes the pump table and table2 the DC power table, which is
        /// the reverse of the eight-argument overload.
        /// </summary>
        public CiscoEDFAParam(VariableSnmpVar[] infos, SnmpTableInfo table1, SnmpTableInfo table2, SnmpTableInfo table3)
        {
            TableViewPumpTable = table1;
            TableViewDCPowerPDUTable = table2;
            TableViewTrapAddrsTable = table3;
            // Only simpleParamInfos is filled here. majorParamInfo and the other named arrays stay
            // null.
            simpleParamInfos = infos;
            Type = HFCTypes.HfcEdfa;
        }
    }
    #endregion end

    #region SignalGenarator

    [Serializable]
    public class SignalGParam : CDeviceParam
    {
        /// <summary>
        /// Of the three constructors, only this one fills simpleParamInfos. Only the three-argument
        /// string-and-table form sets the PM table.
        /// </summary>
        public SignalGParam(VariableSnmpVar[] infos, string decreaseValue, string modulator)
        {
            simpleParamInfos = infos;
            this.decreaseValue = decreaseValue;
            this.modulator = modulator;
            Type = HFCTypes.SignalGenarator;
        }
        /// <summary>
        /// Leaves simpleParamInfos and the PM table unassigned, so only the two strings and Type
        /// are set.
        /// </summary>
        public SignalGParam(string decreaseValue, string modulator)
        {
            this.decreaseValue = decreaseValue;
            this.modulator = modulator;
            Type = HFCTypes.SignalGenarator;
        }
        /// <summary>
        /// Assigns the table through the PmTable property rather than the field. The setter only
        /// stores the value, so the effect is the same.
        /// </summary>
        public SignalGParam(string decreaseValue, string modulator, SnmpTableInfo tinfo)
        {
            this.decreaseValue = decreaseValue;
            this.modulator = modulator;
            PmTable = tinfo;
            Type = HFCTypes.SignalGenarator;
        }
        /// <summary>
        /// The attenuation and modulator values are kept as raw strings and are never parsed or
        /// range-checked in this class.
        /// </summary>
        private SnmpTableInfo pmTable;
        private string decreaseValue;
        private string modulator;

        public SnmpTableInfo PmTable
        {
            get { return pmTable; }
            set { pmTable = value; }
        }
        public string DecreaseValue
        {
            get { return decreaseValue; }
            set { decreaseValue = value; }
        }
        public string Modulator
        {
            get { return modulator; }
            set { modulator = value; }
        }

        #region 枚举值的文字显示
        /// <summary>
        /// A value of 0 means on and 1 means off. Anything else gives an empty string.
        /// </summary>
        private static string onandoff_string(int value)
        {
            switch (value)
            {
                case 0:
                    return "开";
                case 1:
                    return "关";
                default:
                    return "";
            }
        }

        /// <summary>
        /// A value of 0 means external modulation and 1 means internal. Anything else gives an
        /// empty string.
        /// </summary>
        public static string ModuType(int value)
        {
            switch (value)
            {
                case 0:
                    return "外调制";
                case 1:
                    return "内调制";
                default:
                    return "";
            }
        }
        #endregion
    }
    #endregion Add end

    /// <summary>
    /// Holds no state. Its constructor does nothing, and the nested enum is referred to as
    /// BaseInfo.paramModel.
    /// </summary>
    public class BaseInfo
    {
        public BaseInfo()
        {
        }
        /// <summary>
        /// Names the parameter groups for ES26, optical amplifiers and the shelf. Members have
        /// implicit values starting at 0, so inserting a member renumbers every member after it.
        /// </summary>
        public enum paramModel
        {
            /// <summary>
            /// The six ES26 members take values 0 to 5. ODFA_basicPm is 6, ODFA_maskPm 7,
            /// ODFA_limit2Pm 8, ODFA_trapTb 9, ODFA_cmTb 10 and Shelf_Pm 11.
            /// </summary>
            ES26_basicPm,
            ES26_powerPm,
            ES26_RWPm,
            ES26_limit1Pm,
            ES26_limit2Pm,
            ES26_trapPm,
            ODFA_basicPm,
            ODFA_maskPm,
            ODFA_limit2Pm,
            ODFA_trapTb,
            ODFA_cmTb,
            /// <summary>
            /// Shelf_Pm is the last member, so appending here changes no existing value, while
            /// inserting anywhere above shifts every later number.
            /// </summary>
            Shelf_Pm
        }
    }
}
