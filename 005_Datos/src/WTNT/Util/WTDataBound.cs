using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Datos.WTNT.Util
{
	/// <summary>
	///  Foundation for most of OBRETIX classes.
	///  Implements I-1, I-2, I-3, I-6, I-7, I-8, I-9, I-D convention methods for an entity that is mapped onto a RDB table.
	///  Implements basic data transfer mechanisms that allow to copy data freely between entities and RDB-entity records.
	///  Also facilitates a way of conditional data transfer based on flags.
	///  
	///  The class implements InotifyPropertyChanged interface, and calls the PropertyChanged event with each property change.
	///  
	///  By overriding certain protected properties and methods inheriting classes can customize their behavior.
	/// </summary>
	public partial class WTDataBound : IWTDataBound
	{
        /// <summary>
        /// These counters are static, so they count across every instance and every type.
        /// </summary>
        public static int propSetValueCounter=0;
        public static int propSetArgExceptionCounter=0;
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// One descriptor per entity type is shared by all instances of that type.
        /// </summary>
        public static WTDataBoundMetaCache wtDataBoundMetaCache = new WTDataBoundMetaCache();
        
        #region Fundamental

        private WTDataProvider _WTDP;

        /// <summary>
        ///  The WTDataProvider object
        /// </summary>
        public static WTDataProvider GetWTDataProvider()
        {
            return WTApplication.WTDP;
        }

        public virtual WTDataProvider WTDP
        {
            get { return _WTDP; }
            set {
                _WTDP = value;
                /* Only DBMeta.WTDP==null can happen (when reading from cache) -> WTDP is synchronized to cache as well. */
                if (DBMeta != null && DBMeta.WTDP == null)
                {
                    DBMeta.WTDP = _WTDP;
                }
            } //now *every* instance has its own WTDP object
        }
        /******************************** THE NAME OF THE TABLE *************************/
        public virtual string TableName
        {
            get { return DBMeta.TableName; }
            protected set { DBMeta.TableName = value; }
        }
        public virtual string KeyName
        {
            get { return DBMeta.KeyName; }
            protected set { DBMeta.KeyName = value; }
        }
        public virtual OleDbCommand SelectCommand
        {
            get { return DBMeta.SelectCommand; }
        }
        protected virtual OleDbCommand UpdateCommand
        {
            get { return DBMeta.UpdateCommand; }
        }
        protected virtual OleDbCommand DeleteCommand
        {
            get { return DBMeta.DeleteCommand; }
        }
        protected virtual OleDbCommand InsertCommand
        {
            get { return DBMeta.InsertCommand; }
        }
        /******************************** IMPLEMENT InotifyPropertyChanged *************************/
        #region InotifyPropertyChanged
            /// <summary>
        /// Event that is fired when a the value
        /// of a property is changed for any reason.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when a value of a property is changed.
        /// This implementation just relays the protected
        /// PropertyChanged which then fires the event.
        /// This is the point that you should change if
        /// you have a different implementation.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            // A local copy keeps the null check and the call on the same delegate, even if a
            // handler unsubscribes in between.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #region I-1
        /**************** THE STATE OF THE OBJECT RELATIVE TO THE RDBM **************************/
        private DataRowState _State;
        public virtual DataRowState State
        {
            get { return _State; }
            set
            {
                _State = value;
                //If unchanged, clear the list that remembers changed properties.
                if (_State == DataRowState.Unchanged)
                    ChangedProperties.Clear();
            }
        }
        public virtual bool Changed
        {
            get { return State == DataRowState.Modified || State == DataRowState.Added; }
            // True always maps to Modified, never to Added. False maps to Unchanged.
            set{ State = value ? DataRowState.Modified : DataRowState.Unchanged; }
        }
        protected List<string> ChangedProperties { get; set; }
        private void WTDataBound_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Changed = true;
            // Every set is appended, so a property changed twice appears twice.
            ChangedProperties.Add(e.PropertyName);
        }
        #endregion
        #region I-2
        //Entity name, displayed name, etc.
        public virtual string EntityName { get; set; }
        public virtual string DisplayedName{ get; set; }
        public virtual string WTLangNameOfDisplayedName { 
            get { return EntityName; }
        }
        #endregion
        #endregion

        /*********************** COUNT RECORDS IN TABLE ********************************/
        /// <summary>
        ///  Counts rows in table
        /// </summary>
        /// <returns>Row count</returns>
        public virtual long RecordCount()
        {
            return Convert.ToInt64( /* Cast object (from field of type AUTOINCR, for instance) to long to avoid CasteInvalidOperationException */
                            WTDP.GetAllRecordsCount(GetTableName(), GetKeyName())
                          ); 
        }
        
        /*********************** ENTITY-OBJECT EXISTS IN TABLE? ********************************/
        public virtual bool Exists()
        {
            try
            {
                FillData(false);
            }
            catch (WTDataBoundException wdbe)
            {
                // Only a wrapped record-not-found maps to false, and every other failure
                // propagates. A true result also leaves the loaded values in this entity with
                // Changed reset.
                if (wdbe.InnerException is WTRecordNotFoundException)
                       return false;
                else
                    throw wdbe;
            }
            return true;
        }

        /******************************** CONSTRUCTORS *************************/

        public WTDataBound() : this(null) { }
        public WTDataBound(WTDataProvider wtdp)
        {
            // At this point DBMeta is still null, so the setter does not sync the provider.
            // Initialize_DBMetaIfNull does that next.
            this.WTDP = wtdp;
            Initialize_DBMetaIfNull();
            ChangedProperties = new List<string>();
            // ChangedProperties must already exist here, because setting Changed to false would
            // clear it. The handler is subscribed only afterwards, so this initial flag is never
            // recorded as a changed property.
            Changed = true;
            this.PropertyChanged += new PropertyChangedEventHandler(WTDataBound_PropertyChanged); //sets Changed flag						
        }
		
        /******************************** METADATA ACCESS FOR CHILD CLASSES *************************/

        private WTDataBoundMetaDescriptor _DBMeta;
        /// <summary>
        /// MetaData descriptor for WTDataBound instances of child types (note that this property is NOT static)
        /// </summary>
        public virtual WTDataBoundMetaDescriptor DBMeta
        {
            get { return _DBMeta; }
            set { _DBMeta = value; }
        }
        private void Initialize_DBMetaIfNull()
        {
            if (_DBMeta == null)
            {
                // The first instance of each type builds the descriptor and registers it, and
                // later instances share it. The virtual hooks run from the base constructor,
                // before any derived constructor body, so overrides must not rely on fields set
                // there.
                if (!wtDataBoundMetaCache.ContainsKey(this.GetType()))
                {
                    _DBMeta = InitializeDBMetaDescriptor();
                    wtDataBoundMetaCache.Register(this.GetType(), _DBMeta);
                }
                else /* MetaData instance resides in the cache */
                {
                    _DBMeta = wtDataBoundMetaCache[this.GetType()];
                    // Only a descriptor without a provider takes this instance's WTDP. After that,
                    // the first provider assigned wins for the whole type.
                    if (_DBMeta.WTDP == null)
                        _DBMeta.WTDP = wtDataBoundMetaCache[this.GetType()].WTDP = this.WTDP; //synchronize WTDP object 
                }
            }
            //else: _DBMeta instance is already initialized, and we don't have to do anything here.
        }
        protected virtual WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            // An entity may name its own descriptor class: [DBMetaDescriptor(typeof(...))].
            var own = (GalviDex.Base.DBMetaDescriptor)Attribute.GetCustomAttribute(GetType(), typeof(GalviDex.Base.DBMetaDescriptor));
            if (own != null)
                return (WTDataBoundMetaDescriptor)Activator.CreateInstance(own.DBMetaType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { wtdp }, null);
            return new WTDataBoundMetaDescriptor(wtdp);
        }
        protected virtual WTDataBoundMetaDescriptor InitializeDBMetaDescriptor()
        {
            WTDataBoundMetaDescriptor md = GetDBMetaInstance(this.WTDP);
            md.Initialize(this.GetType());
            return md; 
        }

        /******************************** INITIALIZE *************************/

        /// <summary>
        ///  Initializes an oledb Command object with database access attributes and a parameterized query.
        /// </summary>
        /// <param name="query">the parameterized sql query</param>
        /// <param name="tableName">the name of table with which parameter names can be associated</param>
        /// <param name="paramNames">descriptors for command parameters</param>
        /// <returns>oledb Command initialized with attributes and query in a static way</returns>
        protected OleDbCommand InitializeCommand(string query, string tableName, string[] paramNames)
        {
            OleDbCommand cmd = new OleDbCommand(query, WTDP.WTConnection);
            WTDP.DBMetaCfg.AddCommandParameters(cmd, tableName, paramNames);
            return cmd;

        }
        protected virtual OleDbCommand InitializeSelectCommand()
        {
            return InitializeCommand(GetSelectQuery(), GetTableName(), GetSelectParamNames());
        }

        /******************************** CLEAR CONTENT **************************/

        /// <summary>
        /// I-6: Clears entity content through a classic transfer method
        /// </summary>
        public virtual void ClearContent()
        {
            ClearContent(false);
        }
        public virtual void ClearContent(IList clearedFields)
        {
            foreach (PropertyInfo p in this.DBMeta.ORMProperties.Values)
            {
                // Fields are matched by property name. Names not in the ORM property list are
                // ignored.
                if (clearedFields.Contains(p.Name))
                {
                    p.SetValue(this, DBMeta.DBFields[p.Name].GetDefaultValue(), null);
                }
            }

        }
        /// <summary>
        /// I-6: Clear entity according to "Copyable" field flags
        /// </summary>
        /// <param name="clearNotCopyableFieldsOnly"></param>
        public virtual void ClearContent(bool clearNotCopyableFieldsOnly)
        {
            /* If clearNotCopyableFieldsOnly == true, this loop does not clear fields in the DBMetaData that are marked as "copyable"" */
            bool fieldWillBeCleared = !clearNotCopyableFieldsOnly;
            // When clearing all, every field is reset. When clearing only non-copyable fields,
            // fields marked Copyable keep their values.
            foreach (PropertyInfo p in this.DBMeta.ORMProperties.Values)
            {
                try {
                    DBField dbf = DBMeta.DBFields[p.Name];
                    //No need to call SetVal if default value is suitable for this object state (i.e when cleared all or fields is not copyable) 
                    if (fieldWillBeCleared || (!dbf.Copyable && clearNotCopyableFieldsOnly))
                    {
                        p.SetValue(this, dbf.GetDefaultValue(), null);
                    }
                }
                catch (Exception e)
                {
                    throw new WTDataBoundException(
                        string.Format("An error has occured when clearing entity {0}, relavant property=\"{1}\"",
                                    this.GetType().Name, p.Name), e);
                }                
            }
        }

        /******************************** TABLE NAME OF ENTITY RELATED TO TABLE IN RDB***********************/

        /// <summary>
        /// I-7 access to table name
        /// </summary>
        public virtual string GetTableName()
        {
            return TableName;
        }

        /******************************** KEY NAME OF ENTITY RELATED TO TABLE IN RDB***********************/
        /// <summary>
        /// I-8
        /// </summary>
        public virtual string GetKeyName()
        {
            return KeyName;
        }

        /******************************** DATA FROM RECORD TO ENTITY-OBJECT ***********************/
        
        /// <summary>
        /// I-9: Copies data from WTDataSet to entity
        /// </summary>
        protected virtual void FillDataFromWTDataSet(WTDataSet wtds)
        {
            // Only the first row of the default table is copied, and any other rows are ignored.
            FillDataFromDataRow(wtds.GetDefaultTable().Rows[0]);
        }

        /// <summary>
        /// I-9: Copies data from DataRow to entity
        /// </summary>
        public virtual void FillDataFromWTDataSet(DataRow dr)
        {
            FillDataFromDataRow(dr);
        }
        protected virtual void FillDataFromDataRow(DataRow dr)
        {
            foreach (PropertyInfo p in this.DBMeta.ORMProperties.Values)
            {
                DBField dbf=DBMeta.DBFields[p.Name];
                try
                {
                // Non-selectable fields are left untouched and keep their current value.
                if (dbf.Selectable)
                {
                    propSetValueCounter++;
                    // The column is the property name when DBFieldName is empty, otherwise the
                    // unwrapped configured name. Values are copied as they are, so DBNull into a
                    // non-nullable property raises an ArgumentException.
                    p.SetValue(this, dbf.FromDBValue(dr[dbf.DBFieldName == "" ? p.Name : DBMetaConfigReader.UnwrapFName(dbf.DBFieldName)]), null);
                }
                }catch(ArgumentException)
                {
                    propSetArgExceptionCounter++;
                    p.SetValue(this, dbf.GetDefaultValue(), null);                    
                }catch(Exception e)
                {
                    throw new WTDataBoundException(
                        string.Format("An error has occured when filling entity {0} from a DataRow, relavant property=\"{1}\"",
                                    this.GetType().Name, p.Name), e);                                     
                }
            }
        }

        
        /// <summary>
        /// I-1: Initializes entity from DB
        /// </summary>
        /// <param name="beQuiet"> Execute select command and fill fields without throwing exceptions</param>
        public virtual void FillData(bool beQuiet = false)
        {
            try
            {
                AssignValuesToSelectParameters();
                using(WTDataSet wtds=WTDP.OpenDataset(SelectCommand))
                {
				    if (wtds.IsEmpty())
				    {
				        // In quiet mode a missing record resets every field to its default instead
				        // of throwing.
				        if (beQuiet)
                                ClearContent();
				        else throw new WTRecordNotFoundException(GetType().Name + ": No active entity is found for the given arguments");
				    }
				    else{
					    FillDataFromWTDataSet(wtds);
				    }
				    // This runs after every property set, including the ClearContent branch,
				    // because those sets may raise PropertyChanged and mark the entity as changed.
				    // Resetting here leaves a freshly loaded entity Unchanged with an empty
				    // ChangedProperties.
				    this.Changed = false;
                }
			}
            catch (WTDataBoundException wdbe)
            {
                // The command text is logged before the already-wrapped exception is passed on
                // unchanged.
                log.Debug("FillData() failed for {0}",  Diag.OleDbCommand2String(SelectCommand));
                throw wdbe;
            }
			catch (Exception ee)
			{
                log.Debug("FillData() failed for {0}\n\tInner exception:\n\t{1}\n\tcaused by: {2}",  Diag.OleDbCommand2String(SelectCommand), ee.Message, this.ToString());
				// Any other failure, including record-not-found, reaches the caller wrapped in
				// WTDataBoundException.
				throw new WTDataBoundException(GetType().Name + ": An error while getting an active entity has occured", ee);
			}
		}

		/******************************** SELECT RECORDS INTO A WTDATASET FOR FURTHER PROCESSING *********************/
		/// <summary>
		/// Generate a query that selects all records in table with num keyname and text fields and display these data
		/// to the user in a combo box.
		/// </summary>
		/// <returns>select query</returns>
		public virtual string GetSelectAllQuery()
		{
            return "SELECT " + DBMeta.GetFieldsAsString() + " FROM " + GetTableName() + ";";
        }
        [Obsolete("Moved to WTDataBoundMetaDescriptor")]
		public virtual string GetSelectQuery()
		{
            return DBMeta.GetSelectQuery();
		}
        [Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected virtual string[] GetSelectParamNames()
		{
            // The key name yields a one-element parameter-name array.
            return GetFieldsAsArray(GetKeyName());
        }
        public static string[] NoParams()
        {
            return new string[] { };
        }
		protected virtual void AssignValuesToSelectParameters()
		{
            AssignValueToCommandParameter(SelectCommand, GetKeyName());
            
        }
        protected void AssignValueToCommandParameter(OleDbCommand cmd, string paramName, Object value)
        {
            // The configured name is unwrapped so it matches the parameter name. A command without
            // that parameter is left unchanged.
            paramName = DBMetaConfigReader.UnwrapFName(paramName);
            if (cmd.Parameters.Contains(paramName))               
                cmd.Parameters[paramName].Value = value;
        }
        /// <summary>
        /// Assign a value of a given property, or field, of this object to a query parameter.
        /// </summary>
        protected void AssignValueToCommandParameter(OleDbCommand cmd, string paramName)
        {
            AssignValueToCommandParameter(cmd,  paramName,  this.GetFieldOrPropertyValueByName(paramName));
        }

        /// <summary>
        /// Get property or field object by name
        /// </summary>
        public Object GetFieldOrPropertyValueByName(string name)
        {
            return GetFieldOrPropertyValueByName(this, name);
        }
        public static Object GetFieldOrPropertyValueByName(Object o, string name)
        {
            // Public fields are looked up before properties, so a field and a property with the
            // same name resolve to the field.
            FieldInfo fi = o.GetType().GetField(name);
            if (fi == null)
            {
                PropertyInfo pi = o.GetType().GetProperty(name);
                if (pi == null)
                    throw new WTDataBoundException(string.Format("GetFieldOrPropertyValueByName: No field or property is found with Name={0}", name));
                return pi.GetValue(o, null);
            }
            else
                return fi.GetValue(o);
        }
        public static void SetFieldOrPropertyValueByName(Object o, string name, Object value)
        {
            FieldInfo fi = o.GetType().GetField(name);
            if (fi == null)
            {
                PropertyInfo pi = o.GetType().GetProperty(name);
                if (pi == null)
                    throw new WTDataBoundException(string.Format("SetFieldOrPropertyValueByName: No field or property is found with Name={0}", name));
                pi.SetValue(o, value, null);
            }
            else
                fi.SetValue(o, value);
        }
        public void SetFieldOrPropertyValueByName(string name, Object value)
        {
            SetFieldOrPropertyValueByName(this,name,value);
        }

        /******************************** UPDATE ENTITY RECORD IN RDB***********************/

        /// <summary>
        /// I-2 Write entity data into table .
        /// </summary>
        /// <returns> number of affected records </returns>
        #region UPDATE

        [Obsolete("Migrated to WTDataBoundMetaDescriptor")]
		protected virtual string GetUpdateQuery()
		{
            return string.Format("UPDATE {0} SET {1} WHERE {2}=@{2};", GetTableName(), GetUpdateFieldsAsString(), GetKeyName());
         }
        [Obsolete("Migrated to WTDataBoundMetaDescriptor")]
        protected virtual string GetUpdateFieldsAsString()
        {
            // For example, "A, B, C" becomes "A=?, B=?, C=?". The separator is replaced and a
            // final "=?" is appended for the last field.
            return GetUpdateFieldsList().Replace(",", "=?,") + "=?";
        }
        [Obsolete("Migrated to WTDataBoundMetaDescriptor")]
		protected virtual string GetUpdateFieldsList()
		{
            return DBMeta.GetUpdateFieldsList();
		}
        [Obsolete("Migrated to WTDataBoundMetaDescriptor")]
		protected virtual string[] GetUpdateParamNames()
		{
            return DBMeta.GetUpdateParamNames();
		}
		protected virtual void AssignValuesToUpdateParameters()
		{
            AssignValuesToCommandParameters(UpdateCommand);
			//Assigns key parameter value---this code overrides key parameter value from the entity's list of fields.
            AssignValueToCommandParameter(UpdateCommand, GetKeyName());//Not ordered as the rest
		}
		public virtual int DBUpdate()
		{
			int affected= 0;
			try
			{
				AssignValuesToUpdateParameters();
                affected = WTDP.ExecuteNonQuery(UpdateCommand);
			}
			catch(Exception e)
			{
				throw new WTDataBoundException(string.Format("DBUpdate() failed for {0}\n\tInner exception:\n\t{1}",Diag.OleDbCommand2String(UpdateCommand),e.Message),e);
			}
            // Changed stays true only when no row was updated. When at least one row was updated
            // it becomes false, which sets State to Unchanged and clears ChangedProperties.
            Changed &= (affected == 0);
            return affected;
		}
        #endregion

        /******************************** INSERT RECORD IN RDB***********************/

		/// <summary>
        /// I-3 Performs the DB update regardless of the contents of Changed flag or State variable. 
        /// </summary>
        /// <returns>
        /// 0: no record was updated, a new record was inserted for some reason.
        /// &gt; 0: updated record count 
        /// &lt;0: unspecified error
        /// </returns>
        /// <exception cref="WTDataBoundException">if foreign key exception occurred</exception>
        public virtual int DBUpdateOrInsert()
        {
            // The update is tried first. Only zero updated rows leads to an insert, and the
            // insert's own affected count is not checked before 1 is returned.
            int affected = DBUpdate();
            if (affected > 0)
                return affected;
            try
            {
                DBInsert();
            }
            catch (InvalidOperationException de)
            {
                throw de;
            }
            return 1;
        }

        /// <summary>
        /// I-D: Delete record
        /// </summary>
        /// <returns>the number of affected records</returns>
        #region Delete
		
        [Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected virtual string GetDeleteQuery()
		{
            return DBMeta.GetDeleteQuery();
		}

        [Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected virtual string[] GetDeleteParamNames()
		{
            return GetFieldsAsArray(GetKeyName());
        } 
		
		protected virtual void AssignValuesToDeleteParameters()
		{
            // Deletion matches on the key value only.
            AssignValueToCommandParameter(DeleteCommand, GetKeyName());
		}

		public virtual int DBDelete()
		{
			// fills the parameters
			AssignValuesToDeleteParameters();
			// Child rows declared with [ChildRelation(..., DeleteChild = true)] go with the entity.
			foreach (GalviDex.Base.ChildRelation child in GetType().GetCustomAttributes(typeof(GalviDex.Base.ChildRelation), true))
				if (child.DeleteChild)
					WTDP.ExecuteNonQuery("DELETE FROM " + child.ChildTable + " WHERE " + child.ForeignKey + "=?;", new[] { child.ForeignKey }, GetKeyValue());
			return WTDP.ExecuteNonQuery(DeleteCommand);
		}

		public virtual void DBDeleteAll()
		{
			// This removes every row in the table and runs directly on the connection rather than
			// through WTDP.ExecuteNonQuery.
			OleDbCommand cmd=new OleDbCommand("DELETE * FROM " + GetTableName() + ";", WTDP.WTConnection);
			cmd.ExecuteNonQuery();
		}
		#endregion

        /******************************** GENERATING FIELD CONTENTS AND PLACEHOLDER '?' PATTERN STRINGS **************/
		#region this
		[Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected virtual string GetInsertFieldsAsString()
		{
            return GetFieldsAsString("", true);
        }
        [Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected virtual string GetInsertQuery()
		{
            return DBMeta.GetInsertQuery();
        }

        [Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected virtual string[] GetInsertParamNames()
		{
            return GetFieldsAsArray(GetInsertFieldsAsString());
		}

        protected virtual void AssignValuesToInsertParameters()
		{
            AssignValuesToCommandParameters(InsertCommand);
			//Assigns key parameter value
            AssignValueToCommandParameter(InsertCommand, GetKeyName());
        }
        protected virtual void SetKeyValue(Object value)
        {
            this.SetFieldOrPropertyValueByName(GetKeyName(), value);
        }
        protected virtual Object GetKeyValue()
        {
            return this.GetFieldOrPropertyValueByName(GetKeyName());
        }
        #endregion

        /******************************** DATA FROM ENTITY-OBJECT TO RECORD *********************/
        #region I-6
        public virtual long DBInsert()
		{
			// The affected count from the insert is dropped here, and only the key is returned.
			return DBInsert(out _);
		}
        public virtual long DBInsert(out int affected)
        {
            AssignValuesToInsertParameters();
            try
            {
                affected = WTDP.ExecuteNonQuery(InsertCommand);
            }
            catch (Exception e)
            {
                throw new WTDataBoundException(string.Format("DBInsert(out int affected) failed for {0}\n\tInner exception:\n\t{1}", Diag.OleDbCommand2String(InsertCommand), e.Message), e);
            }
            // The returned key is read from the entity property after the insert. String keys
            // always yield 0, and other key types are converted to long.
            Object keyValue=GetKeyValue();
            if (keyValue is String)
                return 0L;
            else 
				return Convert.ToInt64(keyValue);
        }


		protected virtual void AssignValuesToCommandParameters(OleDbCommand cmd)
		{
            String fName = "";
            DBField dbf=null;
			foreach (PropertyInfo p in this.DBMeta.ORMProperties.Values) 
            {
                try
                {
                    dbf = DBMeta.DBFields[p.Name];
                    // This uses the same column-name rule as FillDataFromDataRow, so reads and
                    // writes match the same parameters.
                    fName = dbf.DBFieldName == "" ? /* Default: field name = property name*/p.Name : /* User configured: */ DBMetaConfigReader.UnwrapFName(dbf.DBFieldName);
                    // Properties without a matching parameter in this command are skipped, so one
                    // loop serves insert, update and select.
                    if (cmd.Parameters.Contains(fName))
                    {
                            Object oo = dbf.ToDBValue(p.GetValue(this, null));
                            // Null and empty byte arrays are both written as DBNull.
                            cmd.Parameters[fName].Value = (oo == null || (oo is byte[] && (oo as byte[]).Length == 0)) ? System.DBNull.Value : oo;
                    }
                }
                catch (Exception e)
                {
                    throw new WTDataBoundException(
                        string.Format("An error has occured when assigning values to command parameters for entity {0}, relavant property name=\"{1}\", command=\"{2}\"",
                                    GetType().Name, p.Name, cmd.CommandText), e);
                 }
            }
		}
        #endregion
        /******************************** QUERY GENERATION for fields/placeholders in DML commands ********************/
        #region GetFieldsAsString

        /// <summary>
        /// Returns a string of comma-separated fields of an entity.
        /// </summary>
        /// <returns>string of format "field0, field1, ..., fieldN"</returns>
        [Obsolete("Migrated to WTDataBoundMetaDescriptor")]
        public virtual string GetFieldsAsString()
        {
			return GetFieldsAsString("", false);
        }
        /// <summary>
        /// If singleFieldName is not empty, returns it. 
        /// Else returns comma seprated list of all instance fields. 
        /// If autonum is false, does not return AUTONUMBER type field.
        /// </summary>
        /// <returns>Contructed string</returns>
        [Obsolete("Migrated to WTDataBoundMetaDescriptor")]
        public virtual string GetFieldsAsString(string theOnlyFieldToBeProcessed, bool skipAutonumbered)
        {
            return DBMeta.GetFieldsAsString(theOnlyFieldToBeProcessed, skipAutonumbered);
        }
        /// <summary>
        ///  Same as above, but returns a string array of fieldnames.
        /// </summary>
        public virtual string[] GetFieldsAsArray()
        {
			return GetFieldsAsArray(GetFieldsAsString());
        }
        public virtual string[] GetFieldsAsArray(string fieldsAsString)
        {
            // This splits only on comma plus space. For example, "A, B" gives two names, while
            // "A,B" stays a single entry.
            return fieldsAsString.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
        }

		/// <summary>
		/// Required by fieldstring.
		/// </summary>
		protected string GetInsertParamWildString()
		{			
			// For example, three insert fields give "?, ?, ?", and no fields give an empty string.
			int fieldCount=GetFieldsAsArray(GetInsertFieldsAsString()).Length;
			if (fieldCount==0) 
                return "";
			string result="?";
			for (int i=1; i<fieldCount; i++)
				result += ", ?";
			return result;
		}
		#endregion

        public virtual void PrepareThisForCopy()
		{
            // Preparing a copy clears only the fields not marked Copyable.
            ClearContent(true);
		}
        #region GetLastKey
        
        /// <summary>
        ///  Command that selects the last key used as a primary key for records in the table.
        /// </summary>
        protected OleDbCommand GetLastKeyCommand()
        {
            // The key column and table name are concatenated into the SQL text, and the result
            // column is named LastKey.
            return new OleDbCommand("SELECT Max(" + GetKeyName() + ") AS LastKey FROM " + GetTableName() + ";", WTDP.WTConnection);           
        }
        public virtual int GetLastKey()
        {
             return GetLastKey(GetLastKeyCommand());
        }
        public virtual int GetLastKey(bool raiseExceptionIfNotFound)
        {
            return GetLastKey(GetLastKeyCommand(), raiseExceptionIfNotFound);
        }
        public virtual int GetLastKey(OleDbCommand cmd)
        {
            // Without an explicit flag, an empty table throws instead of returning 0.
            return GetLastKey(cmd, true); 
        }
        /// <summary>
        ///  The last key used as a primary key for records in a table.
        /// </summary>
        /// <param name="cmd">the command object that should contain a connection to specific table</param>
        /// <param name="raiseExceptionIfNotFound">if false, returns 0 instead of throwing an exception</param>
        /// <returns>the maximum key, 0 if no records found</returns>
        public virtual int GetLastKey(OleDbCommand cmd, bool raiseExceptionIfNotFound)
        {
            using (WTDataSet dset = WTDP.OpenDataset(cmd))
            {
                // MAX over an empty table returns one row holding NULL, so both an empty set and
                // DBNull mean no records.
                if (dset.IsEmpty() || dset.GetDefaultTable().Rows[0][0] == DBNull.Value /* IsNull() calls not supported by MS A-C driver... */)
                {
                    if (raiseExceptionIfNotFound)
                        throw new WTRecordNotFoundException(string.Format("No records found.", this));
                    else return 0;
                }
                // This conversion throws if the maximum key does not fit in an int.
                return Convert.ToInt32(dset.GetDefaultTable().Rows[0][0]);
            }
        }
        #endregion

		public virtual bool IsBLOBSizeAcceptable(string BLOBName, String filter)
		{
			int TOO_BIG_FOR_BLOB = WTConst.WTOLE_BLOBMaxSize;
			// The entity must implement IHasBLOBMember, otherwise this cast throws.
			IHasBLOBMember bx = (IHasBLOBMember)this;
			// TOO_BIG_FOR_BLOB is passed to BLOBLenDataSet together with the optional filter.
			using (WTDataSet wtds = WTDataSet.BLOBLenDataSet(WTDP, TableName, BLOBName,
			                                bx.BLOBDescriptionName1, bx.BLOBDescriptionName2, TOO_BIG_FOR_BLOB,
                                            filter))
			{
			    // Any returned row makes the result false, whether or not the user chooses to view
			    // the list.
			    if (!wtds.IsEmpty())
			    {
			    	if (bx.DisplayingOfAllBLOBEntriesRequested()) //like, 'Do you wish to see your pics?'
				        foreach (DataRow irow in wtds.GetRows())
					        if (!bx.DisplayOneBLOBEntry(irow)) break;
			        return false;
			    }
                else
                    return true;
			}
			
		}
		public virtual bool DisplayingOfAllBLOBEntriesRequested()
		{
			WTLanguage wtl = WTLanguage.GetInstance("WTT");
			// Message 90 is used with an English fallback text, and only an OK answer counts as
			// yes.
			return (WTForms.ShowResultMessageBox(TableName + "\n\n" +  wtl.GetMsgSafe(90, "There may be problems with the size of pictures in the database.\r\n\r\nList those pictures?"), wtl) == DialogResult.OK);
		}
		public virtual bool DisplayOneBLOBEntry(DataRow drow)
		{
			IHasBLOBMember bx = (IHasBLOBMember)this;
			WTLanguage wtl = WTLanguage.GetInstance("WTT");
			// Each entry shows the table name and the two description fields, followed by message
			// 92.
			return (WTForms.ShowResultMessageBox(String.Format("{0}: {1}/{2}\n\n{3}", TableName, 
			        WTDataProvider.GetFieldValueAsString(drow, bx.BLOBDescriptionName1), 
			        WTDataProvider.GetFieldValueAsString(drow, bx.BLOBDescriptionName2), 
			        wtl.GetMsgSafe(92, "Display more records?")
                ), wtl) == DialogResult.OK);
		}

		public virtual string BLOBDescriptionName1 {get { return "Name1";}}
		public virtual string BLOBDescriptionName2 {get { return "Name2";}}
	}
}
