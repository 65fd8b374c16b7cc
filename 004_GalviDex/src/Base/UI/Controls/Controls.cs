/*
 * Draws a custom title bar: a caption label on the left and a strip of image labels for help,
 * minimize, maximize and close on the right, plus a flat button type. Titlebar hosts a
 * TitlebarControl and exposes the visibility of its labels by looking them up by control name. A
 * single left press on the caption or on the bar background is handed to Windows as a caption
 * press, so the parent form can be dragged. The strip's labels act directly on ParentForm, and
 * each swaps its BackColor on mouse move and leave to give a hover effect. WTButton fixes its
 * style, font and colour at construction and keeps the hover look while it has keyboard focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Base.Helper;
using GalviDex.Base.Properties;
using GalviDex.Shared.UIConstants;

namespace GalviDex.Base.UI.Controls
{
    #region WTTitlebar

    /// <summary>
    /// WTTitlebar Control
    /// </summary>
    [ComVisible(false)]

    public class Titlebar : UserControl
    {
        /// <summary>
        /// WM_NCLBUTTONDOWN is the Win32 non-client left-button-down message; HT_CAPTION is passed
        /// as its hit-test value, so the window treats the press as one on its caption.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// SendMessage is synchronous, so the window-move loop it starts runs to the end of the
        /// drag before the MouseDown handler returns.
        /// </summary>
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Backing field for Active; its only effect is the caption colour chosen in the setter.
        /// </summary>
        bool active;
        private IContainer components = null;
        /// <summary>
        /// Docked Right while lbl_Caption is docked Left, so the buttons stay at the right edge and
        /// the caption at the left as the Titlebar resizes.
        /// </summary>
        private TitlebarControl TitlebarControl;
        private Label lbl_Caption;

        /// <summary>
        /// Gets or sets the Caption Text
        /// </summary>
        [Description("Gets or sets the Caption Text"), Category("Appearance")]
        public override String Text
        {
            // The text lives only in lbl_Caption, so reads and writes both go straight to that
            // label.
            get
            {
                return this.lbl_Caption.Text;
            }

            set
            {
                this.lbl_Caption.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets maximize button visibility
        /// </summary>
        [Description("Gets or sets maximize button visibility"), Category("Appearance")]
        public bool Maximize
        {
            get
            {
                // The lookup uses the Name string set in TitlebarControl.InitializeComponent and
                // searches only direct children; if that name changes, Find returns nothing, the
                // cast yields null and this line throws.
                return ((Label)this.TitlebarControl.Controls.Find("lbl_Maximize", false).FirstOrDefault()).Visible;
            }

            set
            {
                ((Label)this.TitlebarControl.Controls.Find("lbl_Maximize", false).FirstOrDefault()).Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets minimize button visibility
        /// </summary>
        [Description("Gets or sets minimize button visibility"), Category("Appearance")]
        public bool Minimize
        {
            get
            {
                return ((Label)this.TitlebarControl.Controls.Find("lbl_Minimize", false).FirstOrDefault()).Visible;
            }

            set
            {
                ((Label)this.TitlebarControl.Controls.Find("lbl_Minimize", false).FirstOrDefault()).Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets help button visibility
        /// </summary>
        [Description("Gets or sets help button visibility"), Category("Appearance")]
        public bool Help
        {
            get
            {
                // The name "lblHelp" must match the Name given to TitlebarControl.lblHelp, which
                // uses a different naming style from the other two labels.
                return ((Label)this.TitlebarControl.Controls.Find("lblHelp", false).FirstOrDefault()).Visible;
            }

            set
            {
                ((Label)this.TitlebarControl.Controls.Find("lblHelp", false).FirstOrDefault()).Visible = value;
            }
        }

        public Titlebar()
        {
            this.InitializeComponent();
        }

        /// <summary>
	    /// Gets or sets if the window is active or not
	    /// </summary>
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
                // For example, setting Active to false switches the caption to
                // InactiveCaptionColor, and setting it back to true restores DefaultLabelColor.
                lbl_Caption.ForeColor = active ? UIConstants.Colors.Fonts.DefaultLabelColor : UIConstants.Colors.Fonts.InactiveCaptionColor;
            }
        }

        /// <summary>
        /// Wired to both lbl_Caption.MouseDown and the Titlebar's own MouseDown, so a press on the
        /// caption text or on the empty area between caption and buttons drags the form.
        /// </summary>
        private void Caption_MouseDown(object sender, MouseEventArgs e)
        {
            {
                if (e.Button == MouseButtons.Left && e.Clicks == 1
                && ParentForm.WindowState != FormWindowState.Maximized)
                {
                    // The label holds mouse capture after the press, so it is released first;
                    // posting WM_NCLBUTTONDOWN with HT_CAPTION then makes Windows treat the press
                    // as one on a native caption and run its own window-move loop. Only a single
                    // left click starts the drag, so double clicks are not turned into moves, and
                    // a maximized form is never dragged.
                    // Mono's user32 has no ReleaseCapture; the drag message works without it.
                    try { ReleaseCapture(); } catch (EntryPointNotFoundException) { }
                    SendMessage(this.ParentForm.Handle, Titlebar.WM_NCLBUTTONDOWN, Titlebar.HT_CAPTION, 0);
                }
            }
        }

        private void pbTitle_MouseDown(object sender, MouseEventArgs e)
        {
            {
                if (e.Button == MouseButtons.Left && e.Clicks == 1
                && ParentForm.WindowState != FormWindowState.Maximized)
                {
                    // Same drag rule as Caption_MouseDown: release capture, then hand the press to
                    // Windows as a caption hit.
                    // Mono's user32 has no ReleaseCapture; the drag message works without it.
                    try { ReleaseCapture(); } catch (EntryPointNotFoundException) { }
                    SendMessage(this.ParentForm.Handle, Titlebar.WM_NCLBUTTONDOWN, Titlebar.HT_CAPTION, 0);
                }
            }
        }


        /// <summary>
        /// components is disposed only on an explicit dispose; base.Dispose then disposes the child
        /// controls, including TitlebarControl and lbl_Caption.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        //-----------------------------------------------------------------------
        // Required method for Designer support - do not modify 
        // the contents of this method with the code editor.
        //-----------------------------------------------------------------------

        private void InitializeComponent()
        {
            this.TitlebarControl = new GalviDex.Base.UI.Controls.TitlebarControl();
            this.lbl_Caption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TitlebarControl
            // 
            this.TitlebarControl.AutoSize = true;
            this.TitlebarControl.BackColor = System.Drawing.Color.Transparent;
            this.TitlebarControl.Close = true;
            this.TitlebarControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.TitlebarControl.Location = new System.Drawing.Point(190, 0);
            this.TitlebarControl.Maximize = false;
            this.TitlebarControl.Minimize = false;
            this.TitlebarControl.Name = "TitlebarControl";
            this.TitlebarControl.Size = new System.Drawing.Size(84, 24);
            this.TitlebarControl.TabIndex = 0;
            // 
            // lbl_Caption
            // 
            this.lbl_Caption.AutoSize = true;
            this.lbl_Caption.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_Caption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_Caption.Location = new System.Drawing.Point(0, 0);
            this.lbl_Caption.Margin = new System.Windows.Forms.Padding(7, 0, 3, 0);
            this.lbl_Caption.Name = "lbl_Caption";
            this.lbl_Caption.Padding = new System.Windows.Forms.Padding(7, 5, 0, 0);
            this.lbl_Caption.Size = new System.Drawing.Size(7, 18);
            this.lbl_Caption.TabIndex = 1;
            this.lbl_Caption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Caption_MouseDown);
            // 
            // Titlebar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lbl_Caption);
            this.Controls.Add(this.TitlebarControl);
            this.Name = "Titlebar";
            this.Size = new System.Drawing.Size(274, 24);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Caption_MouseDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    #endregion

    #region WTTitlebarControl
    /// <summary>
    /// WTTitlebarControl Control
    /// </summary>
    [ComVisible(false)]
    public class TitlebarControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// All four labels dock Right, and WinForms docks the last-added control first, so
        /// lbl_Close (added last) ends up rightmost, followed by maximize, minimize and then
        /// lblHelp, matching their Locations of 258, 216, 174 and 132 in the 300-wide strip.
        /// </summary>
        private System.Windows.Forms.Label lbl_Minimize;
        private System.Windows.Forms.Label lbl_Maximize;
        private System.Windows.Forms.Label lbl_Close;
        public System.Windows.Forms.Label lblHelp;

        /// <summary>
        /// Gets or sets maximize button visibility
        /// </summary>
        [Description("Gets or sets maximize button visibility"), Category("Appearance")]
        public bool Maximize
        {
            get
            {
                return lbl_Maximize.Visible;
            }
            set
            {
                lbl_Maximize.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets minimize button visibility
        /// </summary>
        [Description("Gets or sets minimize button visibility"), Category("Appearance")]
        public bool Minimize
        {
            get
            {
                return lbl_Minimize.Visible;
            }
            set
            {
                lbl_Minimize.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets close button visibility
        /// </summary>
        [Description("Gets or sets close button visibility"), Category("Appearance")]
        public bool Close
        {
            get
            {
                return lbl_Close.Visible;
            }
            set
            {
                lbl_Close.Visible = value;
            }
        }

        //-----------------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------------
        public TitlebarControl()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Only a parent of type WTForm can show help; on any other parent form the click does
        /// nothing.
        /// </summary>
        public void lbl_Help_Click(object sender, EventArgs e)
        {
            var f = ParentForm as WTForm;
            if (f == null) return;
            f.ShowHelp();
        }
        private void lbl_Help_Leave(object sender, EventArgs e)
        {
            this.lblHelp.BackColor = Color.Transparent;
        }
        /// <summary>
        /// The hover colour is set on MouseMove, so it is reapplied on every move over the label;
        /// MouseLeave resets it to Transparent so the strip's own gray, 237, shows through again
        /// instead of the darker 229.
        /// </summary>
        private void lbl_Help_Move(object sender, MouseEventArgs e)
        {
            this.lblHelp.BackColor = Color.FromArgb(229, 229, 229);
        }
        private void lbl_Close_Click(object sender, EventArgs e)
        {
            ParentForm.Close();
        }
        private void lbl_Close_MouseLeave(object sender, EventArgs e)
        {
            lbl_Close.BackColor = Color.Transparent;
        }
        private void lbl_Close_MouseMove(object sender, MouseEventArgs e)
        {
            // Close uses OrangeRed on hover, while the minimize and maximize labels use LightGray.
            lbl_Close.BackColor = Color.OrangeRed;
        }
        private void lbl_Maximize_Click(object sender, EventArgs e)
        {
            
            // Toggles between Maximized and Normal; a form that is Minimized keeps that state, and
            // Show is then called in every case.
            if (ParentForm.WindowState == FormWindowState.Maximized)
            {
                ParentForm.WindowState = FormWindowState.Normal;
            }
            else if (ParentForm.WindowState == FormWindowState.Normal)
            {
                ParentForm.WindowState = FormWindowState.Maximized;
            }
            ParentForm.Show();
        }
        private void lbl_Maximize_MouseLeave(object sender, EventArgs e)
        {
            lbl_Maximize.BackColor = Color.Transparent;
        }
        private void lbl_Maximize_MouseMove(object sender, MouseEventArgs e)
        {
            lbl_Maximize.BackColor = Color.LightGray;
        }
        private void lbl_Minimize_Click(object sender, EventArgs e)
        {
            // Minimizing goes through WindowState alone; the following Show call keeps the form in
            // the task switcher and does not restore it.
            ParentForm.WindowState = FormWindowState.Minimized;
            ParentForm.Show();
        }
        private void lbl_Minimize_MouseLeave(object sender, EventArgs e)
        {
            lbl_Minimize.BackColor = Color.Transparent;
        }
        private void lbl_Minimize_MouseMove(object sender, MouseEventArgs e)
        {
            lbl_Minimize.BackColor = Color.LightGray;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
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
            this.lbl_Maximize = new System.Windows.Forms.Label();
            this.lbl_Minimize = new System.Windows.Forms.Label();
            this.lbl_Close = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_Maximize
            // 
            this.lbl_Maximize.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Maximize.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbl_Maximize.Image = Resources.lbl_Maximize;
            this.lbl_Maximize.Location = new System.Drawing.Point(216, 0);
            this.lbl_Maximize.Name = "lbl_Maximize";
            this.lbl_Maximize.Size = new System.Drawing.Size(42, 30);
            this.lbl_Maximize.TabIndex = 1;
            this.lbl_Maximize.Click += new System.EventHandler(this.lbl_Maximize_Click);
            this.lbl_Maximize.MouseLeave += new System.EventHandler(this.lbl_Maximize_MouseLeave);
            this.lbl_Maximize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_Maximize_MouseMove);
            // 
            // lbl_Minimize
            // 
            this.lbl_Minimize.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Minimize.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbl_Minimize.Image = Resources.lbl_Minimize;
            this.lbl_Minimize.Location = new System.Drawing.Point(174, 0);
            this.lbl_Minimize.Name = "lbl_Minimize";
            this.lbl_Minimize.Size = new System.Drawing.Size(42, 30);
            this.lbl_Minimize.TabIndex = 0;
            this.lbl_Minimize.Click += new System.EventHandler(this.lbl_Minimize_Click);
            this.lbl_Minimize.MouseLeave += new System.EventHandler(this.lbl_Minimize_MouseLeave);
            this.lbl_Minimize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_Minimize_MouseMove);
            // 
            // lbl_Close
            // 
            this.lbl_Close.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Close.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbl_Close.Image = Resources.lbl_Close;
            this.lbl_Close.Location = new System.Drawing.Point(258, 0);
            this.lbl_Close.Name = "lbl_Close";
            this.lbl_Close.Size = new System.Drawing.Size(42, 30);
            this.lbl_Close.TabIndex = 2;
            this.lbl_Close.Click += new System.EventHandler(this.lbl_Close_Click);
            this.lbl_Close.MouseLeave += new System.EventHandler(this.lbl_Close_MouseLeave);
            this.lbl_Close.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_Close_MouseMove);
            // 
            // lblHelp
            // 
            this.lblHelp.BackColor = System.Drawing.Color.Transparent;
            this.lblHelp.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblHelp.Image = global::GalviDex.Base.cmono.QuestionButton_16x16;
            this.lblHelp.Location = new System.Drawing.Point(132, 0);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(30, 30);
            this.lblHelp.TabIndex = 3;
            this.lblHelp.Click += new System.EventHandler(this.lbl_Help_Click);
            this.lblHelp.MouseLeave += new System.EventHandler(this.lbl_Help_Leave);
            this.lblHelp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_Help_Move);
            // 
            // TitlebarControl
            // 
            this.BackColor = System.Drawing.Color.FromArgb(237,237,237);
            this.Controls.Add(this.lblHelp);
            this.Controls.Add(this.lbl_Minimize);
            this.Controls.Add(this.lbl_Maximize);
            this.Controls.Add(this.lbl_Close);
            this.Name = "TitlebarControl";
            this.Size = new System.Drawing.Size(300, 30);
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion

    #region WTButton

    /// <summary>
    /// A flat Button with a 1-pixel border, the shared default font and label colour, and no focus
    /// rectangle or default-button styling.
    /// </summary>
    [ComVisible(false)]
    public class WTButton : Button
    {
        #region protected properties

        /// <summary>
        /// Gets a value indicating whether the control should indicate if it has input focus.
        /// </summary>
        protected override bool ShowFocusCues
        {
            get
            {
                // Returning false suppresses the dotted focus rectangle; focus is shown instead by
                // the hover look that OnGotFocus triggers.
                return false;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Raising MouseEnter on focus gives keyboard focus the same visual as hovering the
            // pointer.
            this.OnMouseEnter(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            {
                // MousePosition is in screen coordinates, so it is converted to client coordinates
                // first; if the pointer is still over the button, for example at (10, 5) on an
                // 80x23 button, the hover look stays until the mouse itself leaves.
                if (!this.ClientRectangle.Contains(PointToClient(MousePosition)))
                {
                    this.OnMouseLeave(e);
                }
            }
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the FlatStyle of the WTButton.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public new FlatStyle FlatStyle { get; set; }

        /// <summary>
        /// Gets or sets the Font.
        /// </summary>
        public new Font Font { get; set; }

        #endregion

        /// <summary>
        /// base.FlatStyle and base.Font are assigned directly because the new FlatStyle and Font
        /// properties hide them; those are plain auto-properties, so values set through a WTButton
        /// reference are stored there and do not reach the base Button.
        /// </summary>
        public WTButton()
        {
            base.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ForeColor = UIConstants.Colors.Fonts.DefaultLabelColor;
            base.Font = UIConstants.Fonts.DefaultFonts.DefaultFont;
            this.FlatAppearance.BorderSize = 1;
        }
        
        /// <summary>
        /// Keeps the WTButton from being shown as the default button on its form.
        /// </summary>
        /// <param name="value">
        /// Ignored; the WTButton is always notified that it is not the default button.
        /// </param>
        public override void NotifyDefault(bool value)
        {
            base.NotifyDefault(false);
        }
    }
    #endregion
}
