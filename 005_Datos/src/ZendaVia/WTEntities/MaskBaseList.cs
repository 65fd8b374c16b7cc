/*
 * List of MaskBase records bound to the data provider passed in.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class MaskBaseList : WTDataBoundList<MaskBase>
    {
        public MaskBaseList(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

    }
}
