/*
 * Right-aligned box that checks its text as a DateTime on each user edit and passes the results to
 * the blink and undo error providers.
 */
using System;
using System.Runtime.InteropServices;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class DateTimeTextBox : RightAlignBlinkOnErrorTextBox
    {
        public DateTimeTextBox() : base()
        {
            RegisterValidator(new BaseTypeValidator<DateTime>());
        }
    }
}
