using System;
using System.Windows.Forms;

// Members of the shared core that 004 calls and 005 does not write.
namespace Datos.WTNT.Util
{
    public static partial class WTForms
    {
        /// <summary>The header of message boxes without a language: the product name.</summary>
        public static string DefaultMessageHeader
        {
            get { return Application.ProductName; }
        }

        public static bool IsDesignMode
        {
            get { return WTForm.IsDesignMode; }
        }

        public static void DisplayErrorInfo(Exception ex, bool displayInnerExceptionsAsWell, bool displayCallStack)
        {
            DisplayExtErrorInfo(ex, displayInnerExceptionsAsWell, displayCallStack);
        }
    }

    public partial class NativeMethods
    {
        /// <summary>Sets the inner left/right margins of an edit control.</summary>
        public const int EM_SETMARGINS = 0xD3;
    }

    /// <summary>The wParam flags of EM_SETMARGINS.</summary>
    public enum EM_MARGINS
    {
        EC_LEFTMARGIN = 1,
        EC_RIGHTMARGIN = 2
    }
}
