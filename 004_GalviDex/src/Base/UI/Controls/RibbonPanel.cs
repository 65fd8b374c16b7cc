/*
 * Lays out a ribbon group: a row-layout panel of controls above a small centred caption, with
 * optional vertical divider lines at the left and right edges. CalcSizes sets the inner panel's
 * height to 80% of the group and lets the panel compute its own width. It then either fits the
 * panel to the group or grows the group to the panel, widening further when the caption is wider.
 * It runs on every resize and again on every paint, using the paint Graphics there.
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

    [Designer(typeof(RibbonPanelDesigner))]
    [ComVisible(false)]
    public sealed class RibbonPanel : UserControl
    {
        /// <summary>
        /// Clamped to 0 or more; used as the inner panel's left offset and as the gap on each side.
        /// </summary>
        private int _panelSpacing;

        private IContainer components;
        #region Constructors and Destructors

        public RibbonPanel()
        {
            this.FlowPanel = new RowlayoutPanel();
            this.DescriptionLabel = new Label();
            this.Width = 100;
            this.Height = 100;
            this.PanelSpacing = 10;

            this.FlowPanel.FlowDirection = FlowDirection.LeftToRight;
            this.DoubleBuffered = true;
            this.DescriptionLabel.Dock = DockStyle.Bottom;
            this.DescriptionLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.DescriptionLabel.ForeColor = Colors.Fonts.MainMenuFontColor;

            // Only the family of the shared default font is reused, and the size is fixed at 7
            // points.
            this.DescriptionLabel.Font = new Font(Fonts.DefaultFonts.DefaultFont.FontFamily, 7);

          this.VisibleChanged += this.OnVisibleChanged;
            this.Controls.Add(this.FlowPanel);
            this.Controls.Add(this.DescriptionLabel);
            this.InitializeComponent();
        }

        #endregion

        #region Public Properties

        private RowlayoutPanel FlowPanel { get; }

        private Label DescriptionLabel { get; }

        public bool DisplayRightDivider { get; set; }

        public bool DisplayLeftDivider { get; set; }

        /// <summary>
        /// Content serialization lets the designer persist the controls placed inside the inner
        /// panel, while Browsable(false) hides the panel itself from the property grid.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RowlayoutPanel ControlsContainer => FlowPanel;

        public int PanelSpacing
        {
            get
            {
                return this._panelSpacing;
            }
            set
            {
                this._panelSpacing = value < 0 ? 0 : value;
                this.Refresh();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return this.DescriptionLabel.Text; }

            set
            {
                this.DescriptionLabel.Text = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Copies the group's visibility onto both children.
        /// </summary>
        private void OnVisibleChanged(object sender, EventArgs eventArgs)
        {
            if (Visible)
            {
                this.FlowPanel.Visible = true;
                this.DescriptionLabel.Visible = true;
            }
            else
            {
                this.FlowPanel.Visible = false;
                this.DescriptionLabel.Visible = false;
            }
        }

        #endregion

        #region Methods

        
        /// <summary>
        /// Setting Width inside CalcSizes raises this again, and the equality check there ends the
        /// chain once the width is already right.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            CalcSizes();
            this.Refresh();
        }

        /// <summary>
        /// Example for a 100 by 100 group with spacing 10 and a non-auto-size inner panel: the
        /// panel gets Left 10, height 80 and width 80. A caption measuring 120 wide then gives
        /// width 150 and panel Left (150 - 80) / 2 = 35.
        /// </summary>
        private void CalcSizes(Graphics g = null)
        {
            if (g == null)
            {
                g = this.CreateGraphics();
            }

            this.FlowPanel.Left = this.PanelSpacing;
            this.FlowPanel.Height = (int)(this.Height * 0.8);
            this.FlowPanel.SetWidth();

            var txtSize = g.MeasureString(this.DescriptionLabel.Text, this.DescriptionLabel.Font);
            var width = this.Width;
            // An auto-sized inner panel has already set its own width in SetWidth, so the group
            // follows it instead of the reverse.
            if (!this.FlowPanel.AutoSize)
            {
                this.FlowPanel.Width = this.Width - (this.PanelSpacing * 2);
            }
            else
            {
                width = this.FlowPanel.Width + (2 * this.PanelSpacing);
            }

            if (txtSize.Width > width)
            {
                width = (int)txtSize.Width + 30;
                this.FlowPanel.Left = (width - this.FlowPanel.Width) / 2;
            }

            // Skipping an unchanged width avoids re-raising OnResize, which would call CalcSizes
            // again.
            if (this.Width != width)
            {
                this.Width = width;
            }

            this.DescriptionLabel.Width = this.Width;
        }

        /// <summary>
        /// Recalculates layout with the paint Graphics before drawing, so a changed caption or
        /// spacing takes effect on the next repaint, which the Text and PanelSpacing setters
        /// request through Refresh.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.CalcSizes(e.Graphics);

            int topDistance = 10;
            int distanceToBottom = 10;
            base.OnPaint(e);
            using (Pen p = new Pen(Color.Black))
            {
                // Dividers sit 1 pixel in from each edge and leave 10 pixels clear at the top and
                // bottom.
                if (this.DisplayLeftDivider && this.Visible)
                {
                    e.Graphics.DrawLine(p, 1, topDistance, 1, this.Height - distanceToBottom);
                }

                if (this.DisplayRightDivider && this.Visible)
                {
                    e.Graphics.DrawLine(
                        p,
                        this.Width - 1,
                        topDistance,
                        this.Width - 1,
                        this.Height - distanceToBottom);
                }
            }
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
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }
}
