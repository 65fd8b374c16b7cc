/*
 * Maps a row of table RCNCObjectsFiles, keyed by ID, that holds the Nr of an NCObjectFile.
 */
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("RCNCObjectsFiles", KeyName = "ID")]
    public class NCObjectFileRevision : RevisionBase
    {
        [DBFieldInt]
        public int NCObjectsFilesNr { get; set; }

        // constructors

        public NCObjectFileRevision() : base() { }

        public NCObjectFileRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // entity must be an NCObjectFile: otherwise the as cast gives null and reading Nr
            // throws.
            NCObjectsFilesNr = (int)(entity as NCObjectFile).Nr;
        }
    }
}
