// Stand-in for System.Data.OleDb (Jet 4.0 OLE DB provider) over SQLite through Mono.Data.Sqlite:
// command, parameter and parameter collection. The Jet SQL is translated on each execution and the
// parameters are bound by position, as OLE DB does, to the ? and @name placeholders.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand, ICloneable
    {
        string commandText = "";
        readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string commandText) { CommandText = commandText; }
        public OleDbCommand(string commandText, OleDbConnection connection) { CommandText = commandText; Connection = connection; }

        public override string CommandText { get { return commandText; } set { commandText = value ?? ""; } }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        public new OleDbTransaction Transaction { get; set; }
        public new OleDbParameterCollection Parameters { get { return parameters; } }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OleDbConnection)value; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (OleDbTransaction)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }
        public override void Cancel() { }
        public override void Prepare() { }

        public override int ExecuteNonQuery() { return Run(c => { using (c) return c.ExecuteNonQuery(); }); }
        public new OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public new OleDbDataReader ExecuteReader(CommandBehavior behavior) { return Run(c => new OleDbDataReader(c, behavior)); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }
        public override object ExecuteScalar()
        {
            using (var r = ExecuteReader()) return r.Read() ? r.GetValue(0) : null;
        }

        public OleDbCommand Clone()
        {
            var copy = new OleDbCommand(commandText, Connection) { Transaction = Transaction, CommandTimeout = CommandTimeout };
            foreach (OleDbParameter p in parameters) copy.Parameters.Add(p.Clone());
            return copy;
        }
        object ICloneable.Clone() { return Clone(); }

        T Run<T>(Func<SqliteCommand, T> execute)
        {
            if (Connection == null || Connection.Inner == null)
                throw new InvalidOperationException("The command requires an open and available Connection.");
            int count;
            var cmd = new SqliteCommand(JetSql.Translate(commandText, out count), Connection.Inner);
            for (int i = 0; i < count && i < parameters.Count; i++)
                cmd.Parameters.Add(new SqliteParameter { Value = JetSql.Value(parameters[i].Value) });
            try {
                return execute(cmd);
            } catch (SqliteException e) {
                throw new OleDbException(e.Message, OleDbConnection.E_FAIL, e);
            }
        }
    }

    public sealed class OleDbParameter : DbParameter, ICloneable
    {
        string name = "", sourceColumn = "";

        public OleDbParameter() { SourceVersion = DataRowVersion.Current; }
        public OleDbParameter(string name, object value) : this() { ParameterName = name; Value = value; }
        public OleDbParameter(string name, OleDbType dataType) : this(name, dataType, 0, "") { }
        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType, size, "") { }
        public OleDbParameter(string name, OleDbType dataType, int size, string sourceColumn) : this()
        {
            ParameterName = name; OleDbType = dataType; Size = size; SourceColumn = sourceColumn;
        }

        public OleDbType OleDbType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get { return name; } set { name = value ?? ""; } }
        public override int Size { get; set; }
        public override string SourceColumn { get { return sourceColumn; } set { sourceColumn = value ?? ""; } }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.Object; }
        public OleDbParameter Clone() { return (OleDbParameter)MemberwiseClone(); }
        object ICloneable.Clone() { return Clone(); }
        public override string ToString() { return name; }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public OleDbParameter Add(OleDbParameter value) { items.Add(value); return value; }
        public OleDbParameter Add(string name, OleDbType dataType, int size, string sourceColumn) { return Add(new OleDbParameter(name, dataType, size, sourceColumn)); }
        public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
        public override int Add(object value) { Add((OleDbParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains(value as OleDbParameter); }
        public override bool Contains(string name) { return IndexOf(name) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string name) { return items.FindIndex(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { items.Remove((OleDbParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string name) { items.RemoveAt(Find(name)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string name) { return items[Find(name)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
        protected override void SetParameter(string name, DbParameter value) { items[Find(name)] = (OleDbParameter)value; }
        public new OleDbParameter this[int index] { get { return items[index]; } set { items[index] = value; } }
        public new OleDbParameter this[string name] { get { return items[Find(name)]; } set { items[Find(name)] = value; } }

        int Find(string name)
        {
            int i = IndexOf(name);
            if (i < 0) throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + name + "' is not contained by this OleDbParameterCollection.");
            return i;
        }
    }
}
