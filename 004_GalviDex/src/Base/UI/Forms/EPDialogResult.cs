/*
 * Lists dialog choices; Copy is 0, so an unassigned value reads as Copy, not NONE.
 */
using System.Runtime.InteropServices;

namespace GalviDex.Base.UI.Forms
{
    [ComVisible(false)]
    public enum EPDialogResult
    {
        Copy = 0,
        Move = 1,
        Ignore = 2,
        Cancel = 3,
        NONE = 4
    }
}
