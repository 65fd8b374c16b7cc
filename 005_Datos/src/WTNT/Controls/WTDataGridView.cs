using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Datos.WTNT.Controls
{
    /// <summary>
    /// Base of the WT grids: a row counter, filtering by a row predicate (subclasses filter their
    /// data source instead), and selection helpers. Filter raises FilteringCompleted when done.
    /// </summary>
    public class WTDataGridView : DataGridView
    {
        /// <summary>
        /// The number of rows the last filter left.
        /// </summary>
        public int Counter { get; set; }

        /// <summary>
        /// Kept from the designers; the search forms' own Auto filter box decides.
        /// </summary>
        public bool AutoFilter { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DataFilterSuspended { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DataLoadSuspended { get; set; }

        public event EventHandler FilteringCompleted;

        public WTDataGridView()
        {
            AutoGenerateColumns = false;
        }

        /// <summary>
        /// Filters the rows (null: the subclass' own rule) and returns the count of rows left.
        /// </summary>
        public int Filter(Predicate<DataGridViewRow> rowVisible)
        {
            int count = FilterRows(rowVisible);
            FilteringCompleted?.Invoke(this, EventArgs.Empty);
            return count;
        }

        /// <summary>
        /// Shows the rows the predicate accepts (all when null) and counts them.
        /// </summary>
        protected virtual int FilterRows(Predicate<DataGridViewRow> rowVisible)
        {
            if (DataFilterSuspended)
                return Counter;
            OnFiltering();
            CurrencyManager cm = DataSource == null ? null : (CurrencyManager)BindingContext[DataSource, DataMember];
            cm?.SuspendBinding();
            int count = 0;
            foreach (DataGridViewRow row in Rows)
            {
                if (row.IsNewRow)
                    continue;
                row.Visible = rowVisible == null || rowVisible(row);
                if (row.Visible)
                    count++;
            }
            cm?.ResumeBinding();
            Counter = count;
            return count;
        }

        /// <summary>
        /// Called before the rows are filtered again.
        /// </summary>
        protected virtual void OnFiltering()
        {
        }

        /// <summary>
        /// True when a row is current and selected.
        /// </summary>
        public bool IsItemSelected()
        {
            return CurrentRow != null && SelectedRows.Count > 0;
        }

        public int GetFirstVisibleColIndex()
        {
            DataGridViewColumn col = Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            return col == null ? 0 : col.Index;
        }

        /// <summary>
        /// The first row the predicate accepts, or null.
        /// </summary>
        public DataGridViewRow GetFirstRow(Predicate<DataGridViewRow> match)
        {
            foreach (DataGridViewRow row in Rows)
                if (!row.IsNewRow && match(row))
                    return row;
            return null;
        }

        /// <summary>
        /// Makes the cell current and selects its row.
        /// </summary>
        public void SetSelectedByCurrentCell(DataGridViewCell cell)
        {
            CurrentCell = cell;
            cell.OwningRow.Selected = true;
        }

        /// <summary>
        /// Makes the row current (at its first visible cell) and selected.
        /// </summary>
        public void SetCurrentCellBySelection(DataGridViewRow row)
        {
            SetSelectedByCurrentCell(row.Cells[GetFirstVisibleColIndex()]);
        }
    }
}
