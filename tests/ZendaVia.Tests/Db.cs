using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using TestSupport;
using Xunit;

// All test classes share the one process-wide data provider (entity commands are bound to it).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZendaVia.Tests
{
    /// <summary>A fresh database from the shipped scripts, with the catalog templates beside it (README "Start").</summary>
    public class FreshDb
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "ZendaVia.Tests");
        public static readonly string DbPath = Path.Combine(Dir, "WTData.mdb");

        public FreshDb()
        {
            TestDb.Close();
            TestDb.Sqlite(DbPath, "schema.sql", "data.sql");
            foreach (string f in new[] { "WTCFG.INI", "WTComp.xml" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(Dir, f), true);
            TestDb.Sqlite(Path.Combine(Dir, "Template.MDB"), "schema.sql");
            TestDb.Sqlite(Path.Combine(Dir, "PricesTemplate.MDB"), "prices.sql");
            WTDP = TestDb.Open(DbPath);
        }

        public WTDataProvider WTDP { get; }

        /// <summary>Rows of a query on another database file.</summary>
        public static DataTable Query(string file, string sql)
        {
            using (var dp = new WTDataProvider(file, ""))
            {
                dp.OpenConnection();
                return dp.OpenDataTable(sql);
            }
        }
    }

    /// <summary>Records what the catalog jobs report.</summary>
    public class Progress : IProgressIndicator
    {
        public readonly List<string> Texts = new List<string>();
        public void Show() { }
        public void Hide() { }
        public void Init(int minValue, int maxValue, int step, int initValue) { }
        public void Init(int maxValue) { }
        public void PerformStep(int stepSize = 1) { }
        public void SetText(string text) { Texts.Add(text); }
        public void Dispose() { }
    }
}
