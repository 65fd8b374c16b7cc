// Stand-in for System.Data.OleDb (Jet 4.0 OLE DB provider) over SQLite through Mono.Data.Sqlite:
// connection, transaction, connection string builder, schema GUIDs and exception. Mono's own OleDb
// classes throw, so every OleDb type the code names is replaced here (local types win, CS0436).
// Data Source names the SQLite file (it may keep the .mdb name). Jet's workgroup: when the file that
// "Jet OLEDB:System Database" names exists, it is an SQLite file with the accounts (table MSysAccounts:
// Name, Password; 005_Datos/db/system.sql), and a log-on (User ID, Admin when none is given, and
// Password) that matches none of them is refused as Jet refuses it. Without that file no log-on is checked.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        /// <summary>E_FAIL, the code the Jet provider gives when the database cannot be opened.</summary>
        internal const int E_FAIL = -2147467259;
        /// <summary>DB_SEC_E_AUTH_FAILED, the code the Jet provider gives when the workgroup refuses the log-on.</summary>
        internal const int E_AUTH_FAILED = -2147217843;
        string connectionString = "";
        internal SqliteConnection Inner;
        internal readonly Collections.Generic.List<string> Attached = new Collections.Generic.List<string>();   // aliases of linked files (OleDbLinks)

        static OleDbConnection() { JetSql.Register(); }
        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get { return connectionString; } set { connectionString = value ?? ""; } }
        public override string Database { get { return ""; } }
        public override string DataSource { get { return new OleDbConnectionStringBuilder(connectionString).DataSource; } }
        public override string ServerVersion { get { return "04.00.0000"; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        public override void Open()
        {
            if (Inner != null) throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            string path = DataSource;
            if (!File.Exists(path)) throw new OleDbException("Could not find file '" + path + "'.", E_FAIL);
            LogOn(new OleDbConnectionStringBuilder(connectionString));
            var conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, FailIfMissing = true }.ToString());
            try {
                conn.Open();
                using (var probe = new SqliteCommand("SELECT count(*) FROM sqlite_master", conn)) probe.ExecuteScalar();
            } catch (SqliteException e) {
                conn.Dispose();
                throw new OleDbException(e.Message, E_FAIL, e);
            }
            Inner = conn;
        }

        static void LogOn(OleDbConnectionStringBuilder b)
        {
            string sysDB = b.Get("Jet OLEDB:System Database"), user = b.Get("User ID");
            if (sysDB == "" || !File.Exists(sysDB)) return;
            using (var conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = sysDB, FailIfMissing = true, ReadOnly = true }.ToString()))
            using (var cmd = new SqliteCommand("SELECT COUNT(*) FROM MSysAccounts WHERE Name = ? AND IFNULL(Password, '') = ?", conn)) {
                cmd.Parameters.Add(new SqliteParameter { Value = user == "" ? "Admin" : user });
                cmd.Parameters.Add(new SqliteParameter { Value = b.Get("Password") });
                try {
                    conn.Open();
                    if (Convert.ToInt64(cmd.ExecuteScalar()) > 0) return;
                } catch (SqliteException e) {
                    throw new OleDbException(e.Message, E_FAIL, e);
                }
            }
            throw new OleDbException("Not a valid account name or password.", E_AUTH_FAILED);
        }

        public override void Close()
        {
            if (Inner == null) return;
            Inner.Dispose();
            Inner = null;
            Attached.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public new OleDbTransaction BeginTransaction() { return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null) throw new InvalidOperationException("BeginTransaction requires an open and available Connection.");
            return new OleDbTransaction(this, Inner.BeginTransaction());
        }

        public new OleDbCommand CreateCommand() { return new OleDbCommand("", this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        /// <summary>
        /// Tables (restriction 4 = TABLE_TYPE: TABLE, VIEW or LINK; LINK = the link names of
        /// OleDbLinks) or Views, read from sqlite_master.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            var table = new DataTable(schema == OleDbSchemaGuid.Views ? "Views" : "Tables");
            foreach (string col in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" }) table.Columns.Add(col);
            string type = restrictions != null && restrictions.Length > 3 ? restrictions[3] as string : null;
            string[] types = schema == OleDbSchemaGuid.Views ? new[] { "VIEW" } : type != null ? new[] { type.ToUpperInvariant() } : new[] { "TABLE", "VIEW", "LINK" };
            var databases = new DataTable();
            using (var cmd = new SqliteCommand("PRAGMA database_list", Inner)) using (var r = cmd.ExecuteReader()) databases.Load(r);
            foreach (string t in types) {
                if (t == "LINK") foreach (string link in OleDbLinks.Names(DataSource)) table.Rows.Add(null, null, link, t);
                foreach (DataRow db in databases.Rows) {
                    string name = (string)db["name"];
                    if (t == "LINK" || (name != "main" && name != "temp")) continue;
                    string sql = string.Format("SELECT name FROM [{0}].sqlite_master WHERE type = '{1}' AND name NOT LIKE 'sqlite%' ORDER BY name",
                                               name, t == "VIEW" ? "view" : "table");
                    using (var cmd = new SqliteCommand(sql, Inner)) using (var r = cmd.ExecuteReader())
                        while (r.Read()) table.Rows.Add(null, t == "LINK" ? name : null, r.GetString(0), t);
                }
            }
            return table;
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        readonly OleDbConnection connection;
        readonly SqliteTransaction inner;
        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner) { this.connection = connection; this.inner = inner; }
        public new OleDbConnection Connection { get { return connection; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return inner.IsolationLevel; } }
        public override void Commit() { inner.Commit(); }
        public override void Rollback() { inner.Rollback(); }
        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OleDbConnectionStringBuilder() { }
        public OleDbConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }
        public string Provider { get { return Get("Provider"); } set { this["Provider"] = value; } }
        public string DataSource { get { return Get("Data Source"); } set { this["Data Source"] = value; } }
        internal string Get(string key) { object v; return TryGetValue(key, out v) ? Convert.ToString(v) : ""; }
    }

    public sealed class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("0e5ad1c0-0001-4f1e-9d2a-6a7e7b3c0001");
        public static readonly Guid Views = new Guid("0e5ad1c0-0002-4f1e-9d2a-6a7e7b3c0002");
    }

    [Serializable]
    public sealed class OleDbException : DbException
    {
        public OleDbException(string message, int errorCode, Exception inner = null) : base(message, inner) { HResult = errorCode; }
    }
}
