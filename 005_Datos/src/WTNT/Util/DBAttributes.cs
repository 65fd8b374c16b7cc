using System;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Maps an entity class onto a table and names its key column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class DBTable : Attribute
    {
        public DBTable() { }
        public DBTable(string tableName) { TableName = tableName; }
        public DBTable(string tableName, string keyName) { TableName = tableName; KeyName = keyName; }

        public string TableName { get; set; }
        public string KeyName { get; set; }
    }

    /// <summary>
    /// Maps a property onto a column. The column is the property name unless DBFieldName is given.
    /// Each typed kind supplies the value a cleared field gets.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public abstract class DBField : Attribute
    {
        private object _DefaultValue;
        private bool _DefaultValueSet;

        protected DBField() { }
        protected DBField(string dbFieldName) { DBFieldName = dbFieldName; }
        protected DBField(string dbFieldName, object defaultValue) : this(dbFieldName) { DefaultValue = defaultValue; }

        public string DBFieldName { get; set; } = "";
        public bool Selectable { get; set; } = true;
        public bool Copyable { get; set; } = true;
        public bool Autonumber { get; set; }
        /// <summary>Read with the entity (e.g. a joined column) but never written back.</summary>
        public bool ReadOnly { get; set; }

        public object DefaultValue
        {
            get { return _DefaultValueSet ? _DefaultValue : GetTypeDefaultValue(); }
            set { _DefaultValue = value; _DefaultValueSet = true; }
        }

        protected virtual object GetTypeDefaultValue() { return null; }

        /// <summary>The property value of a column value (a kind that stores another type converts here).</summary>
        public virtual object FromDBValue(object value) { return value; }

        /// <summary>The column value of a property value.</summary>
        public virtual object ToDBValue(object value) { return value; }

        public virtual object GetDefaultValue()
        {
            return DefaultValue;
        }
    }

    public class DBFieldString : DBField
    {
        public DBFieldString() { }
        public DBFieldString(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return ""; }
    }

    public class DBFieldInt : DBField
    {
        public DBFieldInt() { }
        public DBFieldInt(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return 0; }
    }

    public class DBFieldShort : DBField
    {
        public DBFieldShort() { }
        public DBFieldShort(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return (short)0; }
    }

    public class DBFieldLong : DBField
    {
        public DBFieldLong() { }
        public DBFieldLong(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return 0L; }
    }

    public class DBFieldNullableLong : DBField
    {
        public DBFieldNullableLong() { }
        public DBFieldNullableLong(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return null; }
    }

    public class DBFieldNullableShort : DBField
    {
        public DBFieldNullableShort() { }
        public DBFieldNullableShort(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return null; }
    }

    public class DBFieldFloat : DBField
    {
        public DBFieldFloat() { }
        public DBFieldFloat(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return 0f; }
        /// <summary>A Double column (e.g. Parts.OPrice) read into a float property.</summary>
        public override object FromDBValue(object value) { return value is double ? (float)(double)value : value; }
    }

    public class DBFieldDouble : DBField
    {
        public DBFieldDouble() { }
        public DBFieldDouble(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return 0d; }
    }

    public class DBFieldBool : DBField
    {
        public DBFieldBool() { }
        public DBFieldBool(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return false; }
    }

    public class DBFieldDateTime : DBField
    {
        public DBFieldDateTime() { }
        public DBFieldDateTime(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return DateTime.Now; }
    }

    public class DBFieldBLOB : DBField
    {
        public DBFieldBLOB() { }
        public DBFieldBLOB(string dbFieldName) : base(dbFieldName) { }
        protected override object GetTypeDefaultValue() { return null; }
    }
}
