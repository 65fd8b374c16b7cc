using System;
using System.Data;
using System.Linq;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Datos.ZendaVia.WTEntities;
using Xunit;

namespace Datos.Tests
{
    /// <summary>The rules the jobs rest on: Jet SQL, keys, revisions, cut-data formulas, password hash.</summary>
    public class RuleTests : IClassFixture<FreshDb>
    {
        readonly WTDataProvider wtdp;
        public RuleTests(FreshDb db) { wtdp = db.WTDP; }

        [Fact]
        public void JetSqlTheCodeIssuesRunsOnSqlite()
        {
            using (var ds = wtdp.OpenDataset("SELECT TOP 1 Nr FROM Tools ORDER BY Nr DESC;"))
                Assert.Equal(3, ds.GetFieldValueAsInt("Nr"));
            DataTable owners = wtdp.OpenDataTable("SELECT Owner.Nr AS OwnerNr, IIf([Owner]![Nr]=0,\" \" & [OName],[OName]) AS Name FROM Owner ORDER BY IIf([Owner]![Nr]=0,\" \" & [OName],[OName]);");
            Assert.Equal(new[] { " WT", "CATA" }, owners.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
            Assert.Single(wtdp.OpenDataTable("SELECT Nr, Name FROM Machines WHERE NOT DisableTools ORDER BY Name;").Rows);
            Assert.Single(wtdp.OpenDataTable("SELECT DISTINCTROW pic1 FROM LanriNor").Rows);
            Assert.Equal(2, wtdp.OpenDataTable("SELECT Nr FROM Materials WHERE Description LIKE '%steel' AND IsNull(DIN) = False").Rows.Count);
            Assert.Single(wtdp.OpenDataTable("SELECT Nr FROM Materials WHERE Len(User)>0 AND (CStr(IIF(MatClassNr IS NULL, 'NULL', MatClassNr)) <> 'NULL')").Rows);
            // ToolListBase: [SELECT ...]. AS MaxRev, RIGHT JOIN and a ? parameter
            using (var ds = wtdp.OpenDataset(new ToolListBase(wtdp, 1).GetCascadedCommand()))
            {
                DataRow[] rows = ds.GetRows().Cast<DataRow>().ToArray();
                Assert.Equal(new[] { 3, 1 }, rows.Select(r => Convert.ToInt32(r["ToolNr"])));
                Assert.Equal(2, Convert.ToInt32(rows[1]["State"]));
            }
            // the name-giving part's geometry (TOP 1 over a RIGHT JOIN with a parameter)
            Assert.Equal(10f, new ToolWithDrawing(wtdp, 1).TPCutter.DMC);
        }

        [Fact]
        public void KeysAreGeneratedPerTableAndOwnerBand()
        {
            Assert.Equal(65539, FKOwner.GetNewKey(wtdp, "Groups", 1));
            Assert.Equal(4, FKOwner.GetNewKey(wtdp, "Parts", 0));
            Assert.Equal(131073, FKOwner.GetNewKey(wtdp, "Parts", 2));
            Assert.Equal(3, new Tool(wtdp, 0).GetMaxNr());
            var state = new ClassGroup1 { WTDP = wtdp, Name = "Turning" };
            Assert.Equal(2, state.DBInsert());
        }

        [Fact]
        public void RevisionStatesFollowTheLatestRevision()
        {
            var tool1 = new Tool(wtdp, 1);
            Assert.Equal(RevisionStates.Release, tool1.RCState);
            Assert.Equal("Release", tool1.RCStateName);
            Assert.Equal(2, tool1.GetMaxRevision());
            var tool3 = new Tool(wtdp, 3);
            Assert.Equal(RevisionStates.Edit, tool3.RCState);
            var rev = new ToolRevision { WTDP = wtdp, Revision = 1, ChangeDate = DateTime.Today, LanriNorUser = "Admin",
                ChangeFromState = RevisionStates.Edit, ChangeToState = RevisionStates.Lock };
            rev.FillValuesFromEntity(tool3);
            rev.DBInsert();
            Assert.Equal(RevisionStates.Lock, tool3.RCState);
            Assert.Equal(RevisionStates.Edit, new Part(wtdp, 2).RCState);
        }

        [Fact]
        public void CutDataFormulasInMetricAndInch()
        {
            var cd = new CutData { Vc = 120, DM = 10, fz = 0.05f, Teeth = 4 };
            cd.Calc("Vc");
            Assert.Equal(3820, cd.S);
            Assert.Equal(764f, cd.F, 2);
            cd.SAsSingle = 3183;
            cd.Calc(CutData.S_DataMemberName);
            Assert.Equal(100f, cd.Vc, 1);
            cd.L = 100;
            cd.Calc("L");
            Assert.Equal(100 * 60 / cd.F, cd.tc, 3);
            cd.Metric = true;   // inch: lengths / 25.4, Vc in feet
            Assert.Equal(10 / 25.4f, cd.DM, 4);
            var inch = new CutData { Metric = true, Vc = 394, DM = 0.25f, fz = 0.002f, Teeth = 2 };
            inch.Calc("DM");
            Assert.Equal(6020, inch.S);
            Assert.Equal(24.08f, inch.F, 2);
            var cutData = new ToolCutDataList10(wtdp, 2);
            cutData.Load();
            Assert.Equal(394f, cutData.Single().Vc);
            Assert.True(cutData.Single().Inch);
        }

        [Fact]
        public void PasswordHashAndBlockedUser()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Hashing.ComputeMD5ForString("abc"));
            AppUser admin = AppUser.GetUserByName(wtdp, "Admin");
            Assert.Equal(admin.PHash, admin.CreatePasswordHash(""));
            Assert.Equal("* Admin", admin.NameWithSign);
            Assert.True(admin.IsPasswordValid(""));
            admin.PHash = admin.CreateNoLoginHash();
            Assert.Equal("! Admin", admin.NameWithSign);
        }
    }
}
