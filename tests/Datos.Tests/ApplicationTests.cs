using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Datos.ZendaVia.WTEntities;
using TestSupport;
using Xunit;

namespace Datos.Tests
{
    /// <summary>Opening, logon, database facts, plain SQL with parameters and the settings.</summary>
    public class ApplicationTests : IClassFixture<FreshDb>
    {
        readonly WTDataProvider wtdp;
        public ApplicationTests(FreshDb db) { wtdp = db.WTDP; }

        [Fact]
        public void InitializeOpensTheDatabaseForTheUserAndChecksThePassword()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                ZendaViaApplication.Initialize(new WTAppArguments("/dbpath:\"" + FreshDb.DbPath + "\" /culture:de-DE /user:User"), "ZV", "WTT");
                Assert.True(WTApplication.WTDP.IsConnectionActive());
                Assert.Equal("User", WTApplication.WTDP.WTUser);
                Assert.Equal("User", TempSettings.GetInstance().UserName);
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
                AppUser user = AppUser.GetUserByName(wtdp, "User");   // entity commands stay on the shared provider
                Assert.True(user.IsPasswordValid("user"));
                Assert.False(user.IsPasswordValid("wrong"));
                Assert.Equal("User", ZendaViaApplication.appUser.Name);
                WTApplication.WTDP.CloseConnection();
                Assert.Throws<WTException>(() => ZendaViaApplication.Initialize("Nobody", FreshDb.DbPath, "en-US", "ZV", "WTT"));
                Assert.ThrowsAny<Exception>(() => ZendaViaApplication.Initialize("Admin", FreshDb.DbPath + ".missing", "en-US", "ZV", "WTT"));
            }
            finally
            {
                WTApplication.WTDP.CloseConnection();
                WTApplication.WTDP = wtdp;
                ZendaViaApplication.appUser = AppUser.GetUserByName(wtdp, "Admin");
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        /// <summary>Runs the log-on; each log-on dialog gets the next password and OK, Cancel when none is left. Gives the dialogs shown.</summary>
        static int LogOn(Action logOn, params string[] passwords)
        {
            int asked = 0;
            try
            {
                Modal.Run(logOn, f =>
                {
                    f.Controls.OfType<TextBox>().Single(t => t.UseSystemPasswordChar).Text = asked < passwords.Length ? passwords[asked] : "";
                    (asked++ < passwords.Length ? f.AcceptButton : f.CancelButton).PerformClick();
                    return true;
                });
            }
            finally
            {
                // the provider keeps its dialog: its windows go, or other tests find its OK button on the screen
                foreach (WTLogin f in Application.OpenForms.OfType<WTLogin>().ToList()) f.Dispose();
                Application.DoEvents();
            }
            return asked;
        }

        [Fact]
        public void AWorkgroupRefusalAsksForTheLogOnUntilTheAccountMatchesAndTheAcceptedOneIsRemembered()
        {
            string dir = Path.Combine(Path.GetDirectoryName(FreshDb.DbPath), "workgroup"), db = Path.Combine(dir, "WTData.mdb"), sys = Path.Combine(dir, "system.mdw");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Datos\WT-Technology", "OleDBConnectionString", "");
            // Jet needs its workgroup file first, then the database
            Assert.StartsWith("System database file", Assert.Throws<WTDataProviderException>(() => new WTDataProvider(db, sys).OpenConnection("Admin")).Message);
            TestDb.Sqlite(sys, "system.sql");
            Assert.StartsWith("Database file", Assert.Throws<WTDataProviderException>(() => new WTDataProvider(db, sys).OpenConnection("Admin")).Message);
            File.Copy(FreshDb.DbPath, db);

            Assert.Throws<WTUserAbortException>(() => LogOn(() => new WTDataProvider(db, sys).OpenConnection("Admin")));
            var wtdp = new WTDataProvider(db, sys);
            Assert.Equal(2, LogOn(() => wtdp.OpenConnection("Admin"), "wrong", "wtadmin"));
            Assert.True(wtdp.IsConnectionActive());
            wtdp.CloseConnection();
            var again = new WTDataProvider(db, sys);
            Assert.Equal(0, LogOn(() => again.OpenConnection("Admin")));
            Assert.True(again.IsConnectionActive());
            again.CloseConnection();
        }

        [Fact]
        public void VersionDateAndLanguageComeFromTheDatabase()
        {
            Assert.Equal(new Version(6, 2), wtdp.Version);
            Assert.Equal(new DateTime(2026, 1, 15), wtdp.DBDate);
            Assert.Equal("EN", wtdp.Language);
            Assert.Equal(new Version(6, 2), wtdp.WTVersion);
            var lang = new WTLanguage(wtdp, "WTT");
            Assert.Equal("Tool management", lang.AppName);
            Assert.Equal("Record not found", lang.GetMsg(90));
            Assert.Equal("fallback", lang.GetMsgSafe(99, "fallback"));
        }

        [Fact]
        public void QueriesAndStatementsTakeParameters()
        {
            Assert.Equal(1, wtdp.ExecuteNonQuery("UPDATE Machines SET Rem=? WHERE Nr=?;", new[] { "Rem", "Nr" }, "it's new", 2));
            using (var ds = wtdp.OpenDataset("SELECT Rem FROM Machines WHERE Name=@Name;", new QueryParametersDefinition("Name", "Lathe 1")))
                Assert.Equal("it's new", ds.GetFieldValueAsString("Rem"));
            Assert.Equal(2, wtdp.OpenDataTable("SELECT Nr FROM Machines WHERE Nr>{0}", 0).Rows.Count);
            Assert.Equal(3, wtdp.GetAllRecordsCount("Tools"));
            Assert.True(wtdp.HasReferences("CutData", "ToolNr", 3));
            Assert.Equal(0, wtdp.ExecuteNonQuery("DELETE * FROM Machines WHERE Nr=?;", new[] { "Nr" }, 99));
        }

        [Fact]
        public void SettingsAreWrittenToAndReadFromTheDatabase()
        {
            AppSettings s = AppSettings.GetInstance();
            s.TrackMode = 7;
            s.TrackParts = false;
            s.WriteToDB(wtdp, 0);
            s.TrackMode = 1;
            s.ReRead(wtdp, 0);
            Assert.Equal(7, s.TrackMode);
            Assert.False(s.TrackParts);
            AppUserSelections sel = ZendaViaApplication.AppUserSelections;
            sel.SelMachineNrT = 2;
            Assert.Equal(2, sel.SelMachineNr);
            sel.WriteToDB(wtdp, 1);
            using (var ds = wtdp.OpenDataset("SELECT ValL FROM AppUserSelections WHERE AppUserId=1 AND Selection='SelMachineNr'"))
                Assert.Equal(2, ds.GetFieldValueAsInt("ValL"));
            sel.SelPartID = 5;
            sel.WriteToDB(wtdp, 2);
            sel.SelPartID = null;
            sel.WriteToDB(wtdp, 1);   // user 1's unset selection leaves user 2's
            using (var ds = wtdp.OpenDataset("SELECT ValL FROM AppUserSelections WHERE AppUserId=2 AND Selection='SelPartID'"))
                Assert.Equal(5, ds.GetFieldValueAsInt("ValL"));
            LocalSettings local = LocalSettings.GetInstance();
            local.ReRead(wtdp, 0);
            Assert.True(local.WTInitialized);
        }
    }
}
