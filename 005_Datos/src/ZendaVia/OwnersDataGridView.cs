using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    /// <summary>
    /// The owner picker's grid (SelectOwnerForm): the owners of the provider's database that have
    /// groups, that is the catalogs it holds; rows are OwnerBase entities.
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
