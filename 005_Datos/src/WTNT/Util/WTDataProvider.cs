/*
 * Builds Jet OLE DB connection strings from a data file, a system database, a user and a password,
 * and opens them through one shared OleDbConnection. OpenConnection(username) adds a retry loop
 * that can show a login dialog and stores the working string in the current user's registry.
 * Queries are filled through OleDbDataAdapter into WTDataSet objects, and the table-building path
 * funnels into OpenDataset(OleDbCommand). Version, date, language and the metadata reader are read
 * on demand from the connection and then cached in fields. Static helpers read typed values from
 * the first row of the "WTTable" table, convert image blobs through WTComp and inspect schema
 * tables.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTNT.Util;
using Microsoft.Win32;

#endregion

namespace Datos.WTNT.Util {
    /// <summary>
    ///     Provide means for managing WT! data being in databases and vice-versa.
    /// </summary>
    public partial class WTDataProvider : ConnectionData,
                                  IDisposable {
        /// <summary>
        /// Value name under the HKCU key, used both to read an override string and to save the
        /// string that last opened.
        /// </summary>
        private const string CONN_STRING_REGISTRY_KEYNAME = "OleDBConnectionString";

        /// <summary>
        /// Shared by every query method; the logon methods replace its ConnectionString before
        /// opening.
        /// </summary>
        public OleDbConnection WTConnection;

        /// <summary>
        /// Stays null until DBMetaCfg is first read, and is then reused for the life of the
        /// provider.
        /// </summary>
        private DBMetaConfigReader _DBMetaCfg;
        private Version _Version;
        private DateTime _DBDate;
        private string _Language;
        private Version _WTVersion;

        #region Constructors

        public WTDataProvider(string serverPath, string sysDBPath)
            : this(serverPath, sysDBPath, "", "") {
        }

        public WTDataProvider(string serverPath, string sysDBPath, string wtUser)
            : this(serverPath, sysDBPath, wtUser, "") {
        }

        /// <summary>
        /// Settings are assigned through virtual properties, so subclass overrides run here before
        /// the subclass constructor body. The connection is created from the raw arguments but is
        /// not opened.
        /// </summary>
        public WTDataProvider(string serverPath, string sysDBPath, string wtUser, string password) {
            ServerPath = serverPath;
            SysDBPath = sysDBPath;
            UserId = wtUser;
            Password = password;
            WTConnection = new OleDbConnection(GetConnectionString(serverPath, sysDBPath, wtUser, password));
        }

        #endregion

        #region ToString

        /// <summary>
        /// For example "WTDataProvider: 'C:\data.mdb', User='', ConnectionState=Closed".
        /// </summary>
        public override string ToString() {
            return string.Format("{0}: '{1}', User='{2}', ConnectionState={3}", GetType().Name, ServerPath, WTUser,
                                 WTConnection.State);
        }

        #endregion

        /// <summary>
        /// Alias of the inherited Datasource; WTUser below is likewise an alias of UserId.
        /// </summary>
        public virtual string ServerPath {
            get { return Datasource; }
            set { Datasource = value; }
        }

        public virtual string SysDBPath { get; set; }

        public string CurrentConnectionString {
            get { return WTConnection.ConnectionString; }
        }

        public string WTUser {
            get { return UserId; }
            set { UserId = value; }
        }

        public DBMetaConfigReader DBMetaCfg {
            get {
                if (_DBMetaCfg == null) {
                    _DBMetaCfg = new DBMetaSchemaConfigReader(this);
                }
                return _DBMetaCfg;
            }
        }

        /// <summary>
        /// Refreshed from DBMetaCfg each time a connection opens, and it decides whether
        /// OpenDataset runs oracleCustomTypeCast.
        /// </summary>
        public bool IsOracle { get; set; }

        /// <summary>
        /// The first read fills _Version, _DBDate and _Language together.
        /// </summary>
        public Version Version {
            get {
                if (_Version == null) {
                    GetVersionDateAndLanguage();
                }
                return _Version;
            }
        }

        /// <summary>
        /// Has no lazy trigger of its own, so it returns default(DateTime) until Version or
        /// Language has been read.
        /// </summary>
        public DateTime DBDate {
            get { return _DBDate; }
        }

        public string Language {
            get {
                if (_Language == null) {
                    GetVersionDateAndLanguage();
                }
                return _Language;
            }
        }

        /// <summary>
        /// Opens the connection if needed and reads the first row of WTData. Every exception is
        /// swallowed, so a missing table gives Version 0.0, DBDate default(DateTime) and Language
        /// "". The result is cached even after a failure, because _Version is no longer null, and
        /// the connection is left open.
        /// </summary>
        private void GetVersionDateAndLanguage() {
            int mainVersion = 0;
            int version = 0;
            DateTime release = default(DateTime);
            string language = "";
            try {
                if (!IsConnectionActive()) {
                    OpenConnection();
                }
                using (WTDataSet ds = OpenDataset("SELECT MainVersion, Version, Release, [Language] FROM WTData")) {
                    mainVersion = ds.GetFieldValueAsInt("MainVersion");
                    version = ds.GetFieldValueAsInt("Version");
                    release = ds.GetFieldValueAsDateTime("Release");
                    language = ds.GetFieldValueAsString("Language");
                }
            } catch {
            }
            // For example MainVersion 6 and Version 2 give 6.2.
            _Version = new Version(mainVersion, version);
            _DBDate = release;
            _Language = language;
        }

        /// <summary>
        /// Same pattern as Version, read from the LanriNor table. It is 0.0 on any failure and is
        /// cached after the first attempt.
        /// </summary>
        public Version WTVersion {
            get {
                if (_WTVersion == null) {
                    int mainVersion = 0;
                    int version = 0;
                    try {
                        if (!IsConnectionActive()) {
                            OpenConnection();
                        }
                        // Only the first row is read, and the connection opened here stays open.
                        using (WTDataSet ds = OpenDataset("SELECT MainVersion, Version FROM LanriNor")) {
                            mainVersion = ds.GetFieldValueAsInt("MainVersion");
                            version = ds.GetFieldValueAsInt("Version");
                        }
                    } catch {
                    }
                    _WTVersion = new Version(mainVersion, version);
                }
                return _WTVersion;
            }
        }

        /// <summary>
        /// True for major version 6 or higher; a failed read yields 0.0 and therefore false.
        /// </summary>
        public bool IsWT2010AndAbove {
            get { return Version.Major >= 6; }
        }

        /// <summary>
        /// Logger for this type; OpenDataTable writes each query to it at debug level.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the connection string registry value (if exists, if not, returns default)
        /// </summary>
        /// <param name="defaultConnString"></param>
        /// <returns></returns>
        private string getRegistryConnectionString(string defaultConnString) {
            // The default is returned whenever any step throws or the registry entry is rejected.
            string tmpConnString = defaultConnString;
            try {
                // When the value is absent, GetValue hands back the default itself, which then
                // passes the data source check unchanged.
                string registryConnString = (string)Registry.GetValue(
                    "HKEY_CURRENT_USER\\Software\\Datos\\WT-Technology",
                    CONN_STRING_REGISTRY_KEYNAME, defaultConnString);

                // skal ikke bruge den hvis data-source ikke længere findes som 'ServerPath'
                if (registryConnString != string.Empty && getDataSourcePath(defaultConnString)==getDataSourcePath(registryConnString)) {
                    // registry indeholder adgangskode -> decrypt 
                    if (registryConnString.Contains(CONN_PASSWORD_TOKEN)) {
                        try {
                            // The stored password is kept ciphered by OpenConnection(username), so
                            // it is deciphered before use.
                            tmpConnString = DecryptPassword(registryConnString);
                        } catch {
                            // no big deal. default conn. string will be used
                        }
                    } else {
                        // stadig 'secure'
                        tmpConnString = registryConnString;
                    }
                }
            } catch (Exception) {
                // vi ignorerer alle fejl her.
            }
            return tmpConnString;
        }

        /// <summary>
        /// Parses the string and returns its Data Source entry, for example "C:\a.mdb" from
        /// "Provider=...;Data Source=C:\a.mdb".
        /// </summary>
        public static string getDataSourcePath(string oleDBConnString) {
            var builder = new OleDbConnectionStringBuilder(oleDBConnString);
            return builder.DataSource;
        }

        /// <summary>
        /// Tries to open up to four times, changing the connection string between attempts
        /// according to the OleDb error code. Exceptions thrown inside the OleDbException handler
        /// leave the method directly and are not wrapped by the later catch.
        /// </summary>
        public void OpenConnection(string username) {
            WTLogin frmLogin = null;
            string regStringToSave = "";

            WTUser = username; //'anonymous'

            // check om der findes en override placering i registry
            WTConnection.ConnectionString = getRegistryConnectionString(WTConnection.ConnectionString);

            // 4 attempts to establish a connection
            for (byte attempt = 0; attempt < 4; attempt++) {
                try {
                    // On success, control falls through to the IsConnectionActive check after the
                    // try.
                    OpenConnection();
                } catch (OleDbException ode) {
                    // Disposes connection if some open failed
                    if (IsConnectionActive()) {
                        // Any other OleDbException error code stops after this close, and the next
                        // attempt uses the same string.
                        CloseConnection();
                    }
                    // On this code, if the string is already passwordless, the files are checked
                    // and the method throws. Otherwise it switches to the passwordless string for
                    // the next attempt.
                    if (ode.ErrorCode == -2147467259) {
                        // Om der er kaldt med adgangskode og forkert adgangskode
                        // hvis vi får failure med denne status. Så har den kaldende
                        // process ikke adgangskoden til databasen. Evt. kan vi læse
                        // konfigurationsfilen, for at se om den har en post med den
                        // rigtige adgangskode. Det gøres ikke p.t., og brugeren er
                        // tvunget til at taste adgangskoden i login formen.
                        if (WTConnection.ConnectionString == GetPasswordlessConnString()) {
                            // check file existence
                            if (!File.Exists(SysDBPath)) {
                                throw new
                                    WTDataProviderException("System database file " + SysDBPath +
                                                            " cannot be found in the LanriNor installation path.");
                            }
                            if (!File.Exists(ServerPath)) {
                                throw new
                                    WTDataProviderException("Database file " + ServerPath +
                                                            " cannot be found in the LanriNor installation path.");
                            }
                            // Both files exist, yet the passwordless string still failed.
                            throw new WTDataProviderException("Opening database connection failed.");
                        }

                        // We set connection string in a backup
                        WTConnection.ConnectionString = regStringToSave = GetPasswordlessConnString();
                    } else if (ode.ErrorCode == -2147217843) {
                        // Logon refused: ask the user for credentials
                        if (attempt + 1 == 4) {
                            break;
                        }
                        if (frmLogin == null) {
                            // Created once and shown again on later attempts.
                            frmLogin = new WTLogin(new LoginFormCaller(this), username);
                        }
                        frmLogin.StartPosition = FormStartPosition.CenterParent;
                        frmLogin.ShowDialog();
                        if (frmLogin.DialogResult == DialogResult.OK) {
                            // The & operator evaluates both sides; only when both UserId and
                            // Password are empty is the passwordless string used.
                            if (UserId == "" & Password == "") {
                                regStringToSave = WTConnection.ConnectionString = GetPasswordlessConnString();
                            } else {
                                // The live string carries the plain password, while the saved
                                // string carries SymmetricCipher.Cipher(Password), which
                                // getRegistryConnectionString later deciphers.
                                WTConnection.ConnectionString = GetConnectionString(ServerPath, SysDBPath, UserId,
                                                                                    Password);

                                // Vi gemmer den cipher adgangskode
                                regStringToSave = GetConnectionString(ServerPath, SysDBPath, UserId,
                                                                      SymmetricCipher.Cipher(Password));
                            }
                        } else {
                            // Cancelling the dialog ends the loop at once with this exception.
                            throw new WTUserAbortException("User cancelled DB logon procedure");
                        }
                    }
                } catch (Exception e) {
                    // Reached by exceptions from OpenConnection() that are not OleDbException,
                    // such as a failure while building DBMetaCfg.
                    throw new WTDataProviderException("Error while opening connection has occured:" + e, e);
                }
                if (IsConnectionActive()) {
                    // Saved only when a branch above changed the string; a string that opened at
                    // the first attempt is not written again.
                    if (regStringToSave != "") {
                        try {
                            Registry.SetValue(
                                "HKEY_CURRENT_USER\\Software\\Datos\\WT-Technology", CONN_STRING_REGISTRY_KEYNAME,
                                regStringToSave);
                        } catch {
                            // don't care if we cannot save the connection string
                        }
                    }
                    IsOracle = DBMetaCfg.IsOracle;
                    return;
                }
            }

            // User failed to log in properly.
            throw new WTDataProviderException("User exceeded the maximum number of logon attempts");
        }

        private string DecryptPassword(string connStringWithEncryptedPassword) {
            var builder = new OleDbConnectionStringBuilder(connStringWithEncryptedPassword);
            // Only the Password entry is replaced by its deciphered text; the other entries are
            // kept, although the builder may reformat the string.
            builder[CONN_PASSWORD_TOKEN] = SymmetricCipher.Decipher((string) builder[CONN_PASSWORD_TOKEN]);
            return builder.ConnectionString;
        }
        /// <summary>
        /// Only datasource required
        /// </summary>
        /// <returns>
        /// User='anonymous' and Password=''
        /// </returns>
        public string GetPasswordlessConnString() {
            // With both credentials empty, GetConnectionString leaves out the User ID and Password
            // entries altogether.
            return GetConnectionString(ServerPath, SysDBPath, "", "");
        }


        /// <summary>
        /// Always uses the Jet 4.0 provider and sets Data Source and Jet OLEDB:System Database from
        /// the arguments.
        /// </summary>
        public static string GetConnectionString(string datasource, string sysDB, string userId, string password) {
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
            builder.Provider = CONN_JET_PROVIDER_TOKEN;
            builder.DataSource = datasource;
            builder.Add(CONN_SYSDB_TOKEN, sysDB);

            // The | operator evaluates both sides, and if either value is non-empty both entries
            // are added; user "" with password "x" gives an empty User ID.
            if (userId.Length > 0 | password.Length > 0) {
                builder.Add(CONN_USERID_TOKEN, userId);
                builder.Add(CONN_PASSWORD_TOKEN, password);
            }
            return builder.ConnectionString;
        }

        

        public void CloseConnection() {
            try {
                // States other than Closed, including Broken, go through Close.
                if (WTConnection.State != ConnectionState.Closed) {
                    WTConnection.Close();
                }
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// After a successful Open, IsOracle is refreshed, which also creates DBMetaCfg on the
        /// first open. If that step throws, the connection stays open.
        /// </summary>
        public void OpenConnection() {
            try {
                WTConnection.Open();
                IsOracle = DBMetaCfg.IsOracle;
            } catch (Exception ex) {
                throw ex;
            }
        }

        public void OpenConnection(string userId, string password) {
            // Datasource is the same value as ServerPath; this string is not written to the
            // registry.
            WTConnection.ConnectionString = GetConnectionString(Datasource, SysDBPath, userId, password);
            OpenConnection();
            // WTUser and Password are updated only when the open succeeded.
            if (IsConnectionActive()) {
                WTUser = userId;
                Password = password;
            }
        }

        public bool IsConnectionActive() {
            // Only the Open state counts; Connecting, Executing, Fetching or Broken all return
            // false.
            return WTConnection.State == ConnectionState.Open;
        }

        /// <summary>
        /// "" means not yet looked up, so an empty result from GetTableLink is looked up again on
        /// every call.
        /// </summary>
        private string linkSource = "";

        public string getLinkSource() {
            if (linkSource == "") {
                linkSource = WTADOExtensions.GetTableLink(Datasource, "WTData");
            }
            return linkSource;
        }

        #region Command/Query and DataSets

        public int ExecuteNonQuery(string query) {
            return ExecuteNonQuery(query, new string[0], new object[0]);
        }

        /// <summary>
        /// fields[i] is paired with values[i] by index, so values needs at least as many entries as
        /// fields. OleDb binds parameters by position, so the order must match the placeholders.
        /// </summary>
        public int ExecuteNonQuery(string query, string[] fields, params object[] values) {
            var cmd = new OleDbCommand(query, WTConnection);
            for (int i = 0; i < fields.GetLength(0); i++) {
                cmd.Parameters.Add(new OleDbParameter(fields[i], values[i]));
            }

            return ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Executes a query on the input command, which may be useful if any parameters should be set, before calling ExecuteNonQuery, this provides this.
        /// </summary>
        /// <param name="cmd">The command, which does the query;</param>
        /// <returns></returns>
        public int ExecuteNonQuery(OleDbCommand cmd) {
            // Opens the command's own connection if needed and leaves it open afterwards.
            if (cmd.Connection.State != ConnectionState.Open) {
                cmd.Connection.Open();
            }

            try {
                return cmd.ExecuteNonQuery();
            } catch (Exception e) {
                // The wrapper message carries the command text rendered by HumanReadableToString.
                throw new WTDataBoundException("Error happened when executing query: " + cmd.HumanReadableToString(), e);
            }
        }

        /// <summary>
        /// The arguments are inserted as text by string.Format, so literal braces in the query must
        /// be doubled whenever arguments are passed.
        /// </summary>
        public WTDataSet OpenDataset(string queryString, params object[] args) {
            return OpenDataset(string.Format(queryString, args));
        }

        public WTDataSet OpenDataset(string queryString) {
            var command = new OleDbCommand(queryString, WTConnection);
            return OpenDataset(command);
        }

        /// <summary>
        /// Loads the query into a DataTable.  
        /// SHOULD BE PREFERRED TO OpenDataset() when your PROGRAMMING, BECAUSE IT IS LESS ERROR-PRONE TO COLUMN-NAME CHANGES (somewhat..)
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public DataTable OpenDataTable(string query, params object[] args) {
            // Logs the unformatted query, not the text after the arguments are inserted.
            log.Debug("Loading query {0}", query);
            using (var ds = OpenDataset(query, args)) {
                // The default table is taken before the using block disposes the dataset.
                return ds.GetDefaultTable();
            }

        }

        /// <summary>
        /// Gets the number of records of the specified table and field
        /// <list><item><code>SELECT COUNT(fieldName) AS records FROM tableName;</code></item></list>
        /// </summary>
        /// <param name="fieldName">The field, which records should be counted, if not specified, then 'Nr' will be used.</param>
        /// <returns>The number of records.</returns>
        public int GetAllRecordsCount(string tableName, string fieldName="Nr") {
            // For example GetAllRecordsCount("Items") runs "SELECT COUNT(Nr) AS records FROM
            // Items;". COUNT of a field skips rows where that field is null.
            using (var ds = OpenDataset(string.Format("SELECT COUNT({0}) AS records FROM {1};", fieldName, tableName))) {
                return ds.GetFieldValueAsInt("records");

            }


        }

        public WTDataSet OpenDataset(string queryString, params QueryParametersDefinition[] queryParameters) {
            // deklarer command
            var command = new OleDbCommand(queryString, WTConnection);

            // tilføj evt. parameters
            foreach (QueryParametersDefinition param in queryParameters) {
                // Each definition adds a typed parameter with its name, type, length and source
                // column; the array order is the binding order.
                command.Parameters.Add(param.Name, param.Type, param.Length, param.ColumnName).Value = param.Value;
            }

            return OpenDataset(command);
        }

        /// <summary>
        /// Every query path that builds a new dataset ends here, attaching the adapter and command
        /// builder before the fill.
        /// </summary>
        public WTDataSet OpenDataset(OleDbCommand selectCommand) {
            var dataSet = new WTDataSet();
            dataSet.DataAdapter = new OleDbDataAdapter(selectCommand);
            // The OleDbCommandBuilder automatically generates SQL statements for single-table updates
            // once the SelectCommand property is set. It registers itself as a listener for RowUpdating events.
            new OleDbCommandBuilder(dataSet.DataAdapter);

            // The extra schema pass runs only for Oracle and only when the command is not part of
            // a transaction.
            if (IsOracle && selectCommand.Transaction == null) {
                oracleCustomTypeCast(dataSet, selectCommand);
            }

            try {
                dataSet.FillDataset();
            } catch (Exception e) {
                // The outer exception has a generic message, and the inner one carries the query
                // text and the original error.
                throw new WTDataProviderException("An error has occured while filling DataSet",
                    new WTDataProviderException("An error has occured while filling DataSet, query used:\n" +
                                                selectCommand.CommandText, e));
            }

            return dataSet;
        }

        public WTDataSet OpenDataset(string queryString, DataTable dt) {
            var command = new OleDbCommand(queryString, WTConnection);
            return OpenDataset(command, dt);
        }

        /// <summary>
        /// Same steps as the single-command overload, except that the rows go into dt and
        /// SystemException is rethrown without wrapping.
        /// </summary>
        public WTDataSet OpenDataset(OleDbCommand selectCommand, DataTable dt) {
            var dataSet = new WTDataSet();
            dataSet.DataAdapter = new OleDbDataAdapter(selectCommand);
            new OleDbCommandBuilder(dataSet.DataAdapter);

            if (IsOracle && selectCommand.Transaction == null) {
                oracleCustomTypeCast(dataSet, selectCommand);
            }

            try {
                dataSet.FillDataset(dt);
            } catch (SystemException se) {
                throw se;
            }

            return dataSet;
        }

        /// <summary>
        /// In the case of Boolean, LanriNor is an MS Access database. Connect to native data source for getting true Boolean type.
        /// Add unique columnNames name to a list that must be boolean and pass to WTDataSet
        /// </summary>
        /// <param name="wtDataSet"></param>
        /// <param name="selectCommand"></param>
        private void oracleCustomTypeCast(WTDataSet wtDataSet, OleDbCommand selectCommand) {
            // Opens a second connection with the passwordless string and reruns the command text
            // in KeyInfo mode only to read its schema.
            var passwordlessConn = new OleDbConnection(GetPasswordlessConnString());
            passwordlessConn.Open();
            var customCmd = new OleDbCommand(selectCommand.CommandText, passwordlessConn);
            customCmd.Connection = passwordlessConn;
            foreach (OleDbParameter param in selectCommand.Parameters) {
                // Parameters are cloned because an OleDbParameter cannot belong to two parameter
                // collections at once.
                customCmd.Parameters.Add((OleDbParameter)((ICloneable)param).Clone());    
            }

            var customTable = new DataTable(TABLE_NAME);
            bool colAdded = false;
            DataTable schemaTable =
                        customCmd.ExecuteReader(CommandBehavior.KeyInfo).GetSchemaTable();
                if (schemaTable != null) {
                    foreach (DataRow dtRow in schemaTable.Rows) {
                        // NumericPrecision==1 for Boolean values, NumericPrecision==2 for ints, so. Actually this is cheating, because Int(1) will also be seen as boolean in WT.
                        if (dtRow["NumericScale"].ToString().Equals("0") & dtRow["DataType"].ToString().Equals("System.Decimal")) {
                            colAdded = true;
                            var dc = new DataColumn(dtRow["ColumnName"].ToString());
                            // For example NUMBER(1,0) has precision 1 and becomes Boolean, while
                            // NUMBER(10,0) becomes int.
                            if (dtRow["NumericPrecision"].ToString().Equals("1")) {
                                dc.DataType = typeof(Boolean);
                            } else {
                                dc.DataType = typeof(int);
                            }
                            
                            customTable.Columns.Add(dc);
                        }
                    }
                }
                // The table is named TABLE_NAME and is added to the dataset only if at least one
                // column qualified, before the caller's FillDataset runs.
                if (colAdded) {
                    wtDataSet.DataSet.Tables.Add(customTable);
                }
                customCmd.Connection.Close();
            
        }

        /// <summary>
        /// commands must hold at least four entries: 0 select, 1 update, 2 delete and 3 insert.
        /// There is no Oracle type pass on this path.
        /// </summary>
        public WTDataSet OpenDataset(OleDbCommand[] commands) {
            var dataSet = new WTDataSet();

            // Set adapter commands
            dataSet.DataAdapter.SelectCommand = commands[0];
            dataSet.DataAdapter.UpdateCommand = commands[1];
            dataSet.DataAdapter.DeleteCommand = commands[2];
            dataSet.DataAdapter.InsertCommand = commands[3];

            dataSet.FillDataset();

            return dataSet;
        }

        /// <summary>
        /// Entry names used by GetConnectionString and DecryptPassword when building or editing OLE
        /// DB strings.
        /// </summary>
        public const string CONN_JET_PROVIDER_TOKEN = "Microsoft.Jet.OLEDB.4.0";
        public const string CONN_SYSDB_TOKEN = @"Jet OLEDB:System Database";
        public const string CONN_PATH_TOKEN = @"Data Source";
        public const string CONN_SERVER_TOKEN = @"Server";
        public const string CONN_USERID_TOKEN = @"User ID";
        public const string CONN_PASSWORD_TOKEN = @"Password";
        public const string CONN_CATALOG_TOKEN = @"Initial Catalog";
        public const string CONN_TRUSTED_TOKEN = @"Integrated Security";

        private const char CONN_TOKEN_CLOSING_CHAR = '\'';
        private const char CONN_STRING_CLOSING_CHAR = ';';

        /// <summary>
        /// Wildcard characters for LIKE patterns: '%' for SQL Server and '*' for Access/Jet.
        /// </summary>
        public const char WILDCARD_CHAR_MSSQL = '%';
        public const char WILDCARD_CHAR_MSACCESS = '*';

        #endregion

        #region Datatable handling

        /// <summary>
        /// Returns the 'main' datatable of the DataSet.
        /// </summary>
        /// <param name="wtds"></param>
        /// <returns></returns>
        public static DataTable GetTable(WTDataSet wtds) {
            return GetTable(wtds.DataSet, "");
        }

        /// <summary>
        /// Returns the 'main' datatable of the DataSet
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static DataTable GetTable(DataSet ds) {
            return GetTable(ds, "");
        }

        /// <summary>
        /// Returns a 'sub' datatable from the DataSet
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static DataTable GetTable(DataSet ds, String tableName) {
            // An empty name selects TABLE_NAME; a name that is not found yields null from the
            // Tables indexer.
            if (!(tableName == "")) {
                return ds.Tables[tableName];
            }
            return ds.Tables[TABLE_NAME];
        }

        /// <summary>
        /// Default table name shared by GetTable, the DataSet readers below and
        /// oracleCustomTypeCast.
        /// </summary>
        public const string TABLE_NAME = "WTTable";

        #endregion

        #region Value handling

        /// <summary>
        /// Reads only the first row and returns null when the table has no rows.
        /// </summary>
        public static object GetFieldValue(DataSet ds, string fieldName) {
            DataTable dt = ds.Tables[TABLE_NAME];
            if (dt.Rows.Count > 0) {
                return GetFieldValue(dt.Rows[0], fieldName);
            }
            return null;
        }

        public static object GetFieldValue(DataRow dr, string fieldName) {
            return dr[fieldName];
        }

        public static string GetFieldValueAsString(DataRow dr, string fieldName) {
            // DBNull and any value that is not a string, such as a number, give "".
            return dr[fieldName] as string ?? "";
        }

        public static short GetFieldValueAsShort(DataRow dr, string fieldName) {
            object fieldValue = GetFieldValue(dr, fieldName);
            // DBNull gives 0; a value outside the short range, such as 40000, throws an
            // OverflowException from Convert.
            return !(fieldValue is DBNull) ? Convert.ToInt16(fieldValue) : (short)0;
        }

        public static int GetFieldValueAsInt(DataRow dr, String fieldName) {
            object fieldValue = GetFieldValue(dr, fieldName);
            return !(fieldValue is DBNull) ? Convert.ToInt32(fieldValue) : 0;
        }

        public static int? GetFieldValueAsNullableInt(DataRow dr, string fieldName) {            
            object fieldValue = GetFieldValue(dr, fieldName);
            return !(fieldValue is DBNull) ? Convert.ToInt32(fieldValue) : null;
        }

        public static long GetFieldValueAsLong(DataRow dr, string fieldName) {
            object fieldValue = GetFieldValue(dr, fieldName);
            return !(fieldValue is DBNull) ? Convert.ToInt64(fieldValue) : 0L;
        }

        public static bool GetFieldValueAsBool(DataRow dr, string fieldName) {
            object fieldValue = GetFieldValue(dr, fieldName);
            // The && operator short-circuits, so DBNull gives false without converting.
            return !(fieldValue is DBNull) && Convert.ToBoolean(fieldValue);
        }

        public static DateTime GetFieldValueAsDateTime(DataRow dr, String fieldName) {
            object fieldValue = GetFieldValue(dr, fieldName);
            // DBNull gives DateTime.MinValue.
            return !(fieldValue is DBNull) ? Convert.ToDateTime(fieldValue) : DateTime.MinValue;
        }

        public static float GetFieldValueAsFloat(DataRow dr, String fieldName) {
            object fieldValue = GetFieldValue(dr, fieldName);
            return !(fieldValue is DBNull) ? Convert.ToSingle(fieldValue) : 0.0F;
        }

        /// <summary>
        /// Each DataSet overload reads the first row of TABLE_NAME and returns the type's default
        /// when there are no rows.
        /// </summary>
        public static int GetFieldValueAsInt(DataSet ds, String fieldName) {
            DataTable dt = ds.Tables[TABLE_NAME];
            return dt.Rows.Count > 0 ? GetFieldValueAsInt(dt.Rows[0], fieldName) : 0;
        }

        public static float GetFieldValueAsFloat(DataSet ds, String fieldName) {
            DataTable dt = ds.Tables[TABLE_NAME];
            return dt.Rows.Count > 0 ? GetFieldValueAsFloat(dt.Rows[0], fieldName) : 0.0F;
        }

        public static string GetFieldValueAsString(DataSet ds, String fieldName) {
            DataTable dt = ds.Tables[TABLE_NAME];
            return dt.Rows.Count > 0 ? GetFieldValueAsString(dt.Rows[0], fieldName) : "";
        }

        #endregion

        #region Image Convert

        /// <summary>
        /// Converts the blob columns in place, row by row, using each field's own width and height
        /// at quality 100. DBNull fields are skipped. A failure does not stop the loop: only the
        /// last exception is kept and thrown after every row has been processed.
        /// </summary>
        public static void WTCompConvert(DataTable dTable, List<BlobFieldDescription> wtCompFields,
                                                WTCompOutputFormat outputFormat, IProgressIndicator progressIndicator) {
            Exception err = null;

            // Nothing we can do
            if (wtCompFields.Count == 0) return;

            var wtComp = new WTComp();

            // Loop through all lines in the data table converting all WT! images
            if (dTable.Rows.Count > 0) {
                // The indicator is shown and stepped only when there are rows, one step per row.
                progressIndicator.Show();
                progressIndicator.Init(1, dTable.Rows.Count, 1, 1);
                foreach (DataRow dr in dTable.Rows) {
                    foreach (BlobFieldDescription bfd in wtCompFields) {
                        if (dr[bfd.Name] != DBNull.Value) {
                            try {
                                // One WTComp instance is reused; each blob is loaded into it
                                // before the conversion.
                                wtComp.set_bin_data((byte[])dr[bfd.Name]);
                                switch (outputFormat) {
                                    case WTCompOutputFormat.Jpg:
                                        dr[bfd.Name] = wtComp.get_jpeg(bfd.Width, bfd.Height, 100);
                                        break;
                                    case WTCompOutputFormat.Png:
                                        dr[bfd.Name] = wtComp.get_png(bfd.Width, bfd.Height,
                                                                              100);
                                        break;
                                }
                            }
                            catch (Exception e) {
                                err = e;
                            }
                        }
                    }

                    progressIndicator.PerformStep();
                }
                progressIndicator.Hide();
            }

            if (err != null) {
                throw err;
            }
        }

        /// <summary>
        /// Converts one blob, JPEG with width and height 0 and PNG at 91 by 69. Any other output
        /// format returns an empty array.
        /// </summary>
        public static Byte[] WTCompConvert(Byte[] WTComp_object, WTCompOutputFormat outputFormat) {
            Byte[] result = new Byte[0];
            WTComp wtComp = new WTComp();

            try {
                wtComp.set_bin_data(WTComp_object);
                switch (outputFormat) {
                    case WTCompOutputFormat.Jpg:
                        result = wtComp.get_jpeg(0, 0, 100);
                        break;
                    case WTCompOutputFormat.Png:
                        result = wtComp.get_png(91, 69, 100);
                        break;
                }
            }
            catch (Exception e) {
                throw e;
            }
            return result;
        }

        #endregion

        #region Old image convert functions

        public static byte[] GetFieldValueAsByteArray(DataRow dr, string fieldName) {
            object fieldValue = GetFieldValue(dr, fieldName);
            // DBNull gives an empty array; any other non-byte[] value throws InvalidCastException.
            return !(fieldValue is DBNull) ? (byte[])fieldValue : new byte[0];
        }

        #endregion

        #region General functions

        /// <summary>
        /// Checks table references.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns>True if the specified field is referenced.</returns>
        /// <exception cref="WTDataBoundException"></exception>
        public bool HasReferences(string tableName, string fieldName, long fieldValue) {
            // For example ("T", "F", 7) runs "SELECT TOP 1 T.[F] FROM T WHERE F=7;", and any
            // returned row means true.
            using (WTDataSet ds = OpenDataset(string.Format("SELECT TOP 1 {0}.[{1}] FROM {0} WHERE {1}={2};", tableName, fieldName, fieldValue)))
            {
                return !ds.IsEmpty();
            }
        }

        public int NumberOfReferences(string tableName, string fieldName, long fieldValue)
        {
            // Counts the matching rows whose field is not null, so no match gives 0.
            using (WTDataSet ds = OpenDataset(string.Format("SELECT Count({1}) AS records FROM {0} WHERE {1}={2};", tableName, fieldName, fieldValue)))
            {
                return ds.GetFieldValueAsInt("records");
            }
        }

        /// <summary>
        /// Creates a list with values of another table given by the lookup value field and lookup value, and the field with the values to retrieve.
        /// </summary>
        /// <param name="tableName">The table of the lookup value</param>
        /// <param name="lookupValueFieldName">The field of the lookup value to look for</param>
        /// <param name="lookupValue">The parameter for the lookup value</param>
        /// <param name="returnedValueFieldName">The the returned value to store in the list</param>
        /// <returns>A (possibly empty) array with the values stored which was queried</returns>
        public List<string> ListOfReferences(string tableName, string lookupValueFieldName, long lookupValue,  string returnedValueFieldName)
        {
            List<string> list = new List<string>();
            using (WTDataSet ds = OpenDataset(string.Format("SELECT {0}.{3} FROM {0} WHERE {1}={2};", tableName, lookupValueFieldName, lookupValue, returnedValueFieldName))) 
            {
                if (!ds.IsEmpty()) 
                {
                    foreach (DataRow dr in ds.GetRows()) 
                    {
                        // Convert.ToString turns DBNull into "".
                        list.Add(Convert.ToString(GetFieldValue(dr, returnedValueFieldName)));
                    }
                }
            }
            return list;
        }
        #endregion

        #region WTData provider cache

        public static WTDataProvider GetInstance() {
            // Returns the provider held by WTApplication.WTDP, not a new one.
            return WTApplication.WTDP;
        }

        /// <summary>
        /// A provider of its own on the database, opened: through OpenConnection(user) and its log-on
        /// dialog when withLogOnDialog, else with the user and password alone (a refusal throws).
        /// </summary>
        public static WTDataProvider GetInstance(string serverPath, string sysDBPath, string user, string password, bool withLogOnDialog) {
            var wtdp = new WTDataProvider(serverPath, sysDBPath, user, password);
            if (withLogOnDialog) wtdp.OpenConnection(user);
            else wtdp.OpenConnection(user, password);
            // The returned provider has its own connection, and Dispose closes it.
            return wtdp;
        }

        #endregion WTData provider cache

        #region Database metadata functions

        /// <summary>
        /// Returns the column information for the passed tableName in a DataColumnCollection
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public DataColumnCollection GetColumns(string tableName) {
            // TOP 1 keeps the read to at most one row, since only the column definitions are
            // needed.
            using (var ds = OpenDataset(string.Format("SELECT TOP 1 * FROM {0}", tableName))) {
                return ds.GetDefaultTable().Columns;    
            }            
        }

        public bool TableExists(
            string TableName) {
            if (!IsConnectionActive()) {
                OpenConnection();
            }
            // Linked tables are checked first, and a link counts only if a query on it succeeds. A
            // failing link returns false without looking at local tables.
            if (CheckSchemaTable(TableName,
                                 WTConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                                                                  new object[] {null, null, null, "LINK"}))) {
                try {
                    GetColumns(TableName);
                } catch (Exception) {
                    return false;
                }
                return true;
            }
            // The fourth restriction is the OLE DB table type, so this pass lists only local
            // tables.
            return CheckSchemaTable(TableName,
                                    WTConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                                                                     new object[] {null, null, null, "TABLE"}));
        }

        /// <summary>
        /// Checks if view specified exists in database.
        /// </summary>
        /// <param name="ViewName"></param>
        /// <returns>True if view exists, false if not.</returns>
        public bool ViewExists(string ViewName) {
            if (!IsConnectionActive()) {
                OpenConnection();
            }
            return CheckSchemaTable(ViewName,
                                    WTConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Views, new object[] {null, null, null}));
        }

        private bool CheckSchemaTable(
            string TableName,
            DataTable schemaTable) {
            foreach (DataRow dr in schemaTable.Rows) {
                // The comparison ignores case under the invariant culture.
                if (dr["TABLE_NAME"].ToString().Equals(TableName, StringComparison.InvariantCultureIgnoreCase)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a list with names of columns that are identical in both collections.
        /// </summary>
        /// <param name="cols1">First column collection</param>
        /// <param name="cols2">Second column collection</param>
        /// <returns>List of identical column names</returns>
        public static List<string> GetSameColumns(DataColumnCollection cols1, DataColumnCollection cols2) {
            var result = new List<string>();

            foreach (DataColumn col in cols1) {
                // The result keeps the order of cols1.
                if (cols2.Contains(col.ColumnName)) {
                    result.Add(col.ColumnName);
                }
            }

            return result;
        }

        /// <summary>
        /// Names and values are paired by index; the row is added to dt, and dt itself is returned.
        /// </summary>
        public static DataTable AddRow(DataTable dt, string[] columnNames, object[] columnValues) {
            DataRow dr = dt.NewRow();
            for (int i = 0; i < columnNames.Length; i++) {
                dr[columnNames[i]] = columnValues[i];
            }
            dt.Rows.Add(dr);
            return dt;
        }

        #endregion

        #region IDisposable

        public void Dispose() {
            // Closing the connection is the only step, and it happens only while the connection is
            // Open.
            if (IsConnectionActive()) CloseConnection();
        }
        #endregion
    }

    /// <summary>
    /// Exception type for data errors, with a default message or a caller's message and inner
    /// exception.
    /// </summary>
    public class WTDataException : Exception {
        /// <summary>
        /// Basic WTDataException.
        /// </summary>
        public WTDataException() : base("WTData processing error.") {}

        /// <summary>
        /// WTDataException with your own message.
        /// </summary>
        /// <param name="msg">Message.</param>
        public WTDataException(string msg) : base(msg) {}

        /// <summary>
        /// WTDataException with your own message and another Exception.
        /// </summary>
        /// <param name="msg">Message.</param>
        /// <param name="innerException">Inner exception.</param>
        public WTDataException(string msg, Exception innerException) : base(msg, innerException) {}
    }
}
