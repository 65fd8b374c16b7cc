using System;
using System.Linq;

namespace Datos.TALLANOR.Util
{
    /// <summary>
    /// An entity whose key is several columns (KeyName "A, B"): it is read, changed and deleted by all
    /// of them, and inserted with them.
    /// </summary>
    public class WTDataBoundWithCompoundKey : WTDataBoundWithNoAutoKey
    {
        public WTDataBoundWithCompoundKey() { }
        public WTDataBoundWithCompoundKey(WTDataProvider wtdp) : base(wtdp) { }

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new WTDataBoundWithCompoundKeyMetaDescriptor(wtdp);
        }

        // The commands come from the descriptor; the key values are all key columns.
        protected override void AssignValuesToSelectParameters() { AssignKeys(SelectCommand); }
        protected override void AssignValuesToDeleteParameters() { AssignKeys(DeleteCommand); }
        protected override void AssignValuesToInsertParameters() { AssignValuesToCommandParameters(InsertCommand); }
        protected override void AssignValuesToUpdateParameters() { AssignValuesToCommandParameters(UpdateCommand); }

        /// <summary>No single key value: DBInsert returns 0.</summary>
        protected override object GetKeyValue() { return null; }

        private void AssignKeys(System.Data.OleDb.OleDbCommand cmd)
        {
            foreach (string key in GetFieldsAsArray(KeyName))
                AssignValueToCommandParameter(cmd, key);
        }
    }

    public class WTDataBoundWithCompoundKeyMetaDescriptor : WTDataBoundWithNoAutoKeyMetaDescriptor
    {
        public WTDataBoundWithCompoundKeyMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

        private string KeyCondition
        {
            get { return string.Join(" AND ", GetFieldsAsArray(KeyName).Select(k => k + "=?")); }
        }

        public override string GetSelectQuery()
        {
            return string.Format("SELECT {0} FROM {1} WHERE ({2});", GetFieldsAsString(), TableName, KeyCondition);
        }

        protected internal override string GetDeleteQuery()
        {
            return string.Format("DELETE FROM {0} WHERE {1};", TableName, KeyCondition);
        }

        protected internal override string GetUpdateQuery()
        {
            return string.Format("UPDATE {0} SET {1} WHERE {2};", TableName, GetUpdateFieldsAsString(), KeyCondition);
        }

        protected internal override string GetUpdateFieldsList()
        {
            string[] keys = GetFieldsAsArray(KeyName);
            return string.Join(", ", GetFieldsAsArray(GetFieldsAsString()).Where(f => !keys.Contains(f)));
        }

        protected internal override string GetInsertFieldsAsString()
        {
            return GetFieldsAsString("", false, false);
        }
    }
}

namespace Datos.WTNT.Util
{
    public partial class WTDataBound
    {
        /// <summary>
        /// Sets a property's field and tells PropertyChanged when the value differs; true when it did.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>The descriptor of an entity type (made by its first instance).</summary>
        public static WTDataBoundMetaDescriptor GetDBMeta(Type entityType)
        {
            if (!wtDataBoundMetaCache.ContainsKey(entityType))
                Activator.CreateInstance(entityType);
            return wtDataBoundMetaCache[entityType];
        }
    }

    public partial class WTDataSet
    {
        /// <summary>A field of the first row as T (NULL gives default(T)).</summary>
        public T GetFieldValue<T>(string fieldName)
        {
            object value = GetFieldValue(fieldName);
            if (value == null || value == DBNull.Value)
                return default(T);
            return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }
    }

    public partial class WTDataProvider
    {
        /// <summary>The application's data provider.</summary>
        public static WTDataProvider GetDefaultInstance()
        {
            return GetInstance();
        }

        /// <summary>The application's data provider.</summary>
        public static WTDataProvider WTDP
        {
            get { return GetInstance(); }
        }

        /// <summary>The first column of the first row, null when there is no row.</summary>
        public object ExecuteScalar(string query)
        {
            if (WTConnection.State != System.Data.ConnectionState.Open)
                WTConnection.Open();
            return new System.Data.OleDb.OleDbCommand(query, WTConnection).ExecuteScalar();
        }

        /// <summary>The first column of the first row of a query with parameters, null when there is no row.</summary>
        public object ExecuteScalar(string query, string[] names, object[] values)
        {
            if (WTConnection.State != System.Data.ConnectionState.Open)
                WTConnection.Open();
            var cmd = new System.Data.OleDb.OleDbCommand(query, WTConnection);
            for (int i = 0; i < names.Length; i++)
                cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter(names[i], values[i]));
            return cmd.ExecuteScalar();
        }

        /// <summary>The first column of the first row as T; defaultValue when there is no row or it is NULL.</summary>
        public T GetScalar<T>(string query, T defaultValue = default(T))
        {
            object value = ExecuteScalar(query);
            return value == null || value == DBNull.Value ? defaultValue : (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// Runs a statement on the given connection and transaction, or on the provider's own
        /// connection when they are null; closeConnection closes the given connection afterwards.
        /// </summary>
        public int ExecuteNonQuery(string query, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction, bool closeConnection)
        {
            if (connection == null)
                return ExecuteNonQuery(query);
            var cmd = new System.Data.OleDb.OleDbCommand(query, (System.Data.OleDb.OleDbConnection)connection) { Transaction = (System.Data.OleDb.OleDbTransaction)transaction };
            try
            {
                return ExecuteNonQuery(cmd);
            }
            finally
            {
                if (closeConnection)
                    connection.Close();
            }
        }
    }
}
