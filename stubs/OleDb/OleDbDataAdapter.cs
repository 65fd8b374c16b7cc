// Stand-in for System.Data.OleDb (Jet 4.0 OLE DB provider) over SQLite through Mono.Data.Sqlite:
// data adapter and command builder (single-table INSERT/UPDATE/DELETE with ? placeholders).
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }

        public event EventHandler<RowUpdatingEventArgs> RowUpdating;
        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            var handler = RowUpdating;
            if (handler != null) handler(this, value);
        }
    }

    /// <summary>
    /// Rows are found by their key alone (SQLite keeps REAL as double and dates as text, so comparing
    /// every original value as Jet does would miss rows).
    /// </summary>
    public sealed class OleDbCommandBuilder : DbCommandBuilder
    {
        public OleDbCommandBuilder() { QuotePrefix = "["; QuoteSuffix = "]"; ConflictOption = ConflictOption.OverwriteChanges; }
        public OleDbCommandBuilder(OleDbDataAdapter adapter) : this() { DataAdapter = adapter; }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) { return "p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "?"; }
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            var oleDbAdapter = (OleDbDataAdapter)adapter;
            if (adapter == DataAdapter) oleDbAdapter.RowUpdating -= OnRowUpdating;
            else oleDbAdapter.RowUpdating += OnRowUpdating;
        }
        void OnRowUpdating(object sender, RowUpdatingEventArgs e) { RowUpdatingHandler(e); }
    }
}
