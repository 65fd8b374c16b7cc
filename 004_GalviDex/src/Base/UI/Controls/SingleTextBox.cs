/*
 * Right-aligned float box with two validators and the blink error providers of its base.
 */
using System.Runtime.InteropServices;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class SingleTextBox : RightAlignBlinkOnErrorTextBox
    {
        public SingleTextBox() : base()
        {
            RegisterValidator(new NumericTypeValidator<float>());
            // A second float validator checks the text again when focus leaves, in addition to the
            // check on each user edit.
            RegisterValidator(new NumericTypeValidator<float>(), VALIDATE_ON.LEAVE);
        }
    }
}
