/*
 * Provides the toolbar strip of a master-data form. One panel holds save, delete, print, new, copy
 * and an initially hidden status button; a second holds previous, next and btnSWin. Each button's
 * Click handler calls a private On… method that raises a matching public event, so the owning form
 * subscribes to events instead of to buttons. Ctrl+Left and Ctrl+Right pressed on the parent raise
 * the previous and next events as well. At runtime the navigation panel starts hidden until
 * ViewPrevNextControls(true) shows it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using GalviDex.Base.UI.Controls;
using GalviDex.Shared;

namespace GalviDex.Base.UI.Forms {
    [Designer(typeof(System.Windows.Forms.Design.ParentControlDesigner))]
    [ComVisible(false)]
    public sealed class WTMasterDataHeader : UserControl {
        private IContainer components;
        public WTButton btnPrint;
        public WTButton btnCopy;
        public WTButton btnDelete;
        public WTButton btnNew;
        public WTButton btnSave;
        public WTButton btnRCStatus;
        private RibbonPanel ribbonPanelNavigation;
        public WTButton btnPrev;
        public WTButton btnNext;
        public WTButton btnSWin;
        public RibbonPanel ribbonPanelHeaderDataSet;

        [Browsable(true), Category("Action")] public event EventHandler SaveButtonClick;
        [Browsable(true), Category("Action")] public event EventHandler NewButtonClick;
        [Browsable(true), Category("Action")] public event EventHandler CopyButtonClick;
        [Browsable(true), Category("Action")] public event EventHandler DeleteButtonClick;
        [Browsable(true), Category("Action")] public event EventHandler PrintButtonClick;
        [Browsable(true), Category("Action")] public event EventHandler CloseButtonClick;
        [Browsable(true), Category("Action")] public event EventHandler RCStatusButtonClick;
        [Browsable(true), Category("Action")] public event EventHandler PrevButtonClick;
        [Browsable(true), Category("Action")] public event EventHandler NextButtonClick;
        [Browsable(true), Category("Action")] public event EventHandler SWinButtonClick;

        public WTMasterDataHeader() {
            InitializeComponent();
            // Outside the designer the navigation group starts hidden; the BackColor set below
            // replaces the designer's grey.
            if (!this.DesignMode) {
                this.ViewPrevNextControls(false);
            }

            this.BackColor = UIConstants.Colors.Forms.MainMenuBackgroundColor;
            this.DoubleBuffered = true;
        }
        protected override void OnCreateControl() {
            base.OnCreateControl();
            // Parent is assigned by the time the control is created, so the shortcut handler is
            // attached to it here.
            this.Parent.KeyDown += Parent_KeyDown;
        }
        private void Parent_KeyDown(object sender, KeyEventArgs e) {
            // Ctrl must be the only modifier: Ctrl+Shift+Left gives Modifiers Control|Shift and is
            // ignored. Prev and next are raised even while their buttons are hidden.
            // SuppressKeyPress keeps the arrow key from also acting on the focused control.
            if (e.Modifiers != Keys.Control) {
                return;
            }

            switch (e.KeyCode) {
            case Keys.Left:
                e.SuppressKeyPress = true;
                this.OnPrevButtonClick(EventArgs.Empty);
                break;
            case Keys.Right:
                e.SuppressKeyPress = true;
                this.OnNextButtonClick(EventArgs.Empty);
                break;
            }
        }
        /// <summary>
        /// The panel and all three buttons are switched together, so the navigation group appears
        /// or disappears as one.
        /// </summary>
        public void ViewPrevNextControls(bool show) {
            this.ribbonPanelNavigation.Visible = show;
            this.btnPrev.Visible = show;
            this.btnNext.Visible = show;
            this.btnSWin.Visible = show;
        }

        #region Events
        /// <summary>
        /// Each raiser invokes its event only when a handler is attached; with no subscriber the
        /// click has no effect.
        /// </summary>
        private void OnSaveButtonClick(EventArgs e)
        {
            SaveButtonClick?.Invoke(this, e);
        }
        private void OnPrevButtonClick(EventArgs e) {
            PrevButtonClick?.Invoke(this, e);
        }
        private void OnNextButtonClick(EventArgs e) {
            NextButtonClick?.Invoke(this, e);
        }
        private void OnSWinButtonClick(EventArgs e) {
            SWinButtonClick?.Invoke(this, e);
        }
        private void OnNewButtonClick(EventArgs e)
        {
            NewButtonClick?.Invoke(this, e);
        }
        private void OnCopyButtonClick(EventArgs e)
        {
            CopyButtonClick?.Invoke(this, e);
        }
        private void OnDeleteButtonClick(EventArgs e) {
            DeleteButtonClick?.Invoke(this, e);
        }
        protected void OnPrintButtonClick(EventArgs e)
        {
            PrintButtonClick?.Invoke(this, e);
        }
        private void OnRCStatusButtonClick(EventArgs e)
        {
            RCStatusButtonClick?.Invoke(this, e);
        }
        private void OnCloseButtonClick(EventArgs e)
        {
            CloseButtonClick?.Invoke(this, e);
        }
        #endregion
        #region Virtual Event-Controller
        private void btnSave_Click(object sender, EventArgs e)
        {
            this.OnSaveButtonClick(e);
        }
        private void btnDelete_Click(object sender, EventArgs e) {
            this.OnDeleteButtonClick(e);
        }
        /// <summary>
        /// Public, so other code can raise PrintButtonClick exactly as a click on the print button
        /// would.
        /// </summary>
        public void btnPrint_Click(object sender, EventArgs e){
            this.OnPrintButtonClick(e);
        }
        private void btnClose_Click(object sender, EventArgs e) {
            this.OnCloseButtonClick(e);
        }
        private void btnNew_Click(object sender, EventArgs e)
        {
            this.OnNewButtonClick(e);
        }
        private void btnCopy_Click(object sender, EventArgs e)
        {
            this.OnCopyButtonClick(e);
        }
        private void btnRCStatus_Click(object sender, EventArgs e) {
            this.OnRCStatusButtonClick(e);
        }
        private void btnPrev_Click(object sender, EventArgs e) {
            this.OnPrevButtonClick(e);
        }
        private void btnNext_Click(object sender, EventArgs e) {
            this.OnNextButtonClick(e);
        }
        #endregion
        /// <summary>
        /// Only save, print, delete and copy are switched; new, the status button and the
        /// navigation buttons keep their current state.
        /// </summary>
        public void EnableCurrentDataActions(bool enable) {
            this.btnSave.Enabled = enable;
            this.btnPrint.Enabled = enable;
            this.btnDelete.Enabled = enable;
            this.btnCopy.Enabled = enable;
        }
        /// <summary>
        /// Re-raises the container's double-click as the header's own DoubleClick, which is the
        /// event WTMasterDataForm subscribes to.
        /// </summary>
        private void pnl_Container_DoubleClick(object sender, EventArgs e) {
            this.OnDoubleClick(e);
        }

        private void btnSWin_Click(object sender, EventArgs e) {
            this.OnSWinButtonClick(e);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both panels dock left, and docking runs from the highest child index down.
        /// ribbonPanelHeaderDataSet, added second, therefore lands at x=0 with width 112, and
        /// ribbonPanelNavigation follows at x=112. Inside each container the 24-pixel buttons sit
        /// in two rows at y=3 and y=33. btnSWin is 54 high and spans both rows.
        /// </summary>
        private void InitializeComponent() {
            this.ribbonPanelNavigation = new RibbonPanel();
            this.btnPrev = new WTButton();
            this.btnNext = new WTButton();
            this.btnSWin = new WTButton();
            this.ribbonPanelHeaderDataSet = new RibbonPanel();
            this.btnSave = new WTButton();
            this.btnDelete = new WTButton();
            this.btnPrint = new WTButton();
            this.btnNew = new WTButton();
            this.btnCopy = new WTButton();
            this.btnRCStatus = new WTButton();
            this.ribbonPanelNavigation.ControlsContainer.SuspendLayout();
            this.ribbonPanelNavigation.SuspendLayout();
            this.ribbonPanelHeaderDataSet.ControlsContainer.SuspendLayout();
            this.ribbonPanelHeaderDataSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonPanelNavigation
            // 
            this.ribbonPanelNavigation.ControlsContainer.AutoSize = true;
            this.ribbonPanelNavigation.ControlsContainer.Controls.Add(this.btnPrev);
            this.ribbonPanelNavigation.ControlsContainer.Controls.Add(this.btnNext);
            this.ribbonPanelNavigation.ControlsContainer.Controls.Add(this.btnSWin);
            this.ribbonPanelNavigation.ControlsContainer.FlowDirection = FlowDirection.TopDown;
            this.ribbonPanelNavigation.ControlsContainer.Location = new Point(10, 0);
            this.ribbonPanelNavigation.ControlsContainer.Name = "ControlsContainer";
            this.ribbonPanelNavigation.ControlsContainer.NumberOfAllowedRows = 2;
            this.ribbonPanelNavigation.ControlsContainer.Size = new Size(60, 68);
            this.ribbonPanelNavigation.ControlsContainer.TabIndex = 0;
            this.ribbonPanelNavigation.DisplayLeftDivider = false;
            this.ribbonPanelNavigation.DisplayRightDivider = true;
            this.ribbonPanelNavigation.Dock = DockStyle.Left;
            this.ribbonPanelNavigation.Location = new Point(112, 0);
            this.ribbonPanelNavigation.Name = "ribbonPanelNavigation";
            this.ribbonPanelNavigation.PanelSpacing = 10;
            this.ribbonPanelNavigation.Size = new Size(80, 85);
            this.ribbonPanelNavigation.TabIndex = 10;
            this.ribbonPanelNavigation.Text = "Navigation";
            // 
            // btnPrev
            // 
            this.btnPrev.FlatAppearance.BorderSize = 0;
            this.btnPrev.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnPrev.ForeColor = Color.FromArgb(66, 66, 66);
            this.btnPrev.Image = cmono.ButtonArrowAUp_24x24;
            this.btnPrev.Location = new Point(3, 3);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(24, 24);
            this.btnPrev.TabIndex = 11;
            this.btnPrev.Tag = "/L1";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnNext.ForeColor = Color.FromArgb(66, 66, 66);
            this.btnNext.Image = cmono.ButtonArrowADown_24x24;
            this.btnNext.Location = new Point(3, 33);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(24, 24);
            this.btnNext.TabIndex = 12;
            this.btnNext.Tag = "/L1";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnSWin
            // 
            this.btnSWin.FlatAppearance.BorderSize = 0;
            this.btnSWin.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnSWin.ForeColor = Color.FromArgb(66, 66, 66);
            this.btnSWin.Image = cmono.BackToSearch_24x24;
            this.btnSWin.Location = new Point(33, 3);
            this.btnSWin.Name = "btnSWin";
            this.btnSWin.Size = new Size(24, 54);
            this.btnSWin.TabIndex = 8;
            this.btnSWin.Tag = "/L1";
            this.btnSWin.UseVisualStyleBackColor = true;
            this.btnSWin.Click += new EventHandler(this.btnSWin_Click);
            // 
            // ribbonPanelHeaderDataSet
            // 
            this.ribbonPanelHeaderDataSet.ControlsContainer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ribbonPanelHeaderDataSet.ControlsContainer.AutoSize = true;
            this.ribbonPanelHeaderDataSet.ControlsContainer.Controls.Add(this.btnSave);
            this.ribbonPanelHeaderDataSet.ControlsContainer.Controls.Add(this.btnDelete);
            this.ribbonPanelHeaderDataSet.ControlsContainer.Controls.Add(this.btnPrint);
            this.ribbonPanelHeaderDataSet.ControlsContainer.Controls.Add(this.btnNew);
            this.ribbonPanelHeaderDataSet.ControlsContainer.Controls.Add(this.btnCopy);
            this.ribbonPanelHeaderDataSet.ControlsContainer.Controls.Add(this.btnRCStatus);
            this.ribbonPanelHeaderDataSet.ControlsContainer.Location = new Point(10, 0);
            this.ribbonPanelHeaderDataSet.ControlsContainer.Name = "ControlsContainer";
            this.ribbonPanelHeaderDataSet.ControlsContainer.NumberOfAllowedRows = 2;
            this.ribbonPanelHeaderDataSet.ControlsContainer.Size = new Size(92, 68);
            this.ribbonPanelHeaderDataSet.ControlsContainer.TabIndex = 0;
            this.ribbonPanelHeaderDataSet.DisplayLeftDivider = false;
            this.ribbonPanelHeaderDataSet.DisplayRightDivider = true;
            this.ribbonPanelHeaderDataSet.Dock = DockStyle.Left;
            this.ribbonPanelHeaderDataSet.Location = new Point(0, 0);
            this.ribbonPanelHeaderDataSet.Name = "ribbonPanelHeaderDataSet";
            this.ribbonPanelHeaderDataSet.PanelSpacing = 10;
            this.ribbonPanelHeaderDataSet.Size = new Size(112, 85);
            this.ribbonPanelHeaderDataSet.TabIndex = 8;
            this.ribbonPanelHeaderDataSet.Text = "Datensatz";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSave.BackColor = Color.Transparent;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnSave.ForeColor = Color.FromArgb(66, 66, 66);
            this.btnSave.Image = cmono.Diskette_24x24;
            this.btnSave.Location = new Point(3, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(24, 24);
            this.btnSave.TabIndex = 1;
            this.btnSave.Tag = "/T";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnDelete.ForeColor = Color.FromArgb(66, 66, 66);
            this.btnDelete.Image = cmono.Trashcan_24x24;
            this.btnDelete.Location = new Point(33, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(24, 24);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Tag = "/T";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnPrint.ForeColor = Color.FromArgb(66, 66, 66);
            this.btnPrint.Image = cmono.Printer_24x24;
            this.btnPrint.Location = new Point(63, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(24, 24);
            this.btnPrint.TabIndex = 3;
            this.btnPrint.Tag = "/T";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // btnNew
            // 
            this.btnNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNew.FlatAppearance.BorderSize = 0;
            this.btnNew.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnNew.ForeColor = Color.FromArgb(66, 66, 66);
            this.btnNew.Image = cmono.DocumentEmpty_24x24;
            this.btnNew.Location = new Point(3, 33);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(24, 24);
            this.btnNew.TabIndex = 5;
            this.btnNew.Tag = "/T";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCopy.FlatAppearance.BorderSize = 0;
            this.btnCopy.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnCopy.ForeColor = Color.FromArgb(66, 66, 66);
            this.btnCopy.Image = cmono.TwoDocuments_24x24;
            this.btnCopy.Location = new Point(33, 33);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new Size(24, 24);
            this.btnCopy.TabIndex = 6;
            this.btnCopy.Tag = "/T";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // 
            // btnRCStatus
            // 
            this.btnRCStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRCStatus.FlatAppearance.BorderSize = 0;
            this.btnRCStatus.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnRCStatus.ForeColor = Color.White;
            this.btnRCStatus.Image = cmono.Lock_24x24;
            this.btnRCStatus.Location = new Point(63, 33);
            this.btnRCStatus.Name = "btnRCStatus";
            this.btnRCStatus.Size = new Size(24, 24);
            this.btnRCStatus.TabIndex = 7;
            this.btnRCStatus.Tag = "/T";
            this.btnRCStatus.TextAlign = ContentAlignment.BottomCenter;
            this.btnRCStatus.UseVisualStyleBackColor = true;
            this.btnRCStatus.Visible = false;
            this.btnRCStatus.Click += new EventHandler(this.btnRCStatus_Click);
            // 
            // WTMasterDataHeader
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(241, 241, 241);
            this.Controls.Add(this.ribbonPanelNavigation);
            this.Controls.Add(this.ribbonPanelHeaderDataSet);
            this.Name = "WTMasterDataHeader";
            this.Size = new Size(625, 85);
            this.ribbonPanelNavigation.ControlsContainer.ResumeLayout(false);
            this.ribbonPanelNavigation.ResumeLayout(false);
            this.ribbonPanelNavigation.PerformLayout();
            this.ribbonPanelHeaderDataSet.ControlsContainer.ResumeLayout(false);
            this.ribbonPanelHeaderDataSet.ResumeLayout(false);
            this.ribbonPanelHeaderDataSet.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
