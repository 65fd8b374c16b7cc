using System.Runtime.InteropServices;

namespace GalviDex.Shared.Enums
{
    /// <summary>
    /// Frame style of the base windows: Windows 7 look, Windows 10 look, or chosen from the running OS.
    /// </summary>
    [ComVisible(false)]
    public enum ApplicationStyle
    {
        Win7,
        Win10,
        Auto
    }
}
