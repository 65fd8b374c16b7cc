/*
 * Shared text colors: grays for main menu text and labels, and plain gray for inactive captions.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace GalviDex.Shared.UIConstants.Colors
{
    [ComVisible(false)]
    public static class Fonts
    {
        public static Color MainMenuFontColor = Color.FromArgb(94, 94, 94);
        public static Color DefaultLabelColor = Color.FromArgb(66, 66, 66);

        public static Color InactiveCaptionColor = Color.Gray;
    }
}
