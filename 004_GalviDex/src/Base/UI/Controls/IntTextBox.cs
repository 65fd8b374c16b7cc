/*
 * Right-aligned integer box that validates each user edit and reports the results through the
 * blink error providers.
 */
using System.Runtime.InteropServices;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class IntTextBox : RightAlignBlinkOnErrorTextBox
    {
        public IntTextBox() : base()
        {
            RegisterValidator(new NumericTypeValidator<int>());
        }
    }
}
