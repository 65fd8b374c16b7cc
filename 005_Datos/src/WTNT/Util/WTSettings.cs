namespace Datos.WTNT.Util
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;

    /// <summary>
    ///  Base Class for Setting classes
    /// </summary>
    public abstract class WTSettings : INotifyPropertyChanged, ISettingsContainer
    {
        #region Fields

        /// <summary> List of integer settings </summary>
        protected List<string> SettingListL;

        /// <summary> List of string settings </summary>
        protected List<string> SettingListC;

        /// <summary> List of boolean settings </summary>
        protected List<string> SettingListB;

        #endregion

        /// <summary>
        /// Additional stuff to enable change tracking
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        /// <summary>
        /// Settings table name
        /// </summary>
        protected abstract string TableName { get; }

        /// <summary>
        /// If true, SettingsTable has user reference
        /// </summary>
        protected abstract bool UserDependent { get; }

        /// <summary>
        /// Returns the string expression, which is identified AppSetting or UserSetting table
        /// </summary>
        protected abstract string Mode { get; }

        /// <summary>
        /// Gets the registry path.
        /// </summary>
        /// <value>The registry path.</value>
        protected abstract string SettingRoot { get; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="WTSettings"/> class.
        /// </summary>
        public WTSettings()
        {
            // Each list holds property names of the runtime type. Those names are also the
            // registry value names and the key written to the Mode column, so renaming a property
            // separates it from its stored value.
            SettingListB = new List<string>();
            SettingListC = new List<string>();
            SettingListL = new List<string>();

            // GetType returns the most derived type, so properties declared in the subclass are
            // found here even though this runs in the base constructor.
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                switch (pi.PropertyType.ToString())
                {
                    // Nullable and plain bool both go to the B list and are read and written
                    // through the ValB column.
                    case "System.Nullable`1[System.Boolean]":
                    case "System.Boolean":
                        SettingListB.Add(pi.Name);
                        break;

                    case "System.String":
                        SettingListC.Add(pi.Name);
                        break;

                    // Every other property type, including int, short and double, lands in the L
                    // list and uses the ValL column.
                    default:
                        SettingListL.Add(pi.Name);
                        break;
                }
            }
        }

        #region Methods

        /// <summary>
        /// checks if a setting is stored in the DB
        /// </summary>
        /// <param name="settingName"></param>
        /// <returns></returns>
        public bool SettingExists(string settingName)
        {
            try
            {
                // Uses the raw value so the check needs no matching property. Only a missing
                // registry value counts as absent, and no database query is made.
                GetSetting(settingName, false);
                return true;
            }
            catch (WTItemNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the if requested setting exists, else the defaultValue is returned
        /// </summary>
        /// <param name="SettingName">settinf name</param>
        /// <param name="defaultValue">defaultvalue</param>
        public object GetSetting(string SettingName, object defaultValue)
        {
            try
            {
                // Returns the raw registry value without conversion; only a missing value yields
                // defaultValue.
                return GetSetting(SettingName, false);
            }
            catch (WTItemNotFoundException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Returns the value of requested setting
        /// </summary>
        protected object GetSetting(string SettingName, bool castResult = true)
        {
            // The registry under SettingRoot is the working store; the database is only touched by
            // ReRead, WriteToDB and DBRemoveAll.
            object ret = WTDataExchange.GetRegistry(SettingRoot, SettingName);

            if (ret == null)
            {
                // Callers catch this exception type to substitute their default; any other failure
                // propagates to them.
                throw new WTItemNotFoundException(string.Format("Setting value is not found: {0}", SettingName));
            }

            if (castResult)
            {
                // The target type comes from the property with the same name, matched
                // case-insensitively. DeclaredOnly limits the lookup to properties declared on the
                // runtime type itself, not inherited ones.
                PropertyInfo pi = this.GetType().GetProperty(SettingName, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.IgnoreCase);

                switch (pi.PropertyType.ToString())
                {
                    case "System.Nullable`1[System.Int16]":
                    case "System.Int16":
                        // Each branch returns a boxed value of exactly this type, which the typed
                        // getters below unbox with a direct cast.
                        return Convert.ToInt16(ret);

                    case "System.Nullable`1[System.Int]":
                    case "System.Int":
                    case "System.Nullable`1[System.Int32]":
                    case "System.Int32":
                        return Convert.ToInt32(ret);

                    case "System.Nullable`1[System.Double]":
                    case "System.Double":
                        return Convert.ToDouble(ret);

                    case "System.String":
                        return Convert.ToString(ret);

                    case "System.Nullable`1[System.Boolean]":
                    case "System.Boolean":
                        return Convert.ToBoolean(ret);

                    default:
                        return ret.ToString();
                }
            }
            else
            {
                return ret;
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Sets the setting.
        /// </summary>
        /// <param name="SettingName">Name of the setting.</param>
        /// <param name="Value">The value.</param>
        public void SetSetting(string SettingName, object Value)
        {
            // A null value deletes the registry entry, so later reads raise
            // WTItemNotFoundException and the getters fall back to their defaults.
            if (Value == null)
            {
                WTDataExchange.RemoveRegistryValue(SettingRoot, SettingName);
            }
            else
            {
                WTDataExchange.SetRegistry(SettingRoot, SettingName, Value);
            }
            // Raised on every call, including a removal or an unchanged value.
            OnPropertyChanged(SettingName);
        }

        /// <summary>
        /// Returns the value of a setting  corresponding to the given column name, which is string.
        /// </summary>
        /// <param name="SettingName">Name of requested setting </param>
        /// <param name="DefaultValue">Default value, if requested setting cannot be found</param>
        /// <returns></returns>
        public string GetStringSetting(string SettingName, string DefaultValue)
        {
            try
            {
                return (string)GetSetting(SettingName, true);
            }
            catch (WTItemNotFoundException)
            {
                return DefaultValue;
            }
        }

        /// <summary>
        /// Returns the value of a setting  corresponding to the given column name, which is string.
        /// </summary>
        /// <param name="SettingName">Name of requested setting </param>
        /// <returns></returns>
        public string GetStringSetting(string SettingName)
        {
            try
            {
                return (string)GetSetting(SettingName, true);
            }
            catch (WTItemNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the value of a setting  corresponding to the given column name, which is integer.
        /// </summary>
        /// <param name="SettingName">Name of requested setting</param>
        /// <param name="DefaultValue">Default value, if requested setting cannot be found</param>
        /// <returns></returns>
        public int GetIntSetting(string SettingName, int DefaultValue)
        {
            try
            {
                // Only a missing value returns the default; a stored value that Convert cannot
                // turn into a number throws instead.
                return (int)GetSetting(SettingName, true);
            }
            catch (WTItemNotFoundException)
            {
                return DefaultValue;
            }
        }

        /// <summary>Returns the value of a setting  corresponding to the given column name, which is integer.</summary>
        /// <param name="SettingName">Name of requested setting</param>
        /// <returns></returns>
        public int? GetIntSetting(string SettingName)
        {
            try
            {
                return (int)GetSetting(SettingName, true);
            }
            catch (WTItemNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the value of a setting  corresponding to the given column name, which is integer.
        /// </summary>
        /// <param name="SettingName">Name of requested setting</param>
        /// <returns></returns>
        public short? GetShortSetting(string SettingName)
        {
            try
            {
                return (short)GetSetting(SettingName, true);
            }
            catch (WTItemNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the value of a setting  corresponding to the given column name, which is integer.
        /// </summary>
        /// <param name="SettingName">Name of requested setting</param>
        /// <param name="DefaultValue">Default value, if requested setting cannot be found</param>
        /// <returns></returns>
        public short GetShortSetting(string SettingName, short DefaultValue)
        {
            try
            {
                // Using Convert instead of unboxing accepts any numeric type GetSetting returns,
                // but a stored 40000 does not fit Int16 and throws OverflowException.
                return Convert.ToInt16(GetSetting(SettingName, true));
            }
            catch (WTItemNotFoundException)
            {
                return DefaultValue;
            }
        }

        /// <summary>
        /// Returns the value of a setting  corresponding to the given column name, which is double.
        /// </summary>
        /// <param name="SettingName">Name of requested setting</param>
        /// <param name="DefaultValue">Default value, if requested setting cannot be found</param>
        /// <returns></returns>
        public double GetDoubleSetting(string SettingName, double DefaultValue)
        {
            try
            {
                return (double)GetSetting(SettingName, true);
            }
            catch (WTItemNotFoundException)
            {
                return DefaultValue;
            }
        }

        /// <summary>
        /// Returns the value of a setting  corresponding to the given column name, which is boolean.
        /// </summary>
        /// <param name="SettingName">Name of requested setting</param>
        /// <param name="DefaultValue">Default value, if requested setting cannot be found</param>
        /// <returns></returns>
        public bool GetBooleanSetting(string SettingName, bool DefaultValue)
        {
            try
            {
                return (bool)GetSetting(SettingName, true);
            }
            catch (WTItemNotFoundException)
            {
                return DefaultValue;
            }
        }

        /// <summary>
        /// Deletes all settings.
        /// </summary>
        /// <param name="wtdp">WTDataProvider object</param>
        public void DBRemoveAll(WTDataProvider wtdp, int AppUserId)
        {
            // Rows are filtered by AppUserId only when the table holds per-user rows.
            string strUDepFilter = UserDependent ? string.Format(" WHERE AppUserId = {0}", AppUserId) : "";
            wtdp.ExecuteNonQuery(string.Format("DELETE * FROM {0}", TableName) + strUDepFilter);
        }

        /// <summary>
        /// Returns the select query as string
        /// </summary>
        /// <param name="FieldName">Name of the column in settings table</param>
        /// <param name="SettingType">C, L or B(first character of field) </param>
        /// <returns></returns>
        protected virtual string GetSelectQuery(string FieldName, string SettingType)
        {
            // Example: TrackParts in AppSettings gives SELECT [ValB] AS [TrackParts] FROM
            // [AppSettings] WHERE Setting = "TrackParts". The alias lets the dataset read the
            // value by the setting name.
            return string.Format("SELECT [Val{2}] AS [{0}] FROM [{1}] WHERE {3} = \"{0}\"", FieldName, TableName, SettingType, Mode);
        }

        /// <summary>
        /// Rereads settings
        /// </summary>
        public void ReRead(WTDataProvider wtdp, int AppUserId)
        {
            // Clears the registry first, so if a query fails midway the settings not yet read stay
            // removed instead of keeping earlier values.
            Flush();

            // Begins with AND because it is appended after the WHERE clause built by
            // GetSelectQuery.
            string strUDepFilter = UserDependent ? string.Format(" AND AppUserId = {0}", AppUserId) : "";

            foreach (string settingName in SettingListB)
            {
                using (WTDataSet ds = wtdp.OpenDataset(GetSelectQuery(settingName, "B") + strUDepFilter))
                {
                    if (!ds.IsEmpty()) 
                    {
                        SetSetting(settingName, ds.GetFieldValueAsBool(settingName)); 
                    }
                    else
                    {
                        // With no row in the table the registry value is removed, so the property
                        // getter's default applies.
                        SetSetting(settingName, null); 
                    }

                }
            }

            foreach (string settingName in SettingListC)
            {
                using (WTDataSet ds = wtdp.OpenDataset(GetSelectQuery(settingName, "C") + strUDepFilter))
                {
                    if (!ds.IsEmpty()) 
                    {
                        SetSetting(settingName, ds.GetFieldValueAsString(settingName));
                    }
                    else
                    {
                        SetSetting(settingName, null); 
                    }
                }
            }

            foreach (string settingName in SettingListL)
            {
                using (WTDataSet ds = wtdp.OpenDataset(GetSelectQuery(settingName, "L") + strUDepFilter))
                {
                    if (!ds.IsEmpty())
                    {
                        // Read as int whatever the property's declared type is.
                        SetSetting(settingName, ds.GetFieldValueAsInt(settingName));
                    }
                    else
                    {
                        SetSetting(settingName, null);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <param name="WTDP">The WTDP.</param>
        /// <param name="viewName">Name of the view.</param>
        /// <param name="selectQuery">The select query.</param>
        protected void CreateView(WTDataProvider WTDP, string viewName, string selectQuery)
        {
            // CREATE VIEW fails when the name is already taken, so the old view is dropped first;
            // between the two statements the view does not exist.
            if (WTDP.ViewExists(viewName))
            {
                WTDP.ExecuteNonQuery("DROP VIEW " + viewName);
            }

            WTDP.ExecuteNonQuery(string.Format("CREATE VIEW {0} as {1}", viewName, selectQuery));
        }

        /// <summary>
        /// Writes current user settings to the DB
        /// </summary>
        public void WriteToDB(WTDataProvider wtdp, int AppUserId)
        {
            // Each list is written against its own ValB, ValC or ValL column.
            WriteSettingList(wtdp, AppUserId, SettingListB, "B");
            WriteSettingList(wtdp, AppUserId, SettingListC, "C");
            WriteSettingList(wtdp, AppUserId, SettingListL, "L");
        }

        private void WriteSettingList(WTDataProvider wtdp, int AppUserId, List<string> settingList, string settingType)
        {
            object settingValue = null;

            string strUDepFilter = UserDependent ? string.Format(" AND AppUserId = {0}", AppUserId) : "";

            foreach (string settingName in settingList)
            {
                try
                {
                    // Reads the registry directly, so property-level fallbacks such as default
                    // header captions do not apply. Only a missing value is treated as null below;
                    // any other failure propagates and leaves the stored row in place.
                    settingValue = GetSetting(settingName);
                }
                catch (WTItemNotFoundException)
                {
                    settingValue = null;
                }

                if (settingValue == null)
                {
                    // A missing setting deletes its row instead of storing an empty value.
                    wtdp.ExecuteNonQuery(GetDeleteQuery(settingName) + strUDepFilter);
                }
                else
                {
                    // The select only decides whether a row already exists, which chooses between
                    // UPDATE and INSERT.
                    using (WTDataSet ds = wtdp.OpenDataset(GetSelectQuery(settingName, settingType) + strUDepFilter))
                    {
                        // The value is passed as the @SettingVal parameter rather than being
                        // formatted into the SQL text.
                        wtdp.ExecuteNonQuery
                        (
                            GetUpdateOrInsertQuery(settingName, settingType, AppUserId, !ds.IsEmpty(), strUDepFilter),
                            new string[] { "@SettingVal" }, new object[] { settingValue }
                        );
                    }
                }
            }
        }

        private string GetUpdateOrInsertQuery(string FieldName, string settingType, int AppUserId, bool dataExists, string uDepFilter)
        {
            // INSERT carries AppUserId in its VALUES list, so only UPDATE needs the user filter
            // appended.
            if (!dataExists)
            {
                return GetInsertQuery(FieldName, settingType, AppUserId);
            }
            else
            {
                return GetUpdateQuery(FieldName, settingType) + uDepFilter;
            }
        }

        /// <summary>
        /// Returns the update query
        /// </summary>
        /// <param name="FieldName">Name of the column in settings table</param>
        /// <param name="settingType">C, L or B(first character of field)  </param>
        /// <returns></returns>
        protected virtual string GetUpdateQuery(string FieldName, string settingType)
        {
            return string.Format("UPDATE [{1}] SET [Val{2}] = @SettingVal WHERE [{3}] = \"{0}\"", FieldName, TableName, settingType, Mode);
        }

        /// <summary>
        /// Returns the insert query
        /// </summary>
        /// <param name="FieldName">Name of the column in settings table</param>
        /// <param name="settingType">C, L or B(first character of field)  </param>
        /// <returns></returns>
        protected virtual string GetInsertQuery(string FieldName, string settingType, int AppUserId)
        {
            string strUAppId1 = UserDependent ? "[AppUserId], " : "";
            string strUAppId2 = UserDependent ? AppUserId.ToString() + ", " : "";

            // Example without user dependency: INSERT INTO [AppSettings] ([Setting], [ValL])
            // VALUES("TrackMode", @SettingVal). With user dependency and AppUserId 7,
            // "[AppUserId], " and "7, " are placed in front of the column and value lists.
            return string.Format("INSERT INTO [{0}] ({1}[{2}], [Val{3}]) VALUES({4}\"{5}\", @SettingVal)",
                TableName, strUAppId1, Mode, settingType, strUAppId2, FieldName);
        }

        /// <summary>
        /// Returns the delete query
        /// </summary>
        /// <param name="FieldName">Name of the column in settings table</param>
        /// <returns></returns>
        protected virtual string GetDeleteQuery(string FieldName)
        {
            return string.Format("DELETE [{1}].* FROM [{1}] WHERE [{2}] = \"{0}\"", FieldName, TableName, Mode);
        }

        /// <summary>
        /// Flushes the existing settings 
        /// </summary>
        protected void Flush()
        {
            // Every setting goes through SetSetting, so each removal also raises PropertyChanged.
            foreach (string settingName in SettingListB)
            {
                SetSetting(settingName, null);
            }
            foreach (string settingName in SettingListC)
            {
                SetSetting(settingName, null);
            }
            foreach (string settingName in SettingListL)
            {
                SetSetting(settingName, null);
            }
        }

        #endregion
    }

}
