/*
 * A single-instance WinForms editor for one Material record. GetInstance creates the static
 * instance on demand and reloads it only when a different material number is requested. Initialize
 * pairs each text box and the class combo with a Material property through BindingFormats. The
 * CurrentEntity setter hides the content panel whenever no entity is loaded. Saves, deletes and
 * additions are mirrored into the grid of callerForm when one is set, and the Materials button
 * opens a MaterialForm that the next and previous buttons then step through.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTNT.Util;
using Datos.WTNT.Controls;
using Datos.ZendaVia.UserRoles;
using Drawing = System.Drawing;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    public class EditMaterialForm : WTEntityForm, INewDataApplicable
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private System.ComponentModel.IContainer components;
        private Button btnSearchMaterials;
        private TextBox txt_StNr;
        private TextBox txt_DIN;
        private TextBox txt_AFNOR;
        private TextBox txt_BS;
        private TextBox txt_JIS;
        private TextBox txt_SS;
        private TextBox txt_GOST;
        private TextBox txt_UNS;
        private TextBox txt_USA;
        private TextBox txt_User;
        private Label lblStNr;
        private Label lblDIN;
        private Label lblAFNOR;
        private Label lblBS;
        private Label lblJIS;
        private Label lblSS;
        private Label lblGOST;
        private Label lblUNS;
        private Label lblANSI;
        private Label lblUser;
        private TextBox txt_UNI;
        private Label lblUNI;
        private Panel pnl_Content;
        private Datos.ZendaVia.Controls.MatClassesComboBox cboClassNr;
        private TextBox txt_Quality;
        private Label lblMatClass;
        private Label lblQuality;
        private Label lblDescription;
        private TextBox txt_Description;
        private TextBox txt_Nr;

        /// <summary>
        /// Shared form handed out by GetInstance; FormClosing sets it to null so the next
        /// GetInstance builds a fresh form.
        /// </summary>
        private static EditMaterialForm instance;
        /// <summary>
        /// When set, its grid rows are updated after save, delete and add, and it is closed
        /// together with this form if it is hidden.
        /// </summary>
        public MaterialForm callerForm;
        /// <summary>
        /// Set by btnSearchMaterials_Click and used by the next and previous button handlers.
        /// </summary>
        public MaterialForm mf;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed 580x390 layout with description, quality and class on the left, standards
        /// fields on the right and the read-only number at the bottom left of pnl_Content.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSearchMaterials = new Button();
            this.txt_StNr = new TextBox();
            this.txt_DIN = new TextBox();
            this.txt_AFNOR = new TextBox();
            this.txt_BS = new TextBox();
            this.txt_JIS = new TextBox();
            this.txt_SS = new TextBox();
            this.txt_GOST = new TextBox();
            this.txt_UNS = new TextBox();
            this.txt_USA = new TextBox();
            this.txt_User = new TextBox();
            this.lblStNr = new Label();
            this.lblDIN = new Label();
            this.lblAFNOR = new Label();
            this.lblBS = new Label();
            this.lblJIS = new Label();
            this.lblSS = new Label();
            this.lblGOST = new Label();
            this.lblUNS = new Label();
            this.lblANSI = new Label();
            this.lblUser = new Label();
            this.txt_UNI = new TextBox();
            this.lblUNI = new Label();
            this.pnl_Content = new Panel();
            this.txt_Nr = new TextBox();
            this.cboClassNr = new Datos.ZendaVia.Controls.MatClassesComboBox();
            this.txt_Quality = new TextBox();
            this.lblMatClass = new Label();
            this.lblQuality = new Label();
            this.lblDescription = new Label();
            this.txt_Description = new TextBox();
            this.wtMasterDataHeader.SuspendLayout();
            this.pnl_Content.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlRCStatusColor
            // 
            this.pnlRCStatusColor.Size = new Drawing.Size(574, 362);
            // 
            // wtMasterDataFooter
            // 
            this.wtMasterDataFooter.Location = new Drawing.Point(0, 332);
            this.wtMasterDataFooter.Size = new Drawing.Size(574, 30);
            this.wtMasterDataFooter.TabIndex = 2;
            // 
            // wtMasterDataHeader
            // 
            this.wtMasterDataHeader.Controls.Add(this.btnSearchMaterials);
            this.wtMasterDataHeader.Size = new Drawing.Size(574, 74);
            // 
            // btnSearchMaterials
            // 
            this.btnSearchMaterials.BackColor = Drawing.SystemColors.Control;
            this.btnSearchMaterials.Font = new Drawing.Font("Microsoft Sans Serif", 8.25F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearchMaterials.Location = new Drawing.Point(18, 36);
            this.btnSearchMaterials.Name = "btnSearchMaterials";
            this.btnSearchMaterials.Size = new Drawing.Size(100, 23);
            this.btnSearchMaterials.TabIndex = 0;
            this.btnSearchMaterials.Tag = "/T";
            this.btnSearchMaterials.Text = "Materials";
            this.btnSearchMaterials.UseVisualStyleBackColor = true;
            this.btnSearchMaterials.Click += new EventHandler(this.btnSearchMaterials_Click);
            // 
            // txt_StNr
            // 
            this.txt_StNr.BorderStyle = BorderStyle.FixedSingle;
            this.txt_StNr.Location = new Drawing.Point(405, 11);
            this.txt_StNr.Margin = new Padding(0);
            this.txt_StNr.Name = "txt_StNr";
            this.txt_StNr.Size = new Drawing.Size(150, 20);
            this.txt_StNr.TabIndex = 7;
            // 
            // txt_DIN
            // 
            this.txt_DIN.BorderStyle = BorderStyle.FixedSingle;
            this.txt_DIN.Location = new Drawing.Point(405, 30);
            this.txt_DIN.Margin = new Padding(0);
            this.txt_DIN.Name = "txt_DIN";
            this.txt_DIN.Size = new Drawing.Size(150, 20);
            this.txt_DIN.TabIndex = 9;
            // 
            // txt_AFNOR
            // 
            this.txt_AFNOR.BorderStyle = BorderStyle.FixedSingle;
            this.txt_AFNOR.Location = new Drawing.Point(405, 49);
            this.txt_AFNOR.Margin = new Padding(0, 0, 0, 2);
            this.txt_AFNOR.Name = "txt_AFNOR";
            this.txt_AFNOR.Size = new Drawing.Size(150, 20);
            this.txt_AFNOR.TabIndex = 11;
            // 
            // txt_BS
            // 
            this.txt_BS.BorderStyle = BorderStyle.FixedSingle;
            this.txt_BS.Location = new Drawing.Point(405, 73);
            this.txt_BS.Margin = new Padding(0, 2, 0, 0);
            this.txt_BS.Name = "txt_BS";
            this.txt_BS.Size = new Drawing.Size(150, 20);
            this.txt_BS.TabIndex = 13;
            // 
            // txt_JIS
            // 
            this.txt_JIS.BorderStyle = BorderStyle.FixedSingle;
            this.txt_JIS.Location = new Drawing.Point(405, 111);
            this.txt_JIS.Margin = new Padding(0, 0, 0, 2);
            this.txt_JIS.Name = "txt_JIS";
            this.txt_JIS.Size = new Drawing.Size(150, 20);
            this.txt_JIS.TabIndex = 17;
            // 
            // txt_SS
            // 
            this.txt_SS.BorderStyle = BorderStyle.FixedSingle;
            this.txt_SS.Location = new Drawing.Point(405, 135);
            this.txt_SS.Margin = new Padding(0, 2, 0, 0);
            this.txt_SS.Name = "txt_SS";
            this.txt_SS.Size = new Drawing.Size(150, 20);
            this.txt_SS.TabIndex = 19;
            // 
            // txt_GOST
            // 
            this.txt_GOST.BorderStyle = BorderStyle.FixedSingle;
            this.txt_GOST.Location = new Drawing.Point(405, 154);
            this.txt_GOST.Margin = new Padding(0);
            this.txt_GOST.Name = "txt_GOST";
            this.txt_GOST.Size = new Drawing.Size(150, 20);
            this.txt_GOST.TabIndex = 21;
            // 
            // txt_UNS
            // 
            this.txt_UNS.BorderStyle = BorderStyle.FixedSingle;
            this.txt_UNS.Location = new Drawing.Point(405, 173);
            this.txt_UNS.Margin = new Padding(0, 0, 0, 2);
            this.txt_UNS.Name = "txt_UNS";
            this.txt_UNS.Size = new Drawing.Size(150, 20);
            this.txt_UNS.TabIndex = 23;
            // 
            // txt_USA
            // 
            this.txt_USA.BorderStyle = BorderStyle.FixedSingle;
            this.txt_USA.Location = new Drawing.Point(405, 197);
            this.txt_USA.Margin = new Padding(0, 2, 0, 0);
            this.txt_USA.Name = "txt_USA";
            this.txt_USA.Size = new Drawing.Size(150, 20);
            this.txt_USA.TabIndex = 25;
            // 
            // txt_User
            // 
            this.txt_User.BorderStyle = BorderStyle.FixedSingle;
            this.txt_User.Location = new Drawing.Point(405, 216);
            this.txt_User.Margin = new Padding(0);
            this.txt_User.Name = "txt_User";
            this.txt_User.Size = new Drawing.Size(150, 20);
            this.txt_User.TabIndex = 27;
            // 
            // lblStNr
            // 
            this.lblStNr.Location = new Drawing.Point(326, 14);
            this.lblStNr.Name = "lblStNr";
            this.lblStNr.Size = new Drawing.Size(75, 13);
            this.lblStNr.TabIndex = 6;
            this.lblStNr.Tag = "/T";
            this.lblStNr.Text = "StNr";
            this.lblStNr.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblDIN
            // 
            this.lblDIN.Location = new Drawing.Point(326, 33);
            this.lblDIN.Name = "lblDIN";
            this.lblDIN.Size = new Drawing.Size(75, 13);
            this.lblDIN.TabIndex = 8;
            this.lblDIN.Tag = "/T";
            this.lblDIN.Text = "DIN";
            this.lblDIN.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblAFNOR
            // 
            this.lblAFNOR.Location = new Drawing.Point(326, 52);
            this.lblAFNOR.Name = "lblAFNOR";
            this.lblAFNOR.Size = new Drawing.Size(75, 13);
            this.lblAFNOR.TabIndex = 10;
            this.lblAFNOR.Tag = "/T";
            this.lblAFNOR.Text = "AFNOR";
            this.lblAFNOR.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblBS
            // 
            this.lblBS.Location = new Drawing.Point(326, 76);
            this.lblBS.Name = "lblBS";
            this.lblBS.Size = new Drawing.Size(75, 13);
            this.lblBS.TabIndex = 12;
            this.lblBS.Tag = "/T";
            this.lblBS.Text = "BS";
            this.lblBS.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblJIS
            // 
            this.lblJIS.Location = new Drawing.Point(326, 114);
            this.lblJIS.Name = "lblJIS";
            this.lblJIS.Size = new Drawing.Size(75, 13);
            this.lblJIS.TabIndex = 16;
            this.lblJIS.Tag = "/T";
            this.lblJIS.Text = "JIS";
            this.lblJIS.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblSS
            // 
            this.lblSS.Location = new Drawing.Point(326, 138);
            this.lblSS.Name = "lblSS";
            this.lblSS.Size = new Drawing.Size(75, 13);
            this.lblSS.TabIndex = 18;
            this.lblSS.Tag = "/T";
            this.lblSS.Text = "SS";
            this.lblSS.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblGOST
            // 
            this.lblGOST.Location = new Drawing.Point(326, 157);
            this.lblGOST.Name = "lblGOST";
            this.lblGOST.Size = new Drawing.Size(75, 13);
            this.lblGOST.TabIndex = 20;
            this.lblGOST.Tag = "/T";
            this.lblGOST.Text = "GOST";
            this.lblGOST.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblUNS
            // 
            this.lblUNS.Location = new Drawing.Point(326, 176);
            this.lblUNS.Name = "lblUNS";
            this.lblUNS.Size = new Drawing.Size(75, 13);
            this.lblUNS.TabIndex = 22;
            this.lblUNS.Tag = "/T";
            this.lblUNS.Text = "UNS";
            this.lblUNS.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblANSI
            // 
            this.lblANSI.Location = new Drawing.Point(326, 200);
            this.lblANSI.Name = "lblANSI";
            this.lblANSI.Size = new Drawing.Size(75, 13);
            this.lblANSI.TabIndex = 24;
            this.lblANSI.Tag = "/T";
            this.lblANSI.Text = "ANSI";
            this.lblANSI.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblUser
            // 
            this.lblUser.Location = new Drawing.Point(222, 219);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new Drawing.Size(179, 13);
            this.lblUser.TabIndex = 26;
            this.lblUser.Tag = "/T";
            this.lblUser.Text = "User";
            this.lblUser.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // txt_UNI
            // 
            this.txt_UNI.BorderStyle = BorderStyle.FixedSingle;
            this.txt_UNI.Location = new Drawing.Point(405, 92);
            this.txt_UNI.Margin = new Padding(0);
            this.txt_UNI.Name = "txt_UNI";
            this.txt_UNI.Size = new Drawing.Size(150, 20);
            this.txt_UNI.TabIndex = 15;
            // 
            // lblUNI
            // 
            this.lblUNI.Location = new Drawing.Point(326, 95);
            this.lblUNI.Name = "lblUNI";
            this.lblUNI.Size = new Drawing.Size(75, 13);
            this.lblUNI.TabIndex = 14;
            this.lblUNI.Tag = "/T";
            this.lblUNI.Text = "UNI";
            this.lblUNI.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // pnl_Content
            // 
            this.pnl_Content.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.pnl_Content.Controls.Add(this.txt_Nr);
            this.pnl_Content.Controls.Add(this.cboClassNr);
            this.pnl_Content.Controls.Add(this.txt_JIS);
            this.pnl_Content.Controls.Add(this.txt_Quality);
            this.pnl_Content.Controls.Add(this.lblUNI);
            this.pnl_Content.Controls.Add(this.lblMatClass);
            this.pnl_Content.Controls.Add(this.txt_User);
            this.pnl_Content.Controls.Add(this.lblQuality);
            this.pnl_Content.Controls.Add(this.txt_UNI);
            this.pnl_Content.Controls.Add(this.lblDescription);
            this.pnl_Content.Controls.Add(this.lblUser);
            this.pnl_Content.Controls.Add(this.txt_Description);
            this.pnl_Content.Controls.Add(this.lblANSI);
            this.pnl_Content.Controls.Add(this.txt_StNr);
            this.pnl_Content.Controls.Add(this.lblUNS);
            this.pnl_Content.Controls.Add(this.txt_DIN);
            this.pnl_Content.Controls.Add(this.lblGOST);
            this.pnl_Content.Controls.Add(this.txt_AFNOR);
            this.pnl_Content.Controls.Add(this.lblSS);
            this.pnl_Content.Controls.Add(this.txt_BS);
            this.pnl_Content.Controls.Add(this.lblJIS);
            this.pnl_Content.Controls.Add(this.txt_SS);
            this.pnl_Content.Controls.Add(this.lblBS);
            this.pnl_Content.Controls.Add(this.txt_GOST);
            this.pnl_Content.Controls.Add(this.lblAFNOR);
            this.pnl_Content.Controls.Add(this.txt_UNS);
            this.pnl_Content.Controls.Add(this.lblDIN);
            this.pnl_Content.Controls.Add(this.txt_USA);
            this.pnl_Content.Controls.Add(this.lblStNr);
            this.pnl_Content.Location = new Drawing.Point(0, 75);
            this.pnl_Content.Name = "pnl_Content";
            this.pnl_Content.Size = new Drawing.Size(574, 256);
            this.pnl_Content.TabIndex = 0;
            // 
            // txt_Nr
            // 
            this.txt_Nr.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.txt_Nr.BackColor = Drawing.SystemColors.ButtonFace;
            this.txt_Nr.BorderStyle = BorderStyle.None;
            this.txt_Nr.ForeColor = Drawing.SystemColors.ControlDark;
            this.txt_Nr.Location = new Drawing.Point(12, 229);
            this.txt_Nr.MaxLength = 5;
            this.txt_Nr.Name = "txt_Nr";
            this.txt_Nr.ReadOnly = true;
            this.txt_Nr.Size = new Drawing.Size(52, 13);
            this.txt_Nr.TabIndex = 28;
            // 
            // cboClassNr
            // 
            this.cboClassNr.FormattingEnabled = true;
            this.cboClassNr.Location = new Drawing.Point(115, 51);
            this.cboClassNr.Margin = new Padding(0);
            this.cboClassNr.Name = "cboClassNr";
            this.cboClassNr.Size = new Drawing.Size(200, 21);
            this.cboClassNr.TabIndex = 5;
            // 
            // txt_Quality
            // 
            this.txt_Quality.BorderStyle = BorderStyle.FixedSingle;
            this.txt_Quality.Location = new Drawing.Point(115, 30);
            this.txt_Quality.Margin = new Padding(0);
            this.txt_Quality.Name = "txt_Quality";
            this.txt_Quality.Size = new Drawing.Size(150, 20);
            this.txt_Quality.TabIndex = 3;
            // 
            // lblMatClass
            // 
            this.lblMatClass.Location = new Drawing.Point(12, 54);
            this.lblMatClass.Name = "lblMatClass";
            this.lblMatClass.Size = new Drawing.Size(100, 13);
            this.lblMatClass.TabIndex = 4;
            this.lblMatClass.Tag = "/T";
            this.lblMatClass.Text = "Material class";
            this.lblMatClass.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblQuality
            // 
            this.lblQuality.Location = new Drawing.Point(12, 33);
            this.lblQuality.Name = "lblQuality";
            this.lblQuality.Size = new Drawing.Size(100, 13);
            this.lblQuality.TabIndex = 2;
            this.lblQuality.Tag = "/T";
            this.lblQuality.Text = "Quality";
            this.lblQuality.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new Drawing.Point(12, 14);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Drawing.Size(100, 13);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Tag = "/T";
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = Drawing.ContentAlignment.TopRight;
            // 
            // txt_Description
            // 
            this.txt_Description.BorderStyle = BorderStyle.FixedSingle;
            this.txt_Description.Location = new Drawing.Point(115, 11);
            this.txt_Description.Margin = new Padding(0);
            this.txt_Description.Name = "txt_Description";
            this.txt_Description.Size = new Drawing.Size(150, 20);
            this.txt_Description.TabIndex = 1;
            // 
            // EditMaterialForm
            // 
            this.AutoScaleDimensions = new Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Drawing.Size(574, 362);
            this.Controls.Add(this.pnl_Content);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximumSize = new Drawing.Size(580, 390);
            this.MinimumSize = new Drawing.Size(580, 390);
            this.Name = "EditMaterialForm";
            this.Tag = "/T";
            this.Text = "EditMaterialForm";
            this.FormClosing += new FormClosingEventHandler(this.EditMaterialForm_FormClosing);
            this.Load += new EventHandler(this.EditMaterialForm_Load);
            this.Controls.SetChildIndex(this.pnlRCStatusColor, 0);
            this.Controls.SetChildIndex(this.pnl_Content, 0);
            this.Controls.SetChildIndex(this.wtMasterDataFooter, 0);
            this.Controls.SetChildIndex(this.wtMasterDataHeader, 0);
            this.wtMasterDataHeader.ResumeLayout(false);
            this.wtMasterDataHeader.PerformLayout();
            this.pnl_Content.ResumeLayout(false);
            this.pnl_Content.PerformLayout();
            this.ResumeLayout(false);
        }

        #region Access to Materials
        protected override string ReportTreeLocation { get { return "8-Admin\\Materials"; } }
        public override WTDataBound CurrentEntity
        {
            get
            {
                return base.CurrentEntity;
            }
            set
            {
                base.CurrentEntity = value;
                // The null check covers assignments made before InitializeComponent has created
                // the panel.
                if (pnl_Content != null)
                {
                    pnl_Content.Visible = (value != null);
                }
            }
        }
        internal Material CurrentMaterial
        {
            get
            {
                // A null entity casts to null, so callers must check CurrentMaterial before using
                // it.
                return (Material) CurrentEntity;
            }
            set
            {
                CurrentEntity = value;
            }
        }
        #endregion

        #region Instantiation
        public static EditMaterialForm GetInstance(WTDataProvider wtdp)
        {
            // Passes the number already shown, or 0 when no live instance shows a material, so
            // this overload only makes sure the form exists without switching records.
            return GetInstance(wtdp, (instance != null && !instance.IsDisposed && instance.CurrentMaterial != null) ? instance.CurrentMaterial.NrAsInt : 0);
        }
        public static EditMaterialForm GetInstance(WTDataProvider wtdp, int newMatNr)
        {
            if (instance == null || instance.IsDisposed)
            {
                // The singleton is built with a DummyCaller rather than a real caller form.
                instance = new EditMaterialForm(new DummyCaller(), wtdp);
            }
            // Reloads only when nothing is shown or another number is asked for; showing 42 and
            // asking for 42 returns the form untouched, keeping its current entity.
            if (instance.CurrentMaterial == null || instance.CurrentMaterial.Nr != newMatNr)
            {
                instance.LoadData(newMatNr);
            }
            return instance;
        }

        public EditMaterialForm()
        {
            Initialize();
        }

        private EditMaterialForm(Caller _caller, WTDataProvider _wtDP)
            : base(_caller, _wtDP)
        {
            Initialize();
        }

        private void Initialize()
        {
            InitializeComponent();

            // Starting with no entity hides pnl_Content until LoadData sets a material.
            CurrentEntity = null;

            // Each entry pairs a Material property name with the control that displays it.
            BindingFormats = new BindingFormat[] {
                new BindingFormat("StNr", txt_StNr),
                new BindingFormat("Quality", txt_Quality),
                new BindingFormat("DIN", txt_DIN),
                new BindingFormat("AFNOR", txt_AFNOR),
                new BindingFormat("BS", txt_BS),
                new BindingFormat("JIS", txt_JIS),
                new BindingFormat("SS", txt_SS),
                new BindingFormat("GOST", txt_GOST),
                new BindingFormat("UNS", txt_UNS),
                new BindingFormat("USA", txt_USA),
                new BindingFormat("User", txt_User),
                new BindingFormat("Description", txt_Description),
                new BindingFormat("UNI", txt_UNI),
                new BindingFormat("MatClassNrAsInt", cboClassNr, 2),
                new BindingFormat("Nr", txt_Nr),
            };

            wtMasterDataHeader.lblSearchBy.Text = "Search in:";
            wtMasterDataHeader.btnCopy.Visible = false;
            // Previous and next both forward to the MaterialForm opened by the Materials button.
            wtMasterDataHeader.PrevButtonClick += btnPrev_Click;
            wtMasterDataHeader.NextButtonClick += btnNext_Click;

            // The window title comes from the WTLang entry keyed by the form name.
            this.Text = WTLang.GetEntry(this.Name, this.Name).Caption;
        }

        protected override WTDataBound GetEntityInstance()
        {
            // A new material starts with number 0, an empty description and the lowest class
            // number that MatClass.GetMinNr returns.
            return new Material(WTDP, 0)
            {
                Description = "", 
                MatClassNr = MatClass.GetMinNr(WTDP)
            };
        }
        #endregion
        public void refreshContent(int matNr)
        {
            // Saving first keeps pending edits from being dropped when the new material replaces
            // the current one.
            SaveDataBySaveButton();
            // Load the content for the new pick that is after the old pick.
            LoadData(matNr);
        }
        #region Database access
        public override void LoadData(int matNr)
        {
            // Number 0 means no material, so the form clears and the content panel hides.
            if (matNr == 0)
            {
                CurrentMaterial = null;
            }
            else
            {
                CurrentMaterial = new Material(WTDP, matNr);
                try
                {
                    CurrentMaterial.FillData(true);
                }
                catch (WTDataBoundException ex)
                {
                    // A failed fill leaves no half-filled entity; the form shows nothing and the
                    // failure is logged only at debug level.
                    CurrentMaterial = null;
                    log.Debug("An error happens when filling CurrentMaterial. Resetting CurrentMaterial.", ex);
                }
            }
            Refresh();
        }
        #endregion

        private void EditMaterialForm_Load(object sender, EventArgs e)
        {
            // Fills the class combo from WTDP before the first redraw.
            cboClassNr.InitializeDataSource(WTDP);
            Refresh();
        }

        public void SetMatClassNr(int? matClassNr)
        {
            // Convert.ToInt64 turns a null class number into 0; without a current material the
            // call does nothing.
            if (CurrentMaterial != null)
                CurrentMaterial.MatClassNr =  Convert.ToInt64(matClassNr);
        }
        protected override bool SaveData(bool ignoreEntityChanged)
        { 
            bool changesSaved = base.SaveData(ignoreEntityChanged);
            // The caller's grid row is refreshed only when the base reports that changes were
            // saved.
            if (changesSaved && callerForm != null)
            {
                callerForm.update_DGV_rowValues(CurrentMaterial.NrAsInt, CurrentMaterial);
                callerForm.Refresh();
            }
            return changesSaved;
        }
       
        protected override bool SaveData()
        {
            // The parameterless overload always passes true for ignoreEntityChanged.
            return SaveData(true);
        }

        private void btnSearchMaterials_Click(object sender, EventArgs e)
        {
            // Pending edits are saved before the search form takes focus.
            SaveDataBySaveButton(); 
            mf = MaterialForm.GetInstance(WTDP, WTLang);
            mf.RequestedMode = SelectMaterialFormMode.SelectClassification;
            mf.PreviewFormMode = MaterialFormPreviewMode.SelectAndPreview;
            // The caller wrapper links the search form's selections back to this editor.
            mf.CallerObject = new EditMaterialForm_MaterialFormCaller(this);
            SingleApplication.CloseOtherInstanceWindow(mf.Text);
            // Registered in ChildForms before it is shown and activated.
            ChildForms.Add(mf);
            mf.Show();
            mf.Activate();
        }
        private String getNewMaterialDescription()
        {
            return WTLang.GetEntry("ZENDAVIA", "Msg", "002", true).Caption
                + " " + (MaterialBase.GetInstance(WTDP).GetMaxNr() + 1).ToString();
        }
        private void EditMaterialForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (instance != null)
            {
                // Closing saves unless the form was cancelled, then drops the singleton.
                if (!IsCancelled)
                {
                    SaveDataBySaveButton();
                }
                instance = null;
                // A hidden caller form is closed along with this one.
                if (callerForm != null && !callerForm.Visible)
                    callerForm.Close();
            }

        }
        protected override void DeleteData()
        {
            if (callerForm != null)
            {
                // The grid row is removed using CurrentMaterial's number, read before
                // base.DeleteData runs.
                callerForm.delete_DGV_DataRow(CurrentMaterial.NrAsInt);
            }
            base.DeleteData();
        }
        // after a new material was added the dgv is redrawn to provide the new row.
        protected override void AddNewEntity(WTDataBound newEntity)
        {
            // The current record is saved before the new entity replaces it; the grid row is then
            // added from CurrentMaterial after base.AddNewEntity has run.
            SaveDataBySaveButton();
            base.AddNewEntity(newEntity);
            if (callerForm != null)
            {
                callerForm.add_DGV_DataRow(CurrentMaterial.NrAsInt, CurrentMaterial);
            }
        }

        #region Previous and Next Navigation
        private void btnNext_Click(object sender, EventArgs e)
        {
            mf.ShowNextSearchEntry();
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            mf.ShowPrevSearchEntry();
        }

        public void ApplyNewData(string newID)
        {
            int MatNr;

            // Only a non-empty string that parses as an Int32 is loaded: "17" loads material 17,
            // while null, "" or "abc" are ignored, and load errors are logged as warnings instead
            // of thrown.
            if (newID != null && newID != "" && Int32.TryParse(newID, out MatNr))
            {
                try
                {
                    LoadData(MatNr);
                }
                catch (Exception ex)
                {
                    log.Warn(string.Format("An error while applying new Material's ID {0} has occured", newID), ex);
                }
            }
        }
        #endregion
    }
}
