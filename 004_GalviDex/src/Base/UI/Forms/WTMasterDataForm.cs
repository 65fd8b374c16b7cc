/*
 * Builds the common frame for master-data child forms. It stacks a coloured header divider, the
 * action header, a status divider and the view container at the top of the form. Theme colours
 * flow from the header divider into ActiveColor. EnableControls also switches the header's record
 * actions. A double-click on the header either asks for an ID or, under the debug condition with
 * Shift+Ctrl held, runs DebugProc.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;
using GalviDex.Shared;

namespace GalviDex.Base.UI.Forms {
    [ComVisible(false)]
    public class WTMasterDataForm : WTChildForm {
        private System.ComponentModel.IContainer components;
        public WTMasterDataHeader wtMasterDataHeader;
        protected ColoredDivider ColoredDividerHeader;
        private ColoredDivider StatusColoredDivider;

        protected WTMasterDataForm() {
            Initialize();
        }
        private void Initialize() {
            InitializeComponent();

            StatusColoredDivider.Color = UIConstants.Colors.Forms.MainMenuBackgroundColor;
            ColoredDividerHeader.Color = UIConstants.Colors.Forms.MainMenuBackgroundColor;

            WTViewContainer.Visible = true;
            WTViewContainer.BackColor = UIConstants.Colors.Forms.MainBackgroundColor;

            this.PositionElements();

            // Subscribed only after the colour assignment above, so any ColorChanged that
            // assignment raises is not handled; later changes, for example from SetColorTheme, do
            // update ActiveColor.
            ColoredDividerHeader.ColorChanged += this.HeaderColorChanged;
        }
        private void HeaderColorChanged(object sender, EventArgs eventArgs) {
            this.ActiveColor = ColoredDividerHeader.Color;
        }
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The stacking is applied again at load so it still holds if controls were added to
            // the form after the base constructor ran.
            this.PositionElements();
        }
        /// <summary>
        /// Docked controls are laid out from the highest child index down. ColoredDividerHeader (3)
        /// therefore takes the top edge, then the header (2), then the status divider (1), matching
        /// the designer positions y=26, y=30 and y=115. The view container at index 0 comes last
        /// and starts at y=117.
        /// </summary>
        private void PositionElements() {
            this.Controls.SetChildIndex(WTViewContainer, 0);

            this.Controls.SetChildIndex(StatusColoredDivider, 1);
            this.Controls.SetChildIndex(wtMasterDataHeader, 2);
            this.Controls.SetChildIndex(ColoredDividerHeader, 3);
        }
        protected virtual bool HelpCanExecute() {
            return true;
        }
        protected virtual void HelpExecuted() {
            ShowHelp();
        }
        protected override void EnableControls(bool enabled) {
            base.EnableControls(enabled);

            wtMasterDataHeader.EnableCurrentDataActions(enabled);
        }
        /// <summary>
        /// Does nothing unless the concrete form implements INewDataApplicable; in that case the
        /// value returned by the input box is passed to ApplyNewData.
        /// </summary>
        protected virtual void HeaderDoubleClick() {
            (this as INewDataApplicable)?.ApplyNewData(WTInputBoxForm.Show(WTLang.GetCaptionSafe("OBRETIX", "Msg", "111", "Enter ID"), "LanriNor"));
        }
        /// <summary>
        /// Shortcut Shift+Ctrl
        /// </summary>
        private void wtMasterDataHeader_DoubleClick(object sender, EventArgs e) {
            // Only exactly Shift+Ctrl counts here. With other modifiers, or when the debug flag is
            // off, the ordinary double-click action runs.
            if ((WTDebug.Is_alk_ws) && (ModifierKeys == (Keys.Shift | Keys.Control))) {
                this.DebugProc();
                return;
            }

            this.HeaderDoubleClick();
        }
        #region << Status >>
        /// <summary>
        /// Setting a colour also shows the divider; SetStatusVisibility(false) hides it again and
        /// leaves the colour unchanged.
        /// </summary>
        protected void SetStatusColor(Color color) {
            StatusColoredDivider.Color = color;
            SetStatusVisibility(true);
        }
        protected void SetStatusVisibility(bool val) {
            StatusColoredDivider.Visible = val;
        }
        #endregion
        #region << Debug >>
        protected virtual void DebugProc() {
        }
        #endregion
        #region << Color Theme >>
        protected override void SetColorTheme(Color color) {
            base.SetColorTheme(color);
            ColoredDividerHeader.Color = color;
        }
        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.wtMasterDataHeader = new WTMasterDataHeader();
            this.ColoredDividerHeader = new ColoredDivider();
            this.StatusColoredDivider = new ColoredDivider();
            this.SuspendLayout();
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Location = new Point(2, 117);
            this.WTViewContainer.Size = new Size(643, 346);
            this.WTViewContainer.TabIndex = 7;
            // 
            // wtMasterDataHeader
            // 
            this.wtMasterDataHeader.BackColor = Color.FromArgb(237, 237, 237);
            this.wtMasterDataHeader.Dock = DockStyle.Top;
            this.wtMasterDataHeader.Location = new Point(2, 30);
            this.wtMasterDataHeader.Margin = new Padding(0);
            this.wtMasterDataHeader.Name = "wtMasterDataHeader";
            this.wtMasterDataHeader.Size = new Size(643, 85);
            this.wtMasterDataHeader.TabIndex = 0;
            this.wtMasterDataHeader.DoubleClick += new EventHandler(this.wtMasterDataHeader_DoubleClick);
            // 
            // ColoredDividerHeader
            // 
            this.ColoredDividerHeader.AccessibleDescription = "s";
            this.ColoredDividerHeader.Color = Color.FromArgb(255, 102, 0);
            this.ColoredDividerHeader.Dock = DockStyle.Top;
            this.ColoredDividerHeader.Location = new Point(2, 26);
            this.ColoredDividerHeader.Name = "ColoredDividerHeader";
            this.ColoredDividerHeader.Size = new Size(643, 4);
            this.ColoredDividerHeader.TabIndex = 2;
            // 
            // StatusColoredDivider
            // 
            this.StatusColoredDivider.Color = Color.Black;
            this.StatusColoredDivider.Dock = DockStyle.Top;
            this.StatusColoredDivider.Location = new Point(2, 115);
            this.StatusColoredDivider.Name = "StatusColoredDivider";
            this.StatusColoredDivider.Size = new Size(643, 2);
            this.StatusColoredDivider.TabIndex = 3;
            // 
            // WTMasterDataForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(647, 465);
            this.ControlBox = false;
            this.Controls.Add(this.StatusColoredDivider);
            this.Controls.Add(this.wtMasterDataHeader);
            this.Controls.Add(this.ColoredDividerHeader);
            this.MinimumSize = new Size(647, 465);
            this.Name = "WTMasterDataForm";
            this.Padding = new Padding(2);
            this.Text = "WTMasterDataForm";
            this.Controls.SetChildIndex(this.ColoredDividerHeader, 0);
            this.Controls.SetChildIndex(this.wtMasterDataHeader, 0);
            this.Controls.SetChildIndex(this.StatusColoredDivider, 0);
            this.Controls.SetChildIndex(this.WTViewContainer, 0);
            this.ResumeLayout(false);
        }
    }
}
