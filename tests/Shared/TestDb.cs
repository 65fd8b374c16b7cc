using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Xunit;

namespace TestSupport
{
    /// <summary>
    /// The test databases: files built by the README's sqlite3 command from the scripts of 005_Datos/db, and
    /// the application's one data provider (entity commands stay bound to the first provider a process opens,
    /// so a test class closes it, rebuilds the file and opens it again).
    /// </summary>
    public static class TestDb
    {
        static WTDataProvider shared;

        /// <summary>sqlite3 runs the scripts into a new file at path.</summary>
        public static void Sqlite(string path, params string[] scripts)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Delete(path);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string args = "-bail \"" + path + "\"" + string.Concat(scripts.Select(s => " \".read '" + Path.Combine(dir, s) + "'\""));
            using (var p = Process.Start(new ProcessStartInfo("sqlite3", args) { UseShellExecute = false, RedirectStandardError = true }))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, err);
            }
        }

        /// <summary>Closes the application's provider before its file is built anew.</summary>
        public static void Close() => shared?.CloseConnection();

        /// <summary>Logs Admin on to the database at dbPath, the first time through the application's start.</summary>
        public static WTDataProvider Open(string dbPath)
        {
            if (shared == null)
            {
                ZendaViaApplication.Initialize("Admin", dbPath, "en-US", "ZV", "WTT");
                shared = WTApplication.WTDP;
            }
            else
            {
                WTApplication.WTDP = shared;
                shared.OpenConnection();
            }
            return shared;
        }
    }
}
