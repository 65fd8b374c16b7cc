/*
 * Provides custom-painted WinForms controls. ColoredDivider fills its whole area with one colour
 * and raises ColorChanged each time that colour is set. CustomPictureBox draws its image centred
 * horizontally, and translucent while the box is disabled. FlatTabControl paints the whole control
 * itself: it fills the background, outlines the page area, and draws each tab header with a
 * per-index colour, an optional ImageList icon and centred text, calling BeforeDrawItem and then
 * raising DrawItem for each tab. It also turns WM_HSCROLL messages into a Scrolling event and
 * repaints after each one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ColoredDivider : UserControl
    {
        private Color _color;
        private System.ComponentModel.IContainer components;


        public new Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                // Refresh repaints at once and ColorChanged is raised afterwards, even when the
                // new colour equals the old one.
                _color = value;
                this.Refresh();
                OnColorChanged();
            }
        }

        public ColoredDivider()
        {
            Color = Color.Black;
            // The width comes from a parent form or parent control when one is already set, and is
            // 100 otherwise. Height 1 makes the divider a one-pixel line.
            if (ParentForm != null)
            {
                Width = ParentForm.Width;
            }
            else if (Parent != null)
            {
                Width = Parent.Width;
            }
            else
            {
                Width = 100;
            }
            Height = 1;
            InitializeComponent();
            DoubleBuffered = true;
        }

        public event EventHandler ColorChanged;

        public void OnColorChanged()
        {
            ColorChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Fills the whole control in the current colour after the base painting, so the colour
            // covers any BackColor.
            e.Graphics.FillRectangle(new SolidBrush(Color), 0, 0, Width, Height);
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class CustomPictureBox : PictureBox
    {



        /// <summary>
        /// While an image is set, the method returns without calling base.OnPaint, so neither
        /// PictureBox's own image drawing nor Paint event handlers run. Without an image, the base
        /// drawing is used.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (this.Image != null)
            {
                Bitmap inputBitmap = new Bitmap(Image, new Size(this.Image.Width, this.Image.Height));
                System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
                System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix();
                // Matrix33 scales the alpha channel of the otherwise identity matrix: enabled
                // draws fully opaque, and disabled draws the image at 64% opacity.
                colorMatrix.Matrix33 = this.Enabled ? 1 : 0.64F;
                imageAttributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Default);
                Rectangle clientArea = ClientRectangle;
                // Centres horizontally and keeps the image at the top. A 300-pixel client with a
                // 100-pixel image gives x = (300 - 100) / 2 = 100. An image wider than the client
                // gets a negative x and is cut off equally on both sides.
                int x = clientArea.Width - this.Image.Width;
                x = x / 2;
                pe.Graphics.DrawImage(inputBitmap, new Rectangle(x, 0, inputBitmap.Width, inputBitmap.Height), 0, 0, inputBitmap.Width, inputBitmap.Height, GraphicsUnit.Pixel, imageAttributes);
                inputBitmap.Dispose();
                return;             
            }
            base.OnPaint(pe);
        }

    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class FlatTabControl : TabControl
    {
        private Color _backgroundColor;
        private Color _borderColor;
        private Color _fontColor;


        /// <summary>
        /// A public delegate field, not an event. DrawTabItem calls it before drawing each tab,
        /// with the same DrawItemEventArgs that is later passed to OnDrawItem.
        /// </summary>
        public DrawItemEventHandler BeforeDrawItem;

        public event ScrollEventHandler Scrolling;
        private const int WM_HSCROLL = 0x0114;

        public FlatTabControl()
        {
            // OwnerDrawFixed gives every tab the same size, and UserPaint with
            // AllPaintingInWmPaint sends all drawing through the OnPaint override. Colours and
            // font start from the shared UI constants.
            DrawMode = TabDrawMode.OwnerDrawFixed;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            BackgroundColor = Shared.UIConstants.Colors.Forms.MainBackgroundColor;
            BorderColor = Shared.UIConstants.Colors.Borders.DefaultBorderColor;
            FontColor = Shared.UIConstants.Colors.Fonts.DefaultLabelColor;
            DoubleBuffered = true;
            Font = Shared.UIConstants.Fonts.DefaultFonts.DefaultFont;
        }


        /// <summary>
        /// Header colours keyed by tab index, not by TabPage, so a colour stays with a position
        /// when tabs are added, removed or reordered. Both methods below look the index up first,
        /// so each index has at most one entry.
        /// </summary>
        private readonly System.Collections.Generic.List<System.Tuple<int, Color>> _tabHeaderColors = new System.Collections.Generic.List<System.Tuple<int, Color>>();

        private Color GetTabHeaderColor(int index)
        {
            System.Tuple<int, Color> tabHeaderColor = _tabHeaderColors.FirstOrDefault(x => x.Item1 == index);
            if (tabHeaderColor != null)
                return tabHeaderColor.Item2;

            // An unknown index is stored with the main background colour, so later lookups find it
            // directly.
            _tabHeaderColors.Add(new Tuple<int, Color>(index, Shared.UIConstants.Colors.Forms.MainBackgroundColor));

            return Shared.UIConstants.Colors.Forms.MainBackgroundColor;
        }

        public void SetTabHeaderColor(int index, Color color)
        {
            Tuple<int, Color> tabHeaderColor = _tabHeaderColors.FirstOrDefault(x => x.Item1 == index);

            if (tabHeaderColor != null)
                _tabHeaderColors.Remove(tabHeaderColor);

            _tabHeaderColors.Add(new Tuple<int, Color>(index, color));
        }

        public new Color BackgroundColor
        {
            get
            {
                return this._backgroundColor;
            }
            set
            {
                this._backgroundColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Hidden from the property grid and not serialized by the designer, so its value comes
        /// only from the constructor or from code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color BorderColor
        {
            get
            {
                return this._borderColor;
            }
            set
            {
                this._borderColor = value;
                this.Refresh();
            }
        }

        public Color FontColor
        {
            get
            {
                return this._fontColor;
            }
            set
            {
                this._fontColor = value;
                this.Refresh();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.Visible)
                this.DrawControl(e.Graphics);
        }

        /// <summary>
        /// The order matters: background fill first, then the page outline, then the tab headers on
        /// top. The two edge strips come last and paint over the leftmost two pixel columns and the
        /// rightmost column, whatever the earlier steps drew there.
        /// </summary>
        private void DrawControl(Graphics g)
        {
            Rectangle r = this.ClientRectangle;
            Rectangle r1 = this.DisplayRectangle;

            using (Brush backgroundBrush = new SolidBrush(this.BackgroundColor))
            {
                g.FillRectangle(backgroundBrush, r);
                backgroundBrush.Dispose();
            }

            using (Pen borderPen = new Pen(this.BorderColor))
            {
                // Grows the page rectangle by the 3D border width on every side, so the outline
                // lies just outside the page content.
                r1.Inflate(SystemInformation.Border3DSize.Width, SystemInformation.Border3DSize.Width);
                g.DrawRectangle(borderPen, r1);
            }

            for (int i = 0; i < this.TabCount; i++)
                this.DrawTabItem(g, this.TabPages[i], i);

            using (SolidBrush backgroundBrush = new SolidBrush(this.BackgroundColor))
            {
                g.FillRectangle(backgroundBrush, 0, 0, 2, this.Height);
                g.FillRectangle(backgroundBrush, this.Width - 1, 0, this.Width, this.Height);
            }
        }

        private void DrawTabItem(Graphics g, TabPage tabPage, int index)
        {
            if (!DesignMode)
                tabPage.BackColor = Shared.UIConstants.Colors.Forms.MainBackgroundColor;
            var tabRectangle = GetTabRect(index);
            bool selected = (SelectedIndex == index);
            var textRect = (RectangleF)GetTabRect(index);
            Point[] pts = new Point[4];
            DrawItemEventArgs e = new DrawItemEventArgs(g,
                                                        this.Font,
                                                        tabRectangle,
                                                        index,
                                                        selected ? DrawItemState.Selected : DrawItemState.Default);

            if (BeforeDrawItem != null)
                BeforeDrawItem(this, e); // Allow the BeforeDrawItem event to make adjustments based on the DrawItemEventArgs.

            // The four corners form the header outline. FillPolygon and DrawPolygon close the
            // shape, so a bottom edge is drawn too, and it is removed afterwards only for the
            // selected tab.
            pts[0] = new Point(tabRectangle.Left, tabRectangle.Bottom);
            pts[1] = new Point(tabRectangle.Left, tabRectangle.Top);
            pts[2] = new Point(tabRectangle.Right, tabRectangle.Top);
            pts[3] = new Point(tabRectangle.Right, tabRectangle.Bottom);

            using (Brush backgroundBrush = new SolidBrush(GetTabHeaderColor(index)))
            {
                g.FillPolygon(backgroundBrush, pts);
            }

            using (Pen borderPen = new Pen(BorderColor))
            {
                g.DrawPolygon(borderPen, pts);
            }


            if (selected)
                RemoveBottomBorderFromTab(g, tabRectangle);

            DrawStringInTab(g, tabPage, tabRectangle, selected);

            // ImageIndex takes precedence over ImageKey. Nothing is drawn when there is no
            // ImageList or when the lookup returns null.
            if (tabPage.ImageIndex >= 0 || tabPage.ImageKey != string.Empty)
            {
                if (ImageList != null)
                {
                    int padding = 2;
                    int margin = selected ? 2 : 6;

                    var image = (tabPage.ImageIndex >= 0)
                        ? ImageList.Images[tabPage.ImageIndex] : ImageList.Images[tabPage.ImageKey];

                    if (image != null)
                    {
                        var imageLocation = new Rectangle(tabRectangle.X + margin, tabRectangle.Y + 1, image.Width, image.Height);
                        var offSet = margin + image.Width + padding;
                        // Centres the icon vertically: a 20-pixel tab with a 16-pixel image gives
                        // Y = top + 1 + 2. Selected tabs use a 2-pixel left margin, others 6.
                        imageLocation.Y += (tabRectangle.Height - image.Height) / 2;
                        textRect.X += offSet;
                        textRect.Width -= offSet;
                        g.DrawImage(image, imageLocation);
                    }
                }
            }

            OnDrawItem(e); // Allow the DrawItem event to specify its own drawing routine.
        }

        private void DrawStringInTab(Graphics g, TabPage tabPage, Rectangle tabRectangle, bool bold = false)
        {
            using (SolidBrush textBrush = new SolidBrush(this.FontColor))
            {
                var f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

                // The selected tab's caption is bold and the others are regular, each centred both
                // ways in the full tab rectangle. The temporary Font is disposed after drawing.
                using (Font f1 = new Font(this.Font, bold ? FontStyle.Bold : FontStyle.Regular))
                    g.DrawString(tabPage.Text, f1, textBrush, tabRectangle, f);
            }
        }

        /// <summary>
        /// Redraws the selected tab's bottom edge in the background colour, from one pixel inside
        /// each corner, so the tab looks joined to the page. Only top-aligned tabs are handled;
        /// other alignments keep the line.
        /// </summary>
        private void RemoveBottomBorderFromTab(Graphics g, Rectangle tabRectangle)
        {
            using (Pen linePen1 = new Pen(this.BackgroundColor))
            {
                switch (this.Alignment)
                {
                    case TabAlignment.Top:
                        g.DrawLine(linePen1, tabRectangle.Left + 1, tabRectangle.Bottom, tabRectangle.Right - 1, tabRectangle.Bottom);
                        break;
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base handles the message first, so the tab strip has already scrolled when
            // Scrolling fires.
            base.WndProc(ref m);

            // The low word of wParam is the scroll request code, whose values match
            // ScrollEventType, and the high word is the position. For example, wParam 0x00030005
            // gives ThumbTrack with new value 3.
            if (m.Msg == WM_HSCROLL)
                OnScrolling(new ScrollEventArgs((ScrollEventType)LoWord(m.WParam), oldValue, HiWord(m.WParam), ScrollOrientation.HorizontalScroll));
        }
        /// <summary>
        /// Holds the position from the last EndScroll, passed as the old value in every later
        /// Scrolling event until the next EndScroll.
        /// </summary>
        int oldValue;
        void OnScrolling(ScrollEventArgs e)
        {
            if (Scrolling != null)
                Scrolling(this, e);

            if(e.Type == ScrollEventType.EndScroll)
                oldValue = e.NewValue;
            // Repaints after every scroll message so that the owner-drawn headers follow the new
            // strip position.
            Invalidate();
        }

        private int LoWord(IntPtr dWord)
        {
            return dWord.ToInt32() & 0xffff;
        }

        /// <summary>
        /// When bit 31 is set, the arithmetic shift keeps the sign and gives a negative value;
        /// otherwise the upper 16 bits are masked and returned as 0 to 65535.
        /// </summary>
        private int HiWord(IntPtr dWord)
        {
            if ((dWord.ToInt32() & 0x80000000) == 0x80000000)
                return (dWord.ToInt32() >> 16);
            else
                return (dWord.ToInt32() >> 16) & 0xffff;
        }
    }
}
