using System.Reflection;
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ ComVisible( false ) ]
    public class WTAppLauncher : AppLauncher
    {
        protected string DBPath;
        protected string UserID;
        protected string Culture;
        private static readonly Logger log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType , LogDestination.Console , "%date %exacttime [%pid-%thread] %level %class - %message" );


        protected WTAppLauncher() : this( "" )
        {
        }


        public WTAppLauncher( string appPath , string dbPath = null ) : base( appPath )
        {
            // Only a null dbPath falls back to WTIO.LanriNorMDEPath; an empty string is kept as
            // given.
            DBPath = dbPath ?? WTIO.LanriNorMDEPath;
        }


        public virtual int LaunchWTApp( string cmdLineBase , string userId , string culture )
        {
            return LaunchWTApp( cmdLineBase , userId , culture , true );
        }


        protected int LaunchWTApp( string cmdLineBase , string userId , string culture , bool waitForExit )
        {
            // These are stored before Launch because CmdLine reads them.
            UserID = userId;
            Culture = culture;
            // cmdLineBase comes first, and CmdLine follows after a space.
            return Launch( AppPath , cmdLineBase + " " + CmdLine , waitForExit , IsAccessApplication );
        }


        public override string CmdLine
        {
            get
            {
                // Example: path C:\OBRETIX\db.mdb, culture null, user "" gives "
                // /dbpath:"C:\OBRETIX\db.mdb" /culture:en-US /user:". Only the path is quoted. A
                // null culture becomes en-US, but an empty one does not.
                return " " + $"/dbpath:\"{DBPath}\"" + $" /culture:{Culture ?? "en-US"}" + $" /user:{UserID}";
            }
        }
    }
}
