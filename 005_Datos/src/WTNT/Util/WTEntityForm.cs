using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Forms;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Base of the master-data editors: one entity (CurrentEntity) bound to the form's controls
    /// through BindingFormats, a header with New, Save, Delete, Copy, Previous and Next and a
    /// footer with OK and Cancel. The editor supplies the entity (GetEntityInstance, LoadData).
    /// </summary>
    public class WTEntityForm : WTForm
    {
        protected WTMasterDataHeader wtMasterDataHeader;
        protected WTMasterDataFooter wtMasterDataFooter;
        protected Panel pnlRCStatusColor;

        private WTDataBound _CurrentEntity;
        private BindingFormatsList bindings;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingFormat[] BindingFormats { get; set; }

        /// <summary>
        /// Set when the form is left with Cancel: the editor then saves nothing on closing.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsCancelled { get; protected set; }

        /// <summary>
        /// Where the editor's reports are filed in the report tree.
        /// </summary>
        protected virtual string ReportTreeLocation { get { return ""; } }

        /// <summary>
        /// The edited entity; setting it binds the controls to it (null unbinds them).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual WTDataBound CurrentEntity
        {
            get { return _CurrentEntity; }
            set
            {
                if (bindings != null)
                    bindings.UnBind();
                bindings = null;
                _CurrentEntity = value;
                if (value != null && BindingFormats != null)
                {
                    bindings = new BindingFormatsList(BindingFormats);
                    bindings.Bind(value);
                }
                wtMasterDataHeader.EnableCurrentDataActions(value != null);
            }
        }

        public WTEntityForm()
        {
            InitializeComponent();
        }

        public WTEntityForm(ICaller caller, WTDataProvider wtdp)
            : base(caller, wtdp, WTApplication.WTLang)
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new, not yet stored entity of the editor's kind.
        /// </summary>
        protected virtual WTDataBound GetEntityInstance()
        {
            return null;
        }

        /// <summary>
        /// Loads the entity with this number into the form.
        /// </summary>
        public virtual void LoadData(int nr)
        {
        }

        /// <summary>
        /// Stores a new entity and makes it the current one.
        /// </summary>
        protected virtual void AddNewEntity(WTDataBound newEntity)
        {
            newEntity.DBInsert();
            newEntity.Changed = false;
            CurrentEntity = newEntity;
            Refresh();
        }

        /// <summary>
        /// Writes the current entity; unless ignoreEntityChanged, only when it changed. Returns
        /// whether it was written.
        /// </summary>
        protected virtual bool SaveData(bool ignoreEntityChanged)
        {
            if (CurrentEntity == null || (!ignoreEntityChanged && !CurrentEntity.Changed))
                return false;
            CurrentEntity.DBUpdate();
            CurrentEntity.Changed = false;
            return true;
        }

        protected virtual bool SaveData()
        {
            return SaveData(false);
        }

        public bool SaveDataBySaveButton()
        {
            return SaveData();
        }

        /// <summary>
        /// Deletes the current entity from the database; the form is left empty.
        /// </summary>
        protected virtual void DeleteData()
        {
            if (CurrentEntity == null)
                return;
            CurrentEntity.DBDelete();
            CurrentEntity = null;
            Refresh();
        }

        /// <summary>
        /// Shows the bound values of the current entity again, then repaints.
        /// </summary>
        public override void Refresh()
        {
            if (bindings != null)
                foreach (BindingFormat bf in bindings)
                    foreach (Binding b in bf.Ctrl.DataBindings)
                        b.ReadValue();
            base.Refresh();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            AddNewEntity(GetEntityInstance());
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveData(true);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            IsCancelled = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            IsCancelled = true;
            Close();
        }

        protected override void OnShown(EventArgs e)
        {
            IsCancelled = false;
            base.OnShown(e);
        }

        private void InitializeComponent()
        {
            wtMasterDataHeader = new WTMasterDataHeader();
            wtMasterDataFooter = new WTMasterDataFooter();
            pnlRCStatusColor = new Panel();
            wtMasterDataHeader.SuspendLayout();
            SuspendLayout();
            wtMasterDataHeader.Dock = DockStyle.Top;
            wtMasterDataHeader.Name = "wtMasterDataHeader";
            wtMasterDataHeader.NewButtonClick += btnNew_Click;
            wtMasterDataHeader.SaveButtonClick += btnSave_Click;
            wtMasterDataHeader.DeleteButtonClick += btnDelete_Click;
            wtMasterDataFooter.Dock = DockStyle.Bottom;
            wtMasterDataFooter.Name = "wtMasterDataFooter";
            wtMasterDataFooter.btnOK.Click += btnOK_Click;
            wtMasterDataFooter.btnCancel.Click += btnCancel_Click;
            pnlRCStatusColor.Dock = DockStyle.Fill;
            pnlRCStatusColor.Name = "pnlRCStatusColor";
            Controls.Add(pnlRCStatusColor);
            Controls.Add(wtMasterDataFooter);
            Controls.Add(wtMasterDataHeader);
            CancelButton = wtMasterDataFooter.btnCancel;
            Name = "WTEntityForm";
            wtMasterDataHeader.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

namespace Datos.WTNT.Controls
{
    /// <summary>
    /// The button bar above a master-data editor; each button raises its event (Copy has none: the
    /// editors here hide it).
    /// </summary>
    public class WTMasterDataHeader : Panel
    {
        public Button btnNew = new Button();
        public Button btnSave = new Button();
        public Button btnDelete = new Button();
        public Button btnCopy = new Button();
        public Button btnPrev = new Button();
        public Button btnNext = new Button();
        public Label lblSearchBy = new Label();

        public event EventHandler NewButtonClick;
        public event EventHandler SaveButtonClick;
        public event EventHandler DeleteButtonClick;
        public event EventHandler PrevButtonClick;
        public event EventHandler NextButtonClick;

        public WTMasterDataHeader()
        {
            Size = new Size(574, 74);
            int x = 8;
            foreach (var b in new[] {
                (btnNew, "New", (Action<EventArgs>)(e => NewButtonClick?.Invoke(this, e))),
                (btnSave, "Save", e => SaveButtonClick?.Invoke(this, e)),
                (btnDelete, "Delete", e => DeleteButtonClick?.Invoke(this, e)),
                (btnCopy, "Copy", e => { }),
                (btnPrev, "<", e => PrevButtonClick?.Invoke(this, e)),
                (btnNext, ">", e => NextButtonClick?.Invoke(this, e)) })
            {
                b.Item1.Name = "btn" + b.Item2;
                b.Item1.Text = b.Item2;
                b.Item1.Tag = "/T";
                b.Item1.Location = new Point(x, 6);
                b.Item1.Size = new Size(60, 23);
                var raise = b.Item3;
                b.Item1.Click += (s, e) => raise(e);
                Controls.Add(b.Item1);
                x += 64;
            }
            btnPrev.Name = "btnPrev";
            btnNext.Name = "btnNext";
            lblSearchBy.Name = "lblSearchBy";
            lblSearchBy.Location = new Point(130, 40);
            lblSearchBy.AutoSize = true;
            Controls.Add(lblSearchBy);
        }

        /// <summary>
        /// Save, Delete and Copy act on a loaded entity only.
        /// </summary>
        public void EnableCurrentDataActions(bool enable)
        {
            btnSave.Enabled = btnDelete.Enabled = btnCopy.Enabled = enable;
        }
    }

    /// <summary>
    /// The OK / Cancel bar below a master-data editor.
    /// </summary>
    public class WTMasterDataFooter : Panel
    {
        public Button btnOK = new Button();
        public Button btnCancel = new Button();

        public WTMasterDataFooter()
        {
            Size = new Size(574, 30);
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Tag = "/T";
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Location = new Point(410, 4);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.Tag = "/T";
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Location = new Point(490, 4);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
        }
    }
}
