using System.Linq;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Datos.ZendaVia.WTEntities;
using Xunit;

namespace Datos.Tests
{
    /// <summary>Loading, inserting, updating, copying and deleting entities and entity lists on the shipped database.</summary>
    public class EntityTests : IClassFixture<FreshDb>
    {
        readonly WTDataProvider wtdp;
        public EntityTests(FreshDb db) { wtdp = db.WTDP; }

        static T Load<T>(T e) where T : WTDataBound { e.FillData(false); return e; }

        [Fact]
        public void ToolsAreLoadedUpdatedCopiedAndDeleted()
        {
            var tool = Load(new ToolWithDrawing(wtdp, 1));
            Assert.Equal("End mill D10", tool.Descript);
            Assert.Equal(10f, tool.DMC);
            Assert.Equal(1, tool.TNumber);
            Assert.Equal(new byte[] { 10, 11, 12, 13 }, tool.Drawing);
            Assert.Equal(2, tool.CutDataList10.Count);
            tool.Descript = "End mill D10 long";
            tool.DBUpdate();
            Assert.Equal("End mill D10 long", Load(new ToolWithDrawing(wtdp, 1)).Descript);
            tool.PrepareThisForCopy();
            tool.Nr = tool.GetLastKey() + 1;
            long copyNr = tool.DBInsert();
            Assert.Equal(4, copyNr);
            var copy = Load(new ToolWithDrawing(wtdp, copyNr));
            Assert.Equal(75f, copy.CLength);
            Assert.Equal(1, copy.DBDelete());
            Assert.False(copy.RecordExists(4));
            var cutData = new ToolCutDataList10(wtdp, 1);
            cutData.Load();
            cutData.DBRemoveAll();
            cutData.Load();
            Assert.Empty(cutData);
            Assert.Single(wtdp.OpenDataTable("SELECT Nr FROM CutData WHERE ToolNr=3").Rows);
        }

        [Fact]
        public void ACopyOntoATakenNumberIsInsertedUnderTheNextNumber()
        {
            var tool = Load(new Tool(wtdp, 2));
            tool.PrepareThisForCopy();
            tool.Nr = 2;   // taken
            long next = tool.GetLastKey() + 1;
            Assert.Equal(next, tool.DBInsert(true));
            var copy = Load(new Tool(wtdp, next));
            Assert.Equal(tool.Descript, copy.Descript);
            Assert.Equal(1, copy.DBDelete());
        }

        [Fact]
        public void PartsGetKeysInTheirOwnersBand()
        {
            var part = Load(new Part(wtdp, 2));
            Assert.Equal("EM10-4F", part.MID);
            Assert.Equal(9.5f, part.NeckDia);
            var holder = Load(new Part(wtdp, 65537));
            Assert.Equal(1, holder.OwnerNr);
            holder.PrepareThisForCopy();
            holder.ID = 0;
            holder.DBInsert();
            Assert.Equal(4, holder.ID);
            Assert.Equal(0, holder.OwnerNr);
            Assert.Equal("HSK63-ER32", Load(new Part(wtdp, 4)).MID);
        }

        [Fact]
        public void ToolListsAndTheirMachineAreLoaded()
        {
            var list = Load(new ToolListBase(wtdp, 1));
            Assert.Equal("TL-001", list.Ident);
            Assert.Equal("Mill 1", list.Machine.Name);
            Assert.Equal(RevisionStates.Edit, list.RCState);
            list.Descript = "Housing, side 2";
            list.DBUpdate();
            Assert.Equal("Housing, side 2", Load(new ToolListBase(wtdp, 1)).Descript);
        }

        [Fact]
        public void ClassesAndMaterials()
        {
            var classes = new ClassesList(wtdp, 1);
            classes.Load();
            Assert.Equal("Flat end mill", classes.Single().Name);
            var cls = new Class(wtdp, 0) { Name = "Ball end mill", ClassGroup2Nr = 1 };
            Assert.Equal(3, cls.DBInsert());
            Assert.True(Load(new Class(wtdp, 1)).IsReferenced());
            Assert.False(cls.IsReferenced());
            cls.DBDelete();
            Assert.Equal("Carbon steel", Load(new Material(wtdp, 1)).Description);
            var mat = new Material(wtdp) { Description = "Cast iron", MatClassNr = 1 };
            Assert.Equal(4, mat.DBInsert());
            Assert.Equal("P1", Load(new MatClass(wtdp, 1)).DMC);
        }

        [Fact]
        public void OwnersGroupsMatchCodesAndMasks()
        {
            Assert.Equal("CATA", Load(new Owner(wtdp, 1)).OName);
            var groups = new OwnerGroups(wtdp, 1);
            groups.Load();
            Assert.Equal("Holders", groups.Single().Name);
            var group = Load(new Group(wtdp, 65538));
            Assert.Equal(65537, group.GroupID);
            group.PrepareThisForCopy();
            group.DBInsert();
            Assert.Equal(65539, group.ID);
            var code = Load(new MatchCode(wtdp, 65537));
            Assert.Equal("HSK63", code.Code);
            Assert.Equal("CATA", code.OName);
            var masks = new MaskList(wtdp);
            masks.Load();
            Assert.Equal(new[] { "End mill", "Drill" }, masks.Select(m => m.Text));
        }

        [Fact]
        public void UsersRolesAndRights()
        {
            var users = new AppUsers(wtdp);
            users.Load();
            Assert.Equal(new[] { "Admin", "User" }, users.Select(u => u.Name));
            AppUser user = AppUser.GetUserByName(wtdp, "User");
            Assert.True(user.GetRight("edittools"));
            Assert.False(user.GetRight("EditUsers"));
            user.AppUserRoles.DBAdd(AppUserRole.GetRoleByName(wtdp, "Admins"));
            user.FlushRolesAndRights();
            Assert.True(user.GetRight("EditUsers"));
            var newUser = new AppUser { WTDP = wtdp, Name = "Guest", Comment = "" };
            Assert.Equal(3, newUser.DBInsert());
            newUser.PHash = newUser.CreatePasswordHash("guest");
            newUser.DBUpdate();
            Assert.True(AppUser.GetUserByName(wtdp, "guest").IsPasswordValid("guest"));
        }

        [Fact]
        public void LocationsJobsAndWorkstations()
        {
            var machines = new LocationsByLocationType(wtdp, LocationType.Machine);
            machines.Load();
            Assert.Equal("Mill 1 magazine", machines.Single().Name);
            Assert.Equal(24, Load(new Location(wtdp, 1)).RealPlaces);
            Assert.Equal("ORD-1", Load(new Job(wtdp, 1)).OrderNo);
            Assert.Equal("PC-007", Workstation.GetWorkstationByName(wtdp, "pc-007").Name);
            Workstation ws = Workstation.GetNewInstance();
            Assert.Equal("PC-008", ws.Name);
            ws.WTDP = wtdp;
            Assert.Equal(2, ws.DBInsert());
            var job = new Job(wtdp) { OrderNo = "ORD-2", MLocationId = 1 };
            Assert.Equal(2, job.DBInsert());
            Assert.Equal(ZendaViaApplication.appUser.Name, Load(new Job(wtdp, 2)).GUser);
        }

        [Fact]
        public void NCFoldersAndFiles()
        {
            var folder = Load(new NCFolder(wtdp, 1));
            Assert.Equal("Housing", folder.Descript1);
            Assert.Equal(1, folder.GetMaxNo(1));
            Assert.Equal("1000-1", folder.GetNewFolderName(1000));
            var files = new NCObjectFiles(wtdp, 1);
            files.Load();
            Assert.Equal("O1000", files.Single().FileName);
        }
    }
}
