/*
 * Shared border colors: light gray by default, a darker gray for the outer focus border, and black
 * when focused.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace GalviDex.Shared.UIConstants.Colors
{
    [ComVisible(false)]
    public static class Borders
    {
        public static Color DefaultBorderColor = Color.FromArgb(192, 192, 192);

        public static Color DefaultOuterFocusBorderColor = Color.FromArgb(66, 66, 66);

        public static Color FocusedBorderColor = Color.Black;
        
    }
}
