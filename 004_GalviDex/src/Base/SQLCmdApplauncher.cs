/*
 * Holds the connection settings for running the SqlCmd.exe command-line tool and turns them into
 * SqlCmd authentication switches through AuthString. The defaults target the local server, the
 * WTData database and a trusted connection.
 */
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ ComVisible( false ) ]
    public class SQLCmdApplauncher : AppLauncher
    {
        public const string MSSQL_CommandLineTool = "SqlCmd.exe";

        protected string ServerName;
        protected string DataBaseName;
        protected bool UseTrustedConnection;
        protected string UserId;
        protected string Password;


        public SQLCmdApplauncher( string serverName = "(local)" , string dbName = "WTData" , bool useTrustedConnection = true , string userId = "" , string password = "" ) : base( MSSQL_CommandLineTool )
        {
            ServerName = serverName;
            DataBaseName = dbName;
            UseTrustedConnection = useTrustedConnection;
            UserId = userId;
            Password = password;
        }


        protected string AuthString
        {
            get
            {
                string authString;
                // A trusted connection gives " -E". Otherwise the user and password are inserted
                // unquoted, so user sa with password x gives " -U sa -P x", and an empty user
                // gives " -U  -P ".
                if( !UseTrustedConnection )
                    authString = $" -U {UserId} -P {Password}";
                else
                    authString = " -E";
                return authString;
            }
        }
    }
}
