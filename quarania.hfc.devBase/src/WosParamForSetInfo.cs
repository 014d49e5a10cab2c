/*
 * Holds the raw values for one threshold SET: pmSetList in the order HIHI, HI, LO, LOLO, deadband,
 * and sByte for alarm enable, as cutThold reads them.
 */
using System.Windows.Forms;

namespace quarania.hfc.devBase
{
    /// <summary>
    /// 门限设置值：HIHI、HI、LO、LOLO、回差的原始值和告警使能字节
    /// </summary>
    public class WosParamForSetInfo
    {
        public int[] pmSetList = new int[5];
        public sbyte sByte;
    }

    /// <summary>
    /// 告警状态
    /// </summary>
    public enum AlarmStatus
    {
        NORMAL = 1,
        MAJOR = 2,
        MINOR = 3,
        WARNNING = 4,
        CRITICAL = 5
    }

    /// <summary>
    /// 参数表格
    /// </summary>
    public class CompntParamTable : ListView
    {
    }
}
