/*
 * Right-aligned box for a nullable float, validated on each user edit, with results sent to the
 * blink error providers.
 */
using System.Runtime.InteropServices;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class NullableSingleTextBox : RightAlignBlinkOnErrorTextBox
    {
        public NullableSingleTextBox() : base()
        {
            RegisterValidator(new NumericTypeValidator<float?>());
        }
    }
}
