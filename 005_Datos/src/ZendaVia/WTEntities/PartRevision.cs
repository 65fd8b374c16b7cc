/*
 * Maps a row of table RCParts, keyed by ID. Unlike the number-only revisions, it copies a Part's
 * ID, MID and UID.
 */
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("RCParts", KeyName = "ID")]
    public class PartRevision : RevisionBase
    {
        [DBFieldInt]
        public int PartID { get; set; }

        [DBFieldString]
        public string PartsUID { get; set; }

        [DBFieldString]
        public string PartsMID { get; set; }

        // constructors

        public PartRevision() : base() { }

        public PartRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // entity must be a Part: otherwise each as cast gives null and this first read throws,
            // before any field is set.
            PartID = (entity as Part).ID;
            PartsMID = (entity as Part).MID;
            PartsUID = (entity as Part).UID;
        }
    }
}
