using System;
using System.Data;
using System.IO;
using System.Linq;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Datos.ZendaVia.WTEntities;
using TestSupport;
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
            TestDb.Sqlite(cat, "schema.sql", "catalog.sql");
            return cat;
        }

        DataTable Rows(string sql) => wtdp.OpenDataTable(sql);

        /// <summary>In the owner choice, selects the catalog's owner nr and presses OK.</summary>
        static bool PickOwner(System.Windows.Forms.Form f, int nr)
        {
            if (!(f is SelectOwnerForm)) return false;
            var grid = Modal.Controls(f).OfType<OwnersDataGridView>().First();
            var row = grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().First(r => ((OwnerBase)r.DataBoundItem).Nr == nr);
            grid.CurrentCell = row.Cells[0];
            row.Selected = true;
            Modal.Click(f, "btnOK");
            return true;
        }

        [Fact]
        public void ImportCatalogTakesTheChosenOwnersRowsAndKeepsLocalStock()
        {
            var progress = new Progress();
            var catalog = new Catalog(wtdp, progress) { FilePath = SampleCatalog() };
            wtdp.ExecuteNonQuery("UPDATE Owner SET Description='Old' WHERE Nr=1");
            string[] releases = null;   // the owner choice: owner 3 has three groups, owner 1 two
            Modal.Run(catalog.ImportCat, f =>
            {
                if (f is SelectOwnerForm) releases = Modal.Controls(f).OfType<OwnersDataGridView>().First().Rows
                    .Cast<System.Windows.Forms.DataGridViewRow>().Select(r => ((OwnerBase)r.DataBoundItem).ReleaseDescription).ToArray();
                return PickOwner(f, 3);
            }, "OK");
            Assert.Equal("Symbol Only", releases[0]);
            Assert.StartsWith("Release ", releases[1]);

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

            // a second import updates the rows instead of doubling them; with TransferUID=1, empty catalog UIDs keep the ones here
            FreshDb.Query(catalog.FilePath, "UPDATE Parts SET UID=''");
            wtdp.ExecuteNonQuery("UPDATE Parts SET UID='U1' WHERE ID=196609");
            string ini = Path.Combine(FreshDb.Dir, "TransferUID.INI");
            File.WriteAllText(ini, "[WT]\nTransferUID=1\n");
            WTINIFile given = WTApplication.IniFile;
            WTApplication.IniFile = WTINIFileFactory.GetWTINIFile(ini, true);
            try { Modal.Run(new Catalog(wtdp, progress) { FilePath = catalog.FilePath }.ImportCat, f => PickOwner(f, 3), "OK"); }
            finally { WTApplication.IniFile = given; }
            Assert.Equal(3, Rows("SELECT ID FROM Groups WHERE OwnerNr=3").Rows.Count);
            Assert.Equal("U1", Rows("SELECT UID FROM Parts WHERE ID=196609").Rows[0][0]);
        }

        [Fact]
        public void ImportOfOwnerOneAlsoTakesTheMasksAndKeepsTheUserTextsWhenAsked()
        {
            var catalog = new Catalog(wtdp, new Progress()) { FilePath = SampleCatalog() };
            // start, replace the texts: OK, replace U1Cmt..U9Cmt: No
            Modal.Run(catalog.ImportCat, f => PickOwner(f, 1), "OK", "OK", "No");
            Assert.Equal("Face mill", Rows("SELECT Text FROM Masks WHERE Nr=7").Rows[0][0]);
            DataRow mask1 = Rows("SELECT Text, U1Cmt FROM Masks WHERE Nr=1").Rows[0];
            Assert.Equal("End mill (catalog)", mask1["Text"]);
            Assert.Equal(DBNull.Value, mask1["U1Cmt"]);
            Assert.Equal("FM1", Rows("SELECT MasksSubCode FROM MasksSub WHERE Nr=7").Rows[0][0]);
        }

        [Fact]
        public void ExportWritesTheOwnersCatalogIntoACopyOfTheTemplate()
        {
            string file = Path.Combine(FreshDb.Dir, "OUT.CAT");
            File.Delete(file);
            new Catalog(wtdp, new Progress(), 1) { FilePath = file }.ExportCat();

            Assert.Equal(6, FreshDb.Query(file, "SELECT MainVersion FROM WTData").Rows[0][0]);
            Assert.Equal("CATA", FreshDb.Query(file, "SELECT OName FROM Owner WHERE Nr=1").Rows[0][0]);
            Assert.Equal(new object[] { DBNull.Value, 65537 }, FreshDb.Query(file, "SELECT GroupID FROM Groups ORDER BY ID").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            Assert.Single(FreshDb.Query(file, "SELECT ID FROM Parts WHERE OwnerNr=1").Rows);
            Assert.Equal(DBNull.Value, FreshDb.Query(file, "SELECT UID FROM Parts").Rows[0][0]);
            Assert.Single(FreshDb.Query(file, "SELECT ID FROM MatchCodes").Rows);
            Assert.Equal(Rows("SELECT ID FROM PartPics WHERE OwnerNr=1").Rows.Count, FreshDb.Query(file, "SELECT ID FROM PartPics").Rows.Count);
            Assert.Equal(Rows("SELECT Nr FROM Masks").Rows.Count, FreshDb.Query(file, "SELECT Nr FROM Masks").Rows.Count);
            Assert.False(wtdp.TableExists("cat_Parts"));   // the links are gone

            // the exported file is a catalog the import takes
            Assert.True(Catalog.CatSuitsByVersion(new LanriNorWTData(wtdp).Also(d => d.FillData(false)),
                new WTData(new WTDataProvider(file, "").Also(p => p.OpenConnection())).Also(d => d.FillData(false)), null));
        }

        [Fact]
        public void DeleteIsRefusedWhileMachinesOrToolPartsPointIntoTheCatalogAndRemovesItOtherwise()
        {
            var seen = Modal.Run(() => Assert.Throws<WTOperationDeniedException>(() => new Catalog(wtdp, new Progress(), 1).DeleteCat()), null, "OK", "Cancel");
            Assert.Contains(seen, s => s.Contains("Catalog can not be deleted"));
            Assert.Single(Rows("SELECT Nr FROM Owner WHERE Nr=1").Rows);

            Modal.Run(new Catalog(wtdp, new Progress()) { FilePath = SampleCatalog() }.ImportCat, f => PickOwner(f, 3), "OK");
            wtdp.ExecuteNonQuery("INSERT INTO Machines (Nr, Name, MatchC) VALUES (9, 'Mill 9', 196609)");
            Modal.Run(() => Assert.Throws<WTOperationDeniedException>(() => new Catalog(wtdp, new Progress(), 3).DeleteCat()), null, "OK", "Cancel");
            wtdp.ExecuteNonQuery("DELETE FROM Machines WHERE Nr=9");

            Modal.Run(new Catalog(wtdp, new Progress(), 3).DeleteCat, null, "OK");
            foreach (string sql in new[] { "SELECT Nr FROM Owner WHERE Nr=3", "SELECT ID FROM Parts WHERE OwnerNr=3", "SELECT ID FROM PartPics WHERE OwnerNr=3",
                                           "SELECT ID FROM Groups WHERE OwnerNr=3", "SELECT ID FROM MatchCodes WHERE OwnerNr=3" })
                Assert.Empty(Rows(sql).Rows);
            Assert.Equal(2, Rows("SELECT ID FROM Groups WHERE OwnerNr=1").Rows.Count);
        }

        [Fact]
        public void PricesGoOutToAPriceFileAndComeBackOntoTheParts()
        {
            string file = Path.Combine(FreshDb.Dir, "OUT.PRI");
            wtdp.ExecuteNonQuery("UPDATE Parts SET OPrice=80 WHERE ID=65537");
            new Catalog(wtdp, new Progress(), 1) { FilePath = file }.ExportPrices();
            Assert.Equal(80.0, FreshDb.Query(file, "SELECT OPrice FROM PartsPrices WHERE ID=65537").Rows[0][0]);
            Assert.Equal("EUR", FreshDb.Query(file, "SELECT Currency FROM OwnerPrices WHERE Nr=1").Rows[0][0]);

            using (var pri = new WTDataProvider(file, ""))
            {
                pri.OpenConnection();
                pri.ExecuteNonQuery("UPDATE PartsPrices SET OPrice=95");
                pri.ExecuteNonQuery("UPDATE OwnerPrices SET Currency='CHF', PriceDate='2026-03-01 00:00:00'");
            }
            var seen = Modal.Run(new Catalog(wtdp, new Progress()) { FilePath = file }.ImportPrices, null, "OK");
            Assert.Contains(seen, s => s.Contains("Load the following price list file?"));
            Assert.Equal(95.0, Rows("SELECT OPrice FROM Parts WHERE ID=65537").Rows[0][0]);
            Assert.Equal("CHF", Rows("SELECT Currency FROM Owner WHERE Nr=1").Rows[0][0]);
            Assert.Equal(new DateTime(2026, 3, 1), Rows("SELECT PriceDate FROM Owner WHERE Nr=1").Rows[0][0]);
        }

        [Fact]
        public void PriceFilesOfAnUnknownOwnerOrWithoutOwnerAreRefused()
        {
            string file = Path.Combine(FreshDb.Dir, "UNKNOWN.PRI");
            new Catalog(wtdp, new Progress(), 1) { FilePath = file }.ExportPrices();
            Func<string, string, string> import = (sql, message) =>
            {
                FreshDb.Query(file, sql);
                return Modal.Run(new Catalog(wtdp, new Progress()) { FilePath = file }.ImportPrices, null, "OK", "OK").Find(s => s.Contains(message));
            };
            Assert.NotNull(import("UPDATE OwnerPrices SET Nr=9", "Catalog data for this price list is not available"));
            Assert.NotNull(import("DELETE FROM OwnerPrices", "Error executing the function"));
        }

        [Fact]
        public void CatalogVersionRules()
        {
            Func<int, int, WTData> v = (main, minor) => new WTData(wtdp) { MainVersion = main, Version = minor };
            Assert.True(Catalog.CatSuitsByVersion(v(6, 2), v(6, 2), null));
            Assert.True(Catalog.CatSuitsByVersion(v(6, 2), v(6, 1), null));
            Assert.False(Catalog.CatSuitsByVersion(v(6, 2), v(6, 3), null));   // newer minor
            Assert.False(Catalog.CatSuitsByVersion(v(6, 2), v(7, 0), null));   // newer main
            Assert.True(Catalog.CatSuitsByVersion(v(6, 2), v(2, 0), null));    // older main
            Assert.True(Catalog.CatSuitsByVersion(v(6, 2), v(1, 15), null));
            Assert.False(Catalog.CatSuitsByVersion(v(6, 2), v(1, 14), null));  // structure older than 1.15

            // the import shows the refusal and stops before any owner is asked for
            string cat = SampleCatalog();
            int owners = Rows("SELECT Nr FROM Owner").Rows.Count;
            using (var c = new WTDataProvider(cat, "")) { c.OpenConnection(); c.ExecuteNonQuery("UPDATE WTData SET Version=9"); }
            var seen = Modal.Run(() => Assert.Throws<WTCatalogException>(new Catalog(wtdp, new Progress()) { FilePath = cat }.ImportCat), null, "OK", "OK");
            Assert.Contains(seen, s => s.Contains("The catalog version is newer"));
            Assert.Equal(owners, Rows("SELECT Nr FROM Owner").Rows.Count);
        }
    }

    static class Extensions
    {
        public static T Also<T>(this T o, Action<T> a) { a(o); return o; }
    }
}