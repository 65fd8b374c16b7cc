/*
 * Creates the shared fonts once, when the class initializes. They use the system default font
 * family in three point sizes, 8.25, 9.25 and 11.25, each in regular and bold. A separate Arial
 * bold font is used for menu headers.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace GalviDex.Shared.UIConstants.Fonts
{
    [ComVisible(false)]
    public static class DefaultFonts
    {
        /// <summary>
        /// Static fields initialize in textual order, so this family and the size fields below must
        /// stay above the Font fields that read them. Otherwise those fonts would be built from
        /// null and zero.
        /// </summary>
        private static readonly FontFamily DefaultFontFamily = SystemFonts.DefaultFont.FontFamily;

        private static float RegularSize = 8.25f;

        private static float PlusSize = 9.25f;

        private static float TitleSize = 11.25f;

        #region system size

        /// <summary>
        /// This constructor takes no unit and defaults to points, which matches the fonts that
        /// state GraphicsUnit.Point.
        /// </summary>
        public static Font DefaultFont = new Font(DefaultFontFamily, RegularSize, FontStyle.Regular);

        public static Font DefaultFontBold = new Font(DefaultFontFamily, RegularSize, FontStyle.Bold,
                                                      GraphicsUnit.Point, 0);

        #endregion

        #region plus one size

        public static Font DefaultFontBigger = new Font(DefaultFontFamily, PlusSize, FontStyle.Regular,
                                                        GraphicsUnit.Point, 0);

        public static Font DefaultFontBiggerAndBold = new Font(DefaultFontFamily, PlusSize, FontStyle.Bold,
                                                               GraphicsUnit.Point, 0);

        #endregion plus one size

        #region title size

        public static Font DefaultTitle = new Font(DefaultFontFamily, TitleSize, FontStyle.Regular,
                                                   GraphicsUnit.Point, 0);

        public static Font DefaultTitleBold = new Font(DefaultFontFamily, TitleSize, FontStyle.Bold,
                                                       GraphicsUnit.Point, 0);

        #endregion title size

        #region menu header

        /// <summary>
        /// Unlike the others, this font names its family directly, so it does not follow the system
        /// default font.
        /// </summary>
        public static Font DefaultMenuHeaderFont = new Font("Arial", 9F, FontStyle.Bold);

        #endregion
    }
}
