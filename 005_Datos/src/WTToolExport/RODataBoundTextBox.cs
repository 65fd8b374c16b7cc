/*
 * TextBox subclass that only adds a settable DataPropertyName string, which this class never
 * reads.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Datos.WTToolExport
{
    public class RODataBoundTextBox : System.Windows.Forms.TextBox
    {
        public string DataPropertyName { get; set; }
        public RODataBoundTextBox()
        {
        }
    }
}
