/*
 * Maps a row of table RCNCFolders, keyed by ID, that holds the Nr of an NCFolder.
 */
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("RCNCFolders", KeyName = "ID")]
    public class NCFolderRevision : RevisionBase
    {
        [DBFieldInt]
        public int NCFoldersNr { get; set; }

        // constructors

        public NCFolderRevision() : base() { }

        public NCFolderRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // entity must be an NCFolder: otherwise the as cast gives null and reading Nr throws.
            NCFoldersNr = (int)(entity as NCFolder).Nr;
        }
    }
}
