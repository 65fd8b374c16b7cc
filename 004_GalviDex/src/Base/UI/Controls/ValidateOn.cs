using System;
using System.Runtime.InteropServices;

// The one type of ControlTypes.cs that 004 uses and 005 lacks (the rest of that file repeats 005's
// control interfaces and delegates, which are built).
namespace GalviDex.Base.UI.Controls
{
    /// <summary>
    /// EXPLICIT_CALL is 0, meaning no automatic trigger. The other values combine as bits.
    /// </summary>
    [Flags]
    [ComVisible(false)]
    public enum VALIDATE_ON
    {
        EXPLICIT_CALL = 0,
        TEXT_CHANGED = 1,
        LEAVE = 2,
        VALIDATING = 4
    }
}
