/*
 * Turns a form into a borderless window that draws its own rounded, shadowed border and title bar
 * and handles its own resizing. The first construction picks an OS style once for the whole
 * process, and if that style resolves to version 10 or later the static Style flag turns on. From
 * then on each instance adds a Titlebar, OnLoad removes the native border, OnPaintBackground
 * paints the shadow, gradient and outline, and WndProc answers hit tests so edges and corners
 * resize. Activation events switch the border between ActiveColor and InactiveColor, and every
 * look property invalidates the form so the next paint shows it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;
using GalviDex.Shared.Enums;
using GalviDex.Shared.Misc.OS;
using GalviDex.Shared.UIConstants;
using OperatingSystem = GalviDex.Shared.Misc.OS.OperatingSystem;

namespace GalviDex.Base
{
    [ComVisible(false)]
    public partial class WTChildForm : WTForm
    {
        /// <summary>
        /// Paired with SendMessage, WM_NCLBUTTONDOWN and HT_CAPTION, this is the usual Win32 way to
        /// start moving a window: release mouse capture, then send a caption click.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// Hit-test code for the caption. Sent with WM_NCLBUTTONDOWN, it makes Windows drag the
        /// window as if its title bar were grabbed.
        /// </summary>
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Width and height in pixels of the size grip drawn by OnPaint. This is separate from
        /// _gripSize, which sets the hit-test strips.
        /// </summary>
        private const int CGripIconSize = 16;
        /// <summary>
        /// Standard WM_NCHITTEST results. Returning one from WndProc makes Windows run the matching
        /// native resize for that edge or corner.
        /// </summary>
        private const int HTLEFT = 10;
        private const int HTRIGHT = 11;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;

        /// <summary>
        /// Read only by SetupOsStyle, which runs during the first construction. With the Win10
        /// default it sets Style to true.
        /// </summary>
        protected ApplicationStyle ApplicationStyle = ApplicationStyle.Win10;
        /// <summary>
        /// Thickness of the invisible resize strips tested in WndProc.
        /// </summary>
        private readonly int _gripSize = 10;

        private readonly Titlebar titlebar = new Titlebar();

        private Color _borderColor = Color.Gray;
        private int _borderWidth = 1;
        private Color _activeColor;
        private Color _gradientEndColor = Color.White;
        private Color _gradientStartColor = Color.White;
        private Color _inactiveColor = Color.Gray;
        /// <summary>
        /// Passed to GetRoundPath as the arc diameter, so the visible corner radius is half of this
        /// value.
        /// </summary>
        private int _roundCornerRadius = 1;
        /// <summary>
        /// Besides the shadow band, this is the inset OnPaintBackground takes off the right and
        /// bottom of the border rectangle.
        /// </summary>
        private int _shadowOffSet;

        /// <summary>
        /// Shared by all instances. SetupOsStyle can only set it to true, so once on it stays on
        /// unless code assigns it directly.
        /// </summary>
        public static bool Style { get; set; }

        /// <summary>
        /// The base Panel, the container colour and the double-buffered user painting come first.
        /// After that, the static style decides between a custom title bar and the icon from
        /// WTForm's resources.
        /// </summary>
        public WTChildForm()
        {
            SuspendLayout();
            DoubleBuffered = true;

            SetStyle(ControlStyles.DoubleBuffer, true);

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.InitializeComponent();
            ActiveColor = Colors.Borders.DefaultOuterFocusBorderColor;
            this.WTViewContainer.BackColor = Colors.Forms.MainBackgroundColor;
            // _osInfo is static, so the OS style is worked out only once, during the first
            // construction in the process.
            if (_osInfo == null)
                SetupOsStyle();


            if (Style)
            {
                Controls.Add(titlebar);
                titlebar.Dock = DockStyle.Top;
                titlebar.Maximize = false;
                titlebar.Minimize = false;
                titlebar.AutoSize = false;
                titlebar.Text = Text;
                // SendToBack moves the title bar to the last z-order index. WinForms docks from
                // the last index to the first, so the title bar claims the top strip before
                // WTViewContainer fills the rest.
                titlebar.SendToBack();
                titlebar.Name = "WTTitlebar";
                titlebar.Text = Text;
            }
            else
            {
                // Takes the icon from WTForm's resources, not this class's, so child forms share
                // that icon.
                var resources = new ComponentResourceManager(typeof(WTForm));
                Icon = (Icon)resources.GetObject("$this.Icon");
            }
            SetStyle(ControlStyles.ResizeRedraw, true);
            ResumeLayout();
            TextChanged += OnTextChanged;
            // The field starts at 2, so padding is 2 with the custom style and 0 without it.
            StandardPadding = Style ? StandardPadding : 0;
        }
        /// <summary>
        /// Used by OnLoad for the top, left and right padding, and by OnPaint as the grip's
        /// distance from the right edge.
        /// </summary>
        public int StandardPadding = 2;
        [Browsable(true)]
        [Category("WTCustom")]
        [DefaultValue(1)]
        public int BorderWidth
        {
            // Used as the pen width of the outline and as a vertical offset for the size grip.
            get { return _borderWidth; }
            set
            {
                _borderWidth = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("WTCustom")]
        [DefaultValue(5)]
        public int ShadowOffSet
        {
            get { return _shadowOffSet; }
            set
            {
                // Negative values are stored as their magnitude, so -3 becomes 3. Math.Abs throws
                // OverflowException for int.MinValue.
                _shadowOffSet = Math.Abs(value);
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("WTCustom")]
        [DefaultValue(4)]
        public int RoundCornerRadius
        {
            get { return _roundCornerRadius; }
            set
            {
                _roundCornerRadius = Math.Abs(value);
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("WTCustom")]
        [DefaultValue("Color.Gray")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("WTCustom")]
        public Color ActiveColor
        {
            get { return _activeColor; }
            set
            {
                _activeColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("WTCustom")]
        [DefaultValue("Color.Gray")]
        public Color InactiveColor
        {
            get { return _inactiveColor; }
            set
            {
                _inactiveColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("WTCustom")]
        [DefaultValue("Color.White")]
        public Color GradientStartColor
        {
            get { return _gradientStartColor; }
            set
            {
                _gradientStartColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("WTCustom")]
        [DefaultValue("Color.Gray")]
        public Color GradientEndColor
        {
            get { return _gradientEndColor; }
            set
            {
                _gradientEndColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Show(Color) calls this before showing the form, so the chosen colour becomes ActiveColor
        /// and OnActivated applies it to the border.
        /// </summary>
        protected virtual void SetColorTheme(Color color)
        {
            ActiveColor = color;
        }

        /// <summary>
        /// Set to true only by OnLoad, and only when the style is on and the form started as
        /// Sizable. When false, the grip and custom hit-testing are switched off.
        /// </summary>
        protected bool Resizeable { get; set; }
        public bool IsResizeable { get { return Resizeable; } }
        private static OperatingSystem _osInfo { get; set; }
        /// <summary>
        /// Among right-docked controls, the one at index 0 is laid out last. Each added button
        /// therefore lands to the left of the controls already docked right.
        /// </summary>
        protected void AddButtonToTitleBar(Button btn)
        {
            btn.Size = new Size(30, 30);
            btn.Dock = DockStyle.Right;
            titlebar.Controls.Add(btn);
            titlebar.Controls.SetChildIndex(btn, 0);
        }

        protected void DisableHelp()
        {
            titlebar.Help = false;
        }

        /// <summary>
        /// These are computed from the current ClientSize on every access, so the strips follow the
        /// form while it resizes. Each corner square overlaps two edge strips.
        /// </summary>
        private Rectangle TopBorder => new Rectangle(0, 0, ClientSize.Width, _gripSize);

        private Rectangle LeftBorder => new Rectangle(0, 0, _gripSize, ClientSize.Height);

        private Rectangle BottomBorder => new Rectangle(0, ClientSize.Height - _gripSize, ClientSize.Width, _gripSize);

        private Rectangle RightBorder => new Rectangle(ClientSize.Width - _gripSize, 0, _gripSize, ClientSize.Height);

        private Rectangle TopLeftCorner => new Rectangle(0, 0, _gripSize, _gripSize);

        private Rectangle TopRightCorner => new Rectangle(ClientSize.Width - _gripSize, 0, _gripSize, _gripSize);

        private Rectangle BottomLeftCorner => new Rectangle(0, ClientSize.Height - _gripSize, _gripSize, _gripSize);

        private Rectangle BottomRightCorner => new Rectangle(ClientSize.Width - _gripSize, ClientSize.Height - _gripSize, _gripSize, _gripSize);

        /// <summary>
        /// Win7 and Win10 build a fixed OperatingSystem record, while Auto asks CreateSystemInfo
        /// for the real system. Any other enum value throws. Only version 10 or later turns Style
        /// on.
        /// </summary>
        private void SetupOsStyle()
        {
            _osInfo = new OperatingSystem();
            switch (ApplicationStyle)
            {
                case ApplicationStyle.Win7:
                    _osInfo.SubVersion = 0;
                    _osInfo.Version = 7;
                    _osInfo.BuildNumber = 8000;
                    break;
                case ApplicationStyle.Win10:
                    _osInfo.SubVersion = 0;
                    _osInfo.Version = 10;
                    _osInfo.BuildNumber = 8000;
                    break;
                case ApplicationStyle.Auto:
                    _osInfo = OperatingSystem.CreateSystemInfo();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            if (_osInfo.Version >= 10)
            {
                Style = true;
            }
        }

        /// <summary>
        /// Each arc is drawn in a depth by depth box, so depth is the corner diameter. GraphicsPath
        /// links each arc to the next with a straight line, and the final AddLine runs up the left
        /// edge. For r=(0,0,100,50) and depth 4, the arcs sit at (0,0), (96,0), (96,46) and (0,46),
        /// and the line runs from (0,46) to (0,2).
        /// </summary>
        public GraphicsPath GetRoundPath(Rectangle r, int depth)
        {
            var graphPath = new GraphicsPath();

            graphPath.AddArc(r.X, r.Y, depth, depth, 180, 90);
            graphPath.AddArc(r.X + r.Width - depth, r.Y, depth, depth, 270, 90);
            graphPath.AddArc(r.X + r.Width - depth, r.Y + r.Height - depth, depth, depth, 0, 90);
            graphPath.AddArc(r.X, r.Y + r.Height - depth, depth, depth, 90, 90);
            graphPath.AddLine(r.X, r.Y + r.Height - depth, r.X, r.Y + depth / 2);
            return graphPath;
        }



        protected override void OnCreateControl()
        {
            if (Style)
            {
                // Turns off the native control box so it doesn't show beside the custom title bar.
                ControlBox = false;
            }
            base.OnCreateControl();
        }


        protected override void OnDeactivate(EventArgs e)
        {
            // The BorderColor setter calls Invalidate, so the form repaints with the inactive
            // colour.
            BorderColor = InactiveColor;
           titlebar.Active = false;
            base.OnDeactivate(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            this.BorderColor = ActiveColor;
            titlebar.Active = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            SuspendLayout();
            if (Style)
            {
                // Resizing has to be recorded before the border style is forced to None, or the
                // original Sizable setting would be lost.
                if (FormBorderStyle == FormBorderStyle.Sizable)
                {
                    Resizeable = true;
                }

                if (FormBorderStyle != FormBorderStyle.None)
                {
                    FormBorderStyle = FormBorderStyle.None;
                }
            }
            // When resizable, the bottom padding is 17, the value of HTBOTTOMRIGHT. That keeps
            // docked content off the 16-pixel strip where OnPaint draws the grip.
            Padding = new Padding(StandardPadding, StandardPadding, StandardPadding, Resizeable ? HTBOTTOMRIGHT : StandardPadding);
            ResumeLayout(true);
            PerformLayout();
            Refresh();
            // Base OnLoad runs last, so Load handlers see the final border style and padding.
            base.OnLoad(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);


            if (!Resizeable) { return; }
            // With ClientSize 284x262, StandardPadding 2 and a border width of 1, the grip sits at
            // x=284-2-16=266 and y=262-16-1+1=246, filling the bottom-right 16x16 pixels.
            var gripBounds = new Rectangle(ClientSize.Width - StandardPadding - CGripIconSize, ClientSize.Height - CGripIconSize - _borderWidth + 1, CGripIconSize, CGripIconSize);
            ControlPaint.DrawSizeGrip(e.Graphics, BackColor, gripBounds);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            if (!Style)
            {
                return;
            }

            // Both values are clamped to two pixels less than the form's width and height, so
            // rectangles and arcs stay inside a very small form.
            int borderWidth = Math.Min(Math.Min(_shadowOffSet, this.Width - 2), Height - 2);
            int roundCornerRadius = Math.Min(Math.Min(_roundCornerRadius, this.Width - 2), Height - 2);

            if (this.Width > 1 && this.Height > 1)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                // The border path is inset on the right and bottom by the shadow offset. With
                // Width 284, Height 262 and offset 5, it measures 278x256 and leaves a 5-pixel
                // shadow band.
                var sizingRect = new Rectangle(0, 0, Width - borderWidth - 1, Height - borderWidth - 1);
                var rect = new Rectangle(0, 0, Width, Height);

                //Draw the Shadow
                var penPath = GetRoundPath(rect, roundCornerRadius);
                var borderPath = GetRoundPath(sizingRect, roundCornerRadius);

                if (roundCornerRadius > 0)
                {
                    using (var br = new PathGradientBrush(penPath))
                    {
                        br.WrapMode = WrapMode.Clamp;
                        // For a PathGradientBrush, position 0 is the path boundary and 1 is the
                        // centre. The outer edge fades from transparent to 180-alpha DimGray over
                        // the first tenth, and the colour stays solid inward.
                        var cb = new ColorBlend(3);
                        cb.Colors = new[] { Color.Transparent, Color.FromArgb(180, Color.DimGray), Color.FromArgb(180, Color.DimGray) };
                        cb.Positions = new[] { 0.0f, 0.1f, 1f };
                        br.InterpolationColors = cb;
                        e.Graphics.FillPath(br, penPath);
                    }
                }

                using (var brightFormBrush = new LinearGradientBrush(sizingRect, _gradientStartColor, _gradientEndColor, LinearGradientMode.BackwardDiagonal))
                {
                    e.Graphics.FillPath(brightFormBrush, borderPath);
                    // The alpha is forced to 255, so a translucent BorderColor still draws an
                    // opaque outline.
                    e.Graphics.DrawPath(new Pen(Color.FromArgb(255, _borderColor), _borderWidth), borderPath);
                }
            }
        }

        private void OnTextChanged(object sender, EventArgs eventArgs)
        {
            // Only direct children are searched. The title bar exists only when Style was on at
            // construction, so otherwise nothing is found and nothing happens.
            var p = Controls.Find("WTTitlebar", false).FirstOrDefault();
            if (p != null)
            {
                p.Text = Text;
            }
        }
        protected override void WndProc(ref Message m)
        {
            // The base result is computed first. It stays in place when the cursor is outside
            // every resize strip, or when the message isn't a hit test.
            base.WndProc(ref m);

            // 0x84 is WM_NCHITTEST. With FormBorderStyle None there is no native frame, so this
            // code supplies the resize regions. For example, at ClientSize 284x262 the point
            // (280,258) falls in BottomRightCorner (274,252,10,10).
            if (m.Msg == 0x84 && Resizeable)                
            if (FormBorderStyle == FormBorderStyle.None)
            {
                var localPosition = PointToClient(Cursor.Position);
                // The corners are tested before the edges because each 10x10 corner lies inside
                // two edge strips. Testing the edges first would give only one-way resizing at the
                // corners.
                if (TopLeftCorner.Contains(localPosition))
                {
                    m.Result = (IntPtr)HTTOPLEFT;
                    return;
                }

                if (TopRightCorner.Contains(localPosition))
                {
                    m.Result = (IntPtr)HTTOPRIGHT;
                    return;
                }

                if (BottomLeftCorner.Contains(localPosition))
                {
                    m.Result = (IntPtr)HTBOTTOMLEFT;
                    return;
                }

                if (BottomRightCorner.Contains(localPosition))
                {
                    m.Result = (IntPtr)HTBOTTOMRIGHT;
                    return;
                }

                if (TopBorder.Contains(localPosition))
                {
                    m.Result = (IntPtr)HTTOP;
                    return;
                }

                if (LeftBorder.Contains(localPosition))
                {
                    m.Result = (IntPtr)HTLEFT;
                    return;
                }

                if (RightBorder.Contains(localPosition))
                {
                    m.Result = (IntPtr)HTRIGHT;
                    return;
                }

                if (BottomBorder.Contains(localPosition))
                {
                    m.Result = (IntPtr)HTBOTTOM;
                }
            }
        }

        /// <summary>
        /// The colour is applied before the window shows, so the first activation already draws the
        /// border in it.
        /// </summary>
        public void Show(Color colorTheme)
        {
            SetColorTheme(colorTheme);
            base.Show();
        }
        /// <summary>
        /// Holds the property-grid category name, the same "WTCustom" text used in the Category
        /// attributes above.
        /// </summary>
        internal class WTPanelGlobals
        {
            // Custom properties category
            public const string WTCategory = "WTCustom";
        }
    }
}
