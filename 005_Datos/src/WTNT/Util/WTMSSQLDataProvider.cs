using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Provides only those functions which can be used in conjunction with an Microsoft SQL-Server
    /// </summary>
    public class WTMSSQLDataProvider
    {
        private WTDataProvider wtdp;      // Parent WTDataProvider-Class
        private string ConnectionString;  // SQL-Connectionsstring. Will be build once when necessary
        private SqlConnection SQLConnection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wtdp">Instance of Parent WTDataProvider-Class</param>
        public WTMSSQLDataProvider(WTDataProvider wtdp)
        {
            this.wtdp = wtdp;
            SQLConnection = new SqlConnection();
        }

        /// <summary>
        /// Builds a connection-string for a SQL-Connection from current WT-settings
        /// </summary>
        private string BuildConnectionString()
        {
            var tmpSettings = new Dictionary<string, string>();
            SqlConnectionStringBuilder connStringBuilder = new SqlConnectionStringBuilder();

            // get connection-string from WT and split it into it´s components -> convert it into a Dictionary
            // into a temporary Dictionary (tmpSettings)
            foreach (var item in wtdp.Datasource.GetTableLink("WTData").Split(';')) {
                if (item.Contains("=")) {
                    // Splitting at the first "=" keeps any "=" inside the value, e.g. "pwd=a=b"
                    // gives "a=b".
                    var pos = item.IndexOf('=');
                    tmpSettings.Add(item.Substring(0,pos).ToLowerInvariant(), item.Substring(pos+1));
                } //if
            }

            // server, database, app and wsid are required; a missing key throws
            // KeyNotFoundException, which OpenConnection wraps.
            connStringBuilder.DataSource = tmpSettings["server"];
            connStringBuilder.InitialCatalog = tmpSettings["database"];
            // Only "yes" in any case selects Windows authentication; any other value falls back to
            // uid and pwd, which must then be present.
            if (tmpSettings.ContainsKey("trusted_connection") && tmpSettings["trusted_connection"].Equals("yes", StringComparison.InvariantCultureIgnoreCase)) {
                connStringBuilder.IntegratedSecurity = true;
            } else {
                connStringBuilder.UserID = tmpSettings["uid"];
                connStringBuilder.Password = tmpSettings["pwd"];
            }
            connStringBuilder.ApplicationName = tmpSettings["app"];
            connStringBuilder.WorkstationID = tmpSettings["wsid"];

            return connStringBuilder.ConnectionString;
        }

        /// <summary>
        /// Opens connection to an (MSSQL-Server)-Data-Source
        /// </summary>
        public void OpenConnection()
        {
            try
            {
                // build connection-string only if it´s not existent
                if (String.IsNullOrEmpty(ConnectionString))
                    ConnectionString = BuildConnectionString();

                // Connect to SQL-Server
                if (SQLConnection.State == System.Data.ConnectionState.Closed)
                {
                    SQLConnection.ConnectionString = ConnectionString;
                    SQLConnection.Open();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a bad link string, reaches the caller as
                // WTDataProviderException with the original as inner exception.
                throw new WTDataProviderException("Opening connection to SQL-Server failed.", ex);
            }
        }

        /// <summary>
        /// Close connection to an (MSSQL-Server)-Data-Source
        /// </summary>
        public void CloseConnection()
        {
            SQLConnection.Close();
        }

        /// <summary>
        /// Opens an <see cref="System.Data.DataTable"/> with a passed SQL-command
        /// </summary>
        public DataTable OpenDatatable(string SQL)
        {
            try
            {
                // OpenConnection must have been called first; on a closed connection ExecuteReader
                // throws, which is wrapped below.
                using (SqlCommand SQLCommand = new SqlCommand(SQL, SQLConnection))
                {
                    // load result into a datatable and return it to the calling instance
                    SqlDataReader SQLReader = SQLCommand.ExecuteReader();
                    var tmpSQLDataTable= new DataTable();
                    // Load reads all result rows, so the data stays usable after the reader is
                    // closed.
                    tmpSQLDataTable.Load(SQLReader);
                    SQLReader.Close();
                    return tmpSQLDataTable;
                }
            }
            catch (Exception ex)
            {
                // The query text goes into the message to show which statement failed.
                throw new WTDataProviderException(String.Format("Opening Datatable with query '{0}' failed.", SQL), ex);
            }
        }        
    } //class WTMSSQLDataProvider
} //namespace WTNT.Util
