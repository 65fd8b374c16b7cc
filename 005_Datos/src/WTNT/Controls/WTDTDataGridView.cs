/*
 * Grid bound to a WTDataTableBase, so that a selected row can be turned into its WTDataBound
 * entity. The DT override keeps the typed table and passes it on to the base, which switches to
 * that table's default view for binding.
 */
using Datos.WTNT.Util;
using System.Data;
using System.Windows.Forms;

namespace Datos.WTNT.Controls
{
    public class WTDTDataGridView : WTDVDataGridView
    {

        protected virtual WTDataTableBase WTDT { get; set; }

        public override DataTable DT
        {
            get
            {
                return WTDT;
            }

            set
            {
                    // A table that is not a WTDataTableBase becomes null here, so the base also
                    // clears its view.
                    WTDT = value as WTDataTableBase;
                    base.DT = WTDT;
            }
        }

        public WTDTDataGridView()
            : base()
        {
            
        }

        public virtual WTDataBound SelectedWTDataBoundEntity
        {
            get
            {
                if (!IsItemSelected())
                    return null;
                
                // Returns null without a selection; otherwise the typed table maps the first
                // selected row's DataRow to its entity.
                return WTDT.GetWTDataBoundInstance(SelectedDataBoundItem.Row);
            }
        }

        public static DataRowView DataBoundItemOfRow(DataGridViewRow row)
        {
            return ((DataRowView)row.DataBoundItem);
        }

        protected DataRowView SelectedDataBoundItem
        {
            get
            {
                if (!IsItemSelected())
                    return null;

                return DataBoundItemOfRow(SelectedRows[0]);
            }
        }

        public virtual void LoadData(WTDataTable<WTDataBound> wtdt)
        {
            wtdt.Load();
            Filter(null);
        }

    }
}
