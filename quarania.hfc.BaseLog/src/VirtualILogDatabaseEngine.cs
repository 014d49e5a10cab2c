/*
 * Offers the same members as ILogDatabaseEngine without declaring that interface, and stores
 * nothing: the edit and both time-range reads return null and the insert returns 0, so callers
 * must handle null results.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace quarania.hfc.BaseLog
{
    public class VirtualILogDatabaseEngine
    {

        #region ILogDatabaseEngine 成员

        public DataRow trapLogEditRow(int TrapLogID, string treatment)
        {
            return null;
        }

        public int trapLogInsertRow(NlogType.nojuTrapLogTableRow row)
        {
            return 0;
        }

        public System.Collections.Generic.Queue<NlogType.nojuTrapLogTableRow> getTrapRowsWithTime(DateTime beginTime, DateTime endTime)
        {
            return null;
        }

        public System.Collections.Generic.Queue<NlogType.nojuOperLogTableRow> getOperRowsWithTime(DateTime beginTime, DateTime endTime)
        {
            return null;
        }

        #endregion
    }
}
