// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb) and JRO, which are Windows
// only (Mono's OleDb throws NotImplementedException): the storage goes to SQLite through
// Mono.Data.Sqlite, an .mdb file being an SQLite file. Only the members the suite calls are here;
// the source is compiled into the assemblies that use it (its types win over System.Data's).
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqliteConnection Inner;

        /// <summary>Takes the file from the Jet connection string's Data Source; the password is ignored.</summary>
        public OleDbConnection(string connectionString)
        {
            Inner = new SqliteConnection("Data Source=" + DataSourceOf(connectionString));
        }

        internal static string DataSourceOf(string connectionString)
        {
            return Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim().Replace('\\', '/');
        }

        public void Open() { Inner.Open(); }

        public void Close() { Inner.Close(); }
    }

    public class OleDbCommand
    {
        internal readonly SqliteCommand Inner;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            Inner = new SqliteCommand(commandText, connection.Inner);
        }
    }

    public class OleDbDataAdapter
    {
        internal readonly SqliteDataAdapter Inner = new SqliteDataAdapter();
        private OleDbCommand selectCommand;

        public DataTableMappingCollection TableMappings { get { return Inner.TableMappings; } }

        public OleDbCommand SelectCommand
        {
            get { return selectCommand; }
            set
            {
                selectCommand = value;
                Inner.SelectCommand = value.Inner;
            }
        }

        public int Fill(DataSet dataSet) { return Inner.Fill(dataSet); }

        public int Update(DataSet dataSet, string srcTable) { return Inner.Update(dataSet, srcTable); }
    }

    /// <summary>Generates the adapter's insert, update and delete commands from its select.</summary>
    public class OleDbCommandBuilder
    {
        private readonly SqliteCommandBuilder inner;

        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            inner = new SqliteCommandBuilder(adapter.Inner);
        }
    }
}

namespace JRO
{
    public class JetEngineClass
    {
        /// <summary>Writes a compacted copy of the source database to the destination file (SQLite's VACUUM INTO).</summary>
        public void CompactDatabase(string sourceConnection, string destConnection)
        {
            using (SqliteConnection c = new SqliteConnection("Data Source=" + System.Data.OleDb.OleDbConnection.DataSourceOf(sourceConnection)))
            {
                c.Open();
                SqliteCommand vacuum = new SqliteCommand("VACUUM INTO @dest", c);
                vacuum.Parameters.AddWithValue("@dest", System.Data.OleDb.OleDbConnection.DataSourceOf(destConnection));
                vacuum.ExecuteNonQuery();
            }
        }
    }
}
