/*
 * Abstract grid base that adds value-based selection and stepping between rows on top of
 * WTDataGridView. SelectedValue reads and writes through the ValueMember column of DataRowView
 * items. goNext and goPrev move the selection to the neighbouring visible row and scroll just
 * enough to keep it in view.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Datos.WTNT.Controls
{
    public abstract class WTDataBoundDataGridViewBase : WTDataGridView
    {
        public string ValueMember { get; set; }
        public virtual object SelectedValue
        {
            get
            {
                if (!IsItemSelected())
                    return null;
                return
                    ((DataRowView)SelectedRows[0].DataBoundItem)[ValueMember];
            }
            set
            {
                // Selects the first row whose ValueMember value Equals the given object; with no
                // match the selection is unchanged. Types must match: a boxed int 5 does not equal
                // a long 5.
                foreach (DataGridViewRow r in Rows)
                    if (((DataRowView)r.DataBoundItem)[ValueMember].Equals(value))
                    {
                        SetCurrentCellBySelection(r);
                        break;
                    }
            }
        }
        public WTDataBoundDataGridViewBase()
        {
            // Columns are not generated from the data source, so each column must be defined
            // explicitly.
            AutoGenerateColumns = false;
        }
        public virtual void LoadData(Util.WTDataProvider wtdp)
        {
        }


        public void goNext()
        {
            int nextRow = 0;

            if (Rows.Count > 0)
            {
                if (SelectedRows.Count > 0)
                {
                    // GetNextRow returns -1 when no visible row follows, and then the selection
                    // stays where it is.
                    nextRow = Rows.GetNextRow(SelectedRows[0].Index, DataGridViewElementStates.Visible);

                    if ((nextRow > -1) && (nextRow < Rows.Count))
                    {
                        SelectedRows[0].Selected = false;
                        Rows[nextRow].Selected = true;
                        SetCurrentCellBySelection(Rows[nextRow]);
                    }

                    //should only scroll down
                    int newFirstDisplayedRowIndex = SelectedRows[0].Index - DisplayedRowCount(false) + 2;
                    // Example: selected index 20 with 10 fully displayed rows gives 12; if the
                    // first shown row is 5, it becomes 12, keeping one row below the selection
                    // visible.
                    if ((FirstDisplayedScrollingRowIndex < newFirstDisplayedRowIndex)
                        && (newFirstDisplayedRowIndex >= 0) && (newFirstDisplayedRowIndex <= Rows.Count - 1))
                        FirstDisplayedScrollingRowIndex = newFirstDisplayedRowIndex;
                }
                else
                    Rows[0].Selected = true;
            }
        }

        public void goPrev()
        {
            int prevRow = 0;

            if (Rows.Count > 0)
            {
                if (SelectedRows.Count > 0)
                {
                    prevRow = Rows.GetPreviousRow(SelectedRows[0].Index, DataGridViewElementStates.Visible);

                    if ((prevRow > -1) && (prevRow < Rows.Count))
                    {
                        SelectedRows[0].Selected = false;
                        Rows[prevRow].Selected = true;
                        SetCurrentCellBySelection(Rows[prevRow]);
                    }

                    // Keeps one row above the selection visible: selected index 8 with first shown
                    // row 8 scrolls to 7, while row 0 never triggers a scroll.
                    if ((SelectedRows[0].Index - 1 < FirstDisplayedScrollingRowIndex)
                        && (SelectedRows[0].Index > 0))
                        FirstDisplayedScrollingRowIndex = SelectedRows[0].Index - 1;
                }
                else
                    Rows[0].Selected = true;
            }

        }



    }
}
