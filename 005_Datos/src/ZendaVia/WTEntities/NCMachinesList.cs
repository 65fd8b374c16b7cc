/*
 * Holds a list of NCMachine entities whose default order is ascending by Name, with a null Name
 * compared as an empty string.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class NCMachinesList : WTDataBoundList<NCMachine>
    {
        public NCMachinesList(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public override void DefaultSort()
        {
            this.SortByName();
        }

        public void SortByName()
        {
            this.Sort((e1, e2) => (e1.Name??"").CompareTo(e2.Name??""));
        }
    }
}
