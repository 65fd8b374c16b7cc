/*
 * Provides a search window for tool lists on top of SelectionForm, reused through one static
 * instance that is rebuilt only after disposal. Each construction lays out the controls, gives the
 * grid a ToolListsCriteriaSet and registers one criterion per search control (ident, description,
 * NCP, order text boxes and the machine combo box). Pressing Enter in a text box or toggling the
 * "All" check box reruns Filter(null). The overrides supply the base form with the start mode, the
 * current row number, the tooltip, a by-ID query and the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using Datos.ZendaVia.Controls;

namespace Datos.WTToolExport
{
  public class ToolListSelectionForm : SelectionForm
  {
    private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #region GetInstance Approach

    private ToolListSelectionForm()
    {
      InitializeInstance();
    }

    private ToolListSelectionForm(WTDataProvider wtdp, WTLanguage wtlang, string initialValue)
      : base(wtdp, wtlang, initialValue)
    {
      InitializeInstance();
    }

    private static ToolListSelectionForm single_instance = null;

    /// <summary>
    /// A new form is built only when there is none or the old one was disposed; otherwise the wtdp
    /// and wtlang arguments are ignored and only initialValue is applied to the existing form.
    /// </summary>
    public static ToolListSelectionForm GetInstance(WTDataProvider wtdp, WTLanguage wtlang, string initialValue)
    {
      if(single_instance == null || single_instance.IsDisposed)
      {
        single_instance = new ToolListSelectionForm(wtdp, wtlang, initialValue);
      }

      single_instance.InitialValue = initialValue;

      return single_instance;
    }

    #endregion GetInstance Approach

    #region WinForm Designer generated code

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.TableLayoutPanel pnlTableMain;
    private System.Windows.Forms.Panel pnlSubmitActions;
    private System.Windows.Forms.Panel pnlDataList;
    private System.Windows.Forms.Panel pnlSearchCriteria;
    private WTExportDataGridView dgvToolLists;
    private CriterionTextBox txtIdent;
    private CriterionTextBox txtDescript;
    private ToolListsMachinesComboBox cboMachineTypes;
    private AppUserSelectableCheckBox chkAllMachineTypes;
    private CriterionTextBox txtOrder;
    private CriterionTextBox txtNCP;
    private SupportedValuesToolTip TTip_SupportedValues;
    private System.Windows.Forms.DataGridViewTextBoxColumn colID;
    private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_Ident;
    private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_Descript;
    private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_NCP;
    private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_Order;
    private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_MachineName;

    #region Class Overrides

    protected override string StartMode
    {
      get
      {
        return "L";
      }
    }

    protected override int StartValue
    {
      get
      {
        // Reads the grid's CurrentNr, so the value follows whichever row is current at the time it
        // is read.
        return dgvToolLists.CurrentNr;
      }
    }

    protected override SupportedValuesToolTip SVToolTip
    {
      get
      {
        return TTip_SupportedValues;
      }
    }

    protected override string SingleRowByIDQuery
    {
      get 
      {
        // Nr is aliased to ID so the result matches the hidden colID column, whose
        // DataPropertyName is "ID".
        return "SELECT Nr AS ID FROM ToolLists WHERE Nr=@ID;";
      }
    }

    public override WTDataBoundDataGridViewBase dgv_Entities
    {
      get
      {
        return dgvToolLists;
      }
    }

    #endregion Class Overrides

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      WTNT.Controls.DGVSelectionCriteriaSet dgvSelectionCriteriaSet5 = new WTNT.Controls.DGVSelectionCriteriaSet();
      WTNT.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle5 = new WTNT.Controls.WTDataGridViewCellStyle();
      WTNT.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle6 = new WTNT.Controls.WTDataGridViewCellStyle();
      System.Drawing.StringFormat stringFormat4 = new System.Drawing.StringFormat();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolListSelectionForm));
      this.pnlTableMain = new System.Windows.Forms.TableLayoutPanel();
      this.pnlSubmitActions = new System.Windows.Forms.Panel();
      this.pnlDataList = new System.Windows.Forms.Panel();
      this.dgvToolLists = new WTToolExport.WTExportDataGridView();
      this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dgvEntities_Ident = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dgvEntities_Descript = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dgvEntities_NCP = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dgvEntities_Order = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dgvEntities_MachineName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.pnlSearchCriteria = new System.Windows.Forms.Panel();
      this.txtOrder = new WTNT.Controls.CriterionTextBox();
      this.txtNCP = new WTNT.Controls.CriterionTextBox();
      this.cboMachineTypes = new ZendaVia.Controls.ToolListsMachinesComboBox();
      this.chkAllMachineTypes = new WTNT.Controls.AppUserSelectableCheckBox();
      this.txtIdent = new WTNT.Controls.CriterionTextBox();
      this.txtDescript = new WTNT.Controls.CriterionTextBox();
      this.TTip_SupportedValues = new WTNT.Controls.SupportedValuesToolTip(this.components);
      this.pnlTableMain.SuspendLayout();
      this.pnlSubmitActions.SuspendLayout();
      this.pnlDataList.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvToolLists)).BeginInit();
      this.pnlSearchCriteria.SuspendLayout();
      this.SuspendLayout();
      // 
      // chkAutoFilter
      // 
      this.chkAutoFilter.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.chkAutoFilter.Location = new System.Drawing.Point(675, 33);
      // 
      // btnSearch
      // 
      this.btnSearch.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.btnSearch.Location = new System.Drawing.Point(557, 32);
      // 
      // btnEsc
      // 
      this.btnEsc.Location = new System.Drawing.Point(623, 0);
      this.btnEsc.Size = new System.Drawing.Size(75, 23);
      // 
      // btnOK
      // 
      this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.btnOK.Location = new System.Drawing.Point(542, 0);
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      // 
      // lbl_Counter
      // 
      this.lbl_Counter.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.lbl_Counter.Location = new System.Drawing.Point(569, 221);
      // 
      // pnlTableMain
      // 
      this.pnlTableMain.ColumnCount = 1;
      this.pnlTableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.pnlTableMain.Controls.Add(this.pnlSubmitActions, 0, 2);
      this.pnlTableMain.Controls.Add(this.pnlDataList, 0, 1);
      this.pnlTableMain.Controls.Add(this.pnlSearchCriteria, 0, 0);
      this.pnlTableMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlTableMain.Location = new System.Drawing.Point(0, 0);
      this.pnlTableMain.Margin = new System.Windows.Forms.Padding(0);
      this.pnlTableMain.Name = "pnlTableMain";
      this.pnlTableMain.RowCount = 3;
      this.pnlTableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
      this.pnlTableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.pnlTableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
      this.pnlTableMain.Size = new System.Drawing.Size(708, 325);
      this.pnlTableMain.TabIndex = 30;
      // 
      // pnlSubmitActions
      // 
      this.pnlSubmitActions.Controls.Add(this.btnEsc);
      this.pnlSubmitActions.Controls.Add(this.btnOK);
      this.pnlSubmitActions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlSubmitActions.Location = new System.Drawing.Point(0, 293);
      this.pnlSubmitActions.Margin = new System.Windows.Forms.Padding(0);
      this.pnlSubmitActions.Name = "pnlSubmitActions";
      this.pnlSubmitActions.Size = new System.Drawing.Size(708, 32);
      this.pnlSubmitActions.TabIndex = 0;
      // 
      // pnlDataList
      // 
      this.pnlDataList.Controls.Add(this.dgvToolLists);
      this.pnlDataList.Controls.Add(this.lbl_Counter);
      this.pnlDataList.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlDataList.Location = new System.Drawing.Point(0, 54);
      this.pnlDataList.Margin = new System.Windows.Forms.Padding(0);
      this.pnlDataList.Name = "pnlDataList";
      this.pnlDataList.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
      this.pnlDataList.Size = new System.Drawing.Size(708, 239);
      this.pnlDataList.TabIndex = 1;
      this.pnlDataList.Controls.SetChildIndex(this.lbl_Counter, 0);
      this.pnlDataList.Controls.SetChildIndex(this.dgvToolLists, 0);
      // 
      // dgvToolLists
      // 
      this.dgvToolLists.AllowUserToAddRows = false;
      this.dgvToolLists.AllowUserToDeleteRows = false;
      this.dgvToolLists.AllowUserToResizeColumns = false;
      this.dgvToolLists.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right);
      this.dgvToolLists.AutoFilter = false;
      this.dgvToolLists.AutoGenerateColumns = false;
      this.dgvToolLists.BackgroundColor = System.Drawing.SystemColors.Window;
      this.dgvToolLists.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
      this.dgvToolLists.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvToolLists.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colID,
            this.dgvEntities_Ident,
            this.dgvEntities_Descript,
            this.dgvEntities_NCP,
            this.dgvEntities_Order,
            this.dgvEntities_MachineName});
      this.dgvToolLists.Counter = 0;
      this.dgvToolLists.CriteriaSet = dgvSelectionCriteriaSet5;
      wtDataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      wtDataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
      wtDataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      wtDataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
      wtDataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      wtDataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      wtDataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dgvToolLists.DefaultCellStyle = wtDataGridViewCellStyle5;
      this.dgvToolLists.DT = null;
      this.dgvToolLists.DVCriteriaSet = dgvSelectionCriteriaSet5;
      this.dgvToolLists.Location = new System.Drawing.Point(12, 4);
      this.dgvToolLists.MultiSelect = false;
      this.dgvToolLists.Name = "dgvToolLists";
      this.dgvToolLists.RowHeadersVisible = false;
      wtDataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      wtDataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
      wtDataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      wtDataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
      wtDataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      wtDataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      wtDataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dgvToolLists.RowsDefaultCellStyle = wtDataGridViewCellStyle6;
      this.dgvToolLists.RowTemplate.Height = 18;
      this.dgvToolLists.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.dgvToolLists.SelectedValue = null;
      this.dgvToolLists.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvToolLists.ShowCellToolTips = false;
      this.dgvToolLists.Size = new System.Drawing.Size(684, 214);
      this.dgvToolLists.SortBy = "";
      this.dgvToolLists.SQL = "";
      this.dgvToolLists.TabIndex = 30;
      this.dgvToolLists.Tag = "/T";
      this.dgvToolLists.ValueMember = null;
      // 
      // colID
      // 
      this.colID.DataPropertyName = "ID";
      this.colID.FillWeight = 1F;
      this.colID.HeaderText = "ID";
      this.colID.Name = "colID";
      this.colID.Visible = false;
      this.colID.Width = 5;
      // 
      // dgvEntities_Ident
      // 
      this.dgvEntities_Ident.DataPropertyName = "Ident";
      this.dgvEntities_Ident.HeaderText = "Ident";
      this.dgvEntities_Ident.Name = "dgvEntities_Ident";
      this.dgvEntities_Ident.Width = 144;
      // 
      // dgvEntities_Descript
      // 
      this.dgvEntities_Descript.DataPropertyName = "Descript";
      this.dgvEntities_Descript.HeaderText = "Descript";
      this.dgvEntities_Descript.Name = "dgvEntities_Descript";
      this.dgvEntities_Descript.Width = 145;
      // 
      // dgvEntities_NCP
      // 
      this.dgvEntities_NCP.DataPropertyName = "NCP";
      this.dgvEntities_NCP.HeaderText = "NCP";
      this.dgvEntities_NCP.Name = "dgvEntities_NCP";
      this.dgvEntities_NCP.Width = 97;
      // 
      // dgvEntities_Order
      // 
      this.dgvEntities_Order.DataPropertyName = "Order";
      this.dgvEntities_Order.HeaderText = "Order";
      this.dgvEntities_Order.Name = "dgvEntities_Order";
      this.dgvEntities_Order.Width = 144;
      // 
      // dgvEntities_MachineName
      // 
      this.dgvEntities_MachineName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dgvEntities_MachineName.DataPropertyName = "MachineName";
      this.dgvEntities_MachineName.HeaderText = "Machine";
      this.dgvEntities_MachineName.Name = "dgvEntities_MachineName";
      // 
      // pnlSearchCriteria
      // 
      this.pnlSearchCriteria.Controls.Add(this.txtOrder);
      this.pnlSearchCriteria.Controls.Add(this.btnSearch);
      this.pnlSearchCriteria.Controls.Add(this.txtNCP);
      this.pnlSearchCriteria.Controls.Add(this.cboMachineTypes);
      this.pnlSearchCriteria.Controls.Add(this.chkAllMachineTypes);
      this.pnlSearchCriteria.Controls.Add(this.txtIdent);
      this.pnlSearchCriteria.Controls.Add(this.chkAutoFilter);
      this.pnlSearchCriteria.Controls.Add(this.txtDescript);
      this.pnlSearchCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlSearchCriteria.Location = new System.Drawing.Point(0, 0);
      this.pnlSearchCriteria.Margin = new System.Windows.Forms.Padding(0);
      this.pnlSearchCriteria.Name = "pnlSearchCriteria";
      this.pnlSearchCriteria.Size = new System.Drawing.Size(708, 54);
      this.pnlSearchCriteria.TabIndex = 2;
      this.pnlSearchCriteria.Controls.SetChildIndex(this.txtDescript, 0);
      this.pnlSearchCriteria.Controls.SetChildIndex(this.chkAutoFilter, 0);
      this.pnlSearchCriteria.Controls.SetChildIndex(this.txtIdent, 0);
      this.pnlSearchCriteria.Controls.SetChildIndex(this.chkAllMachineTypes, 0);
      this.pnlSearchCriteria.Controls.SetChildIndex(this.cboMachineTypes, 0);
      this.pnlSearchCriteria.Controls.SetChildIndex(this.txtNCP, 0);
      this.pnlSearchCriteria.Controls.SetChildIndex(this.btnSearch, 0);
      this.pnlSearchCriteria.Controls.SetChildIndex(this.txtOrder, 0);
      // 
      // txtOrder
      // 
      this.txtOrder.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.txtOrder.Location = new System.Drawing.Point(401, 34);
      this.txtOrder.Name = "txtOrder";
      this.txtOrder.Size = new System.Drawing.Size(140, 20);
      this.txtOrder.TabIndex = 34;
      this.txtOrder.Tag = "/T";
      this.TTip_SupportedValues.SetToolTip(this.txtOrder, "Any chars. Starting and trailing wildcards(*) are supported\\r\\nExamples:\r\n        ABB" +
        "\r\n        A*");
      this.txtOrder.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
      // 
      // txtNCP
      // 
      this.txtNCP.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.txtNCP.Location = new System.Drawing.Point(305, 34);
      this.txtNCP.Name = "txtNCP";
      this.txtNCP.Size = new System.Drawing.Size(93, 20);
      this.txtNCP.TabIndex = 33;
      this.txtNCP.Tag = "/T";
      this.TTip_SupportedValues.SetToolTip(this.txtNCP, "Any chars. Starting and trailing wildcards(*) are supported\\r\\nExamples:\r\n        ABB" +
        "\r\n        A*");
      this.txtNCP.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
      // 
      // cboMachineTypes
      // 
      this.cboMachineTypes.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right);
      this.cboMachineTypes.AppUserSelectionOperationsEnabled = false;
      this.cboMachineTypes.BackColor = System.Drawing.Color.White;
      this.cboMachineTypes.ColumnPadding = 6;
      this.cboMachineTypes.DrawMode = System.Windows.Forms.DrawMode.Normal;
      this.cboMachineTypes.DropDownHeight = 200;
      this.cboMachineTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboMachineTypes.DropDownWidth = 254;
      this.cboMachineTypes.FormattingEnabled = true;
      this.cboMachineTypes.IsDroppedDown = false;
      stringFormat4.Alignment = System.Drawing.StringAlignment.Near;
      stringFormat4.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
      stringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
      stringFormat4.LineAlignment = System.Drawing.StringAlignment.Near;
      stringFormat4.Trimming = System.Drawing.StringTrimming.Character;
      this.cboMachineTypes.ItemStringFormat = stringFormat4;
      this.cboMachineTypes.Location = new System.Drawing.Point(401, 9);
      this.cboMachineTypes.MasterCheckBox = null;
      this.cboMachineTypes.MaxDropDownItems = 8;
      this.cboMachineTypes.Name = "cboMachineTypes";
      this.cboMachineTypes.NullValueEnabled = false;
      this.cboMachineTypes.ReadOnly = true;
      this.cboMachineTypes.RowPadding = 4;
      this.cboMachineTypes.SelectedIndex = -1;
      this.cboMachineTypes.SelectedItem = null;
      this.cboMachineTypes.SelPropertyName = "SelMachineNrL";
      this.cboMachineTypes.Size = new System.Drawing.Size(254, 21);
      this.cboMachineTypes.Sorted = false;
      this.cboMachineTypes.TabIndex = 31;
      this.cboMachineTypes.TabStop = false;
      this.cboMachineTypes.TextAreaBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
      // 
      // chkAllMachineTypes
      // 
      this.chkAllMachineTypes.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.chkAllMachineTypes.AppUserSelectionOperationsEnabled = true;
      this.chkAllMachineTypes.AutoSize = true;
      this.chkAllMachineTypes.Criterion = null;
      this.chkAllMachineTypes.Location = new System.Drawing.Point(661, 12);
      this.chkAllMachineTypes.Name = "chkAllMachineTypes";
      this.chkAllMachineTypes.ReverseLogic = false;
      this.chkAllMachineTypes.SelPropertyName = "SelMachinesAllL";
      this.chkAllMachineTypes.Size = new System.Drawing.Size(37, 17);
      this.chkAllMachineTypes.TabIndex = 32;
      this.chkAllMachineTypes.Tag = "/T";
      this.chkAllMachineTypes.Text = "All";
      this.chkAllMachineTypes.UseVisualStyleBackColor = true;
      this.chkAllMachineTypes.CheckedChanged += new System.EventHandler(this.chkAllMachineTypes_CheckedChanged);
      // 
      // txtIdent
      // 
      this.txtIdent.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.txtIdent.Location = new System.Drawing.Point(14, 34);
      this.txtIdent.Name = "txtIdent";
      this.txtIdent.Size = new System.Drawing.Size(142, 20);
      this.txtIdent.TabIndex = 29;
      this.txtIdent.Tag = "/T";
      this.TTip_SupportedValues.SetToolTip(this.txtIdent, "Any chars. Starting and trailing wildcards(*) are supported\\r\\nExamples:\r\n        ABB" +
        "\r\n        A*");
      this.txtIdent.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
      // 
      // txtDescript
      // 
      this.txtDescript.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.txtDescript.Location = new System.Drawing.Point(159, 34);
      this.txtDescript.Name = "txtDescript";
      this.txtDescript.Size = new System.Drawing.Size(143, 20);
      this.txtDescript.TabIndex = 30;
      this.txtDescript.Tag = "/T";
      this.TTip_SupportedValues.SetToolTip(this.txtDescript, "Any chars. Starting and trailing wildcards(*) are supported\\r\\nExamples:\r\n        ABB" +
        "\r\n        A*");
      this.txtDescript.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
      // 
      // TTip_SupportedValues
      // 
      this.TTip_SupportedValues.ToolTipTitle = "Supported values:";
      // 
      // ToolListSelectionForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(708, 325);
      this.Controls.Add(this.pnlTableMain);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximumSize = new System.Drawing.Size(714, 10000);
      this.MinimumSize = new System.Drawing.Size(714, 300);
      this.Name = "ToolListSelectionForm";
      this.Text = "Search for tool lists";
      this.Controls.SetChildIndex(this.pnlTableMain, 0);
      this.Controls.SetChildIndex(this.btnPrint, 0);
      this.pnlTableMain.ResumeLayout(false);
      this.pnlSubmitActions.ResumeLayout(false);
      this.pnlDataList.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvToolLists)).EndInit();
      this.pnlSearchCriteria.ResumeLayout(false);
      this.pnlSearchCriteria.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion Component Designer generated code

    #endregion WinForm Designer generated code

    #region GUI Events (On these do not override or delete)

    private void CriterionTextBox_EnterPressed(object sender, System.EventArgs e)
    {
      Filter(null);
    }

    private void chkAllMachineTypes_CheckedChanged(object sender, System.EventArgs e)
    {
      ((cboMachineTypes.Criterion as LimitedIntCriterion)).All = chkAllMachineTypes.Checked;
      cboMachineTypes.Enabled = !chkAllMachineTypes.Checked;
      Filter(null);
    }

    #endregion GUI Events

    #region Initializing

    private void InitializeInstance()
    {
      // InitializeComponent must run first because it creates the grid and search controls. It
      // also gives the grid a plain DGVSelectionCriteriaSet, which the next line replaces before
      // any criterion is added.
      InitializeComponent(); 

      dgvToolLists.DVCriteriaSet = new ToolListsCriteriaSet();

      InitializeCriteria();
    }

    private void InitializeCriteria()
    {
      this.txtIdent.Criterion = dgvToolLists.DVCriteriaSet.AddCriterion(new StringTextCriterion("Ident", "%"), false);
      this.txtDescript.Criterion = dgvToolLists.DVCriteriaSet.AddCriterion(new StringTextCriterion("Descript", "%"), false);
      this.txtNCP.Criterion = dgvToolLists.DVCriteriaSet.AddCriterion(new StringTextCriterion("NCP", "%"), false);
      // Order is bracketed because it is an SQL keyword and would break the generated condition if
      // left bare.
      this.txtOrder.Criterion = dgvToolLists.DVCriteriaSet.AddCriterion(new StringTextCriterion("[Order]", "%"), false);

      // Unlike the four text criteria, this one is added with true as the second argument.
      this.cboMachineTypes.Criterion = dgvToolLists.DVCriteriaSet.AddCriterion(new LimitedIntCriterion("MachineNr"), true);
    }

    #endregion Initializing

    #region Interacting with the GUI

    protected override void ResetInitialValues()
    {
      this.txtIdent.Text = "";
    }

    protected override void ProcessIntInitialValue()
    {
      this.txtIdent.Text = this.InitialValue;
    }

    protected override void LoadDataSources()
    {
      // Machine data is loaded into the combo box at most once per instance: only when
      // ProcessInitialValue returns true and no DataSource is set yet.
      if(ProcessInitialValue() && cboMachineTypes.DataSource == null)
        cboMachineTypes.LoadData(WTDP);

      txtIdent.ApplyTextChanges();
    }

    protected override void RestoreUserSelectableControls()
    {
      // Any change of Checked raises chkAllMachineTypes_CheckedChanged, which re-enables the combo
      // box and reruns Filter(null). The saved selections are then restored for the combo box
      // first and the check box second.
      chkAllMachineTypes.Checked = false;

      foreach(IAppUserSelectable ctrl in new IAppUserSelectable[] 
      { 
        this.cboMachineTypes,
        this.chkAllMachineTypes
      })
        ctrl.RestoreAppUserSelection();   
    }

    #endregion Interacting with the GUI
  }
}
