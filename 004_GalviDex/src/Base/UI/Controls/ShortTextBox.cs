/*
 * Right-aligned short-integer box that validates each user edit and reports the results through
 * the blink error providers.
 */
using System.Runtime.InteropServices;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class ShortTextBox : RightAlignBlinkOnErrorTextBox
    {
        public ShortTextBox() : base()
        {
            RegisterValidator(new NumericTypeValidator<short>());
        }
    }
}
