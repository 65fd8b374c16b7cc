using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.WTNT.Controls
{
    /// <summary>
    /// Base of the pickers: criteria controls above a grid (dgv_Entities), a counter, Search,
    /// Auto filter, OK and Esc. On load it processes the initial value, loads the data sources,
    /// restores the user's selections and fills the grid (each step a virtual the picker fills
    /// in). OK saves the user's selections and reports "StartMode:StartValue" (e.g. "T:123")
    /// through DataChanged.
    /// </summary>
    public class SelectionForm : WTSearchFormBase
    {
        protected CheckBox chkAutoFilter;
        protected Button btnSearch;
        protected Button btnOK;
        protected Button btnEsc;
        protected Button btnPrint;
        protected Label lbl_Counter;

        private bool loading;
        private WTDataGridView counterSource;

        /// <summary>
        /// The value the picker starts with: an ID (when SingleRowByIDQuery finds it) or a text.
        /// </summary>
        public string InitialValue { get; set; }

        protected virtual string StartMode { get { return ""; } }

        protected virtual int StartValue { get { return 0; } }

        protected virtual Datos.WTToolExport.SupportedValuesToolTip SVToolTip { get { return null; } }

        /// <summary>
        /// A query with the parameter @ID that returns a row when the ID exists.
        /// </summary>
        protected virtual string SingleRowByIDQuery { get { return ""; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual WTDataBoundDataGridViewBase dgv_Entities { get { return null; } }

        protected override object SelectedValue
        {
            get { return StartMode + ":" + StartValue; }
        }

        public SelectionForm()
        {
            InitializeComponent();
        }

        public SelectionForm(WTDataProvider wtdp, WTLanguage wtlang, string initialValue)
            : base(wtdp, wtlang)
        {
            InitializeComponent();
            InitialValue = initialValue;
        }

        protected virtual void ResetInitialValues() { }

        protected virtual void ProcessIntInitialValue() { }

        /// <summary>
        /// A text start value; a picker that handles no text of its own puts it where it puts an ID.
        /// </summary>
        protected virtual void ProcessStringInitialValue()
        {
            ProcessIntInitialValue();
        }

        protected virtual void LoadDataSources() { }

        protected virtual void RestoreUserSelectableControls() { }

        protected virtual void PreloadRelevantData(bool applyRequestedDataImmediately)
        {
            Filter(null);
        }

        /// <summary>
        /// Clears the initial-value criteria, then hands the initial value to the ID or the text
        /// criterion. Returns whether the data sources are to be loaded (always).
        /// </summary>
        protected bool ProcessInitialValue()
        {
            ResetInitialValues();
            string value = (InitialValue ?? "").Trim();
            if (value.Length > 0)
            {
                if (int.TryParse(value, out int id) && IDExists(id))
                    ProcessIntInitialValue();
                else
                    ProcessStringInitialValue();
            }
            return true;
        }

        private bool IDExists(int id)
        {
            if (SingleRowByIDQuery.Length == 0 || WTDP == null)
                return true;
            using (WTDataSet ds = WTDP.OpenDataset(SingleRowByIDQuery,
                new QueryParametersDefinition("@ID", OleDbType.Integer, 0, "ID", id)))
            {
                return ds.GetRows().Count > 0;
            }
        }

        /// <summary>
        /// Filters the grid again and shows its count.
        /// </summary>
        public void Filter(object sender)
        {
            if (dgv_Entities == null)
                return;
            dgv_Entities.Filter(null);
            SetCounterByDGV(dgv_Entities);
        }

        protected void SetCounterByDGV(WTDataGridView dgv)
        {
            lbl_Counter.Text = dgv.Counter.ToString();
        }

        protected override void OnLoad(EventArgs e)
        {
            WTDataBoundDataGridViewBase dgv = dgv_Entities;
            if (dgv != null && !IsDesignMode)
            {
                if (counterSource != dgv)
                {
                    counterSource = dgv;
                    dgv.FilteringCompleted += (s, a) => SetCounterByDGV(counterSource);
                    dgv.CellDoubleClick += (s, a) => { if (a.RowIndex >= 0) btnOK.PerformClick(); };
                    foreach (CriterionTextBox txt in ControlsOf<CriterionTextBox>(this))
                        txt.TextChanged += CriterionTextBox_TextChanged;
                }
                loading = true;
                dgv.DataFilterSuspended = true;
                try
                {
                    LoadDataSources();
                    RestoreUserSelectableControls();
                }
                finally
                {
                    dgv.DataFilterSuspended = false;
                    loading = false;
                }
                PreloadRelevantData(true);
            }
            base.OnLoad(e);
        }

        private void CriterionTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!loading && chkAutoFilter.Checked)
                Filter(sender);
        }

        private static IEnumerable<T> ControlsOf<T>(Control parent) where T : class
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t)
                    yield return t;
                foreach (T inner in ControlsOf<T>(c))
                    yield return inner;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dgv_Entities == null || !dgv_Entities.IsItemSelected())
                return;
            foreach (IAppUserSelectable ctrl in ControlsOf<IAppUserSelectable>(this))
                ctrl.SaveAppUserSelection();
            ChangeData();
        }

        private void btnEsc_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Quit();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Filter(sender);
        }

        private void InitializeComponent()
        {
            chkAutoFilter = new CheckBox();
            btnSearch = new Button();
            btnOK = new Button();
            btnEsc = new Button();
            btnPrint = new Button();
            lbl_Counter = new Label();
            SuspendLayout();
            chkAutoFilter.Appearance = Appearance.Button;
            chkAutoFilter.Name = "chkAutoFilter";
            chkAutoFilter.Size = new Size(23, 23);
            chkAutoFilter.Tag = "/T";
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(75, 23);
            btnSearch.Tag = "/T";
            btnSearch.Text = "Search";
            btnSearch.Click += btnSearch_Click;
            btnOK.Name = "btnOK";
            btnOK.Tag = "/T";
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            btnEsc.Name = "btnEsc";
            btnEsc.Tag = "/T";
            btnEsc.Text = "Cancel";
            btnEsc.Click += btnEsc_Click;
            // printing goes through the reporting component, which is not part of this program
            btnPrint.Name = "btnPrint";
            btnPrint.Text = "Print";
            btnPrint.Visible = false;
            lbl_Counter.Name = "lbl_Counter";
            lbl_Counter.Size = new Size(30, 13);
            lbl_Counter.Text = "0";
            lbl_Counter.TextAlign = ContentAlignment.MiddleRight;
            CancelButton = btnEsc;
            Controls.Add(btnPrint);
            FormBorderStyle = FormBorderStyle.Sizable;
            Name = "SelectionForm";
            ResumeLayout(false);
        }
    }
}
