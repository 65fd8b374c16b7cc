/*
 * Adds a factory to the owners prices definition that builds instances from a provider and key,
 * marked with the Owner table and key attribute.
 */
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("Owner", "ID", KeyName = "Nr")]
    public class OwnersPricesDefinitionExt : OwnersPricesDefinition, IUpdatableFromCat
    {
        public OwnersPricesDefinitionExt(WTDataProvider _wtdp, int _activeNr) : base(_wtdp, _activeNr)
        {
        }

        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // Builds a new object from wtdp and keyvalue instead of returning this one.
            return new OwnersPricesDefinitionExt(wtdp, keyvalue);
        }
    }
}
