/*
 * Launches a database manager executable through AppLauncher, with the path defaulting to an empty
 * string.
 */
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ ComVisible( false ) ]
    public class DBManagerAppLauncher : AppLauncher
    {
        public DBManagerAppLauncher( string dbManagerPath = "" ) : base( dbManagerPath )
        {
        }
    }
}
