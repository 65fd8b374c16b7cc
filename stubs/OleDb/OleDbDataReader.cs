// Stand-in for System.Data.OleDb (Jet 4.0 OLE DB provider) over SQLite through Mono.Data.Sqlite:
// the data reader. SQLite hands out computed columns (COUNT, MAX, IIf ...) that have no declared
// type as Int64, where Jet gives Int32; their whole numbers are narrowed to Int32 here. SQLite names a
// column that a parenthesised join repeats "Nbr:1"; Jet gives the field name, and so does this reader.
using System.Collections;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : DbDataReader
    {
        readonly SqliteCommand command;
        readonly SqliteDataReader reader;
        readonly bool[] narrow;
        static readonly Regex Repeated = new Regex(@":\d+$");

        internal OleDbDataReader(SqliteCommand command, CommandBehavior behavior)
        {
            this.command = command;
            reader = command.ExecuteReader(behavior);
            narrow = new bool[reader.FieldCount];
            for (int i = 0; i < narrow.Length; i++)
                narrow[i] = string.IsNullOrEmpty(reader.GetDataTypeName(i));
        }

        public override Type GetFieldType(int ordinal)
        {
            Type type = reader.GetFieldType(ordinal);
            return narrow[ordinal] && type == typeof(long) ? typeof(int) : type;
        }
        public override object GetValue(int ordinal)
        {
            object v = reader.GetValue(ordinal);
            if (narrow[ordinal] && v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue) return (int)(long)v;
            return v;
        }
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        /// <summary>The provider's schema, with Jet's column names, narrowed columns typed Int32 and the base catalog left out (single-file database).</summary>
        public override DataTable GetSchemaTable()
        {
            DataTable schema = reader.GetSchemaTable();
            if (schema == null) return null;
            foreach (DataRow row in schema.Rows) {
                row["BaseCatalogName"] = DBNull.Value;
                int i = (int)row["ColumnOrdinal"];
                row["ColumnName"] = GetName(i);
                if (i < narrow.Length && narrow[i] && Equals(row["DataType"], typeof(long))) row["DataType"] = typeof(int);
            }
            return schema;
        }

        public override bool Read() { return reader.Read(); }
        public override bool NextResult() { return reader.NextResult(); }
        public override void Close() { reader.Close(); command.Dispose(); }
        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
        public override int Depth { get { return reader.Depth; } }
        public override int FieldCount { get { return reader.FieldCount; } }
        public override bool HasRows { get { return reader.HasRows; } }
        public override bool IsClosed { get { return reader.IsClosed; } }
        public override int RecordsAffected { get { return reader.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override string GetName(int ordinal) { return Repeated.Replace(reader.GetName(ordinal), ""); }
        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < FieldCount; i++)
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }
        public override string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }
        public override bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return reader.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }
        public override long GetBytes(int ordinal, long offset, byte[] buffer, int bufferOffset, int length) { return reader.GetBytes(ordinal, offset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long offset, char[] buffer, int bufferOffset, int length) { return reader.GetChars(ordinal, offset, buffer, bufferOffset, length); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
    }
}
