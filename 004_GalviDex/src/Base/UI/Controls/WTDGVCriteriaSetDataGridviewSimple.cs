/*
 * Grid view variant whose constructor sets DVCriteriaSet to a DGVSelectionCriteriaSet created with
 * false; all other behaviour comes from WTDGVCriteriaSetDataGridView.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Base.UI.Search;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class WTDGVCriteriaSetDataGridViewSimple : WTDGVCriteriaSetDataGridView
    {
        public WTDGVCriteriaSetDataGridViewSimple()
        {
            DVCriteriaSet = new DGVSelectionCriteriaSet(false);
        }
    }
}
