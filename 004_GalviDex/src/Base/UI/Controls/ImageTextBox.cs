using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class ImageTextBox : ValidatableTextBox
    {
		/// <summary>
		/// The tooltip text is set and cleared on the button by ShowImage and HideImage.
		/// </summary>
		private readonly ToolTip tt = new ToolTip(){AutomaticDelay = 500, Active = true, IsBalloon = true };

        /// <summary>
        /// !Immer das gleiche Bild!
        /// </summary>
        public Image ValidationImage { get; set; }
        private Button _btn;
        /// <summary>
        /// Created on first access, so ValidationImage and ClientSize are read at that moment;
        /// setting them later does not change the button.
        /// </summary>
        private Button btn { get{ if (_btn == null) SetButton();  return _btn;} 
            set => _btn = value; }


        //Helper properties for the EM_SETMARGINS message
        #region Helper
        private int ButtonMarginSide => (int)EM_MARGINS.EC_RIGHTMARGIN;
        /// <summary>
        /// EM_SETMARGINS takes the left margin in the low word and the right margin in the high
        /// word. With a 25-pixel button: 25 &lt;&lt; 16 = 1638400.
        /// </summary>
        private int ButtonMarginLength => ButtonMarginSide == (int)EM_MARGINS.EC_RIGHTMARGIN ? btn.Width << 16 : btn.Width & 0xFFFF;
        #endregion

        private void SetButton()
        {
            // Two pixels taller than the client area and placed at y = -1, so it covers the border
            // at the top and bottom.
            _btn = new Button
            {
                Size = new Size(25, ClientSize.Height + 2),
            };
            _btn.Location = new Point(ClientSize.Width - _btn.Width, -1);
            _btn.Cursor = Cursors.Default;
            _btn.Image = ValidationImage;
            _btn.BackColor = System.Windows.Forms.Button.DefaultBackColor;
            _btn.Visible = false;
            // _btn is already set here, so the getter does not create another button.
            Controls.Add(btn);
        }

        /// <summary>
        /// Sets tool-tip and shows the image
        /// </summary>
        /// <param name="toolTipText">the text, that will appear on mouseover</param>
        public void ShowImage(string toolTipText)
        {
            // Shows the button first, then assigns the tooltip.
            ImageVisible = true;
			tt.SetToolTip(btn, toolTipText);
		}
        public void HideImage()
        {
			// Clears the tooltip before hiding the button.
			tt.SetToolTip(btn, "");
			ImageVisible = false;
        }
        /// <summary>
        /// Hidden by default; when set to true, a text margin the size of the image button is reserved, otherwise the margin is removed
        /// </summary>
        private bool ImageVisible { get => btn.Visible;
            set {
                btn.Visible = value;
                // Zero removes the right margin. Otherwise a margin the width of the button is
                // reserved so typed text does not run under it.
                var margins = new IntPtr(value ? ButtonMarginLength : 0);
                // Reading Handle creates the window handle if it does not exist yet.
                NativeMethods.SendMessage(Handle, NativeMethods.EM_SETMARGINS, (IntPtr)ButtonMarginSide, margins);

            }
        }



    }
}
