/*
 * Grid whose criteria set holds a plain filter string. Its constructor swaps in a
 * StringFilterCriteriaSet after base construction. Setting filter to a different value raises
 * FilteringRequested, which refilters through the inherited handler.
 */
using System.Windows.Forms;

namespace Datos.WTNT.Controls
{
    public class WTDTStringFilteredDataGridView : WTDTDataGridView, IStringFiltered
    {
        public virtual string filter
        {
            get
            {
                return ((StringFilterCriteriaSet)CriteriaSet).Filter;
            }
            set
            {
                ((StringFilterCriteriaSet)CriteriaSet).Filter = value;
            }
        }

        public WTDTStringFilteredDataGridView()
        {
            InitializeInstance();
        }

        private void InitializeInstance()
        {
            InitializeInstance(new StringFilterCriteriaSet());
        }
    }
}
