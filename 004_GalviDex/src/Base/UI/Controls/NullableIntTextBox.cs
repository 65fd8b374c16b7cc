/*
 * Right-aligned box for a nullable integer, validated on each user edit, with results sent to the
 * blink error providers.
 */
using System.Runtime.InteropServices;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class NullableIntTextBox : RightAlignBlinkOnErrorTextBox
    {
        public NullableIntTextBox() : base()
        {
            RegisterValidator(new NumericTypeValidator<int?>());
        }
    }
}
