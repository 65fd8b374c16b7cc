using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TestSupport;
using Xunit;

// One shop for the whole run (the program's forms and the core's data provider live once per process):
// the shipped database built as the README says, in a folder that is the current directory (the program's
// default database) and the application data folder (Mono reads it from XDG_CONFIG_HOME).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ToolExport.Tests
{
    public static class Shop
    {
        public static readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ToolExport.Tests-" + Process.GetCurrentProcess().Id)).FullName;
        public static readonly string Db = Path.Combine(Root, "WTData.mdb");
        public static string UserData => Path.Combine(Root, "OBRETIX", "WTAlphacamInterface");
        public static string ExchangeFile => Path.Combine(UserData, "Exchange", "OBRETIX-Alphacam-Interface.xml");
        public static string UserModels => Path.Combine(UserData, "UserModels");

        static Shop()
        {
            string cwd = Environment.CurrentDirectory, registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"),
                config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            AppDomain.CurrentDomain.DomainUnload += (s, e) =>
            {
                // the process goes on with the other test assemblies
                Environment.CurrentDirectory = cwd;
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                try { Directory.Delete(Root, true); } catch (IOException) { }
            };
            // settings and selections go to the registry, which Mono keeps in files: a fresh one per run
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
            Environment.CurrentDirectory = Root;
            TestDb.Sqlite(Db, "schema.sql", "data.sql");
        }

        /// <summary>Makes sure the shop is set up and no export is left from before.</summary>
        public static void Clean()
        {
            if (Directory.Exists(UserData)) Directory.Delete(UserData, true);
        }

        /// <summary>The exported assemblies as "ID field=value ..." with the named fields.</summary>
        public static string[] Assemblies(params string[] names) =>
            XElement.Load(ExchangeFile).Element("ToolAssemblies").Elements("ToolAssembly").Select(a => string.Join(" ",
                names.Select(n => n + "=" + a.Elements("Field").Single(f => (string)f.Attribute("Name") == n).Attribute("Value").Value))).ToArray();
    }
}
