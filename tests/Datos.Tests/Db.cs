using System.IO;
using Datos.WTNT.Util;
using TestSupport;
using Xunit;

// All test classes share the one process-wide data provider (entity commands are bound to it),
// so they run one after the other; each class gets a fresh database file built from the shipped scripts.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Datos.Tests
{
    public class FreshDb
    {
        public static readonly string DbPath = Path.Combine(Path.GetTempPath(), "Datos.Tests", "WTData.mdb");

        public FreshDb()
        {
            TestDb.Close();
            TestDb.Sqlite(DbPath, "schema.sql", "data.sql");
            WTDP = TestDb.Open(DbPath);
        }

        public WTDataProvider WTDP { get; }
    }
}
