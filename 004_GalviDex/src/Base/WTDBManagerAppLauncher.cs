/*
 * Runs DBManager.exe from the DBManager folder under the application root with one of three
 * actions: relink, upgrade or clear. The static helpers each build a launcher for one action and
 * call LaunchApp with extra arguments and false. CmdLine supplies the database path, the action
 * and an optional quiet switch.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ ComVisible( false ) ]
    public class WTDBManagerAppLauncher : DBManagerAppLauncher
    {
        private string _action;
        /// <summary>
        /// This public field is read whenever CmdLine is built, so a change after construction
        /// still affects the arguments.
        /// </summary>
        public bool RunQuiet;


        public WTDBManagerAppLauncher( string action , bool runQuiet ) : base()
        {
            // The base constructor received an empty path, so AppPath is replaced here with the
            // fixed DBManager.exe location.
            AppPath = DBManagerPath;
            Action = action;
            RunQuiet = runQuiet;
        }


        private static string DBManagerPath
        {
            get
            {
                return Path.Combine( Path.Combine( WTIO.WTApplicationRootDirectory , "DBManager" ) , "DBManager.exe" );
            }
        }


        public string Action
        {
            get
            {
                return _action;
            }

            set
            {
                // Only these three exact lowercase strings are accepted. Anything else, including
                // null or different casing, throws ArgumentException, so a bad action fails in the
                // constructor before any launch.
                if( value == "relink" || value == "upgrade" || value == "clear")
                    _action = value;
                else
                    throw new ArgumentException( "Wrong value for DBManager action requested: " + value );
            }
        }


        public override string CmdLine
        {
            get
            {
                // The OBRETIX path always comes from WTIO.LanriNorMDEPath. Example: upgrade with
                // RunQuiet gives --wt "<path>" --action upgrade -q.
                return $"--wt \"{WTIO.LanriNorMDEPath}\"" + $" --action {Action}" + (RunQuiet ? " -q" : "");
            }
        }


        public static void Relink(string source = "" , bool runQuiet = true , string execAppPathOnSuccess = "")
        {
            var appLauncher = new WTDBManagerAppLauncher( "relink" , runQuiet );
            // Neither string may be null, because .Length is read on both. Example: source
            // D:\a.mdb and no exec path gives --source "D:\a.mdb" followed by two spaces and
            // --log; with neither value given the result is two spaces followed by --log.
            appLauncher.LaunchApp( $"{(source.Length > 0 ? "--source \"" + source + "\"": "")}" + $" {(execAppPathOnSuccess.Length > 0 ? "--exec \"" + execAppPathOnSuccess + "\"" : "")} --log" , false );
        }


        public static void Upgrade( bool runQuiet = true )
        {
            var appLauncher = new WTDBManagerAppLauncher( "upgrade" , runQuiet );
            // Upgrade passes --debuglog, where Relink and Clear pass --log.
            appLauncher.LaunchApp( "--debuglog" , false );
        }


        public static void Clear( bool runQuiet = true )
        {
            var appLauncher = new WTDBManagerAppLauncher( "clear" , runQuiet );
            appLauncher.LaunchApp( "--log" , false );
        }
    }
}
