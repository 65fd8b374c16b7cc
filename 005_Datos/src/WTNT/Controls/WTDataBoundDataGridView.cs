/*
 * Grid with hidden column headers that is bound directly to WTDataBound objects; the selected
 * entity is the first selected row's bound item, or null without a selection.
 */
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.WTNT.Controls
{
    public class WTDataBoundDataGridView : WTDataBoundDataGridViewBase
    {
        public WTDataBoundDataGridView()
        {
            ColumnHeadersVisible = false;
        }

        public virtual WTDataBound SelectedWTDataBoundEntity
        {
            get
            {
                if (SelectedRows.Count > 0)
                    return (WTDataBound)(SelectedRows[0].DataBoundItem);
                return null;
            }
        }


    }
}
