/*
 * Maps raw trap bytes to trap types, ranks trap types into alarm levels, and defines the
 * serializable row objects for the trap log and the operation log. A received byte can go through
 * GetTrapLogType and then getAlarmLevel to supply the level argument of a trap row constructor.
 * Both row types are built with ID 0.
 */
using System;
using System.Resources;


namespace quarania.hfc.BaseLog
{
    public class NlogType
    {

        /// <summary>
        /// Only bytes 0x01 to 0x06 map to alarm events, in the order Normal, HiHi, Hi, Lo, LoLo,
        /// Major; any other byte, including 0, falls back to GenericInfor.
        /// </summary>
        public static TrapLogTypes GetTrapLogType(byte num)
        {
            switch (num)
            {
                case 0x01:
                    return TrapLogTypes.HfcAlarmEventNormal;

                case 0x02:
                    return TrapLogTypes.HfcAlarmEventHiHi;

                case 0x03:
                    return TrapLogTypes.HfcAlarmEventHi;
                case 0x04:
                    return TrapLogTypes.HfcAlarmEventLo;
                case 0x05:
                    return TrapLogTypes.HfcAlarmEventLoLo;
                case 0x06:
                    return TrapLogTypes.HfcAlarmEventMajor;

                default:
                    return TrapLogTypes.GenericInfor;

            }
        }


        /// <summary>
        /// Levels are 0 for normal or online, 1 for Hi or Lo, 2 for HiHi, LoLo, Major or offline,
        /// and 99 for every other type. Example: byte 0x03 gives HfcAlarmEventHi and then level 1;
        /// byte 0x07 gives GenericInfor and then level 99.
        /// </summary>
        public static int getAlarmLevel(TrapLogTypes type)
        {
            int level=99;

            switch (type)
            {

                case TrapLogTypes.TestOnline:
                case TrapLogTypes.HfcAlarmEventNormal:
                    level = 0;
                    break;

                case TrapLogTypes.HfcAlarmEventHi:
                case TrapLogTypes.HfcAlarmEventLo:
                    level = 1;
                    break;

                case TrapLogTypes.HfcAlarmEventHiHi:
                case TrapLogTypes.HfcAlarmEventLoLo:
                case TrapLogTypes.HfcAlarmEventMajor:
                case TrapLogTypes.TestOffline:
                    level = 2;

                    break;

                default:
                    // Unlisted types keep the starting value 99, the same result a break would
                    // give.
                    return level;
            }

            return level;
        }

        [Serializable()]
        public class nojuTrapLogTableRow
        {
            public int TrapLogID;
            /// <summary>
            /// New trap rows start as unhandled (未处理) and not treated (否) unless the treatment
            /// constructor replaces both strings.
            /// </summary>
            public string TrapTreatMent = "未处理";
            public string isTreated = "否";
            public int level;
            public TrapLogTypes TrapLogType;
            public string TrapDevAddress;
            public string TrapLogContent;
            public DateTime TrapLogTime;
            public string neName;
            /// <summary>
            /// Stays 0 unless the slot-index constructor sets it.
            /// </summary>
            public int slotIndex { get; set; }

            /// <summary>
            /// Stores level exactly as given rather than deriving it from type, so callers use
            /// getAlarmLevel when they want the two to match.
            /// </summary>
            public nojuTrapLogTableRow(int level, TrapLogTypes type, string addr, string neName, string content, DateTime time)
            {
                TrapLogID = 0;
                this.level = level;
                TrapLogType = type;
                TrapDevAddress = addr;
                TrapLogContent = content;
                TrapLogTime = time;
                this.neName = neName;
            }

            /// <summary>
            /// Both extended constructors chain to the base constructor first, so its fields are
            /// filled before the extra values are set.
            /// </summary>
            public nojuTrapLogTableRow(int level, TrapLogTypes type, string addr, string neName, string content, DateTime time, string tMent, string isTreatMent)
                : this(level, type, addr, neName, content, time)
            {
                TrapTreatMent = tMent;
                isTreated = isTreatMent;
            }

            public nojuTrapLogTableRow(int level, TrapLogTypes type, string addr, string neName, string content, DateTime time, int pSlotIndex)
                : this(level, type, addr, neName, content, time)
            {
                slotIndex = pSlotIndex;
            }
        }

        [Serializable()]
        public class nojuOperLogTableRow
        {
            public int OperLogID;

            public int OperLogTypeLevel;
            public OperLogTypes OperLogType;
            public string OperLogContent;
            public DateTime OperLogTime;
            public string OperLogUser;
            /// <summary>
            /// Sets ID 0 and stores level and type as passed, with no mapping between them.
            /// </summary>
            public nojuOperLogTableRow(int pOperLogTypeLevel, OperLogTypes type, string content, DateTime time, string logUser)
            {
                OperLogID = 0;
                OperLogTypeLevel = pOperLogTypeLevel;
                OperLogType = type;
                OperLogUser = logUser;
                OperLogContent = content;
                OperLogTime = time;
            }
        }
    }
}
