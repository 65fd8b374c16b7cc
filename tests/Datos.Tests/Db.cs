using System;
using System.Diagnostics;
using System.IO;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Xunit;

// All test classes share the one process-wide data provider (entity commands are bound to it),
// so they run one after the other; each class gets a fresh database file built from the shipped scripts.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Datos.Tests
{
    public class FreshDb
    {
        public static readonly string DbPath = Path.Combine(Path.GetTempPath(), "Datos.Tests", "WTData.mdb");
        static WTDataProvider shared;

        public FreshDb()
        {
            shared?.CloseConnection();
            Create(DbPath);
            if (shared == null)
            {
                ZendaViaApplication.Initialize("Admin", DbPath, "en-US", "ZV", "WTT");
                shared = WTApplication.WTDP;
            }
            else
            {
                WTApplication.WTDP = shared;
                shared.OpenConnection();
            }
        }

        public WTDataProvider WTDP => shared;

        /// <summary>The README's command: sqlite3 runs schema.sql and data.sql.</summary>
        public static void Create(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Delete(path);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            var psi = new ProcessStartInfo("sqlite3", "-bail \"" + path + "\" \".read '" + Path.Combine(dir, "schema.sql") +
                "'\" \".read '" + Path.Combine(dir, "data.sql") + "'\"") { UseShellExecute = false, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, err);
            }
        }
    }
}
