/*
 * Shared form background colors. The caption colors reuse the two backgrounds.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace GalviDex.Shared.UIConstants.Colors
{
    [ComVisible(false)]
    public static class Forms
    {
        public static Color MainMenuBackgroundColor = Color.FromArgb(241, 241, 241);

        public static Color MainBackgroundColor = Color.White;

        /// <summary>
        /// Static fields initialize in textual order, so this copies the value assigned above.
        /// Moving this line higher would copy an empty Color.
        /// </summary>
        public static Color InactiveCaptionColor = MainMenuBackgroundColor;

        public static Color ActiveCaptionColor = MainBackgroundColor;
    }
}
