/*
 * Maps a row of table RCTools, keyed by ID, that holds the Nr of a Tool.
 */
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("RCTools", KeyName = "ID")]
    public class ToolRevision : RevisionBase
    {
        [DBFieldInt]
        public int ToolsNr { get; set; }

        // constructors

        public ToolRevision() : base() { }

        public ToolRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // entity must be a Tool: otherwise the as cast gives null and reading Nr throws.
            ToolsNr = (int)(entity as Tool).Nr;
        }
    }
}
