using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.WTNT.Controls
{
    /// <summary>
    /// Base of the hosts' search forms: a grid (dgv_Entities, the subclass'), a counter, OK, Esc
    /// and Print. On load it loads the data sources and fills the grid; OK reports SelectedValue
    /// through DataChanged.
    /// </summary>
    public class WTSearchForm : WTSearchFormBase
    {
        protected Button btnOK;
        protected Button btnEsc;
        protected Button btnPrint;
        protected Label lbl_Counter;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual WTDataBoundDataGridViewBase dgv_Entities { get { return null; } set { } }

        /// <summary>
        /// Where the form's reports are filed in the report tree.
        /// </summary>
        protected virtual string ReportTreeLocation { get { return ""; } }

        public WTSearchForm()
        {
            InitializeComponent();
        }

        public WTSearchForm(ICaller caller, WTDataProvider wtdp, WTLanguage wtl)
            : base(caller, wtdp, wtl)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the grid's data.
        /// </summary>
        protected virtual void LoadDataSources()
        {
            if (dgv_Entities != null)
                dgv_Entities.LoadData(WTDP);
        }

        public virtual void Print() { }

        protected void SetCounter()
        {
            lbl_Counter.Text = dgv_Entities.Counter.ToString();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!IsDesignMode && WTDP != null)
            {
                LoadDataSources();
                if (dgv_Entities != null)
                {
                    dgv_Entities.Filter(null);
                    SetCounter();
                }
            }
            base.OnLoad(e);
        }

        private void InitializeComponent()
        {
            btnOK = new Button { Name = "btnOK", Text = "OK", Tag = "/T", Size = new Size(75, 23) };
            btnEsc = new Button { Name = "btnEsc", Text = "Cancel", Tag = "/T", Size = new Size(75, 23) };
            btnPrint = new Button { Name = "btnPrint", Text = "Print", Tag = "/T", Size = new Size(75, 23) };
            lbl_Counter = new Label { Name = "lbl_Counter", Text = "0", TextAlign = ContentAlignment.MiddleRight };
            btnOK.Click += (s, e) => { if (dgv_Entities != null && dgv_Entities.IsItemSelected()) ChangeData(); };
            btnEsc.Click += (s, e) => { DialogResult = DialogResult.Cancel; Quit(); };
            btnPrint.Click += (s, e) => Print();
            SuspendLayout();
            Controls.Add(btnOK);
            Controls.Add(btnEsc);
            Controls.Add(btnPrint);
            Controls.Add(lbl_Counter);
            CancelButton = btnEsc;
            Name = "WTSearchForm";
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// A search form with one text filter: Search (or Enter in the filter) filters the grid again,
    /// Show opens the selected entry (OK).
    /// </summary>
    public class WTGenericSearchFormBase : WTSearchForm
    {
        protected Button btnSearch;
        protected Button btnDetails;
        protected TextBox txtFilter;
        protected Label cmtFilter;

        public WTGenericSearchFormBase()
        {
            InitializeComponent();
        }

        public WTGenericSearchFormBase(ICaller caller, WTDataProvider wtdp, WTLanguage wtl)
            : base(caller, wtdp, wtl)
        {
            InitializeComponent();
        }

        private void Search()
        {
            if (dgv_Entities == null)
                return;
            dgv_Entities.Filter(null);
            SetCounter();
        }

        private void InitializeComponent()
        {
            btnSearch = new Button { Name = "btnSearch", Text = "Search", Tag = "/T", Size = new Size(75, 23) };
            btnDetails = new Button { Name = "btnDetails", Text = "Show", Tag = "/T", Size = new Size(75, 23) };
            txtFilter = new TextBox { Name = "txtFilter" };
            cmtFilter = new Label { Name = "cmtFilter", Text = "Filter", Tag = "/T", AutoSize = true };
            btnSearch.Click += (s, e) => Search();
            btnDetails.Click += (s, e) => btnOK.PerformClick();
            txtFilter.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; Search(); } };
            SuspendLayout();
            Controls.Add(btnSearch);
            Controls.Add(btnDetails);
            Controls.Add(txtFilter);
            Controls.Add(cmtFilter);
            Name = "WTGenericSearchFormBase";
            ResumeLayout(false);
        }
    }
}
