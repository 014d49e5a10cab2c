/*
 * Wraps one trap log row with a validity flag and the MIB label of the alarm parameter. Every
 * constructor gets the row's level from its type through NlogType.getAlarmLevel and passes an
 * empty string as the base row's fourth argument.
 */
using System;
using quarania.hfc.BaseLog;

namespace IxsaLia
{
    /// <summary>
    /// 解析后的一条Trap：一条Trap日志记录，级别由类型决定；无效的Trap不记录
    /// </summary>
    public class CTrap : NlogType.nojuTrapLogTableRow
    {
        /// <summary>
        /// false when the trap could not be parsed or is not handled
        /// </summary>
        public bool IsValid;

        /// <summary>
        /// 告警参数名称
        /// </summary>
        public string MibLabel = string.Empty;

        /// <summary>
        /// Builds a placeholder with type GenericInfor, an empty address and message, and the
        /// current time. Only this constructor can leave IsValid false.
        /// </summary>
        public CTrap(bool valid)
            : base(NlogType.getAlarmLevel(TrapLogTypes.GenericInfor), TrapLogTypes.GenericInfor, string.Empty, string.Empty, string.Empty, DateTime.Now)
        {
            IsValid = valid;
        }

        public CTrap(TrapLogTypes type, string addr, string message, DateTime time)
            : base(NlogType.getAlarmLevel(type), type, addr, string.Empty, message, time)
        {
            IsValid = true;
        }

        public CTrap(TrapLogTypes type, string addr, string message, DateTime time, int slot)
            : base(NlogType.getAlarmLevel(type), type, addr, string.Empty, message, time, slot)
        {
            IsValid = true;
        }

        /// <summary>
        /// Chains to the four-argument constructor, so IsValid is true and MibLabel is the only
        /// field it adds.
        /// </summary>
        public CTrap(TrapLogTypes type, string addr, string message, DateTime time, string miblabel)
            : this(type, addr, message, time)
        {
            MibLabel = miblabel;
        }
    }
}
