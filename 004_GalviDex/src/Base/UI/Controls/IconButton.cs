/*
 * Builds a clickable tile that pairs an image with a caption, either stacked with the image over
 * the text or side by side with the image left of the text, and sizes itself to fit both. Setting
 * Format, Text or Image reruns the layout: SetFormat docks the two child controls for the chosen
 * arrangement, then ResizeControl computes the outer size from the image and the measured caption.
 * While HighlightOnHover is true, mouse enter, hover and leave on the tile or either child switch
 * the background between a translucent gray and transparent, and so do focus changes. Click
 * handlers are forwarded to the children, so a click anywhere on the tile reaches them.
 */
namespace GalviDex.Base.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using GalviDex.Shared.UIConstants;

    [ComVisible(false)]
    public sealed class IconButton : UserControl
    {
        #region Enums

        /// <summary>
        /// Vertical puts the image above the caption and Horizontal puts it to the left of the
        /// caption.
        /// </summary>
        public enum IconButtonFormat
        {
            Vertical,
            Horizontal
        }

        #endregion

        #region Fields

        /// <summary>
        /// Backing value for Format, read by both SetFormat and ResizeControl to pick their branch.
        /// </summary>
        private IconButtonFormat _format;

        /// <summary>
        /// Disposed in Dispose when it is non-null.
        /// </summary>
        private IContainer components;

        #endregion

        #region Properties

        private CustomPictureBox PictureBox { get; }

        private Label DescriptionLabel { get; }

        /// <summary>
        /// Checked by every highlight and unhighlight path, so when it is false the background
        /// keeps whatever color it had last.
        /// </summary>
        public bool HighlightOnHover { get; set; }

        /// <summary>
        /// Color restored on mouse leave, fixed to transparent in the constructor.
        /// </summary>
        private Color NormalBackColor { get; }

        public IconButtonFormat Format
        {
            get { return this._format; }
            // Order matters: SetFormat docks the children first, so ResizeControl sizes against
            // the new arrangement before the repaint.
            set
            {
                this._format = value;
                this.SetFormat();
                this.ResizeControl();
                this.Refresh();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return this.DescriptionLabel.Text; }

            // The caption sets the measured text size, so every change resizes the tile.
            set
            {
                this.DescriptionLabel.Text = value;
                this.ResizeControl();
                this.Refresh();
            }
        }

        public Image Image
        {
            get { return this.PictureBox.Image; }

            // SetFormat only rearranges when the new image is not null, while ResizeControl always
            // runs.
            set
            {
                this.PictureBox.Image = value;
                this.SetFormat();
                this.ResizeControl();
            }
        }

        /// <summary>
        /// Suppresses the dotted focus rectangle, because focus is shown through the highlight
        /// color applied in OnGotFocus.
        /// </summary>
        protected override bool ShowFocusCues => false;

        #endregion

        #region Constructors and Destructors

        public IconButton()
        {
            this.PictureBox = new CustomPictureBox();
            this.DescriptionLabel = new Label();
            this.Width = 100;
            this.Height = 100;

            // Goes through the property setter, so SetFormat and ResizeControl already run here,
            // and SetFormat does nothing yet because no image is set.
            this.Format = IconButtonFormat.Vertical;
            this.PictureBox.Dock = DockStyle.Top;
            this.PictureBox.SizeMode = PictureBoxSizeMode.CenterImage;

            this.DescriptionLabel.Dock = DockStyle.Bottom;
            this.DescriptionLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.DescriptionLabel.ForeColor = Colors.Fonts.MainMenuFontColor;
            this.DescriptionLabel.Font = Fonts.DefaultFonts.DefaultFont;

            // Each handler is attached to the tile and to both children, because pointer events
            // over a child are raised on that child rather than on the tile.
            this.HighlightOnHover = true;
            this.MouseHover += this.OnMouseHover;
            this.MouseLeave += this.OnMouseLeave;
            this.MouseEnter += this.OnMouseEnter;
            this.PictureBox.MouseHover += this.OnMouseHover;
            this.PictureBox.MouseLeave += this.OnMouseLeave;
            this.PictureBox.MouseEnter += this.OnMouseEnter;
            this.DescriptionLabel.MouseHover += this.OnMouseHover;
            this.DescriptionLabel.MouseLeave += this.OnMouseLeave;
            this.DescriptionLabel.MouseEnter += this.OnMouseEnter;

            this.NormalBackColor = Color.Transparent;

            this.Controls.Add(this.PictureBox);
            this.Controls.Add(this.DescriptionLabel);
            this.ResizeControl();

            // Drawing goes through an off-screen buffer, which limits flicker as the background
            // color changes.
            this.DoubleBuffered = true;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Applies a half-transparent light gray with alpha 128 of 255 and RGB 197, 197, 197.
        /// </summary>
        public void ChangeBackgroundToHighlight(EventArgs e)
        {
            if (this.HighlightOnHover)
            {
                this.BackColor = Color.FromArgb(128, 197, 197, 197);
            }
        }

        /// <summary>
        /// Hides Control.Click so that subscribing also subscribes each child present at that
        /// moment. Both children are added in the constructor, so a handler attached later fires
        /// for clicks on the image, the caption or the bare tile.
        /// </summary>
        public new event EventHandler Click
        {
            add
            {
                base.Click += value;
                foreach (Control c in this.Controls)
                {
                    c.Click += value;
                }
            }

            // Mirrors add by detaching the handler from the tile and from every current child.
            remove
            {
                base.Click -= value;
                foreach (Control c in this.Controls)
                {
                    c.Click -= value;
                }
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Calls the base OnMouseEnter, which raises MouseEnter and so runs the private handler
        /// subscribed in the constructor, highlighting the focused tile.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.OnMouseEnter(e);
        }

        /// <summary>
        /// Clears the highlight only when the cursor is outside the client area, so a pointer still
        /// resting on the tile keeps the hover highlight.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                this.OnMouseLeave(e);
            }
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            if (this.HighlightOnHover)
            {
                this.ChangeBackgroundToHighlight(e);
            }
        }

        private void OnMouseHover(object sender, EventArgs e)
        {
            if (this.HighlightOnHover)
            {
                this.ChangeBackgroundToHighlight(e);
            }
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            if (this.HighlightOnHover)
            {
                this.BackColor = this.NormalBackColor;
            }
        }

        /// <summary>
        /// Setting Width or Height inside ResizeControl raises this again and re-enters the
        /// calculation.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.ResizeControl();
            base.OnResize(e);
        }

        /// <summary>
        /// Sizes the tile from the image size and from the caption, measured with typographic
        /// formatting inside a 200 by 200 layout box. Without an image, the image size counts as 0
        /// by 0.
        /// </summary>
        private void ResizeControl()
        {
            int widthMargin = 10;
            // Extra pixels added to the caption height.
            int numberUsedToPositionDescriptionLabelUnderImage = 4;
            SizeF descriptionTextSize;

            using (Graphics g = this.CreateGraphics())
            {
                descriptionTextSize = g.MeasureString(
                    this.Text,
                    this.DescriptionLabel.Font,
                    new Size(200, 200),
                    StringFormat.GenericTypographic);
            }

            Size pictureBoxSize = new Size();
            if (this.PictureBox.Image != null)
            {
                pictureBoxSize = this.PictureBox.Image.Size;
                this.PictureBox.Size = pictureBoxSize;
            }

            switch (this.Format)
            {
                // Example: a caption 60.4 wide and 13.2 high with a 32 by 32 image gives width
                // max(60, 32) + 10 = 70 and height 32 + 13 + 4 = 49.
                case IconButtonFormat.Vertical:
                    if (descriptionTextSize.Width > pictureBoxSize.Width)
                    {
                        this.Width = (int)descriptionTextSize.Width + widthMargin;
                    }
                    else
                    {
                        this.Width = pictureBoxSize.Width + widthMargin;
                    }

                    this.Height = pictureBoxSize.Height > 0
                                      ? pictureBoxSize.Height + (int)descriptionTextSize.Height
                                        + numberUsedToPositionDescriptionLabelUnderImage
                                      : (int)descriptionTextSize.Height
                                        + numberUsedToPositionDescriptionLabelUnderImage;
                    break;

                // Uses the picture box's current size rather than the image size. Example: a 24 by
                // 24 picture box and a 50.2 by 13 caption give width 24 + 51 + 10 = 85, and the
                // height stays 24 because 13 is not greater.
                case IconButtonFormat.Horizontal:
                    this.Width = this.PictureBox.Width + (int)Math.Ceiling(descriptionTextSize.Width) + widthMargin;
                    this.Height = this.PictureBox.Height;
                    if (descriptionTextSize.Height > this.Height)
                    {
                        this.Height = (int)descriptionTextSize.Height
                                      + numberUsedToPositionDescriptionLabelUnderImage;
                    }

                    break;
            }
        }

        /// <summary>
        /// Does nothing without an image, so the docking set in the constructor stays. Height is
        /// set to the image height here, and the ResizeControl call that follows in each caller
        /// replaces it with the full size.
        /// </summary>
        private void SetFormat()
        {
            if (this.Image != null)
            {
                switch (this.Format)
                {
                    case IconButtonFormat.Vertical:
                        this.PictureBox.Dock = DockStyle.Top;
                        this.PictureBox.Location = new Point(0, 0);
                        this.PictureBox.Width = this.PictureBox.Image.Width;
                        this.DescriptionLabel.Dock = DockStyle.Bottom;
                        this.DescriptionLabel.TextAlign = ContentAlignment.MiddleCenter;
                        this.Height = this.PictureBox.Image.Height;
                        break;

                    case IconButtonFormat.Horizontal:
                        // Docking is applied from the highest child index down, so index 1 docks
                        // the picture box against the left edge first and the caption lines up to
                        // its right.
                        this.Controls.SetChildIndex(this.PictureBox, 1);
                        this.Controls.SetChildIndex(this.DescriptionLabel, 0);
                        this.PictureBox.Dock = DockStyle.Left;
                        this.PictureBox.Location = new Point(0, 0);
                        this.PictureBox.Width = this.PictureBox.Image.Width;
                        this.DescriptionLabel.Dock = DockStyle.Left;
                        this.DescriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
                        this.Height = this.PictureBox.Image.Height;
                        break;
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
