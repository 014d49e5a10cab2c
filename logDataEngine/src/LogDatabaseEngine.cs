/*
 * Keeps two log tables, operation entries and trap entries, from a password-protected Jet database
 * in one in-memory DataSet, and writes each change straight back to the file. Startup opens the
 * connection, loads both tables, then trims and backs up oversized tables, or compacts the file
 * when either table is empty. Inserts and edits go through the DataSet under datasetLocker and are
 * then flushed by persisOperLog or persisTrapLog. Queries filter the DataSet in memory, and the
 * monthly backup methods write matching rows to dated text files in the backup folder. Code
 * throughout depends on Tables[0] being OperLogTable and Tables[1] being TrapLogTable.
 */
using System;
using System.IO;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using log4net;
using JRO;
using quarania.hfc.BaseLog;
using static quarania.hfc.BaseLog.NlogType;
using lgDt;

namespace logDataEngine
{
	public class LogDatabaseEngine : IDisposable, ILogDatabaseEngine
	{

		/// <summary>
		/// Set as the last step of each constructor, so it holds the most recently built engine;
		/// Dispose does not clear it.
		/// </summary>
		public static LogDatabaseEngine me = null;

		/// <summary>
		/// Guards logDataModel and the adapters; the insert, edit, query, trim and reload paths
		/// take it before they touch the tables.
		/// </summary>
		private Object datasetLocker;
		private bool IsDisposed=false;

		/// <summary>
		/// Every path is built from Application.StartupPath when the class first loads; the static
		/// setters can change them, but only before the constructor runs.
		/// </summary>
		private static String logDatabaseFile = Application.StartupPath + @"\WiseView_Log.mdb";
		private static String tmpDatabaseFile = Application.StartupPath + @"\tempMdb\WiseView_Log.mdb";
		private static String backupDatabaseFile = Application.StartupPath + @"\DBbackup\";
		/// <summary>
		/// Prefix to which a file path is appended; the connection and the compaction both use it,
		/// so they share the same provider and password settings.
		/// </summary>
		private static String logConnectingString =  "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER; Data Source=";

		private OleDbConnection log_Connection = null;

		private OleDbDataAdapter operAdapter = null;
		private OleDbDataAdapter trapAdapter = null;
		private DataSet logDataModel = null;
  
		/// <summary>
		/// Row count at which the constructor backs up the file and drops rows older than three
		/// months.
		/// </summary>
		private int MAXlogNumber=20000;

		public static string wlogDatabaseFile
		{
			set { logDatabaseFile = value; }
		}

		public static string wtmpDatabaseFile
		{
			set { tmpDatabaseFile = value; }
		}


		public static string wbackupDatabaseFile
		{
			get { return backupDatabaseFile; }
			set { backupDatabaseFile=value;}
		}



		public LogDatabaseEngine()
		{
			LogManager.GetLogger("prgLog").Info("LogDatabaseEngine once time test");
			datasetLocker = new Object();

			initlogAccess(logDatabaseFile);
			initLogData();

			//从数据库读入日志 
			//日志如果达到20000条，备份数据库文件
			//并删除当前时间3个月以上的日志

			string strSQL, strSort;
			DataRow[] foundRows ;

			//检查日志数量
			int i = logDataModel.Tables[0].Rows.Count;

			// Trimming happens only once the count reaches the limit; if no row is older than
			// three months, nothing is deleted and the count stays over the limit.
			if (i >= MAXlogNumber)
			{
				if (!Directory.Exists(backupDatabaseFile))
                {
                    Directory.CreateDirectory(backupDatabaseFile);
                }
				// The backup name has only the day in it, so a second run on the same day,
				// including the trap check below, overwrites the same file.
				File.Copy(logDatabaseFile, backupDatabaseFile+"mdbBkup"+System.DateTime.Now.Date.ToString("yyyy-MM-dd")+".mdb",true);
				lock (datasetLocker)
				{
					//删除3月以上的日志
					strSQL = "OperLogTime < '" + System.DateTime.Now.AddMonths(-3) + " ' ";
					strSort = "OperLogID DESC";
					// Select applies a DataTable filter expression; Delete only marks the rows,
					// and persisOperLog then sends the matching DELETE commands to the database.
					foundRows = logDataModel.Tables[0].Select(strSQL, strSort);
					foreach (DataRow foundRow in foundRows)
					{
						foundRow.Delete();//符合条件的数据全部删除
					}
				}
				persisOperLog();

			}
			//检查警告日志数量
			i = logDataModel.Tables[1].Rows.Count;
			if (i >= MAXlogNumber)
			{
				if (!Directory.Exists(backupDatabaseFile))
                {
                    Directory.CreateDirectory(backupDatabaseFile);
                }
				// This copy is taken after any operation-log deletes were saved, so it holds the
				// already trimmed operation table.
				File.Copy(logDatabaseFile, backupDatabaseFile+"mdbBkup"+System.DateTime.Now.Date.ToString("yyyy-MM-dd")+".mdb", true);
            
				lock (datasetLocker)
				{
					//删除3月以上的警告日志
					strSQL = "TrapLogTime < '" + System.DateTime.Now.AddMonths(-3) + " ' ";
					strSort = "TrapLogID DESC";
					foundRows = logDataModel.Tables[1].Select(strSQL, strSort);
					foreach (DataRow foundRow in foundRows)
					{
						foundRow.Delete();//符合条件的数据全部删除
					}
				}
				persisTrapLog();
			}
			// Reloads both tables so their counts match the database after the deletes.
			reflashLogTb();
			// Compaction needs the file closed, so the connection is shut first, then reopened,
			// and the DataSet is rebuilt afterwards.
			if (logDataModel.Tables[0].Rows.Count == 0 || logDataModel.Tables[1].Rows.Count == 0)
			{
				//如果没有Log或Trap日志，则压缩database
				log_Connection.Close();
				compressDB();
				initlogAccess(logDatabaseFile);
				initLogData();
			}
			me = this;
		}

		public LogDatabaseEngine(Boolean isSql)
		{
			LogManager.GetLogger("prgLog").Info("LogDatabaseEngine once time test");
			datasetLocker = new Object();
			initSqllogAccess();
			initLogData();
			me = this;
		}

		// IDisposable interface
		public void Dispose()
		{
			// Makes repeated calls harmless; only the connection is closed, and the DataSet
			// remains readable in memory.
			if (IsDisposed)
				return;

			IsDisposed = true;
			// free database manager
			if (log_Connection != null)
				log_Connection.Close();
		}//end IDispose

		/// <summary>
		/// Throws if the file is missing; otherwise it replaces log_Connection with a newly opened
		/// connection.
		/// </summary>
		private void initlogAccess(String logDatabaseFile)
		{
			if (!File.Exists(logDatabaseFile))
			{
				throw (new Exception("No log data was found,Exit!"));

			}
			// Any attribute other than Normal, such as read-only, is cleared so that Jet can write
			// to the file.
			if (File.GetAttributes(logDatabaseFile) != FileAttributes.Normal)
			{
				File.SetAttributes(logDatabaseFile, FileAttributes.Normal);
			}
			log_Connection = new OleDbConnection(logConnectingString +logDatabaseFile);
			log_Connection.Open();
		}//end initlogAccess
		private void initSqllogAccess()
		{

		}

		/// <summary>
		/// Builds new adapters and a new DataSet each time, so a failed reload can start again from
		/// scratch.
		/// </summary>
		private void initLogData()
		{
			lock (datasetLocker)
			{
				//Log DataSet
				DataSet DS = new DataSet();
				int partialRows;
				string strTemp = "";
				//create and initiate sql commands
				operAdapter = new OleDbDataAdapter();
				trapAdapter = new OleDbDataAdapter();

				//Log
				operAdapter.TableMappings.Add("Table", "OperLogTable");

				//TrapLog
				trapAdapter.TableMappings.Add("Table", "TrapLogTable");

				//create two tables of Log
				DS.Tables.Add("OperLogTable");
				// The tables are added in this order before Fill, which makes Tables[0]
				// OperLogTable and Tables[1] TrapLogTable; the "Table" mappings send each Fill
				// result into its named table.
				DS.Tables.Add("TrapLogTable");

				try
				{
					//Log DataTable
					OleDbCommand log_sql = new OleDbCommand("SELECT OperLogTable.*FROM OperLogTable;", log_Connection);
					operAdapter.SelectCommand = log_sql;
					operAdapter.Fill(DS);

					//TrapLog DataTable
					OleDbCommand trap_sql = new OleDbCommand("SELECT TrapLogTable.*FROM TrapLogTable;", log_Connection);
					trapAdapter.SelectCommand = trap_sql;
					trapAdapter.Fill(DS);

					// The field is set before the key setup, so if that setup fails the catch
					// resets it to null again.
					logDataModel = DS;

					strTemp = "";

					// The primary keys let trapLogEditRow use Rows.Find, and the auto-increment on
					// column 0 gives new rows their IDs in memory.
					logDataModel.Tables[1].PrimaryKey = new DataColumn[] { logDataModel.Tables[1].Columns["TrapLogID"] };
					logDataModel.Tables[1].Columns[0].AutoIncrement = true;///生成序列化编号（如果表中无记录，则编号为1）
					logDataModel.Tables[0].PrimaryKey = new DataColumn[] { logDataModel.Tables[0].Columns["OperLogID"] };
					logDataModel.Tables[0].Columns[0].AutoIncrement = true;///生成序列化编号（如果表中无记录，则编号为1）
					if (logDataModel.Tables[0].Rows.Count == 0)
					{
						logDataModel.Tables[0].Columns[0].AutoIncrementSeed = 1;
					}
					else
					{
						// The seed continues after the highest stored ID; for example, if
						// max(OperLogID) is 57, the next inserted row gets 58.
						partialRows = (int)logDataModel.Tables[0].Compute("max(OperLogID)", strTemp);
						logDataModel.Tables[0].Columns[0].AutoIncrementSeed = partialRows + 1;
					}
					if (logDataModel.Tables[1].Rows.Count == 0)
					{
						logDataModel.Tables[1].Columns[0].AutoIncrementSeed = 1;
					}
					else
					{
						partialRows = (int)logDataModel.Tables[1].Compute("max(TrapLogID)", strTemp);
						logDataModel.Tables[1].Columns[0].AutoIncrementSeed = partialRows + 1;
					}

				}//end try

				catch (Exception se)
				{
					// Leaves the model null so a later reflashLogTb rebuilds everything through
					// this method.
					logDataModel = null;
					LogManager.GetLogger("prgLog").Info(se + se.Message);
					throw (new Exception("初始化日志数据失败"));
				}//end data
			}//end lock
		}//end initLogData

		/// <summary>
		/// Reloads from the database first and returns the same DataSet object the engine keeps
		/// changing, not a copy.
		/// </summary>
		public DataSet getLogDataSet()
		{
			reflashLogTb();
			return logDataModel;
		}

		/// <summary>
		/// Store the changes of TrapLogTable in memory to the database.
		/// </summary>
		public bool persisTrapLog()
		{
			//each process need to create a new commandbuilder, otherwise generated commands are not perfect.
			OleDbCommandBuilder builder = new OleDbCommandBuilder(trapAdapter);

			// The builder made just above is bound to trapAdapter and generates the INSERT, UPDATE
			// and DELETE commands from its SelectCommand when Update runs.
			try
			{
				// Sends only rows marked Added, Modified or Deleted; on failure the error is
				// logged and false is returned.
				trapAdapter.Update(logDataModel, "TrapLogTable");
				return true;
			}//end try
			catch (Exception se)
			{
				LogManager.GetLogger("prgLog").Info(se + se.Message);
				return false;
			}//end catch sql exception
		}//end persisTrapLog

		/// <summary>
		/// Store the changes of OperLogTable in memory to the database.
		/// </summary>
		public bool persisOperLog()
		{
			//each process need to create a new commandbuilder, otherwise generated commands are not perfect.
			OleDbCommandBuilder builder = new OleDbCommandBuilder(operAdapter);

			// Works the same way as persisTrapLog, but for OperLogTable through operAdapter.
			try
			{
				operAdapter.Update(logDataModel, "OperLogTable");
				return true;
			}//end try
			catch (Exception se)
			{
				LogManager.GetLogger("prgLog").Info(se + se.Message);
				return false;
			}//end catch sql exception
		}

		/// <summary>
		/// refrash log data from database 
		/// </summary>
		public void reflashLogTb()
		{
			//logDataModel不存在时，重新初始化
			if (logDataModel == null)
			{
				// initLogData also loads the data, so returning here does not skip the reload.
				initLogData();
				return;
			}

			lock (datasetLocker)
			{
				//清空数据集中所有数据
				logDataModel.Clear();
				// Clear empties the rows but keeps the tables, keys and column settings, and the
				// existing adapters then refill them.
				try
				{   //Log DataTable
					OleDbCommand log_sql = new OleDbCommand("SELECT OperLogTable.*FROM OperLogTable;", log_Connection);
					operAdapter.SelectCommand = log_sql;
					operAdapter.Fill(logDataModel);

					//trapLog DataTable
					OleDbCommand trap_sql = new OleDbCommand("SELECT TrapLogTable.*FROM TrapLogTable;", log_Connection);
					trapAdapter.SelectCommand = trap_sql;
					trapAdapter.Fill(logDataModel);

				}//end try Table
				catch (Exception se)
				{
					// Nulls the model before rethrowing, so the next call rebuilds it through
					// initLogData.
					logDataModel = null;
					throw (se);
				}//end catch oledb error
			}
		}//end load log config data

		/// <summary>
		/// 产生一个LogEventDt
		/// </summary>
		/// <returns>      
		/// </returns>
		public dsModel logDt()
		{
			// Goes through getLogDataSet, so the wrapped DataSet is reloaded from the database
			// first.
			return new dsModel(dsModel.dsModelTypes.dbManager,getLogDataSet());
		}//end logDt

		/// <summary>
		/// Compact the log database into the temp file, copy the compacted file back over the log database and delete the temp file, to make the db size smaller
		/// </summary>
		private void compressDB()
		{
			//compact database
			JetEngineClass jetEng = new JetEngineClass();
			// The temp file is removed first because CompactDatabase needs a destination that does
			// not yet exist.
			if (File.Exists(tmpDatabaseFile))
			{
				File.Delete(tmpDatabaseFile);
			}

			// Both strings reuse the same provider and password prefix; the compacted copy goes to
			// the temp path.
			jetEng.CompactDatabase(logConnectingString + logDatabaseFile, logConnectingString + tmpDatabaseFile);
			// Overwrites the live file, so the caller must have closed the connection beforehand,
			// as the constructor does.
			File.Copy(tmpDatabaseFile, logDatabaseFile, true);
			File.Delete(tmpDatabaseFile);
		}//end CompressDB()

		#region insert/edit Trap

		/// <summary>
		/// Values are written in TrapLogTable column order; the integer cast of TrapLogType in
		/// column 1 is what getTrapRowsWithTime casts back.
		/// </summary>
		public int trapLogInsertRow(nojuTrapLogTableRow row)
		{
			lock (datasetLocker)
			{
				int i = 0;
				//insert一行记录至数据库，一定按列表顺序写入
				DataRow Row = logDataModel.Tables[1].NewRow();
				// Skips column 0 so the auto-increment seed fills in the ID.
				i++;
				Row[i++] = (int)row.TrapLogType;
				Row[i++] = row.TrapLogType.ToString();
                Row[i++] = row.TrapDevAddress;
				Row[i++] = row.neName;
				Row[i++] = row.TrapLogContent;
				Row[i++] = row.TrapLogTime;
				Row[i++] = row.TrapTreatMent;
				Row[i++] = row.isTreated;
				logDataModel.Tables[1].Rows.Add(Row);
				// Returns the ID assigned in memory from the auto-increment seed, or 0 when the
				// row could not be stored.
				return persisTrapLog() ? (int)Row[0] : 0;
			}
		}//end trapLogInsertRow

		/// <summary>
		/// Finds the row by the TrapLogID primary key, sets its treatment text and flag, and
		/// returns the row if saving works or null if it fails.
		/// </summary>
		public DataRow trapLogEditRow(int TrapLogID, String treatment)
		{
			lock (datasetLocker)
			{
				DataRow row = logDataModel.Tables[1].Rows.Find(TrapLogID);
				row["TrapTreatMent"] = treatment;
				row["IsTreatMent"] = "是";
				return persisTrapLog() ? row : null;
			}
		}
		/// <summary>
		/// Takes no lock of its own; getTrapRowsWithTime calls it while holding datasetLocker.
		/// </summary>
		private DataRow[] getTrapRowsWithDayInterval(DateTime beginTime, DateTime endTime)
		{
			// Both bounds are strict, so rows stamped exactly at beginTime or endTime are left
			// out.
			string strSQL = "TrapLogTime < '" + endTime + " ' and TrapLogTime > '" + beginTime + " '";
			string strSort = "TrapLogID DESC";
			DataRow[] foundRows = logDataModel.Tables[1].Select(strSQL, strSort);

			return foundRows;
		}

		public Queue<nojuTrapLogTableRow> getTrapRowsWithTime(DateTime beginTime, DateTime endTime)
		{
			Queue<nojuTrapLogTableRow> rows = new Queue<nojuTrapLogTableRow>();
			lock (datasetLocker)
			{
				DataRow[] foundRows = getTrapRowsWithDayInterval(    beginTime,   endTime);
				nojuTrapLogTableRow row;
				foreach (DataRow foundRow in foundRows)
				{
					// Column 1 holds the integer written by trapLogInsertRow, and it is cast back
					// to the enum here.
					TrapLogTypes typeName = (TrapLogTypes)foundRow[1];
					// Columns 3 to 8 are read in insert order; the alarm level is worked out again
					// from the type and not read from the table.
					row = new nojuTrapLogTableRow(NlogType.getAlarmLevel(typeName), typeName, (String)foundRow[3],
						                      (String)foundRow[4], (String)foundRow[5], (DateTime)foundRow[6],
											  (String)foundRow[7], (String)foundRow[8]);
					row.TrapLogID = (int)foundRow[0];
					rows.Enqueue(row);
				}//end foreach 
			}

			return rows;
		}




		#endregion


		#region oper logs

		/// <summary>
		/// Works like trapLogInsertRow; column 2 stores the enum name as text, which
		/// getOperRowsWithTime parses back.
		/// </summary>
		public int operLogInsertRow(nojuOperLogTableRow row)
		{
			lock (datasetLocker)
			{
				int i = 0;
				//insert一行记录至数据库，一定按列表顺序写入
				DataRow Row = logDataModel.Tables[0].NewRow();
				i++;
				Row[i++] = row.OperLogTypeLevel;
				Row[i++] = row.OperLogType.ToString();
				Row[i++] = row.OperLogContent;
				Row[i++] = row.OperLogTime;
				Row[i++] = row.OperLogUser;
				logDataModel.Tables[0].Rows.Add(Row);
				return persisOperLog() ? (int)Row[0] : 0;
			}
		}//end operLogInsertRow

		/// <summary>
		/// Returns the live row collection without taking the lock.
		/// </summary>
		public DataRowCollection getAlllogRows()
		{
			return logDataModel.Tables[0].Rows;
		}

		/// <summary>
		/// Takes no lock of its own; getOperRowsWithTime calls it while holding datasetLocker. Both
		/// bounds are strict.
		/// </summary>
		private DataRow[] getOperRowsWithDayInterval(DateTime beginTime, DateTime endTime)
		{
			string strSQL = "OperLogTime < '" + endTime + " ' and OperLogTime > '" + beginTime + " '";
			string strSort = "OperLogID DESC";
			DataRow[] foundRows = logDataModel.Tables[0].Select(strSQL, strSort);

			return foundRows;
		}

		public Queue<nojuOperLogTableRow> getOperRowsWithTime(DateTime beginTime, DateTime endTime)
		{
			Queue<nojuOperLogTableRow> rows = new Queue<nojuOperLogTableRow>();
			lock (datasetLocker)
			{
				DataRow[] foundRows = getOperRowsWithDayInterval(beginTime, endTime);
				nojuOperLogTableRow row;
				foreach (DataRow foundRow in foundRows)
				{
					// Enum.Parse turns the stored name back into OperLogTypes; rows are queued in
					// descending ID order, so the newest come out first.
					row = new nojuOperLogTableRow((int)foundRow[1], (OperLogTypes)Enum.Parse(typeof(OperLogTypes), (String)foundRow[2]),
						(String)foundRow[3], (DateTime)foundRow[4], (String)foundRow[5]);
					row.OperLogID = (int)foundRow[0];
					rows.Enqueue(row);
				}//end foreach
			}

			return rows;
		}

		#endregion
		#region move Trap logs
		/// <summary>
		/// 备份发生时间之前一个月的Trap日志
		/// </summary>
		/// <param name="occurTime">备份截止时间</param>
		public void backupMonthTrapLog(DateTime occurTime)
		{
			// The range runs from one month before occurTime up to occurTime, with both ends moved
			// back to midnight.
			DateTime beginTime=occurTime.AddMonths(-1);
			DateTime endTime=occurTime;
			// Each loop subtracts the current field, so it finishes in one pass; for example,
			// 14:35:20 becomes 00:35:20, then 00:00:20, then 00:00:00.
			while (beginTime.Hour != 0)
			{
				beginTime = beginTime.AddHours(-beginTime.Hour);
			}
			while (beginTime.Minute != 0)
			{
				beginTime = beginTime.AddMinutes(-beginTime.Minute);
			}
			while (beginTime.Second != 0)
			{
				beginTime = beginTime.AddSeconds(-beginTime.Second);
			}

			while (endTime.Hour != 0)
			{
				endTime = endTime.AddHours(-endTime.Hour);
			}
			while (endTime.Minute != 0)
			{
				endTime = endTime.AddMinutes(-endTime.Minute);
			}
			while (endTime.Second != 0)
			{
				endTime = endTime.AddSeconds(-endTime.Second);
			}

			lock (datasetLocker)
			{

				// Both bounds are strict here too, so the cutoff rows at exactly midnight are not
				// exported.
				string strSQL = "TrapLogTime > '" + beginTime + " ' and TrapLogTime < '" + endTime + " '";
				string strSort = "TrapLogID DESC";
				DataRow[] foundRows = logDataModel.Tables[1].Select(strSQL, strSort);
				// Exports the rows but leaves them in the DataSet and the database.
				moveTrapLogTableToTextFile(backupDatabaseFile, foundRows, beginTime, endTime);
			}
		}
		#endregion
		#region move Mode logs

		/// <summary>
		/// 备份发生时间之前一个月的事件日志
		/// </summary>
		/// <param name="occurTime">备份截止时间</param>
		public void backupMonthOrapLog(DateTime occurTime)
		{
			// Same date handling as backupMonthTrapLog, applied to the operation log.
			DateTime beginTime = occurTime.AddMonths(-1);
			DateTime endTime = occurTime;
			while (beginTime.Hour != 0)
			{
				beginTime = beginTime.AddHours(-beginTime.Hour);
			}
			while (beginTime.Minute != 0)
			{
				beginTime = beginTime.AddMinutes(-beginTime.Minute);
			}
			while (beginTime.Second != 0)
			{
				beginTime = beginTime.AddSeconds(-beginTime.Second);
			}

			while (endTime.Hour != 0)
			{
				endTime = endTime.AddHours(-endTime.Hour);
			}
			while (endTime.Minute != 0)
			{
				endTime = endTime.AddMinutes(-endTime.Minute);
			}
			while (endTime.Second != 0)
			{
				endTime = endTime.AddSeconds(-endTime.Second);
			}

			lock (datasetLocker)
			{

				// Uses the same strict bounds as the trap export, on OperLogTime.
				string strSQL = "OperLogTime > '" + beginTime + " ' and OperLogTime < '" + endTime + " '";
				string strSort = "OperLogID DESC";
				DataRow[] foundRows = logDataModel.Tables[0].Select(strSQL, strSort);
				MoveOperLogTableToTextFile(backupDatabaseFile, foundRows, beginTime, endTime);
			}

		}
		#endregion

		#region private information

		/// <summary>
		/// Writes one text file for each calendar day of the run; the first line gives the range,
		/// and each row follows as a bracketed ID line and a comma-separated line.
		/// </summary>
		private void moveTrapLogTableToTextFile(String filepath, DataRow[] foundRows, DateTime beginTime, DateTime endTime)
		{
			FileStream fs = null;
			StreamWriter sw = null;
			string strSeparator = ",";
			bool failed = false;
			if (!Directory.Exists(filepath))
			{
				Directory.CreateDirectory(filepath);
			}
			// The name comes from the current date, not from the exported range.
			string fileName = System.DateTime.Now.Date.ToString("yyyy-MM-dd");
			filepath = filepath + "\\" + fileName + "AlarmLogList.txt";
			// If today's file already exists the method returns without writing, so at most one
			// trap export is made per day.
			if (File.Exists(filepath))
			{
				return ;
			}
			try
			{
				fs = new FileStream(filepath, FileMode.Create, FileAccess.Write);
				sw = new StreamWriter(fs);
				sw.WriteLine("From  " + beginTime.ToString("yyyy-MM-dd HH:mm:ss") + "  to  " + endTime.ToString("yyyy-MM-dd HH:mm:ss"));

				int n;
				foreach (DataRow foundRow in foundRows)
				{
					n = 0;
					sw.WriteLine('[' + foundRow[n++].ToString() + ']');
					// Columns 1 to 6 are written; TrapTreatMent and isTreated, stored after
					// TrapLogTime, are not exported.
					sw.WriteLine(foundRow[n++].ToString() + strSeparator +        //TrapLogTypeLevel
						         foundRow[n++].ToString() + strSeparator +        //TrapLogType
						         foundRow[n++].ToString() + strSeparator +        //TrapDevAddress
				                 foundRow[n++].ToString() + strSeparator +        //neName
					             foundRow[n++].ToString() + strSeparator +        //TrapLogContent
					             foundRow[n++].ToString());                        //TrapLogTime
				}
			}
			catch (Exception se)
			{
				Console.Write(se.Source);
				failed = true;
			}

			finally
			{
				if (sw != null)
				{
					sw.Flush();
					sw.Close();
				}
				if (fs != null)
					fs.Close();
			}
			// Deletes a partly written file so that a failed run does not block a retry later the
			// same day.
			if (failed) File.Delete(filepath);
		}

		/// <summary>
		/// Same layout and one-file-per-day rule as moveTrapLogTableToTextFile, writing
		/// operation-log columns 1 to 5.
		/// </summary>
		private void MoveOperLogTableToTextFile(String filepath, DataRow[] foundRows, DateTime beginTime, DateTime endTime)
		{
			FileStream fs = null;
			StreamWriter sw = null;
			string strSeparator = ",";
			bool failed = false;
			if (!Directory.Exists(filepath))
			{
				Directory.CreateDirectory(filepath);
			}
			string fileName = System.DateTime.Now.Date.ToString("yyyy-MM-dd");
			// Uses a different suffix from the trap export, so both exports can run on the same
			// day.
			filepath = filepath + "\\" + fileName + "EventLogList.txt";
			if (File.Exists(filepath))
			{
				return ;
			}
			try
			{
				fs = new FileStream(filepath, FileMode.Create, FileAccess.Write);
				sw = new StreamWriter(fs);
				sw.WriteLine("From  " + beginTime.ToString("yyyy-MM-dd HH:mm:ss") + "  to  " + endTime.ToString("yyyy-MM-dd HH:mm:ss"));

				int n;
				foreach (DataRow foundRow in foundRows)
				{
					n = 0;
					sw.WriteLine('[' + foundRow[n++].ToString() + ']');
					sw.WriteLine(foundRow[n++].ToString() + strSeparator +        //OperLogTypeLevel
						         foundRow[n++].ToString() + strSeparator +        //OperLogType
						         foundRow[n++].ToString() + strSeparator +        //OperLogContent
					             foundRow[n++].ToString() + strSeparator +        //OperLogTime
					             foundRow[n++].ToString());                        //OperLogUser
				}
			}
			catch (Exception se)
			{
				Console.Write(se.Source);
				failed = true;
			}

			finally
			{
				if (sw != null)
				{
					sw.Flush();
					sw.Close();
				}
				if (fs != null)
					fs.Close();
			}
			// As in the trap export, a partial file is removed when writing fails.
			if (failed) File.Delete(filepath);
		}
		#endregion

	}
}
