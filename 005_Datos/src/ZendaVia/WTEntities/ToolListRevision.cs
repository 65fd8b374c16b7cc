/*
 * Maps a row of table RCToolLists, keyed by ID, that holds the Nr of a ToolListBase.
 */
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("RCToolLists", KeyName = "ID")]
    public class ToolListRevision : RevisionBase
    {
        [DBFieldInt]
        public int ToolListsNr { get; set; }

        // constructors

        public ToolListRevision() : base() { }

        public ToolListRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // Any ToolListBase is accepted. Another type makes the as cast null, and reading Nr
            // throws.
            ToolListsNr = (int)(entity as ToolListBase).Nr;
        }
    }
}
