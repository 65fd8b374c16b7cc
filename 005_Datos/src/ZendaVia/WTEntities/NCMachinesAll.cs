using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Wrapper for CncMachine record set
    /// </summary>
    public class NCMachinesAll : EntitiesList<NCMachine>
    {
        /// <summary>
        /// This constructor only passes the provider to the base list.
        /// </summary>
        public NCMachinesAll(WTDataProvider wtdp)
            : base(wtdp)
        {
        }
    }
}
