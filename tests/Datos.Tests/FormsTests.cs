using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Datos.TALLANOR.Controls;
using Datos.WTNT.Controls;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Datos.ZendaVia.Controls;
using Datos.ZendaVia.WTEntities;
using Xunit;

namespace Datos.Tests
{
    /// <summary>The pickers' criteria as query text, the class tree, the material picker and its editor.</summary>
    public class FormsTests : IClassFixture<FreshDb>
    {
        readonly WTDataProvider wtdp;
        public FormsTests(FreshDb db) { wtdp = db.WTDP; }

        static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        int[] Tools(DGVQueryCriteriaSet set) =>
            wtdp.OpenDataTable(set.Query).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Nr"])).Distinct().ToArray();

        [Fact]
        public void ToolCriteriaBecomeTheWhereOfTheRightQuery()
        {
            var set = new ToolSelectionCriteriaSet();
            Criterion nr = set.AddCriterion(new IntTextCriterion("Tools.Nr"), false);
            Criterion dmc = set.AddCriterion(new FloatTextCriterion("DMC"), false);
            Criterion descript = set.AddCriterion(new StringTextCriterion("Descript", "%"), false);
            var preferred = set.AddCriterion(new SubsetBoolCriterion("Preferred"), true);
            var cls = set.AddCriterion(new LimitedIntCriterion("ClassNr"), true);
            var matClass = set.AddCriterion(new IntValueCriterion("MatClassNr"), true);
            var state = (RCStateCriterion)set.AddCriterion(new RCStateCriterion("RCState"), true);
            Assert.Equal(new[] { 1, 2, 3 }, Tools(set));

            descript.Set("*mill*");
            dmc.Set(">5,5");
            Assert.Equal(" WHERE DMC>5.5 AND Descript LIKE '%mill%'", set.DataViewFilter.Length > 0 ? " WHERE " + set.DataViewFilter : "");
            Assert.Equal(new[] { 1 }, Tools(set));
            dmc.Set("");
            descript.Set("*drill");
            Assert.Equal(new[] { 3 }, Tools(set));
            descript.Set("");
            Assert.Throws<ArgumentException>(() => nr.Set("1a"));
            Assert.False(nr.HasValue);

            preferred.Set(true);
            cls.Set(1);
            Assert.Equal(new[] { 1 }, Tools(set));
            ((LimitedIntCriterion)cls).All = true;
            Assert.Equal(new[] { 1, 3 }, Tools(set));
            preferred.Set(false);

            // material class: only tools with cut data for it
            matClass.Set(2);
            Assert.Contains("CutData", set.Query);
            Assert.Equal(new[] { 1 }, Tools(set));
            matClass.Reset();

            // revision state: tool 1 is released, the others have no revision (state Edit)
            state.Set(2);
            Assert.Contains("RCTools", set.Query);
            Assert.Equal(new[] { 1 }, Tools(set));
            state.Set(1);
            Assert.Equal(new[] { 2, 3 }, Tools(set));
            matClass.Set(1);
            Assert.Equal(new[] { 2, 3 }, Tools(set));
            state.AllStates = true;
            matClass.Reset();

            nr.Set("99");
            Assert.Empty(Tools(set));
        }

        [Fact]
        public void ToolListAndMachineCriteriaFilterTheirQueries()
        {
            var lists = new ToolListsCriteriaSet();
            Criterion order = lists.AddCriterion(new StringTextCriterion("[Order]", "%"), false);
            Criterion machine = lists.AddCriterion(new LimitedIntCriterion("MachineNr"), true);
            DataTable dt = wtdp.OpenDataTable(lists.Query);
            Assert.Equal("Mill 1", dt.Rows.Cast<DataRow>().Single()["MachineName"]);
            order.Set("A-1*");
            machine.Set(2);
            Assert.Empty(wtdp.OpenDataTable(lists.Query).Rows);

            var machines = new MachinesForToolsCriteriaSet();
            Criterion name = machines.AddCriterion(new StringTextCriterion("Name", "%"), false);
            DataRow m = wtdp.OpenDataTable(machines.Query).Rows.Cast<DataRow>().Single();   // the lathe takes no tools
            Assert.Equal("HSK63", m["MatchCode"]);
            name.Set("L*");
            Assert.Empty(wtdp.OpenDataTable(machines.Query).Rows);
        }

        [Fact]
        public void ClassTreeCommitsTheChosenClass()
        {
            int savedClassNr = AppUserSelections.GetInstance().SelClassNr;
            ClassSearchBaseForm form = ClassSearchBaseForm.GetInstance(wtdp, WTApplication.WTLang);
            int committed = -1;
            form.DataCommitted += (s, e) => committed = e.ValueAsInt;
            form.Show();
            Application.DoEvents();
            var groups2 = Field<ListBox>(form, "lbo_ClassGroups2");
            var classes = Field<ListBox>(form, "lbo_Classes");
            Assert.Equal(new[] { "Drills", "End mills" }, groups2.Items.Cast<object>().Select(groups2.GetItemText));
            groups2.SelectedIndex = 0;
            Assert.Equal("Twist drill", classes.GetItemText(classes.Items.Cast<object>().Single()));
            classes.SelectedIndex = 0;
            Field<Button>(form, "btn_OK").PerformClick();
            Assert.Equal(2, committed);
            Assert.Equal(2, AppUserSelections.GetInstance().SelClassNr);
            AppUserSelections.GetInstance().SelClassNr = savedClassNr;   // the user's selections outlive the test
        }

        [Fact]
        public void MaterialPickerFiltersAndOpensTheEditorThatEditsTheMaterials()
        {
            AppUserSelections sel = AppUserSelections.GetInstance();
            string mode = sel.SelMatFormMode, dmc = sel.SelMatFormDMC;
            sel.SelMatFormFilter1 = sel.SelMatFormFilter2 = sel.SelMatFormFilter3 = "";
            sel.SelMatFormMyMatOnly = false;
            sel.SelMatFormDMC = "N1";
            // as the tool picker opens it
            MaterialForm picker = MaterialForm.GetInstance(new DummyCaller(), wtdp, SelectMaterialFormMode.SelectClassification, MaterialFormPreviewMode.SelectOnly);
            MaterialFormResult result = null;
            picker.DataCommitted += (s, e) => result = e;
            picker.Show();
            Application.DoEvents();
            EditMaterialForm editor = null;
            try
            {
                var classes = Field<WTDataGridView>(picker, "dgvMatClasses");
                var classMaterials = Field<WTDataGridView>(picker, "dgvMCMaterials");
                var counter = Field<Label>(picker, "lblCounter");
                Assert.Equal("N1", classes.CurrentRow.Cells["DMC"].Value);   // the saved class
                foreach (string button in new[] { "btnEdit", "btnOK", "btnCancel" })   // on screen, in the window
                    Assert.InRange(Field<Button>(picker, button).Right, 0, picker.ClientSize.Width);
                Assert.Equal("1", counter.Text);
                Field<WTDataGridView>(picker, "dgvMatGroups").SetCurrentCellBySelection(Field<WTDataGridView>(picker, "dgvMatGroups").Rows[0]);
                Assert.Equal("P1", classes.CurrentRow.Cells["DMC"].Value);
                Assert.Equal(2, classMaterials.Rows.Count);

                // all materials, filtered by the first material field (StNr) and "mine only"
                Field<TabControl>(picker, "tabs").SelectedIndex = 1;
                var all = Field<WTDataGridView>(picker, "dgvMaterials");
                var filter1 = Field<CriterionTextBox>(picker, "txtFilter1");
                Assert.Equal("3", counter.Text);
                filter1.Text = "1.0*";
                Assert.Equal(2, all.Rows.Count);
                filter1.Text = "9*";
                Assert.Equal(0, all.Rows.Count);
                Assert.Equal("0", counter.Text);
                filter1.Text = "";
                Field<CheckBox>(picker, "chkMineOnly").Checked = true;
                Assert.Equal("1", counter.Text);
                Field<CheckBox>(picker, "chkMineOnly").Checked = false;

                all.SetCurrentCellBySelection(all.Rows[0]);
                Field<Button>(picker, "btnEdit").PerformClick();
                editor = Application.OpenForms.OfType<EditMaterialForm>().Single();
                var nr = Field<TextBox>(editor, "txt_Nr");
                var description = Field<TextBox>(editor, "txt_Description");
                var header = Field<WTMasterDataHeader>(editor, "wtMasterDataHeader");
                Assert.Equal("Carbon steel", description.Text);

                description.Text = "Carbon steel C45";
                header.btnSave.PerformClick();
                Assert.Equal("Carbon steel C45", wtdp.OpenDataset("SELECT Description FROM Materials WHERE Nr=1").GetFieldValueAsString("Description"));
                Assert.Equal("Carbon steel C45", all.Rows[0].Cells["Description"].Value);

                header.btnNext.PerformClick();
                Assert.Equal("2", nr.Text);
                header.btnPrev.PerformClick();
                Assert.Equal("1", nr.Text);

                header.btnNew.PerformClick();
                Assert.Equal("4", nr.Text);
                Assert.Equal(4, all.Rows.Count);
                Assert.Equal("4", counter.Text);
                description.Text = "Brass";
                header.btnSave.PerformClick();
                Assert.Equal("Brass", wtdp.OpenDataset("SELECT Description FROM Materials WHERE Nr=4").GetFieldValueAsString("Description"));

                header.btnDelete.PerformClick();
                Assert.True(wtdp.OpenDataset("SELECT Nr FROM Materials WHERE Nr=4").IsEmpty());
                Assert.Equal(3, all.Rows.Count);

                all.SetCurrentCellBySelection(all.Rows[2]);
                Field<Button>(picker, "btnOK").PerformClick();
                Assert.Equal(3, result.MatNr);
                Assert.Equal(2, result.ClassNr);
            }
            finally
            {
                editor?.Close();
                picker.Close();
                sel.SelMatFormMode = mode;
                sel.SelMatFormDMC = dmc;
            }
        }

        [Fact]
        public void OwnerPickerReportsTheChosenOwner()
        {
            var form = new SelectOwnerForm(new DummyCaller(), wtdp, WTApplication.WTLang);
            object chosen = null;
            form.DataChanged += (s, e) => chosen = e.Value;
            form.Show();
            try
            {
                Application.DoEvents();
                var grid = (WTDataGridView)form.dgv_Entities;
                Assert.Equal(1, grid.Rows.Count);   // the owners with groups
                Assert.Equal("1", Field<Label>(form, "lbl_Counter").Text);
                grid.SetCurrentCellBySelection(grid.Rows[0]);
                Field<Button>(form, "btnOK").PerformClick();
                Assert.Equal(((OwnersDataGridView)grid).SelectedOwner.Nr, chosen);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void NewUserAndTheRightsOfARole()
        {
            var add = new frmAddUser(wtdp);
            add.Show();
            try
            {
                Field<TextBox>(add, "txtName").Text = "Operator";
                Field<TextBox>(add, "txtPassword").Text = "op";
                Field<TextBox>(add, "txtConfirm").Text = "po";
                Field<Button>(add, "btnOK").PerformClick();
                Assert.Null(AppUser.GetUserByName(wtdp, "Operator"));   // the passwords differ
                Field<TextBox>(add, "txtConfirm").Text = "op";
                Field<Button>(add, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, add.DialogResult);
                Assert.True(AppUser.GetUserByName(wtdp, "Operator").IsPasswordValid("op"));
            }
            finally
            {
                add.Close();
            }

            var rights = new frmRoleRights(wtdp);
            rights.Show();
            try
            {
                Application.DoEvents();
                var roles = Field<ListBox>(rights, "lstRoles");
                var list = Field<CheckedListBox>(rights, "lstRights");
                roles.SelectedIndex = Enumerable.Range(0, roles.Items.Count).First(i => RightsOf((AppUserRole)roles.Items[i]) < list.Items.Count);
                var role = (AppUserRole)roles.SelectedItem;
                int before = RightsOf(role);
                int unchecked_ = Enumerable.Range(0, list.Items.Count).First(i => !list.GetItemChecked(i));
                list.SetItemChecked(unchecked_, true);
                Assert.Equal(before + 1, RightsOf(role));
                list.SetItemChecked(unchecked_, false);
                Assert.Equal(before, RightsOf(role));
            }
            finally
            {
                rights.Close();
            }
        }

        int RightsOf(AppUserRole role)
        {
            var r = new AppUserRights(wtdp, role.NrAsInt);
            r.Load();
            return r.Count;
        }
    }
}
