using Microsoft.Win32;

namespace Datos.WTNT.Util
{
    #region hostApp enum

    /// <summary>
    /// LanriNor is 0, so it is the default host.
    /// </summary>
    public enum hostApp
    {
        LanriNor = 0,
        WinNC = 1,
    }
    #endregion

    /// <summary>
    /// Compact is 0, so it is the default licence level.
    /// </summary>
    public enum WTKeyLicense
    {
        Compact = 0,
        CAM = 1,
        Professional = 2
    }
}
