using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    /// <summary>
    /// The material and classification picker. The "Classification" tab cascades material groups,
    /// subgroups, classes and the materials of the chosen class; the "Materials" tab lists all
    /// materials with three column filters (the columns of AppUserSettings.MaterialField1..3) and
    /// "mine only". Select reports MaterialFormResult(MatNr, ClassNr) through DataCommitted and
    /// the caller object. In preview mode the picker then hides and the caller opens the material
    /// editor; Edit opens it in either mode. The editor steps through the picker's list with
    /// ShowNextSearchEntry/ShowPrevSearchEntry.
    /// </summary>
    public class MaterialForm : WTForm
    {
        private static MaterialForm instance;

        private static readonly AppUserSelections AppUserSel = AppUserSelections.GetInstance();

        private TabControl tabs;
        private TabPage tabClassification;
        private TabPage tabMaterials;
        private MatGroupsDGV dgvMatGroups;
        private MatGroups2DGV dgvMatGroups2;
        private MatClassesDGV dgvMatClasses;
        private MCMaterialsDGV dgvMCMaterials;
        private MaterialsDGV dgvMaterials;
        private CriterionTextBox txtFilter1;
        private CriterionTextBox txtFilter2;
        private CriterionTextBox txtFilter3;
        private AppUserSelectableCheckBox chkMineOnly;
        private Label lblCounter;
        private Button btnOK;
        private Button btnCancel;
        private Button btnEdit;

        private IntValueCriterion matGroup1Criterion = new IntValueCriterion("MatGroup1Nr");
        private IntValueCriterion matGroup2Criterion = new IntValueCriterion("MatGroup2Nr");
        private EditMaterialForm editForm;

        public event EventHandler<MaterialFormResult> DataCommitted;

        public SelectMaterialFormMode RequestedMode { get; set; }

        public MaterialFormPreviewMode PreviewFormMode { get; set; }

        private MaterialForm(WTDataProvider wtdp, WTLanguage wtlang)
            : base(wtdp, wtlang)
        {
            InitializeComponent();
            dgvMatGroups2.DVCriteriaSet.AddCriterion(matGroup1Criterion, true);
            dgvMatClasses.DVCriteriaSet.AddCriterion(matGroup2Criterion, true);
            AppUserSettings aus = AppUserSettings.GetInstance();
            string[] fields = { aus.MaterialField1, aus.MaterialField2, aus.MaterialField3 };
            dgvMCMaterials.InitializeColumns(fields);
            dgvMaterials.InitializeColumns(fields);
            CriterionTextBox[] filters = { txtFilter1, txtFilter2, txtFilter3 };
            for (int i = 0; i < 3; i++)
                filters[i].Criterion = dgvMaterials.DVCriteriaSet.AddCriterion(new StringTextCriterion(fields[i]), true);
            chkMineOnly.Criterion = dgvMaterials.DVCriteriaSet.AddCriterion(new MineOnlyCriterion("User"), true);
        }

        /// <summary>
        /// The shared picker as the host opens it: in the mode last used, with the material editor
        /// as preview.
        /// </summary>
        public static MaterialForm GetInstance(WTDataProvider wtdp, WTLanguage wtlang)
        {
            MaterialForm mf = Instance(wtdp, wtlang);
            SelectMaterialFormMode mode;
            mf.RequestedMode = Enum.TryParse(AppUserSel.SelMatFormMode, out mode) ? mode : SelectMaterialFormMode.SelectMaterial;
            mf.PreviewFormMode = MaterialFormPreviewMode.SelectAndPreview;
            mf.CallerObject = new EditMaterialFormCaller(null, mf);
            return mf;
        }

        public static MaterialForm GetInstance(ICaller caller, WTDataProvider wtdp, SelectMaterialFormMode mode, MaterialFormPreviewMode previewMode)
        {
            MaterialForm mf = Instance(wtdp, WTApplication.WTLang);
            mf.RequestedMode = mode;
            mf.PreviewFormMode = previewMode;
            mf.CallerObject = caller;
            return mf;
        }

        private static MaterialForm Instance(WTDataProvider wtdp, WTLanguage wtlang)
        {
            if (instance == null || instance.IsDisposed)
                instance = new MaterialForm(wtdp, wtlang);
            instance.DataCommitted = null;
            return instance;
        }

        private bool ClassificationShown
        {
            get { return tabs.SelectedTab == tabClassification; }
        }

        private MCMaterialsDGV MaterialsGrid
        {
            get { return ClassificationShown ? dgvMCMaterials : dgvMaterials; }
        }

        /// <summary>
        /// The choice in the shown tab: the class (and material) of the classification, or the
        /// material and its class.
        /// </summary>
        private MaterialFormResult CurrentResult
        {
            get
            {
                if (ClassificationShown)
                    return new MaterialFormResult(dgvMCMaterials.MatNr, dgvMatClasses.MatClassNr);
                return new MaterialFormResult(dgvMaterials.MatNr, dgvMaterials.MatClassNr);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!IsDesignMode)
            {
                dgvMatGroups.LoadData(WTDP);
                dgvMatGroups2.LoadData(WTDP);
                dgvMatClasses.LoadData(WTDP);
                dgvMaterials.LoadData(WTDP);
                txtFilter1.Text = AppUserSel.SelMatFormFilter1;
                txtFilter2.Text = AppUserSel.SelMatFormFilter2;
                txtFilter3.Text = AppUserSel.SelMatFormFilter3;
                chkMineOnly.RestoreAppUserSelection();
                dgvMaterials.Filter(null);
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Each time the picker is shown: the tab of the requested mode, the saved class.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible && !IsDesignMode)
            {
                tabs.SelectedTab = RequestedMode == SelectMaterialFormMode.SelectClassification ? tabClassification : tabMaterials;
                SelectClassByDMC(AppUserSel.SelMatFormDMC);
                UpdateCounter();
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Selects the group, subgroup and class of the class with this DMC, if there is one.
        /// </summary>
        private void SelectClassByDMC(string dmc)
        {
            DataRow cls = FindRow(dgvMatClasses, "DMC", dmc);
            if (cls == null)
                return;
            DataRow group2 = FindRow(dgvMatGroups2, "Nr", cls["MatGroup2Nr"]);
            if (group2 != null)
                SelectRow(dgvMatGroups, group2["MatGroup1Nr"]);
            SelectRow(dgvMatGroups2, cls["MatGroup2Nr"]);
            SelectRow(dgvMatClasses, cls["Nr"]);
        }

        private static DataRow FindRow(MaterialBaseDGV dgv, string column, object value)
        {
            if (dgv.DT == null)
                return null;
            foreach (DataRow r in dgv.DT.Rows)
                if (r.RowState != DataRowState.Deleted && Equals(r[column].ToString(), value.ToString()))
                    return r;
            return null;
        }

        private static void SelectRow(MaterialBaseDGV dgv, object nr)
        {
            DataGridViewRow row = dgv.GetFirstRow(r => r.Cells["Nr"].Value.ToString() == nr.ToString());
            if (row != null)
                dgv.SetCurrentCellBySelection(row);
        }

        private void dgvMatGroups_SelectionChanged(object sender, EventArgs e)
        {
            matGroup1Criterion.Set(dgvMatGroups.Nr);
        }

        private void dgvMatGroups2_SelectionChanged(object sender, EventArgs e)
        {
            matGroup2Criterion.Set(dgvMatGroups2.Nr);
        }

        private void dgvMatClasses_SelectionChanged(object sender, EventArgs e)
        {
            dgvMCMaterials.parentMatClassNr = dgvMatClasses.Nr;
            dgvMCMaterials.LoadData(WTDP);
            UpdateCounter();
        }

        private void UpdateCounter()
        {
            lblCounter.Text = MaterialsGrid.Counter.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            MaterialFormResult result = CurrentResult;
            bool needsMaterial = PreviewFormMode == MaterialFormPreviewMode.SelectAndPreview || !ClassificationShown;
            if (needsMaterial ? result.MatNr == null : result.ClassNr == null)
                return;
            SaveSelections();
            DataCommitted?.Invoke(this, result);
            if (CallerObject != null)
                CallerObject.Update(result);
            if (PreviewFormMode == MaterialFormPreviewMode.SelectAndPreview)
                Hide();
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void SaveSelections()
        {
            AppUserSel.SelMatFormMode = (ClassificationShown ? SelectMaterialFormMode.SelectClassification : SelectMaterialFormMode.SelectMaterial).ToString();
            if (dgvMatClasses.IsItemSelected())
                AppUserSel.SelMatFormDMC = Convert.ToString(dgvMatClasses.CurrentRow.Cells["DMC"].Value);
            AppUserSel.SelMatFormFilter1 = txtFilter1.Text;
            AppUserSel.SelMatFormFilter2 = txtFilter2.Text;
            AppUserSel.SelMatFormFilter3 = txtFilter3.Text;
            chkMineOnly.SaveAppUserSelection();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            int? matNr = MaterialsGrid.MatNr;
            if (matNr != null)
                showFormEditMaterial(matNr.Value);
        }

        /// <summary>
        /// Opens the material editor on this material (the open editor saves its material first)
        /// and hands it this picker for stepping and for keeping the list in step.
        /// </summary>
        public void showFormEditMaterial(int matNr)
        {
            if (editForm == null || editForm.IsDisposed)
            {
                editForm = EditMaterialForm.GetInstance(WTDP, matNr);
                editForm.callerForm = this;
                editForm.mf = this;
            }
            else
                editForm.refreshContent(matNr);
            editForm.Show();
            editForm.Activate();
        }

        public void ShowNextSearchEntry()
        {
            MaterialsGrid.goNext();
            ShowCurrentEntry();
        }

        public void ShowPrevSearchEntry()
        {
            MaterialsGrid.goPrev();
            ShowCurrentEntry();
        }

        private void ShowCurrentEntry()
        {
            MaterialFormResult result = new MaterialFormResult(MaterialsGrid.MatNr, MaterialsGrid.MatClassNr);
            if (result.MatNr == null)
                return;
            if (editForm != null && !editForm.IsDisposed)
                editForm.refreshContent(result.MatNr.Value);
            else if (CallerObject != null)
                CallerObject.Update(result);
        }

        /// <summary>
        /// Writes the material's values into its rows of the material lists.
        /// </summary>
        public void update_DGV_rowValues(int matNr, Material material)
        {
            foreach (MCMaterialsDGV dgv in new[] { dgvMCMaterials, dgvMaterials })
            {
                DataRow row = dgv.DT == null ? null : dgv.DT.Rows.Find(matNr);
                if (row != null)
                    SetRowValues(row, material);
            }
        }

        /// <summary>
        /// Adds the new material to the list of all materials and, when of the shown class, to the
        /// class' list.
        /// </summary>
        public void add_DGV_DataRow(int matNr, Material material)
        {
            foreach (MCMaterialsDGV dgv in new[] { dgvMCMaterials, dgvMaterials })
            {
                if (dgv.DT == null || dgv.DT.Rows.Find(matNr) != null
                    || (dgv == dgvMCMaterials && material.MatClassNr != dgvMCMaterials.parentMatClassNr))
                    continue;
                DataRow row = dgv.DT.NewRow();
                SetRowValues(row, material);
                dgv.DT.Rows.Add(row);
                row.AcceptChanges();
                dgv.Counter = dgv.DT.DefaultView.Count;
            }
            UpdateCounter();
        }

        public void delete_DGV_DataRow(int matNr)
        {
            foreach (MCMaterialsDGV dgv in new[] { dgvMCMaterials, dgvMaterials })
            {
                DataRow row = dgv.DT == null ? null : dgv.DT.Rows.Find(matNr);
                if (row != null)
                {
                    row.Delete();
                    row.AcceptChanges();
                    dgv.Counter = dgv.DT.DefaultView.Count;
                }
            }
            UpdateCounter();
        }

        private static void SetRowValues(DataRow row, Material material)
        {
            foreach (DataColumn c in row.Table.Columns)
            {
                object v = WTDataBound.GetFieldOrPropertyValueByName(material, c.ColumnName);
                row[c] = v == null ? DBNull.Value : Convert.ChangeType(v, c.DataType);
            }
        }

        private static T Grid<T>(Control parent, DockStyle dock, int size) where T : MaterialBaseDGV, new()
        {
            T dgv = new T();
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = true;
            dgv.RowHeadersVisible = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.Dock = dock;
            if (dock == DockStyle.Left)
                dgv.Width = size;
            else if (dock == DockStyle.Top)
                dgv.Height = size;
            parent.Controls.Add(dgv);
            dgv.BringToFront();
            return dgv;
        }

        private void InitializeComponent()
        {
            tabs = new TabControl();
            tabClassification = new TabPage("Classification") { Name = "tabClassification", Tag = "/T" };
            tabMaterials = new TabPage("Materials") { Name = "tabMaterials", Tag = "/T" };
            SuspendLayout();
            tabs.Dock = DockStyle.Fill;
            tabs.Name = "tabs";
            tabs.TabPages.Add(tabClassification);
            tabs.TabPages.Add(tabMaterials);
            tabs.SelectedIndexChanged += (s, e) => UpdateCounter();

            dgvMatGroups = Grid<MatGroupsDGV>(tabClassification, DockStyle.Left, 180);
            dgvMatGroups.Name = "dgvMatGroups";
            dgvMatGroups2 = Grid<MatGroups2DGV>(tabClassification, DockStyle.Left, 180);
            dgvMatGroups2.Name = "dgvMatGroups2";
            dgvMatClasses = Grid<MatClassesDGV>(tabClassification, DockStyle.Left, 180);
            dgvMatClasses.Name = "dgvMatClasses";
            dgvMCMaterials = Grid<MCMaterialsDGV>(tabClassification, DockStyle.Fill, 0);
            dgvMCMaterials.Name = "dgvMCMaterials";
            dgvMatGroups.InitializeColumns();
            dgvMatGroups2.InitializeColumns();
            dgvMatClasses.InitializeColumns();
            dgvMatGroups.SelectionChanged += dgvMatGroups_SelectionChanged;
            dgvMatGroups2.SelectionChanged += dgvMatGroups2_SelectionChanged;
            dgvMatClasses.SelectionChanged += dgvMatClasses_SelectionChanged;
            dgvMCMaterials.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) btnOK.PerformClick(); };

            Panel pnlFilters = new Panel { Dock = DockStyle.Top, Height = 30, Name = "pnlFilters" };
            txtFilter1 = new CriterionTextBox { Name = "txtFilter1", Location = new Point(4, 5), Width = 150 };
            txtFilter2 = new CriterionTextBox { Name = "txtFilter2", Location = new Point(158, 5), Width = 150 };
            txtFilter3 = new CriterionTextBox { Name = "txtFilter3", Location = new Point(312, 5), Width = 150 };
            chkMineOnly = new AppUserSelectableCheckBox
            {
                Name = "chkMineOnly", Text = "Mine only", Tag = "/T", Location = new Point(470, 6), AutoSize = true,
                SelPropertyName = "SelMatFormMyMatOnly", AppUserSelectionOperationsEnabled = true
            };
            pnlFilters.Controls.AddRange(new Control[] { txtFilter1, txtFilter2, txtFilter3, chkMineOnly });
            dgvMaterials = Grid<MaterialsDGV>(tabMaterials, DockStyle.Fill, 0);
            dgvMaterials.Name = "dgvMaterials";
            tabMaterials.Controls.Add(pnlFilters);
            dgvMaterials.FilteringCompleted += (s, e) => UpdateCounter();
            dgvMaterials.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) btnOK.PerformClick(); };

            // as wide as the window, which it spans, so the buttons anchored on its right keep their places
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Size = new Size(800, 32), Name = "pnlButtons" };
            lblCounter = new Label { Name = "lblCounter", Text = "0", Location = new Point(8, 9), AutoSize = true };
            btnEdit = new Button { Name = "btnEdit", Text = "Edit", Tag = "/T", Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(556, 4) };
            btnOK = new Button { Name = "btnOK", Text = "Select", Tag = "/T", Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(636, 4) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Tag = "/T", Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(716, 4) };
            btnEdit.Click += btnEdit_Click;
            btnOK.Click += btnOK_Click;
            btnCancel.Click += btnCancel_Click;
            pnlButtons.Controls.AddRange(new Control[] { lblCounter, btnEdit, btnOK, btnCancel });

            ClientSize = new Size(800, 480);
            Controls.Add(tabs);
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
            Name = "MaterialForm";
            Tag = "/T";
            Text = "Materials";
            ResumeLayout(false);
        }
    }
}
