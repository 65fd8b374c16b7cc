/*
 * Cell style with fixed defaults: middle-left text, an 8.25-point regular font, no wrapping, and
 * colors from SystemColors, so normal and selected cells follow the system color scheme.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Datos.WTNT.Controls
{
    public class WTDataGridViewCellStyle : DataGridViewCellStyle
    {

        public WTDataGridViewCellStyle()
        {
            Alignment = DataGridViewContentAlignment.MiddleLeft;
            BackColor = SystemColors.Window;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,
                                           GraphicsUnit.Point, 0);
            ForeColor = SystemColors.ControlText;
            SelectionBackColor = SystemColors.Highlight;
            SelectionForeColor = SystemColors.HighlightText;
            WrapMode = DataGridViewTriState.False;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,
                                           GraphicsUnit.Point, 0);
        }


    }
}
