/*
 * Exercises LogDatabaseEngine's upkeep and its log read and write calls on a copy of the shipped
 * WiseView_Log.mdb, seeded directly through SQLite. Each test gets its own temp directory. The
 * constructor points the engine's static file paths at it before any engine exists, and Dispose
 * deletes it. Upkeep happens within an engine's lifetime, so tests create one to trigger it and
 * then a second to check what was persisted.
 */
using System;
using System.IO;
using System.Linq;
using logDataEngine;
using Mono.Data.Sqlite;
using quarania.hfc.BaseLog;
using Xunit;

namespace HfcSuite.Tests
{
    /// <summary>The log database's upkeep and log calls, on copies of the shipped WiseView_Log.mdb.</summary>
    public class LogDatabaseTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps each test's directory apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hfclog-" + Guid.NewGuid().ToString("N"));
        private readonly string file;

        public LogDatabaseTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "tempMdb"));
            file = Path.Combine(dir, "WiseView_Log.mdb");
            File.Copy(Path.Combine(Devices.Root, "logDataEngine/WiseView_Log.mdb"), file);
            // Static, so each test must set them before constructing an engine.
            LogDatabaseEngine.wlogDatabaseFile = file;
            LogDatabaseEngine.wtmpDatabaseFile = dir + @"\tempMdb\WiseView_Log.mdb";
            LogDatabaseEngine.wbackupDatabaseFile = dir + @"\DBbackup\";
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Inserts ids 1 to rows in one transaction, reusing the command and clearing its
        /// parameters each row.
        /// </summary>
        private void Fill(string table, int rows, DateTime old, int oldRows)
        {
            using (SqliteConnection c = new SqliteConnection("Data Source=" + file))
            {
                c.Open();
                SqliteTransaction t = c.BeginTransaction();
                SqliteCommand cmd = new SqliteCommand(table == "OperLogTable"
                    ? "INSERT INTO OperLogTable VALUES (@id, 1, 'Login', 'c', @time, 'admin')"
                    : "INSERT INTO TrapLogTable VALUES (@id, 1, 'HfcColdStart', '10.0.0.1', 'n', 'c', @time, '未处理', '否')", c, t);
                for (int id = 1; id <= rows; id++)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@id", id);
                    // The first oldRows rows get old, the rest a day ago; e.g. 20000 rows with 300
                    // old gives 19700 recent ones.
                    cmd.Parameters.AddWithValue("@time", id <= oldRows ? old : DateTime.Now.AddDays(-1));
                    cmd.ExecuteNonQuery();
                }
                t.Commit();
            }
        }

        [Fact]
        public void UpkeepCompactsAFileWithAnEmptyTable()
        {
            // Grows the file, then empties the table so only free pages remain.
            Fill("OperLogTable", 2000, DateTime.Now, 0);
            using (SqliteConnection c = new SqliteConnection("Data Source=" + file))
            {
                c.Open();
                new SqliteCommand("DELETE FROM OperLogTable", c).ExecuteNonQuery();
            }
            long before = new FileInfo(file).Length;
            // Constructing and disposing alone shrinks the file and leaves no copy under tempMdb.
            using (new LogDatabaseEngine()) { }
            Assert.True(new FileInfo(file).Length < before);
            Assert.False(File.Exists(Path.Combine(dir, "tempMdb/WiseView_Log.mdb")));
        }

        [Fact]
        public void TablesAt20000RowsAreBackedUpAndTrimmedToThreeMonths()
        {
            // OperLogTable reaches 20000 rows; TrapLogTable stays one short.
            Fill("OperLogTable", 20000, DateTime.Now.AddMonths(-4), 300);
            Fill("TrapLogTable", 19999, DateTime.Now.AddMonths(-4), 300);
            using (LogDatabaseEngine engine = new LogDatabaseEngine())
            {
                // A backup named with today's date is made; the operation table loses its 300 rows
                // older than three months (20000 - 300 = 19700), while the trap table at 19999 is
                // left whole.
                Assert.True(File.Exists(Path.Combine(dir, "DBbackup/mdbBkup" + DateTime.Now.Date.ToString("yyyy-MM-dd") + ".mdb")));
                Assert.Equal(19700, engine.getAlllogRows().Count);
                Assert.Equal(19999, engine.getLogDataSet().Tables[1].Rows.Count);
            }
            using (LogDatabaseEngine reopened = new LogDatabaseEngine())
            {
                Assert.Equal(19700, reopened.getAlllogRows().Count);
                // The next operation id is 20001, one past the highest kept id, not the row count
                // plus one.
                Assert.Equal(20001, reopened.operLogInsertRow(new NlogType.nojuOperLogTableRow(0, OperLogTypes.Login, "x", DateTime.Now, "u")));
            }
        }

        [Fact]
        public void LogCallsStoreAndReturnWhatTheyWereGiven()
        {
            DateTime now = DateTime.Now;
            using (LogDatabaseEngine engine = new LogDatabaseEngine())
            {
                // Insert returns the id the engine assigns, 1 then 2, whatever id the row carried;
                // the third insert gets 3, as the later 4 shows.
                Assert.Equal(1, engine.operLogInsertRow(new NlogType.nojuOperLogTableRow(1, OperLogTypes.ChangIPAddress, "设置IP", now.AddHours(-1), "admin")));
                Assert.Equal(2, engine.operLogInsertRow(new NlogType.nojuOperLogTableRow(2, OperLogTypes.SearchDevice, "搜索", now.AddMinutes(-1), "op")));
                engine.operLogInsertRow(new NlogType.nojuOperLogTableRow(2, OperLogTypes.Login, "old", now.AddDays(-3), "op"));
                Assert.Equal(1, engine.trapLogInsertRow(new NlogType.nojuTrapLogTableRow(2, TrapLogTypes.HfcAlarmEventHiHi, "127.0.0.3", "edfa-1", "oaInputOpticalPower HIHI", now.AddHours(-2))));
                Assert.Equal(2, engine.trapLogInsertRow(new NlogType.nojuTrapLogTableRow(0, TrapLogTypes.HfcColdStart, "127.0.0.2", "fn", "冷启动", now.AddMinutes(-2))));
                // Editing trap 1 stores the treatment text and returns the row with IsTreatMent
                // set; an unknown id throws NullReferenceException.
                Assert.Equal("是", engine.trapLogEditRow(1, "已处理")["IsTreatMent"]);
                Assert.Throws<NullReferenceException>(() => engine.trapLogEditRow(99, "x"));

                // Backing up to tomorrow writes text files named with today's date under DBbackup:
                // the alarm list has the trap's address, name and content, the event list an id in
                // brackets.
                engine.backupMonthTrapLog(now.AddDays(1));
                engine.backupMonthOrapLog(now.AddDays(1));
                string day = DateTime.Now.Date.ToString("yyyy-MM-dd");
                Assert.Contains("127.0.0.3,edfa-1,oaInputOpticalPower HIHI", File.ReadAllText(Path.Combine(dir, "DBbackup/" + day + "AlarmLogList.txt")));
                Assert.Contains("[2]", File.ReadAllText(Path.Combine(dir, "DBbackup/" + day + "EventLogList.txt")));
            }
            using (LogDatabaseEngine engine = new LogDatabaseEngine())
            {
                // A fresh engine reads what the first stored; the one-day window leaves out the
                // three-day-old row, and rows come newest first.
                NlogType.nojuOperLogTableRow[] opers = engine.getOperRowsWithTime(now.AddDays(-1), now).ToArray();
                Assert.Equal(new[] { 2, 1 }, opers.Select(r => r.OperLogID));
                Assert.Equal(OperLogTypes.ChangIPAddress, opers[1].OperLogType);
                Assert.Equal(1, opers[1].OperLogTypeLevel);
                Assert.Equal("设置IP", opers[1].OperLogContent);
                Assert.Equal("admin", opers[1].OperLogUser);

                NlogType.nojuTrapLogTableRow[] traps = engine.getTrapRowsWithTime(now.AddDays(-1), now).ToArray();
                Assert.Equal(2, traps.Length);
                // traps[1] is the older HIHI trap; its level is the row's first constructor
                // argument, and the edit persisted.
                Assert.Equal(TrapLogTypes.HfcAlarmEventHiHi, traps[1].TrapLogType);
                Assert.Equal(2, traps[1].level);
                Assert.Equal("edfa-1", traps[1].neName);
                Assert.Equal("已处理", traps[1].TrapTreatMent);
                Assert.Equal("是", traps[1].isTreated);
                Assert.Equal("否", traps[0].isTreated);
                // Both traps are older than one minute.
                Assert.Empty(engine.getTrapRowsWithTime(now.AddMinutes(-1), now));
                // Three operation rows stored, so the next id is 4.
                Assert.Equal(4, engine.operLogInsertRow(new NlogType.nojuOperLogTableRow(0, OperLogTypes.Logout, "x", now, "u")));
            }
        }
    }
}
