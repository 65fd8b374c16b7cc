/*
 * List of Mask records bound to the data provider passed in.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class MaskList : WTDataBoundList<Mask>
    {
        public MaskList(WTDataProvider wtdp) : base(wtdp) { }
    }
}
