using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    /// <summary>
    /// The owners (catalogs) with groups and their group count, as a list of entities; SelectedOwner is the one in the selected row.
    /// </summary>
    public class OwnersDataGridView : WTDataBoundDataGridView
    {
        public OwnerBase SelectedOwner
        {
            get { return SelectedWTDataBoundEntity as OwnerBase; }
        }

        public override void LoadData(WTDataProvider wtdp)
        {
            var owners = new OwnersForCatalogs(wtdp);
            owners.Load();
            DataSource = owners;
            Counter = owners.Count;
        }
    }
}
