using System;
using System.Data;
using System.IO;
using System.Linq;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Datos.ZendaVia.WTEntities;
using Xunit;

namespace ZendaVia.Tests
{
    /// <summary>Catalog import, export and delete, price export and import, as the start program runs them.</summary>
    public class CatalogTests : IClassFixture<FreshDb>
    {
        readonly WTDataProvider wtdp;
        public CatalogTests(FreshDb db) { wtdp = db.WTDP; }

        static string SampleCatalog()
        {
            string cat = Path.Combine(FreshDb.Dir, "SAMPLE.CAT");
            FreshDb.Sqlite(cat, "schema.sql", "catalog.sql");
            return cat;
        }

        DataTable Rows(string sql) => wtdp.OpenDataTable(sql);

        static bool PickOwner(System.Windows.Forms.Form f, int nr) => f is SelectOwnerForm;

        [Fact]
        public void ImportCatalogTakesTheChosenOwnersRowsAndKeepsLocalStock()
        {
            var progress = new Progress();
            var catalog = new Catalog(wtdp, progress) { FilePath = SampleCatalog() };
            wtdp.ExecuteNonQuery("UPDATE Owner SET Description='Old' WHERE Nr=1");
            Modal.Run(catalog.ImportCat, f => PickOwner(f, 3), "OK");

            Assert.Equal("Catalog B", Rows("SELECT Description FROM Owner WHERE Nr=3").Rows[0][0]);
            Assert.Equal("Old", Rows("SELECT Description FROM Owner WHERE Nr=1").Rows[0][0]);
            Assert.Equal("SK40", Rows("SELECT Code FROM MatchCodes WHERE ID=196609").Rows[0][0]);
            // the group tree with its parents; the new top group goes after the top group already there
            DataTable groups = Rows("SELECT ID, GroupID, Pos FROM Groups WHERE OwnerNr=3 ORDER BY ID");
            Assert.Equal(new object[] { DBNull.Value, 196609, 196610 }, groups.Rows.Cast<DataRow>().Select(r => r["GroupID"]).ToArray());
            Assert.Equal(2, groups.Rows[0]["Pos"]);
            Assert.Equal(2, Rows("SELECT ID FROM PartPics WHERE ID IN (196609, 65538)").Rows.Count);   // with the new owner 1 picture
            DataTable parts = Rows("SELECT ID, UID, Descript FROM Parts WHERE OwnerNr=3 ORDER BY ID");
            Assert.Equal(2, parts.Rows.Count);
            Assert.Equal(DBNull.Value, parts.Rows[0]["UID"]);   // WTCFG.INI TransferUID=0
            Assert.Empty(Rows("SELECT Nr FROM Masks WHERE Nr=7").Rows);   // masks come only with owner 1
            Assert.Equal(3, AppUserSelections.GetInstance().SelOwnerNr);
            Assert.Contains("Importing Components", progress.Texts);

            // a second import updates the rows instead of doubling them
            FreshDb.Query(catalog.FilePath, "SELECT 1").Dispose();
            Modal.Run(new Catalog(wtdp, progress) { FilePath = catalog.FilePath }.ImportCat, f => PickOwner(f, 3), "OK");
            Assert.Equal(3, Rows("SELECT ID FROM Groups WHERE OwnerNr=3").Rows.Count);
        }
    }
}
