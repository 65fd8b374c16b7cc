using System.Linq;
using Datos.ZendaVia.WTEntities;
using GalviDex.Platform.WTEntities;
using Xunit;
using SimplestJobStepsList = GalviDex.Platform.WTEntities.SimplestJobStepsList;
using ToolPartBase = GalviDex.Platform.WTEntities.ToolPartBase;
using NCMachinePath = GalviDex.Platform.WTEntities.NCMachinePath;

namespace GalviDex.Tests
{
    public class EntityTests : Install
    {
        long Count(string sql) => System.Convert.ToInt64(WTDP.OpenDataTable(sql).Rows[0][0]);

        [Fact]
        public void CAMs_InsertWithTheNextIDAndResetTheTransferFlagsOfATool()
        {
            var cam = new CAM(WTDP) { Name = "Mastercam", Tag = "MC", Visible = true };
            cam.DBInsert();
            Assert.Equal(2, cam.ID);
            var cams = new CAMsList(WTDP);
            cams.Load();
            Assert.Equal(new[] { "Alphacam", "Mastercam" }, cams.Select(c => c.Name).OrderBy(n => n));

            CAMTools.ResetTransferred(1);
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM CAMTools WHERE Transferred<>0 AND ToolNr=1"));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM CAMTools WHERE Transferred<>0"));
        }

        [Fact]
        public void NCMachineEditors_AreStoredUnderMachineAndObjectType()
        {
            new NCMachineEditors(WTDP, 1, 1) { EditorSettings = new byte[] { 1, 2, 3 } }.DBInsert();
            new NCMachineEditors(WTDP, 1, 2) { EditorSettings = new byte[] { 9 } }.DBInsert();
            var editor = new NCMachineEditors(WTDP, 1, 2);
            editor.FillData(false);
            Assert.Equal(new byte[] { 9 }, editor.EditorSettings);
            editor.EditorSettings = new byte[] { 7 };
            editor.DBUpdate();
            new NCMachineEditors(WTDP, 1, 1).DBDelete();
            var again = new NCMachineEditors(WTDP, 1, 2);
            again.FillData(false);
            Assert.Equal(new byte[] { 7 }, again.EditorSettings);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM NCMachineEditors"));
        }

        [Fact]
        public void NCMachinePaths_AreFoundByMachineAndObjectType()
        {
            Assert.Equal("nc", NCMachinePath.GetMachinePathByMachineAndObjectType(WTDP, 1, 1).FilePath);
            Assert.Null(NCMachinePath.GetMachinePathByMachineAndObjectType(WTDP, 1, 2));
            new NCMachinePath(WTDP, 0) { NCMachineNr = 1, NCObjectTypeNr = 2, FilePath = "dnc" }.DBInsert();
            var all = new NCMachinePathsAll(WTDP);
            all.Load();
            Assert.Equal(new[] { "nc", "dnc" }, all.Select(p => p.FilePath));
        }

        [Fact]
        public void Sites_LinkAndUnlinkRoles()
        {
            var roleSites = new RoleSites(WTDP, 2);
            roleSites.Load();
            Assert.Empty(roleSites);
            var north = new Site(WTDP, 2);
            north.FillData(false);
            Assert.Equal("North plant", north.Name);
            roleSites.DBAdd(north);

            var siteRoles = new SiteRoles(WTDP, 2);
            siteRoles.Load();
            Assert.Equal(2, siteRoles.Single().UserRoleId);
            var others = new NoSiteRoles(WTDP, 2);
            others.Load();
            Assert.DoesNotContain(others, r => r.UserRoleId == 2);
            roleSites.Load();
            roleSites.DBRemove(roleSites.Single());  // a loaded site carries its Nr
            Assert.Empty(new SiteRoles(WTDP, 2).Let(l => l.Load()));

            siteRoles.DBRemoveAll();
            roleSites.Load();
            Assert.Empty(roleSites);
        }

        [Fact]
        public void JobSteps_LoadAndRemoveAllStepsOfAJobMaster()
        {
            var steps = new SimplestJobStepsList(WTDP, 1);
            steps.Load();
            Assert.Equal(new[] { 0, 10, 50 }, steps.Select(s => s.JobStep).OrderBy(s => s));
            Assert.Equal(3, steps.GetJobStepByJSId(50).ID);
            var master = new JobMaster(WTDP, 1);
            master.FillData(false);
            Assert.Equal(3, master.JobSteps.Count);

            steps.DBRemoveAll();
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM JobSteps WHERE JobMasterId=1"));
        }
    }
}

namespace GalviDex.Tests
{
    public class ToolEntityTests : Install
    {
        long Count(string sql) => System.Convert.ToInt64(WTDP.OpenDataTable(sql).Rows[0][0]);

        [Fact]
        public void ToolParts_ArePricedAndPlacedByTheCurrentSite()
        {
            Site.CurrentNr = 1;
            WTDP.ExecuteNonQuery("UPDATE ToolParts SET Nbr=4, How='shrunk' WHERE ToolNr=1 AND Pos=1");
            WTDP.ExecuteNonQuery("UPDATE Parts SET Weight=0.5, OPrice=10 WHERE ID=65537");
            var parts = new BindingToolPartList(WTDP, 1);
            parts.Load();
            Assert.Equal(new short[] { 1, 2 }, parts.Select(p => p.Pos));
            ToolPart holder = parts[0];
            Assert.Equal("A-01", holder.Place);
            Assert.Equal(120.5f, holder.Price);
            // the joined columns keep their field names: 4 holders of the catalog's price and weight
            Assert.Equal(((short)4, 40f, 2f, "shrunk", "H-1"), (holder.Nbr, holder.ActualPrice, holder.Weight, holder.How, holder.Design));
            Assert.Equal(0f, parts[1].Price);  // the site does not keep it (PSUsed off)
            Site.CurrentNr = 2;
            Assert.Equal("N-07", new BindingToolPartList(WTDP, 1).Let(l => l.Load())[0].Place);
            Site.CurrentNr = 1;

            var inserted = new ToolPartList(WTDP, 3);
            inserted.Load();
            Assert.Equal(new[] { "HSK63-ER32", "DR8" }, inserted.Select(p => p.MID));
        }

        [Fact]
        public void ToolParts_AreStoredUnderToolAndPosition()
        {
            new ToolPartBase(WTDP, 2, 1) { PartID = 2, Nbr = 2 }.DBInsert();
            var part = new ToolPartBase(WTDP, 2, 1);
            part.FillData(false);
            Assert.Equal(2, part.Nbr);
            part.DBDelete();
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM ToolParts WHERE ToolNr=2"));
        }

        [Fact]
        public void ToolListTools_JoinTheirToolAndGoWithTheirCustomData()
        {
            var entry = new ToolListToolExt(WTDP, 1);
            entry.FillData(false);
            Assert.Equal("End mill D10", entry.Descript);
            Assert.Equal(System.TimeSpan.FromMinutes(10), entry.Time);
            Assert.Equal(3f, entry.RequiredToolLife);
            entry.TimeString = "0:20:00";
            Assert.Equal("1200", entry.TimeString);
            entry.TimeString = "soon";
            Assert.Equal(System.TimeSpan.FromMinutes(20), entry.Time);
            entry.DBUpdate();
            Assert.Equal(1200L, Count("SELECT [Time] FROM ToolList WHERE Nr=1"));

            var list = new ToolListToolExtList(WTDP, 1);
            list.Load();
            Assert.Equal(new[] { 1, 3 }, list.Select(t => t.ToolNr));
            Assert.Equal(30f, list[1].RequiredToolLife);  // no time of its own: the tool's life
            Assert.True(list[1].IsReferencedInJobs);
            Assert.False(list[0].IsReferencedInJobs);

            new ToolListTool(WTDP, 2).DBDelete();
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM CustomData WHERE ToolListNr=2"));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM CustomData"));
        }
    }

    static class Fluent
    {
        public static T Let<T>(this T value, System.Action<T> action) { action(value); return value; }
    }
}

namespace GalviDex.Tests
{
    public class DuploTests : Install
    {
        [Fact]
        public void NewDuplos_TakeTheNextNumberOfTheirToolAndRenumberingMovesTheToolListEntries()
        {
            ToolDuplo duplo = ToolDuplo.GetNewInstance(WTDP, 1);
            Assert.Equal(2, duplo.DuploNr);
            Assert.Equal(1, duplo.T);
            Assert.Equal(2L, duplo.CurLoc);  // the tool crib
            Assert.Equal("Admin", duplo.GUser);
            duplo.DBInsert();
            Assert.Equal(3, ToolDuplo.GetNewInstance(WTDP, 1).DuploNr);
            Assert.Equal(1, ToolDuplo.GetNewInstance(WTDP, 3).DuploNr);

            var first = new ToolDuplo(WTDP, 1);
            first.FillData();
            Assert.Equal(0.6f, first.ToolLife, 3);  // 60 %
            first.DuploNr = 5;
            first.ToolLife = 0.4f;
            first.DBUpdate();
            Assert.Equal(0.4f, new ToolDuplo(WTDP, 1).Let(d => d.FillData()).ToolLife);
            var entry = new ToolListToolExt(WTDP, 1);
            entry.FillData();
            Assert.Equal(5, entry.S);
        }
    }
}

namespace GalviDex.Tests
{
    public class NettoCalculationTests : Install
    {
        [Fact]
        public void NettoDuplo_GathersToolJobAndRequiredParts()
        {
            Site.CurrentNr = 1;
            var duplo = new NettoCalcDuplo(WTDP, 1) { ToolListToolNr = 1, JobId = 1 };
            duplo.FillData();
            Assert.Equal("End mill D10", duplo.Descript);
            Assert.Equal("Mill 1 magazine", duplo.CurLocationName);
            Assert.Equal(System.TimeSpan.FromSeconds(60), duplo.OrgToolLife);
            Assert.Equal(30f, duplo.RequiredToolLife);  // 1800 s of 600 s per piece, 10 pieces
            var holder = duplo.RequiredParts.Single(p => p.PartId == 65537);
            Assert.Equal((4, 3, 1), (holder.Stock, holder.Available, holder.Required));
            Assert.Empty(duplo.RequiredInserts);
        }

        static NettoCalcDuplo Duplo(int toolListToolNr, int? sibling, float toolLife, float required = 0) =>
            new NettoCalcDuplo { ToolListToolNr = toolListToolNr, SiblingToolListToolNr = sibling, ToolLife = toolLife, RequiredToolLife = required };

        [Fact]
        public void NettoRules_SiblingsShareTheRequiredToolLife()
        {
            NettoCalcDuplo main = Duplo(1, null, 1f, 2.5f), second = Duplo(0, 1, 1f), third = Duplo(0, 1, 0.8f), spare = Duplo(0, null, 0.6f);
            var list = new NettoCalcDuploList { main, second, third, spare };
            Assert.Equal(0.5f, list.GetCalculatedRequiredToolLife(main), 3);
            Assert.Equal(0.5f, list.GetCalculatedRemainingToolLife(main), 3);
            Assert.Equal(0f, list.GetCalculatedRequiredToolLife(second));
            Assert.Equal("-", list.GetCalculatedRequiredToolLifeString(second));
            Assert.Equal(2.5f, new NettoCalcDuploList { main }.GetCalculatedRequiredToolLife(main));
            Assert.Equal(0f, new NettoCalcDuploList { Duplo(0, 1, 1f) }.GetCalculatedRequiredToolLife(Duplo(1, null, 1f, 0.5f)));  // never below none

            Assert.Equal(-1.5f, list.GetCommitedRemainingToolLife(main), 3);
            Assert.Equal(-0.5f, list.GetCommitedRemainingToolLife(second), 3);
            Assert.Equal(0.3f, list.GetCommitedRemainingToolLife(third), 3);
            Assert.Equal(0.6f, list.GetCommitedRemainingToolLife(spare), 3);
        }

        [Fact]
        public void DuploToolLife_IsAPercentKeptBetweenNoneAndFull()
        {
            var duplo = new ToolDuplo { ToolLifeString = "75" };
            Assert.Equal(0.75f, duplo.ToolLife, 3);
            duplo.ToolLifeString = "150 %";
            Assert.Equal(1f, duplo.ToolLife);
            duplo.ToolLifeString = "-5";
            Assert.Equal(0f, duplo.ToolLife);
            duplo.ToolLifeString = "much";
            Assert.Equal(0f, duplo.ToolLife);
        }
    }
}
