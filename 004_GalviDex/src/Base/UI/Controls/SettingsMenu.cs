/*
 * Builds a settings section: a caption, a 1-pixel divider under it and a top-down flow panel of
 * entries below the divider. AddLabel creates clickable labels in that panel. Every label added to
 * the panel, by AddLabel or otherwise, gets a uniform font and spacing and is underlined while the
 * pointer is over it. LeftMarginForPanel, PanelToDividerSpacing and OnResize reposition the panel
 * relative to the divider and stretch the divider across the full width.
 */
namespace GalviDex.Base.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using GalviDex.Base.UI.Controls.Designers;
    using GalviDex.Shared.UIConstants;

    [Designer(typeof(SettingsMenuDesigner))]
    [ComVisible(false)]
    public class SettingsMenu : UserControl
    {
        #region Fields

        private int _leftMarginForPanel;

        private int _panelToDividerSpacing;

        /// <summary>
        /// Returned by Text; the caption label receives a copy on every set.
        /// </summary>
        private string _text;

        private IContainer components;

        private System.Windows.Forms.Label CaptionLabel;

        private ColoredDivider coloredDivider;

        public FlowLayoutPanel ContentPanel;

        #endregion

        #region Public Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FlowLayoutPanel ControlsContainer => ContentPanel;

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return this._text;
            }

            set
            {
                this._text = value;
                this.CaptionLabel.Text = value;
            }
        }

        public int LeftMarginForPanel
        {
            get
            {
                return this._leftMarginForPanel;
            }

            // Moves only the panel's Left, and OnResize also subtracts this value from the panel
            // width; a later PanelToDividerSpacing set or resize moves Left back to the divider's
            // X.
            set
            {
                this._leftMarginForPanel = value;
                this.ContentPanel.Left = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PanelToDividerSpacing
        {
            get
            {
                return this._panelToDividerSpacing;
            }

            // Places the panel this many pixels below the divider at the divider's X; it is hidden
            // from the designer, so the constructor's value of 1 applies unless code sets it.
            set
            {
                this._panelToDividerSpacing = value;
                this.ContentPanel.Location =
                    new Point(this.coloredDivider.Location.X, this.coloredDivider.Location.Y + value);
                this.Refresh();
            }
        }

        #endregion

        #region Constructors and Destructors
        
        // constructor of class SettingsMenu
        public SettingsMenu()
        {
            // Must run first, because every line below touches controls it creates.
            this.InitializeComponent();
            this.coloredDivider.Width = this.Width;
            this.LeftMarginForPanel = 5;
            // Runs after the margin, so the panel ends at (4, 22): the divider's X, and one pixel
            // below its Y of 21.
            this.PanelToDividerSpacing = 1;
            this.Tag = "/T";
            this.ContentPanel.FlowDirection = FlowDirection.TopDown;
            this.CaptionLabel.Font = Fonts.DefaultFonts.DefaultMenuHeaderFont;
            this.CaptionLabel.ForeColor = Colors.Fonts.DefaultLabelColor;
            // Every control later added to the panel passes through OnContentControlAdded.
            ControlsContainer.ControlAdded += this.OnContentControlAdded;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Adding to ContentPanel triggers OnContentControlAdded, which reapplies the same font,
        /// margin and padding and adds the underline-on-hover handlers. A null clickFunction adds
        /// no handler.
        /// </summary>
        public Label AddLabel(string labelText, string name, EventHandler clickFunction)
        {
          var lbl = new Label { Name = name };
          var font = SystemFonts.DefaultFont;
          lbl.Click += clickFunction;
            lbl.Font = font;
            lbl.ForeColor = Colors.Fonts.DefaultLabelColor;
            lbl.BackColor = Color.Transparent;
            lbl.AutoSize = true;
            lbl.TabIndex = 1;
            lbl.Text = labelText;
            lbl.Name = name;
            lbl.Tag = "/T";
            lbl.Margin = new Padding(1);
            lbl.Padding = new Padding(0);
            this.ContentPanel.Controls.Add(lbl);
            return lbl;

        }

        #endregion

        #region Methods

        /// <summary>
        /// Only Label controls are changed. Each enter or leave builds a new Font from the system
        /// default's name and size, underlined or regular, then repaints the menu.
        /// </summary>
        private void OnContentControlAdded(object sender, ControlEventArgs e)
        {
            var font = SystemFonts.DefaultFont;
            if (e.Control is Label)
            {
                e.Control.Font = font;
                e.Control.Margin = new Padding(1);
                e.Control.Padding = new Padding(0);
                e.Control.MouseEnter += (s, args) =>
                    {
                        ((Label)s).Font = new Font(
                            font.Name,
                            font.SizeInPoints,
                            FontStyle.Underline);
                        this.Refresh();
                    };
                e.Control.MouseLeave += (s, args) =>
                    {
                        ((Label)s).Font = new Font(
                            font.Name,
                            font.SizeInPoints,
                            FontStyle.Regular);
                        this.Refresh();
                    };
            }
        }

        // when the size of settings menu is changed, size and position of the controls should be changed, too
        protected override void OnResize(EventArgs e)
        {
            // Example for 169 by 254 with the panel at Y 22 and margin 5: height 254 - 22 = 232,
            // width 169 - 5 = 164, and the divider 169 wide. The height uses the panel's Y before
            // the final relocation.
            base.OnResize(e);
            this.ContentPanel.Left = this.LeftMarginForPanel;
            this.ContentPanel.Height = this.Height - this.ContentPanel.Location.Y;
            this.ContentPanel.Width = this.Width - this.LeftMarginForPanel;
            this.coloredDivider.Width = this.Width;
            // Puts the panel back under the divider, which overrides the Left set from the margin
            // above.
            this.ContentPanel.Location =
                new Point(this.coloredDivider.Location.X, this.coloredDivider.Location.Y + this.PanelToDividerSpacing);
        }

        #endregion
        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.CaptionLabel = new System.Windows.Forms.Label();
            this.ContentPanel = new FlowLayoutPanel();
            this.coloredDivider = new ColoredDivider();

            this.SuspendLayout();
            // 
            // CaptionLabel
            // 
            this.CaptionLabel.AutoSize = true;
            this.CaptionLabel.Location = new Point(4, 4);
            this.CaptionLabel.Name = "CaptionLabel";
            this.CaptionLabel.Size = new Size(35, 13);
            this.CaptionLabel.TabIndex = 0;
            this.CaptionLabel.Text = "label1";
            // 
            // ContentPanel
            // 
            this.ContentPanel.Location = new Point(7, 46);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new Size(152, 198);
            this.ContentPanel.TabIndex = 2;
            // 
            // coloredDivider
            // 
            this.coloredDivider.Color = Color.Black;
            this.coloredDivider.Location = new Point(4, 21);
            this.coloredDivider.Name = "coloredDivider";
            this.coloredDivider.Size = new Size(100, 1);
            this.coloredDivider.TabIndex = 1;
            // 
            // SettingsMenu
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.coloredDivider);
            this.Controls.Add(this.CaptionLabel);
            this.Name = "SettingsMenu";
            this.Size = new Size(169, 254);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
