/*
 * Fixed accent colors for the four main departments, each given as an RGB triple, so each
 * department keeps the same color everywhere it is shown.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace GalviDex.Shared.UIConstants.Colors
{
    [ComVisible(false)]
    public static class MainDepartmentColors
    {
        public static Color Tooling = Color.FromArgb(0, 133, 161);

        public static Color CncArchive = Color.FromArgb(0, 107, 255);

        public static Color Processes = Color.FromArgb(141, 62, 255);

        public static Color Logistics = Color.FromArgb(255, 104, 3);
    }
}
