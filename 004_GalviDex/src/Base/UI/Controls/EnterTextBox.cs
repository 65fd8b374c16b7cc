using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Shared.UIConstants.Fonts;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class EnterTextBox : TextBox
    {
        /// <summary>
        /// WM_NC_Paint, wird gesendet, wenn Windows zeichnen muss.
        /// </summary>
        private const int WM_NCPAINT = 0x85;
        /// <summary>
        /// WM_PAINT, wird gesendet, wenn Windows zeichnen muss.
        /// </summary>
        private const int WM_PAINT = 0x000F;
        /// <summary>
        /// WM_SIZE, wird gesendet, wenn die Grösse des Text Boxes verändert wird.
        /// </summary>
        private const int WM_SIZE = 5;
        /// <summary>
        /// WM_ERASEBKGND, wird gesendet, wenn die Text Box sich selbst zeichnen muss.
        /// </summary>
        private const int WM_ERASEBKGND = 0x14;
        /// <summary>
        /// Gets the window device context for drawing
        /// </summary>
        /// <param name="hwnd">Handle to the window for redrawing.</param>
        /// <returns>Handle to the device context</returns>
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);
        /// <summary>
        /// Free the DC
        /// </summary>
        /// <param name="hWnd">Handle to the window to free</param>
        /// <param name="hDC">Handle to the device context to free</param>
        /// <returns>1 if the DC was released, otherwise zero</returns>
        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// Wird ausgelöst, wenn die Enter-Taste gedrückt wird.
        /// </summary>
        public event EventHandler EnterPressed;

        /// <summary>
        /// Löst <see cref="EnterPressed"/> aus.
        /// </summary>
        private void OnEnterPressed()
        {
            // Subscribers receive null as event args, not EventArgs.Empty.
            EnterPressed?.Invoke(this, null);
        }

        public EnterTextBox() : base()
        {
            KeyDown += EnterTextBox_KeyDown;
            Font = DefaultFonts.DefaultFont;
            DoubleBuffered = true;
        }

        private void EnterTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Raised on KeyDown without setting Handled, so the key is still processed by the text
            // box afterwards.
            if (e.KeyCode == Keys.Return)
            {
                OnEnterPressed();
            }
        }

        protected override void WndProc(ref Message m)
        {

            // The base paints first; the border is drawn afterwards so it is not painted over.
            base.WndProc(ref m);

            if (m.Msg == WM_NCPAINT || m.Msg == WM_PAINT || m.Msg == WM_SIZE || m.Msg == WM_ERASEBKGND)
            {

                if (this.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                {
                    // The window DC covers the non-client area too, so coordinates start at the
                    // outer edge of the control. Every DC taken here must reach ReleaseDC, or GDI
                    // handles leak.
                    IntPtr hdc;
                    // Mono's user32 has no GetWindowDC: there the border is not drawn.
                    try { hdc = GetWindowDC(this.Handle); } catch (EntryPointNotFoundException) { return; }
                    using (Graphics g = Graphics.FromHdc(hdc))
                    {
                        using (Pen border_pen = new Pen(GalviDex.Shared.UIConstants.Colors.Borders.DefaultBorderColor))
                        {
                            // Width - 1 and Height - 1 because DrawRectangle extends one pixel
                            // right and down; for a 100 x 20 box the frame spans pixels 0..99 and
                            // 0..19.
                            g.DrawRectangle(border_pen, 0, 0, this.Width - 1, this.Height - 1);
                        }
                    }
                    // Released only after the Graphics is disposed, since the Graphics still uses
                    // the DC.
                    ReleaseDC(this.Handle, hdc);
                }
            }
        }
    }
}
