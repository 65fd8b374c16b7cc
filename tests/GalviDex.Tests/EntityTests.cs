using System.Linq;
using Datos.ZendaVia.WTEntities;
using GalviDex.Platform.WTEntities;
using Xunit;
using SimplestJobStepsList = GalviDex.Platform.WTEntities.SimplestJobStepsList;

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

            steps.DBRemoveAll();
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM JobSteps WHERE JobMasterId=1"));
        }
    }
}
