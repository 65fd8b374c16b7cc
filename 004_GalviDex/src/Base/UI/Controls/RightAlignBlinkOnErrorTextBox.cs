/*
 * Abstract base whose only change is text alignment: the blink-on-error constructor sets it to
 * left first, and this constructor then sets it to right.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public abstract class RightAlignBlinkOnErrorTextBox : BlinkOnErrorTextBox
    {
        protected RightAlignBlinkOnErrorTextBox() : base()
        {
            TextAlign = HorizontalAlignment.Right;
        }
    }
}
