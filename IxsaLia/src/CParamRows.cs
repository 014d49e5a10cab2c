/*
 * Reads the whole ParmsTable from the WiseView.mdb file beside the executable into a list of
 * nojuParmsTableRow objects. Each read of ParmsTableAllRows opens a new connection, runs the query
 * and closes the connection again, so nothing is cached between reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using quarania.hfc.common;

namespace IxsaLia
{
    /// <summary>
    /// 设备参数表：从程序目录下的数据库WiseView.mdb中读取ParmsTable
    /// </summary>
    public class CParamRows
    {
        private static String paramDatabaseFile = Application.StartupPath + @"\WiseView.mdb";
        private static String paramConnectingString = "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER; Data Source=";

        /// <summary>
        /// 参数表的全部行；数据库读取失败时为null
        /// </summary>
        public List<CDataBasePropery.nojuParmsTableRow> ParmsTableAllRows
        {
            get
            {
                OleDbConnection conn = new OleDbConnection(paramConnectingString + paramDatabaseFile);
                try
                {
                    conn.Open();
                    OleDbDataAdapter adapter = new OleDbDataAdapter();
                    adapter.SelectCommand = new OleDbCommand("SELECT ParamMibLabel, ParamMibOID, ParamDispText, IsFormatEnable, FormatCoff, FormatText, FormatUnit FROM ParmsTable;", conn);
                    DataSet ds = new DataSet();
                    adapter.Fill(ds);
                    List<CDataBasePropery.nojuParmsTableRow> rows = new List<CDataBasePropery.nojuParmsTableRow>();
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        // Columns are read by position in the SELECT order. A NULL cell makes a
                        // cast or Convert call throw, so the read ends in the catch with null
                        // rather than with a partial list.
                        rows.Add(new CDataBasePropery.nojuParmsTableRow((string)r[0], (string)r[1], (string)r[2],
                            Convert.ToBoolean(r[3]), Convert.ToSingle(r[4]), (string)r[5], (string)r[6]));
                    }
                    return rows;
                }
                catch (Exception)
                {
                    return null;
                }
                finally
                {
                    // Runs on success and on failure alike; closing a connection that never opened
                    // does not throw.
                    conn.Close();
                }
            }
        }
    }
}
