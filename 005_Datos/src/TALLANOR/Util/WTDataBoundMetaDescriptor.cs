using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data.OleDb;

namespace Datos.TALLANOR.Util
{
    /// <summary>
    /// Meta descriptors have to be searchable by entity type and they have to be sharable.
    /// No need to generate descriptor for same type twice.
    /// With enabled cache enhances reflection producing speed
    /// </summary>
    public class WTDataBoundMetaDescriptor
    {
        #region Properties

        public WTDataProvider WTDP;

        /// <summary>
        /// Each command is built lazily on first read and then reused; assigning null through a
        /// setter forces a rebuild on the next read.
        /// </summary>
        private OleDbCommand _SelectCommand;
        private OleDbCommand _InsertCommand;
        private OleDbCommand _UpdateCommand;
        private OleDbCommand _DeleteCommand;

        public virtual string TableName { get; set; }
        public virtual string KeyName { get; set; }

        protected Type EntityType { get; set; }

        public Dictionary<string, DBField> DBFields { get; set; }

        public Dictionary<string, PropertyInfo> ORMProperties { get; set; }

        public OleDbCommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    // The select statement filters on the key, so its only parameter is the key
                    // name.
                    _SelectCommand = InitializeCommand(GetSelectQuery(), TableName, GetSelectParamNames());
                }
                return _SelectCommand;
            }
            set { _SelectCommand = value; }
        }

        public OleDbCommand InsertCommand
        {
            get
            {
                if (_InsertCommand == null)
                {
                    _InsertCommand = InitializeCommand(GetInsertQuery(), TableName, GetInsertParamNames());
                }
                return _InsertCommand;
            }
            set { _InsertCommand = value; }
        }

        public OleDbCommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                {
                    _UpdateCommand = InitializeCommand(GetUpdateQuery(), TableName, GetUpdateParamNames());
                }
                return _UpdateCommand;
            }
            set { _UpdateCommand = value; }
        }

        public OleDbCommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = InitializeCommand(GetDeleteQuery(), TableName, GetDeleteParamNames());
                }
                return _DeleteCommand;
            }
            set { _DeleteCommand = value; }
        }

        #endregion Properties

        #region Methods

        #region Constructor and Initializers

        public WTDataBoundMetaDescriptor()
        {
            DBFields = new Dictionary<string, DBField>();
            ORMProperties = new Dictionary<string, PropertyInfo>();
        }

        /// <summary>
        /// Commands are bound to this provider's connection when first built, so set the provider
        /// before reading any command property.
        /// </summary>
        public WTDataBoundMetaDescriptor(WTDataProvider wtdp)
            : this()
        {
            WTDP = wtdp;
        }

        /// <summary>
        /// Will be called once for every declared WTDataBound^T pair
        /// Runs via run-time reflection and initializes meta information for WTDataBound object
        /// </summary>
        /// <param name="entityType">Generic parameter</param>
        public virtual WTDataBoundMetaDescriptor Initialize(Type entityType)
        {
            // custom attributes associate database information with an object
            // such as the table name and key field name.
            object[] tableAttributes = entityType.GetCustomAttributes(typeof(DBTable), true);
            // Only DBTable attributes are requested, so the else branch is not reached for them;
            // if the attribute is absent, TableName and KeyName stay null.
            foreach (object tableAttr in tableAttributes)
            {
                if (tableAttr is DBTable)
                {
                    SetDBTable(
                        ((DBTable)tableAttr).TableName,
                        ((DBTable)tableAttr).KeyName
                        );
                }
                else
                {
                    throw new WTDataBoundException(
                        string.Format("TableName/KeyName pair missed for {0}", this.GetType().Name));
                }
            }

            // now, we're going to look at all the attributes in this class
            // by using .NET reflection.
            foreach (PropertyInfo prop in entityType.GetProperties())
            {
                object[] objectFields = prop.GetCustomAttributes(typeof(DBField), false);
                // Properties without exactly one DBField attribute are ignored and never appear in
                // any statement.
                if (objectFields.Length == 1)
                {
                    DBField field = objectFields[0] as DBField;
                    // An empty DBFieldName falls back to the property name, so a property Name
                    // with a blank attribute maps to column Name.
                    if (field.DBFieldName.Length == 0)
                    {
                        field.DBFieldName = prop.Name;
                    }

                    // Add throws on a duplicate property name, which can happen when a derived
                    // class hides a property.
                    ORMProperties.Add(prop.Name, prop);
                    DBFields[prop.Name] = field;
                }
            }

            EntityType = entityType;

            return this;
        }

        public static WTDataBoundMetaDescriptor GetDBMetaInstance(Type entityType)
        {
            WTDataBoundMetaDescriptor descriptor;

            // On a cache miss the descriptor is built and registered; two threads missing together
            // may both build one.
            if (!WTDataBound.wtDataBoundMetaCache.TryGetValue(entityType, out descriptor))
            {
                descriptor = new WTDataBoundMetaDescriptor(WTDataProvider.GetInstance()); //instantiate for once
                
                // we couldn't find it in cache, so instantiate meta descriptor for the first time 
                // with entity type: basically WTDataBoundMetaDescriptor<EntityType>
                // initialize what we did, register descriptor instance under newly created cache object generic type
                WTDataBound.wtDataBoundMetaCache.Register(entityType, descriptor.Initialize(entityType));
            }

            return descriptor;
        }

        private WTDataBoundMetaDescriptor SetDBTable(string tableName, string keyName)
        {
            this.TableName = tableName;
            this.KeyName = keyName;
            return this;
        }

        #endregion Constructor and Initializers
        #region DALs

        protected OleDbCommand InitializeCommand(string query, string tableName, string[] paramNames)
        {
            OleDbCommand command = new OleDbCommand(query, WTDP.WTConnection);
            WTDP.DBMetaCfg.AddCommandParameters(command, tableName, paramNames);
            return command;
        }

        #region Query Generators

        public virtual string GetFieldsAsString()
        {
            return GetFieldsAsString("", false);
        }

        public virtual string GetFieldsAsString(string theOnlyFieldToBeProcessed, bool skipAutonumbered)
        {
            return GetFieldsAsString(theOnlyFieldToBeProcessed, skipAutonumbered, false);
        }

        public virtual string GetFieldsAsString(string theOnlyFieldToBeProcessed, bool skipAutonumbered, bool skipKeyField)
        {
            string fieldName = "";
            string realList = "";
            // Field order follows ORMProperties insertion order, which is also the parameter
            // order; the positional ? markers depend on the two matching.
            foreach (PropertyInfo prop in ORMProperties.Values)
            {
                try
                {
                    DBField dbField = DBFields[prop.Name];
                    fieldName = dbField.DBFieldName;
                    // Returns the column name of the requested property as soon as it is met,
                    // ignoring Selectable and the skip flags; with an empty string no property
                    // matches, so the full list is built.
                    if (theOnlyFieldToBeProcessed == prop.Name)
                    {
                        return fieldName;
                    }
                    else if (dbField.Selectable && !((dbField.Autonumber && skipAutonumbered) || (prop.Name == KeyName && skipKeyField))
                        && !(dbField.ReadOnly && (skipAutonumbered || skipKeyField)))
                    {
                        if (realList.Length > 0)
                        {
                            realList += ", ";
                        }
                        realList += fieldName;
                    }
                }
                catch (KeyNotFoundException knfe)
                {
                    // A property without a DBField entry means the two dictionaries are out of
                    // step.
                    Console.WriteLine("An error has happened when processing property='{0}'", prop.Name);
                    WTDebug.Exception2Console(knfe);
                    throw knfe;
                }
            }
            return realList;
        }

        public virtual string[] GetFieldsAsArray()
        {
            return GetFieldsAsArray(GetFieldsAsString());
        }

        public virtual string[] GetFieldsAsArray(string fieldsAsString)
        {
            // Splits only on ", ", the same separator GetFieldsAsString writes; an empty list
            // gives an empty array.
            return fieldsAsString.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <returns>
        /// Select only one entity
        /// SELECT {0} FROM {1} WHERE (({2}=@{2}));
        /// 0: list of fields as comma delimited string
        /// 1: TableName
        /// 2: KeyName
        /// </returns>
        public virtual string GetSelectQuery()
        {
            return string.Format("SELECT {0} FROM {1} WHERE (({2}=@{2}));",
                GetFieldsAsString(),
                this.TableName,
                this.KeyName);
        }

        public virtual string GetSelectAllQuery()
        {
            return "SELECT " + GetFieldsAsString() + " FROM " + this.TableName + ";";
        }

        /// <returns>Key field used in the where clause of the Select statement</returns>
        protected internal virtual string[] GetSelectParamNames()
        {
            // KeyName is treated as a one-item list, so this yields just the key name.
            return GetFieldsAsArray(KeyName);
        }

        /// <returns>
        /// INSERT INTO {0} ({1}) VALUES ({2});
        /// 0: TableName
        /// 1: List of fields to be included in insert statement
        /// 2: Wild (?) list in the length of fields to be included in insert statement
        /// </returns>
        public virtual string GetInsertQuery()
        {
            return string.Format("INSERT INTO {0} ({1}) VALUES ({2});",
                this.TableName,
                GetInsertFieldsAsString(),
                GetInsertParamWildString());
        }

        /// <returns>List of all fields used in Insert clause</returns>
        protected internal virtual string[] GetInsertParamNames()
        {
            return GetFieldsAsArray(GetInsertFieldsAsString());
        }

        protected internal virtual string GetInsertFieldsAsString()
        {
            //skip autonumbered fields, as they can not be inserted
            return GetFieldsAsString("", true);
        }

        protected string GetInsertParamWildString()
        {
            // One ? per insert field, for example 3 fields give "?, ?, ?"; with no fields the
            // VALUES list is empty.
            int fieldCount = GetFieldsAsArray(GetInsertFieldsAsString()).Length;
            if (fieldCount == 0)
            {
                return "";
            }
            string insertParamWildString = "?";
            for (int i = 1; i < fieldCount; i++)
            {
                insertParamWildString = insertParamWildString + ", ?";
            }
            return insertParamWildString;
        }

        /// <returns>
        /// DELETE FROM {0} WHERE {1}=?;
        /// 0: TableName
        /// 1: KeyName
        /// </returns>
        protected internal virtual string GetDeleteQuery()
        {
            return string.Format("DELETE FROM {0} WHERE {1}=?;",
                this.TableName,
                this.KeyName);
        }

        /// <returns>Key field used in the where clause of the Delete statement</returns>
        protected internal virtual string[] GetDeleteParamNames()
        {
            return GetFieldsAsArray(KeyName);
        }

        /// <returns>
        /// UPDATE {0} SET {1} WHERE {2}=@{2};
        /// 0: TableName
        /// 1: Field related expression as a comma delimited string
        /// 2: {2}: KeyName
        /// </returns>
        protected internal virtual string GetUpdateQuery()
        {
            return string.Format("UPDATE {0} SET {1} WHERE {2}=@{2};",
                this.TableName,
                GetUpdateFieldsAsString(),
                this.KeyName);
        }

        /// <returns>
        /// Field related expression as a comma delimited string
        /// Example ({1}): 'access_ws_no=?, access_admin_lastname=?'
        /// </returns>
        protected internal virtual string GetUpdateFieldsAsString()
        {
            // Turns "a, b" into "a=?, b=?"; with an empty field list this yields "=?", a broken
            // SET clause.
            return GetUpdateFieldsList().Replace(",", "=?,") + "=?";
        }

        /// <returns>Comma delimited string which holds list of field names for Update context</returns>
        protected internal virtual string GetUpdateFieldsList()
        {
            //skip the key field only: skipKeyField=true|skipAutonumbered=false
            return GetFieldsAsString("", false, true);
        }

        /// <returns>List of all fields used in Update clause</returns>
        protected internal virtual string[] GetUpdateParamNames()
        {
            // The key is appended last because it fills the WHERE placeholder, which comes after
            // all SET placeholders.
            return GetFieldsAsArray(GetUpdateFieldsList() + ", " + KeyName);
        }
        #endregion Query Generators

        #endregion DALs
        #endregion Methods
    }

    public class WTDataBoundWithNoAutoKeyMetaDescriptor : WTDataBoundMetaDescriptor
    {
        public WTDataBoundWithNoAutoKeyMetaDescriptor(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        /// <summary>
        /// The key field is skipped first and then appended, so it is inserted exactly once and
        /// always last, with its ? placeholder in the same position. Autonumbered fields are kept
        /// here. If no other field is selectable, the result begins with ", ".
        /// </summary>
        protected internal override string GetInsertFieldsAsString()
        {
            // include autonumbered fields and append the key field at the end
            return GetFieldsAsString("", false, true) + ", " + GetFieldsAsString(KeyName, false, false);
        }
    }

}
