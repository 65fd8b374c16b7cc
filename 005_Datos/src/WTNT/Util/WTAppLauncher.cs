/*
 * Specializes the base launcher for programs that expect a database path, culture and user on the
 * command line, and adds small launchers for an associated file, a database manager and an
 * executable kept beside the database. Every LaunchWTApp overload ends in AppLauncher.Launch,
 * passing AppPath, the caller's arguments followed by CmdLine, and the .mdb/.mde check.
 */
using MethodBase = System.Reflection.MethodBase;
using System.IO;

namespace Datos.WTNT.Util
{

    /// <summary>
    /// The intention is that this will be replace by/subclassed into 
    /// WT3.Util.AppLauncher within WT3
    /// </summary>
    public class WTAppLauncher : AppLauncher
    {
     
         private static readonly Logger log =
                        LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected string DBPath;
        protected string UserID;
        protected string Culture;

        protected WTAppLauncher() : this("") { }

        public WTAppLauncher(string appPath, string dbPath = null) : base(appPath)
        {
            // Only a null dbPath falls back to WTIO.LanriNorMDEPath; an empty string is kept.
            DBPath = dbPath ?? WTIO.LanriNorMDEPath;
        }
        protected virtual string GetCmdLine(string cmdLineBase, string userId, string culture)
        {
            return string.Format(" /dbpath:\"{0}\" {1} /culture:{2} /user:{3}",
                DBPath, cmdLineBase, culture??"en-US", userId);
        }

        public virtual int LaunchWTApp(string cmdLineBase)
        {
            return LaunchWTApp(cmdLineBase, "", null);
        }

        public virtual int LaunchWTApp(string cmdLineBase, string userId, string culture)
        {
            return LaunchWTApp(cmdLineBase, userId, culture, true);
        }
        /// <summary>
        /// UserID and Culture are stored before Launch because CmdLine reads them: with cmdLineBase
        /// /x, DBPath d.mdb, culture null and user u, the arguments become /x followed by
        /// /dbpath:"d.mdb" /culture:en-US /user:u.
        /// </summary>
        public virtual int LaunchWTApp(string cmdLineBase, string userId, string culture, bool waitForExit)
        {
            UserID = userId;
            Culture = culture;
            return AppLauncher.Launch(
                AppPath,
                cmdLineBase + " " + CmdLine,
                waitForExit,
                IsAccessApplication);
        }
        public override string CmdLine
        {
            get
            {
                return string.Format(" /dbpath:\"{0}\" /culture:{1} /user:{2}", DBPath, Culture??"en-US", UserID);
            }
        }

    }

    public class GenericAppLauncher : AppLauncher
    {
        public GenericAppLauncher(string associatedFile)
            : base(associatedFile)
        { 
        }
    }

    public class DBManagerAppLauncher : AppLauncher
    {
        public DBManagerAppLauncher(string dbManagerPath = "")
            : base(dbManagerPath)
        {
        }
    }

    public class WTExpertsAppLauncher : WTAppLauncher
    {
        public WTExpertsAppLauncher(string dbpath)
            : base("", dbpath)
        {

        }
        /// <summary>
        /// The path ignores the one given to the constructor and is rebuilt from DBPath on each
        /// read, so a DBPath of D:\W\db.mde gives D:\W\WTExperts.exe.
        /// </summary>
        protected override string AppPath
        {
            get { return Path.GetDirectoryName(DBPath) + Path.DirectorySeparatorChar + "WTExperts.exe"; }
        }

    }

}
