/*
 * Read-only WTTextBox; ReadOnly is set after BackColor, and the ReadOnlyChanged handler of the
 * base class then sets the background again.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class InactiveTextBox : WTTextBox
    {
        public InactiveTextBox() : base()
        {
            BackColor = SystemColors.ControlLight;
            ReadOnly = true;
        }
    }
}
