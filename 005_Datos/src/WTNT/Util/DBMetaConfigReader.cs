using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Knows the columns of the tables and adds typed command parameters for them.
    /// </summary>
    public abstract class DBMetaConfigReader
    {
        /// <summary>
        /// True when the tables are linked to an Oracle database.
        /// </summary>
        public abstract bool IsOracle { get; }

        /// <summary>
        /// The column's type, or Variant when the column is not known.
        /// </summary>
        protected abstract OleDbType GetColumnType(string tableName, string columnName, out int size);

        /// <summary>
        /// Adds one parameter per name, in order, named by the unwrapped column name.
        /// </summary>
        public virtual void AddCommandParameters(OleDbCommand cmd, string tableName, string[] names)
        {
            foreach (string name in names)
            {
                string column = UnwrapFName(name.Trim());
                int size;
                OleDbType type = GetColumnType(tableName, column, out size);
                cmd.Parameters.Add(column, type, size, column);
            }
        }

        /// <summary>
        /// "[Text]" gives "Text".
        /// </summary>
        public static string UnwrapFName(string fName)
        {
            return fName.Replace("[", "").Replace("]", "");
        }
    }

    /// <summary>
    /// Reads the column types from the database itself (an empty select on the table).
    /// </summary>
    public class DBMetaSchemaConfigReader : DBMetaConfigReader
    {
        private readonly WTDataProvider _WTDP;
        private readonly Dictionary<string, DataColumnCollection> _Tables =
            new Dictionary<string, DataColumnCollection>(StringComparer.OrdinalIgnoreCase);

        public DBMetaSchemaConfigReader(WTDataProvider wtdp)
        {
            _WTDP = wtdp;
        }

        public override bool IsOracle
        {
            get { return _WTDP.getLinkSource().IndexOf("ORACLE", StringComparison.OrdinalIgnoreCase) >= 0; }
        }

        protected override OleDbType GetColumnType(string tableName, string columnName, out int size)
        {
            size = 0;
            DataColumnCollection cols;
            if (!_Tables.TryGetValue(tableName, out cols))
            {
                try
                {
                    cols = _WTDP.GetColumns(tableName);
                }
                catch (Exception)
                {
                    cols = null;
                }
                _Tables[tableName] = cols;
            }
            if (cols == null || !cols.Contains(columnName))
                return OleDbType.Variant;
            DataColumn col = cols[columnName];
            if (col.MaxLength > 0)
                size = col.MaxLength;
            switch (Type.GetTypeCode(col.DataType))
            {
                case TypeCode.Boolean: return OleDbType.Boolean;
                case TypeCode.Int16: return OleDbType.SmallInt;
                case TypeCode.Int32: return OleDbType.Integer;
                case TypeCode.Int64: return OleDbType.BigInt;
                case TypeCode.Single: return OleDbType.Single;
                case TypeCode.Double: return OleDbType.Double;
                case TypeCode.Decimal: return OleDbType.Decimal;
                case TypeCode.DateTime: return OleDbType.Date;
                case TypeCode.String: return OleDbType.VarWChar;
                default: return col.DataType == typeof(byte[]) ? OleDbType.LongVarBinary : OleDbType.Variant;
            }
        }
    }
}
