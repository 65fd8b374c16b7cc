using System;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// The intention is that this will be replace by/subclassed into 
    /// WT3.Util.AppLauncher within WT3
    /// </summary>
    public class AppLauncher
    {
        private String _AppPath;

        public AppLauncher() { }

        public AppLauncher(string appPath)
        {
            AppPath = appPath;
        }


        /// <summary>
        /// this method is declared as an executable, like *all* *concrete* *AppLaunchers* who inherit this
        /// it doesn;t make much sense for it as-is to be its own desceadant
        /// so it has been marked as protected to protect from a blind call of LaunchApp() non-prefixed with functional type
        /// </summary>
        protected virtual string AppPath
        {
            get { return _AppPath;  }
            set { _AppPath = value; }
        }
        /// <summary>
        /// Launches executable given the path of working application, and given its parameters
        /// </summary>
        /// <param name="appPath"></param>
        /// <param name="cmdLine"></param>
        /// <returns></returns>
        public static int Launch(string appPath, string cmdLine, bool waitForExit, bool runAsAccessApp) 
        {
            Process appProc = null;
            try
            {
                appProc = new Process();
                // Shell execution lets a non-executable path, such as a database file, open with
                // its associated program.
                appProc.StartInfo.UseShellExecute = true;
                appProc.StartInfo.CreateNoWindow = false;

                appProc.StartInfo.FileName = appPath;
                appProc.StartInfo.Arguments = cmdLine;
                appProc.StartInfo.WorkingDirectory = Path.GetDirectoryName(appPath);
                // "/cmd" must come first, with the caller's arguments following it.
                if (runAsAccessApp)
                    appProc.StartInfo.Arguments = "/cmd " + appProc.StartInfo.Arguments;

                appProc.Start();
                if (waitForExit) appProc.WaitForExit();
            }
            catch (Exception ex)
            {
                // Start failures are wrapped, so callers see only WTApplicationException.
                throw new WTApplicationException("WTAppLauncher: an error has occured, see inner exception for details", ex);
            }
            // When not waiting, the process is usually still running and 0 is returned instead of
            // an exit code.
            // Unix keeps only the low byte of an exit code: 254 there is the -2 a program returned.
            if (appProc.HasExited && Environment.OSVersion.Platform == PlatformID.Unix && appProc.ExitCode > 127)
                return appProc.ExitCode - 256;
            return (appProc.HasExited) ? appProc.ExitCode : 0;
        }
        public virtual int LaunchApp(string cmdLineBase)
        {
            return LaunchApp(cmdLineBase, true);
        }
            
        public virtual int LaunchApp(string cmdLineBase,bool waitForExit)
            {
                return AppLauncher.Launch(
                    AppPath,
                    cmdLineBase + " " + CmdLine,
                    waitForExit,
                    IsAccessApplication
                    );
            }
        protected bool IsAccessApplication {
            // The extension match is case-sensitive, so ".MDB" is not treated as an Access
            // application.
            get { return AppPath.EndsWith(".mdb") || AppPath.EndsWith(".mde");  }
        }

        public bool AppFileExists { get { return File.Exists(AppPath); } }
        public virtual string CmdLine { get; set; }

    }
}
