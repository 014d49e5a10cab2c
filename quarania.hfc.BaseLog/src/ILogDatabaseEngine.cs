/*
 * Declares the storage contract for log rows: editing a trap row's treatment by ID, inserting trap
 * rows, and reading trap or operation rows within a time range as queues.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace quarania.hfc.BaseLog
{
    public interface ILogDatabaseEngine
    {
        #region Trap日志
        DataRow trapLogEditRow(int TrapLogID, string treatment);
        int trapLogInsertRow(NlogType.nojuTrapLogTableRow row);
        Queue<NlogType.nojuTrapLogTableRow> getTrapRowsWithTime(DateTime beginTime, DateTime endTime);
        #endregion


        #region 操作日志
        Queue<NlogType.nojuOperLogTableRow> getOperRowsWithTime(DateTime beginTime, DateTime endTime);
        #endregion
    }
}
