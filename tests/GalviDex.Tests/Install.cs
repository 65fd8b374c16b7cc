using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Datos.WTNT.Util;
using TestSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalviDex.Tests
{
    /// <summary>
    /// A test installation: a folder with the database WTData.mdb made by the README's command from the
    /// shipped scripts, the front-end path in the registry (WTAppPath) and the stand-in programs.
    /// </summary>
    public class Install
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "GalviDex.Tests");
        public static string Db => Path.Combine(Root, "WTData.mdb");
        static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));

        /// <summary>The application's data provider on the test database (entity commands stay bound to it).</summary>
        public WTDataProvider WTDP { get; }

        public Install()
        {
            TestDb.Close();
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            TestDb.Sqlite(Db, "schema.sql", "data.sql");
            WTDataExchange.SetRegistry(WTConst.LanriNor_RegistryRoot, WTConst.LanriNorApp_RegistryKey, Path.Combine(Root, "LanriNor.mde"));
            WTDP = TestDb.Open(Db);
        }

        /// <summary>Copies the suite-program stand-in as the given program (path below the root).</summary>
        public string Program(string relativePath, string stub = "SuiteApp")
        {
            string path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(Path.Combine(Stubs, stub, "bin", "Debug", stub + ".exe"), path, true);
            return path;
        }

        /// <summary>The command lines the stand-in was started with, waiting up to 10 s for the first.</summary>
        public static List<string> Calls(string program)
        {
            for (int i = 0; i < 100 && !File.Exists(program + ".args"); i++)
                Thread.Sleep(100);
            Thread.Sleep(200);
            return File.ReadAllLines(program + ".args").ToList();
        }
    }
}
