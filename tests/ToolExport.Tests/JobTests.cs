using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util.Controls;
using Datos.WTToolExport;
using Datos.ZendaVia;
using Xunit;
using static ToolExport.Tests.Ui;

namespace ToolExport.Tests
{
    /// <summary>The jobs through the pickers as Main opens them, on the shipped database.</summary>
    public class JobTests
    {
        static readonly string[] Args = { "/dbpath:" + Shop.Db, "/culture:en-US" };

        public JobTests() => Shop.Clean();

        static string[] Rows(DataGridView grid, string column) =>
            grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();

        static string[] Tools(Form f) => Rows(Get<DataGridView>(f, "dgvTools"), "colID");

        static void Type(Form f, string box, string text) => Get<CriterionTextBox>(f, box).Text = text;

        // the user ticks every "all" box and drops "preferred only" (the choices are kept per user; a new user has
        // no material class chosen yet)
        static void ShowAll(Form f)
        {
            foreach (string all in new[] { "chkAllMaterials", "chkAllClasses", "chkAllMachineTypes" })
                Get<CheckBox>(f, all).Checked = true;
            Get<CheckBox>(f, "chkPreferredOnly").Checked = false;
        }

        [Fact]
        public void PickAToolAssembly_WithTheFilters_AndItsGraphicToolDataAndCutDataTabs()
        {
            var code = Run(Args, ShowAll, f =>
            {
                Assert.Equal(new[] { "1", "2", "3" }, Tools(f));
                Type(f, "txtDescript", "end*");
                Click(f, "btnSearch");
                Assert.Equal(new[] { "1", "2" }, Tools(f));
                Type(f, "txtDMC", "10");
                Click(f, "btnSearch");
                Assert.Equal(new[] { "1" }, Tools(f));
                Assert.Equal("1", Get<Label>(f, "lbl_Counter").Text);
                Type(f, "txtDescript", "");
                Type(f, "txtDMC", "");
                Get<CheckBox>(f, "chkPreferredOnly").Checked = true;
                Click(f, "btnSearch");
                Assert.Equal(new[] { "1", "3" }, Tools(f));
            }, f =>
            {
                var tabs = Get<TabControl>(f, "tabsToolDetails");
                Assert.Equal(new byte[] { 10, 11, 12, 13 }, Get<AxWTComp>(f, "picToolDrawing").Value);
                tabs.SelectedTab = Get<TabPage>(f, "tabToolData");
                Assert.Equal("End mill D10", Get<ToolDataPanel>(f, "pnlToolData").Controls["txtDescript"].Text);
                Assert.Equal("Flat end mill", Get<ToolDataPanel>(f, "pnlToolData").Controls["txtClassName"].Text);
                Assert.Equal(new[] { "HSK63-ER32", "EM10-4F" }, Rows(Get<DataGridView>(f, "dgvToolParts"), "dgvToolParts_MID"));
                tabs.SelectedTab = Get<TabPage>(f, "tabCutData");
                Assert.Equal(new[] { "P1", "N1" }, Rows(Get<DataGridView>(f, "dgvCutData"), "dgvCutData_DMC"));
                Click(f, "btnOK");
            });
            Assert.Equal(ApplicationExitCodes.OK, code);
            Assert.Equal(new[] { "ID=1" }, Shop.Assemblies("ID"));
            Assert.True(File.Exists(Path.Combine(Shop.UserModels, "1.dxf")));
        }

        [Fact]
        public void TheClassTree_FiltersTheToolsByTheClassPicked()
        {
            Run(Args, ShowAll, f => Click(f, "btnClassTree"), tree =>
            {
                Assert.IsType<ClassSearchBaseForm>(tree);
                Get<ListBox>(tree, "lbo_ClassGroups1").SelectedIndex = 0;
                var groups2 = Get<ListBox>(tree, "lbo_ClassGroups2");
                groups2.SelectedIndex = groups2.FindStringExact("Drills");
                var classes = Get<ListBox>(tree, "lbo_Classes");
                classes.SelectedIndex = classes.FindStringExact("Twist drill");
                Click(tree, "btn_OK");
            }, f =>
            {
                Assert.Equal(new[] { "3" }, Tools(f));
                Click(f, "btnEsc");
            });
        }

        static void Pick(DataGridView grid, string column, string value)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => r.Visible && Convert.ToString(r.Cells[column].Value) == value);
            grid.CurrentCell = row.Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index];
        }

        [Fact]
        public void TheMaterialPicker_OpensTheEditor_AndFiltersTheToolsByTheMaterialClassPicked_AlsoAtTheNextStart()
        {
            Form first = null;
            Run(Args, f => { first = f; ShowAll(f); Click(f, "btnSearchMaterial"); }, picker =>
            {
                Assert.IsType<MaterialForm>(picker);
                Pick(Get<DataGridView>(picker, "dgvMatGroups"), "Description", "Aluminium");
                Pick(Get<DataGridView>(picker, "dgvMatGroups2"), "Description", "Wrought aluminium");
                Pick(Get<DataGridView>(picker, "dgvMatClasses"), "DMC", "N1");
                Click(picker, "btnEdit");
            }, editor =>
            {
                Assert.IsType<EditMaterialForm>(editor);
                Assert.Equal("Aluminium", Get<TextBox>(editor, "txt_Description").Text);
                editor.Close();
            }, picker => Click(picker, "btnOK"), f =>
            {
                Assert.Equal("N1", Get<TextBox>(f, "txtMatClassDMC").Text);
                Assert.Equal(new[] { "1" }, Tools(f));  // the one tool with cut data for aluminium
                Click(f, "btnEsc");
            });
            first.Dispose();  // the next start makes its picker anew
            Run(Args, f =>
            {
                Assert.Equal("N1", Get<TextBox>(f, "txtMatClassDMC").Text);
                Get<CheckBox>(f, "chkAllClasses").Checked = Get<CheckBox>(f, "chkAllMachineTypes").Checked = true;
                Get<CheckBox>(f, "chkPreferredOnly").Checked = false;
                Assert.Equal(new[] { "1" }, Tools(f));
                Click(f, "btnEsc");
            });
        }

        [Fact]
        public void Cancel_ExitsUserCancel_AndExportsNothing()
        {
            Assert.Equal(ApplicationExitCodes.UserCancel, Run(Args, f => Click(f, "btnEsc")));
            Assert.False(File.Exists(Shop.ExchangeFile));
        }

        [Fact]
        public void AFilterThatMatchesNothing_LeavesAnEmptyGridAndAZeroCounter()
        {
            Run(Args, ShowAll, f =>
            {
                Type(f, "txtDescript", "no such tool*");
                Click(f, "btnSearch");
                Assert.Empty(Tools(f));
                Assert.Equal("0", Get<Label>(f, "lbl_Counter").Text);
                Click(f, "btnOK");  // nothing to take
                Assert.True(f.Visible);
                Click(f, "btnEsc");
            });
        }

        [Fact]
        public void PickAToolList_ExportsItsTools()
        {
            var code = Run(Args.Concat(new[] { "/L" }).ToArray(), f =>
            {
                Assert.IsType<ToolListSelectionForm>(f);
                Assert.Contains("TL-001", Rows(Get<DataGridView>(f, "dgvToolLists"), "dgvEntities_Ident"));
                Type(f, "txtIdent", "TL-001");
                Click(f, "btnSearch");
                Assert.Equal(new[] { "Mill 1" }, Rows(Get<DataGridView>(f, "dgvToolLists"), "dgvEntities_MachineName"));
                Click(f, "btnOK");
            });
            Assert.Equal(ApplicationExitCodes.OK, code);
            Assert.Equal(new[] { "ID=1", "ID=3" }, Shop.Assemblies("ID"));
        }

        [Fact]
        public void TheStartValuesOfToolListsAndMachines_FilterTheirPickers()
        {
            Run(Args.Concat(new[] { "/L:XY*" }).ToArray(), f =>
            {
                Assert.Equal("XY*", Get<CriterionTextBox>(f, "txtIdent").Text);
                Assert.Empty(Rows(Get<DataGridView>(f, "dgvToolLists"), "dgvEntities_Ident"));
                Click(f, "btnEsc");
            });
            Run(Args.Concat(new[] { "/M:mill*" }).ToArray(), f =>
            {
                Assert.Equal("mill*", Get<CriterionTextBox>(f, "txtName").Text);
                Assert.Equal(new[] { "Mill 1" }, Rows(Get<DataGridView>(f, "dgvMachines"), "dgvEntities_Name"));
                Click(f, "btnEsc");
            });
        }

        [Fact]
        public void PickAMachine_ExportsItsTools()
        {
            var code = Run(Args.Concat(new[] { "/M" }).ToArray(), f =>
            {
                Assert.IsType<MachineSelectionForm>(f);
                // machines that take no tools are not offered
                Assert.Equal(new[] { "Mill 1" }, Rows(Get<DataGridView>(f, "dgvMachines"), "dgvEntities_Name"));
                Click(f, "btnOK");
            });
            Assert.Equal(ApplicationExitCodes.OK, code);
            Assert.Equal(new[] { "ID=1", "ID=2", "ID=3" }, Shop.Assemblies("ID"));
        }

        [Fact]
        public void ExitCodes_AppErrorWhenTheProgramCannotStart_CAMInterfaceAppErrorWhenTheExportFails()
        {
            // no database: the error is shown, then the program ends
            Assert.Equal(ApplicationExitCodes.AppError, Run(new[] { "/dbpath:" + Path.Combine(Shop.Root, "none", "WTData.mdb") }, box => box.Close()));

            Directory.CreateDirectory(Shop.UserData);
            File.WriteAllText(Path.Combine(Shop.UserData, "Exchange"), "a file where the exchange folder belongs");
            Assert.Equal(ApplicationExitCodes.CAMInterfaceAppError, Run(Args, ShowAll, f => Click(f, "btnOK")));
        }
    }
}
