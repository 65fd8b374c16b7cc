using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// A second connection to a database beside the provider's own, for statements run as they are
    /// (catalog transfers) and for the linked tables (LinkedTablesAction). It was an ADO connection;
    /// here it opens the same OleDb connection the provider uses.
    /// </summary>
    public abstract class WTADOConnectionWrapper : ConnectionData
    {
        private OleDbConnection conn;

        protected abstract string ConnectionString { get; }

        public bool IsOpened {
            get { return conn != null && conn.State == ConnectionState.Open; }
        }

        public void Open()
        {
            if (IsOpened) return;
            conn = new OleDbConnection(ConnectionString);
            conn.Open();
        }

        public void Close()
        {
            if (conn != null) conn.Close();
            conn = null;
        }

        public int ExecuteNonQuery(string query)
        {
            using (var cmd = new OleDbCommand(query, conn)) {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The given table names that the database holds, in the given order.
        /// </summary>
        public List<string> RemoveLackingTables(string[] tableNames)
        {
            var present = new List<string>();
            foreach (DataRow row in conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }).Rows) {
                present.Add(row["TABLE_NAME"].ToString().ToUpperInvariant());
            }
            return new List<string>(Array.FindAll(tableNames, t => present.Contains(t.ToUpperInvariant())));
        }
    }

    /// <summary>
    /// The wrapper over a Jet database with its workgroup file.
    /// </summary>
    public class MSJetADOConnectionWrapper : WTADOConnectionWrapper
    {
        public string SystemDB { get; set; }

        public MSJetADOConnectionWrapper(string datasource, string systemDB)
        {
            Datasource = datasource;
            SystemDB = systemDB;
        }

        protected override string ConnectionString {
            get { return WTDataProvider.GetConnectionString(Datasource, SystemDB ?? "", UserId ?? "", Password ?? ""); }
        }
    }

    /// <summary>
    /// Opens the wrapper's connection for a block when it is closed and closes it again at the end,
    /// unless <c>leaveOpen</c>; with <c>transaction</c> the block's statements are committed together.
    /// </summary>
    public sealed class ADOConnectionAction : IDisposable
    {
        private readonly WTADOConnectionWrapper wrapper;
        private readonly bool opened;
        private readonly bool transaction;

        private ADOConnectionAction(WTADOConnectionWrapper wrapper, bool transaction, bool leaveOpen)
        {
            this.wrapper = wrapper;
            this.transaction = transaction;
            opened = !wrapper.IsOpened && !leaveOpen;
            wrapper.Open();
            if (transaction) wrapper.ExecuteNonQuery("BEGIN");
        }

        public static ADOConnectionAction GetInstance(WTADOConnectionWrapper wrapper, bool transaction, bool leaveOpen)
        {
            return new ADOConnectionAction(wrapper, transaction, leaveOpen);
        }

        public void Dispose()
        {
            if (transaction && wrapper.IsOpened) wrapper.ExecuteNonQuery("COMMIT");
            if (opened) wrapper.Close();
        }
    }

    /// <summary>
    /// Links tables of another database file into the wrapper's database under other names for a
    /// block (Jet linked tables): every connection to that database then reads and writes
    /// <c>linkNames[i]</c> as the table <c>tables[i]</c> of <c>linkedFile</c>. The links go at the end.
    /// </summary>
    public sealed class LinkedTablesAction : IDisposable
    {
        private readonly string database;
        private readonly string[] linkNames;

        private LinkedTablesAction(WTADOConnectionWrapper wrapper, string[] linkNames, string linkedFile, string[] tables)
        {
            database = wrapper.Datasource;
            this.linkNames = linkNames;
            if (!File.Exists(linkedFile)) {
                throw new WTDataException("Linked database '" + linkedFile + "' doesn't exist");
            }
            for (int i = 0; i < linkNames.Length; i++) {
                OleDbLinks.Add(database, linkNames[i], linkedFile, tables[i]);
            }
        }

        public static LinkedTablesAction GetInstance(WTADOConnectionWrapper wrapper, string[] linkNames, string linkedFile, string[] tables)
        {
            return new LinkedTablesAction(wrapper, linkNames, linkedFile, tables);
        }

        public void Dispose()
        {
            foreach (string name in linkNames) {
                OleDbLinks.Remove(database, name);
            }
        }
    }

    /// <summary>
    /// Size facts of the provider's database: an Access file holds at most 2 GB.
    /// </summary>
    public class DataSourceDBInfo
    {
        private const float JetLimitGB = 2f;
        private readonly WTDataProvider wtdp;

        public DataSourceDBInfo(WTDataProvider wtdp)
        {
            this.wtdp = wtdp;
        }

        /// <summary>
        /// The database size and its limit in GB and the databases it can be moved to; false when
        /// the file cannot be read.
        /// </summary>
        public bool SizeInfo(ref float size, ref float limit, ref string[] storageDevices)
        {
            try {
                size = new FileInfo(wtdp.ServerPath).Length / 1024f / 1024f / 1024f;
                limit = JetLimitGB;
                storageDevices = new[] { "MS SQL Server" };
                return true;
            } catch (Exception) {
                return false;
            }
        }

        public string TypeAsString()
        {
            return "MS Access";
        }
    }
}
