/*
 * Machine grid built on the export grid that can select the row of a given machine number.
 */
using DRow = System.Windows.Forms.DataGridViewRow;

using Datos.WTNT.Util;

namespace Datos.WTToolExport
{
    public class WTMachinesDataGridView : WTExportDataGridView
    {
        public WTMachinesDataGridView()
        {
        }

        internal void SelectRow(int machineNr) {
            // The unboxing cast needs each checked colID cell to hold an int; with no match, the
            // selection stays unchanged.
            DRow foundRow = GetFirstRow(row => (int)row.Cells["colID"].Value == machineNr);
            if (foundRow != null)
                SetSelectedByCurrentCell(foundRow.Cells[GetFirstVisibleColIndex()]);
        }

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
