/*
 * Adds an owner filter to the generic search form: an owner combo box and an "All catalogs" check
 * box in a panel above the results. When data sources load, the combo box is linked to the check
 * box and to a LimitedShortCriterion on OwnerNr in the grid's criteria set. It is then filled from
 * WTDP, and ticking the check box sets that criterion's All flag. Print sends the ids collected
 * from the grid to the report printer.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
    public class OwnerBasedSearchForm : WTGenericSearchFormBase
    {
        #region Properties

        /// <summary>
        /// The language is fixed to LanriNorApp.WTLangUS for every instance.
        /// </summary>
        public override WTLanguage WTLang
        {
            get
            {
                return LanriNorApp.WTLangUS;
            }
        }

        #endregion Properties

        #region Constructors and Initializers

        protected OwnerBasedSearchForm()
        {
            InitializeInstance();
        }

        protected OwnerBasedSearchForm(Caller _caller, WTDataProvider wtdp, WTLanguage wtl)
        {
            InitializeInstance();
        }

        /// <summary>
        /// The handler is attached after InitializeComponent because chk_AllOwners exists only once
        /// that call has created it.
        /// </summary>
        private void InitializeInstance()
        {
            InitializeComponent();

            //
            //- Event handlers
            //
            chk_AllOwners.CheckedChanged += new EventHandler(this.chk_AllOwners_CheckedChanged);
        }

        #endregion Constructors and Initializers

        #region Methods

        protected virtual void InitializeCriteria()
        {
            cbo_Owner.MasterCheckBox = chk_AllOwners;
            // If the grid is not a WTDGVCriteriaSetDataGridView, the as cast yields null and this
            // call throws NullReferenceException.
            cbo_Owner.Criterion = (dgv_Entities as WTDGVCriteriaSetDataGridView).DVCriteriaSet.AddCriterion(
                                        new LimitedShortCriterion("OwnerNr"), true
                                  );
        }

        protected override void LoadDataSources()
        {
            // The criterion is registered before the base loading runs, and the combo box is
            // filled last.
            InitializeCriteria();
            base.LoadDataSources();
            cbo_Owner.LoadData(WTDP);
        }

        //- Events
        private void chk_AllOwners_CheckedChanged(object sender, EventArgs e)
        {
            (cbo_Owner.Criterion as LimitedShortCriterion).All = (sender as CheckBox).Checked;
        }
        #endregion Methods

        #region Overrides

        public override void Print()
        {
            WTPrint.Print(WTDP, ZendaViaUtil.FillIdList(WTDP, dgv_Entities, false), ReportTreeLocation);
        }

        #endregion Overrides

        #region Logging

        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Logging
        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.GroupBox gbx_All;
        protected System.Windows.Forms.Label txt_Owner;
        protected Datos.ZendaVia.Controls.CatalogsComboBox cbo_Owner;
        protected Datos.WTNT.Controls.AppUserSelectableCheckBox chk_AllOwners;
        protected System.Windows.Forms.Panel panel1;

        /// <summary>
        /// MasterCheckBox and Criterion stay null here and are linked only in InitializeCriteria.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.gbx_All = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txt_Owner = new System.Windows.Forms.Label();
            this.chk_AllOwners = new Datos.WTNT.Controls.AppUserSelectableCheckBox();
            this.cbo_Owner = new Datos.ZendaVia.Controls.CatalogsComboBox();
            this.gbx_All.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            // 
            //- btnDetails
            // 
            this.btnDetails.Font = new System.Drawing.Font(
                                        "Microsoft Sans Serif", 8.25F
                                        , System.Drawing.FontStyle.Regular
                                        , System.Drawing.GraphicsUnit.Point
                                        , ((byte)(0))
                                   );
            this.btnDetails.Location = new System.Drawing.Point(407, 357);
            this.btnDetails.Text = "Show";

            //
            //- cmtFilter
            //
            this.cmtFilter.Location = new System.Drawing.Point(5, 39);
            this.cmtFilter.TabIndex = 0;

            //
            //- txtFilter
            //
            this.txtFilter.Location = new System.Drawing.Point(6, 55);
            this.txtFilter.Size = new System.Drawing.Size(186, 20);
            this.txtFilter.TabIndex = 1;

            //
            //- btnSearch
            //
            this.btnSearch.Font = new System.Drawing.Font(
                                        "Microsoft Sans Serif", 8.25F
                                        , System.Drawing.FontStyle.Regular
                                        , System.Drawing.GraphicsUnit.Point
                                        , ((byte)(0))
                                  );
            this.btnSearch.Location = new System.Drawing.Point(205, 54);
            this.btnSearch.Size = new System.Drawing.Size(80, 23);
            this.btnSearch.Text = "Search";

            //
            //- btnEsc
            //
            this.btnEsc.Font = new System.Drawing.Font(
                                        "Microsoft Sans Serif", 8.25F
                                        , System.Drawing.FontStyle.Regular
                                        , System.Drawing.GraphicsUnit.Point
                                        , ((byte)(0))
                                   );
            this.btnEsc.Location = new System.Drawing.Point(326, 357);
            this.btnEsc.TabIndex = 19;
            this.btnEsc.Text = "Cancel";

            //
            //- btnOK
            //
            this.btnOK.Font = new System.Drawing.Font(
                                        "Microsoft Sans Serif", 8.25F
                                        , System.Drawing.FontStyle.Regular
                                        , System.Drawing.GraphicsUnit.Point
                                        , ((byte)(0))
                                  );
            this.btnOK.Location = new System.Drawing.Point(245, 357);
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "OK";

            //
            //- lbl_Counter
            //
            this.lbl_Counter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Counter.Location = new System.Drawing.Point(132, 80);
            this.lbl_Counter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Counter.Size = new System.Drawing.Size(149, 13);
            this.lbl_Counter.TabIndex = 3;
            this.lbl_Counter.Visible = true;

            //
            //- btnPrint
            //
            this.btnPrint.Location = new System.Drawing.Point(7, 353);
            this.btnPrint.TabIndex = 22;
            this.btnPrint.Tag = "/T";

            //
            //- gbx_All
            //
            this.gbx_All.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbx_All.Controls.Add(this.panel1);
            this.gbx_All.Controls.Add(this.lbl_Counter);
            this.gbx_All.Controls.Add(this.txtFilter);
            this.gbx_All.Controls.Add(this.cmtFilter);
            this.gbx_All.Location = new System.Drawing.Point(6, 0);
            this.gbx_All.Name = "gbx_All";
            this.gbx_All.Padding = new System.Windows.Forms.Padding(0);
            this.gbx_All.Size = new System.Drawing.Size(483, 346);
            this.gbx_All.TabIndex = 20;
            this.gbx_All.TabStop = false;
            this.gbx_All.Controls.SetChildIndex(this.cmtFilter, 0);
            this.gbx_All.Controls.SetChildIndex(this.txtFilter, 0);
            this.gbx_All.Controls.SetChildIndex(this.lbl_Counter, 0);
            this.gbx_All.Controls.SetChildIndex(this.panel1, 0);

            //
            //- panel1
            //
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txt_Owner);
            this.panel1.Controls.Add(this.chk_AllOwners);
            this.panel1.Controls.Add(this.cbo_Owner);
            this.panel1.Location = new System.Drawing.Point(288, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(192, 81);
            this.panel1.TabIndex = 10;

            //
            //- txt_Owner
            //
            this.txt_Owner.AutoSize = true;
            this.txt_Owner.Location = new System.Drawing.Point(6, 8);
            this.txt_Owner.Name = "txt_Owner";
            this.txt_Owner.Size = new System.Drawing.Size(43, 13);
            this.txt_Owner.TabIndex = 8;
            this.txt_Owner.Tag = "/T";
            this.txt_Owner.Text = "Catalog";

            //
            //- chk_AllOwners
            //
            this.chk_AllOwners.AppUserSelectionOperationsEnabled = true;
            this.chk_AllOwners.AutoSize = true;
            this.chk_AllOwners.Criterion = null;
            this.chk_AllOwners.Location = new System.Drawing.Point(7, 51);
            this.chk_AllOwners.Name = "chk_AllOwners";
            this.chk_AllOwners.ReverseLogic = false;
            this.chk_AllOwners.SelPropertyName = "AllOwners";
            this.chk_AllOwners.Size = new System.Drawing.Size(80, 17);
            this.chk_AllOwners.TabIndex = 6;
            this.chk_AllOwners.Tag = "/T";
            this.chk_AllOwners.Text = "All catalogs";
            this.chk_AllOwners.UseVisualStyleBackColor = true;

            //
            //- cbo_Owner
            //
            this.cbo_Owner.AppUserSelectionOperationsEnabled = true;
            this.cbo_Owner.BackColor = System.Drawing.Color.White;
            this.cbo_Owner.ColumnPadding = 6;
            this.cbo_Owner.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cbo_Owner.DropDownHeight = 200;
            this.cbo_Owner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbo_Owner.DropDownWidth = 0;
            this.cbo_Owner.FormattingEnabled = true;
            this.cbo_Owner.IsDroppedDown = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.cbo_Owner.ItemStringFormat = stringFormat1;
            this.cbo_Owner.Location = new System.Drawing.Point(6, 24);
            this.cbo_Owner.MasterCheckBox = null;
            this.cbo_Owner.MaxDropDownItems = 8;
            this.cbo_Owner.Name = "cbo_Owner";
            this.cbo_Owner.ReadOnly = true;
            this.cbo_Owner.RowPadding = 4;
            this.cbo_Owner.SelectedIndex = -1;
            this.cbo_Owner.SelectedItem = null;
            this.cbo_Owner.SelPropertyName = "SelOwnerNr";
            this.cbo_Owner.Size = new System.Drawing.Size(177, 21);
            this.cbo_Owner.Sorted = false;
            this.cbo_Owner.TabIndex = 7;
            this.cbo_Owner.TabStop = false;
            this.cbo_Owner.TextAreaBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;

            // 
            //- OwnerBasedSearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 389);
            this.Controls.Add(this.gbx_All);
            this.MaximumSize = new System.Drawing.Size(817, 682);
            this.MinimumSize = new System.Drawing.Size(502, 412);
            this.Name = "OwnerBasedSearchForm";
            this.Text = "PartPic search";
            this.Controls.SetChildIndex(this.btnDetails, 0);
            this.Controls.SetChildIndex(this.btnEsc, 0);
            this.Controls.SetChildIndex(this.btnPrint, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.gbx_All, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.gbx_All.ResumeLayout(false);
            this.gbx_All.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
