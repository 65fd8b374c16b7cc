/*
 * Grid bound to WTDataBound objects that keeps its own filter string, refilters whenever that
 * string changes and stores the result in Counter. The constructor's empty string differs from the
 * initial null, so filtering runs once during construction.
 */
using System.Windows.Forms;

namespace Datos.WTNT.Controls
{
    public class WTStringFilteredDataGridView : WTDataBoundDataGridView, IStringFiltered
    {
        private string _filter;
        public virtual string filter
        {
            get
            {
                return _filter;
            }
            set
            {
                if (_filter != value)
                {
                    _filter = value;
                    Counter = Filter(rowVisible);
                }
            }
        }

        public WTStringFilteredDataGridView()
        {
            filter = "";
        }

        protected virtual bool rowVisible(DataGridViewRow dgr)
        {
            return true;
        }

    }
}
