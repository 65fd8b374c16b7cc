using System.Runtime.InteropServices;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Description of NCMachineEditors.
    /// </summary>
    [DBTable("", "ID", TableName="NCMachineEditors", KeyName="NCMachineNr, NCObjectTypeNr")]
    [ComVisible(false)] 
    public class NCMachineEditors : WTDataBoundWithCompoundKey
    {
        /// <summary>
        /// ID of NCMachine.
        /// </summary>
        [DBFieldInt]
        public int NCMachineNr { get; set; }
        /// <summary>
        /// ID of NCObjectType.
        /// </summary>
        [DBFieldInt]
        public int NCObjectTypeNr { get; set; }
        /// <summary>
        /// Store for the last used settings for an editor. This value will not be included 
        /// when the table is exported to the production system.
        /// </summary>
        [DBFieldBLOB(DefaultValue=null)]
        public byte[] EditorSettings { get; set; }

        /// <summary>
        /// Standard constructor for new instances.
        /// </summary>
        /// <param name="wtdp">A WTDataProvider object or null for using the default WTDataProvider instance.</param>
        /// <param name="ncMachineNr">ID of NC machine.</param>
        /// <param name="ncObjectTypeNr">ID for NC object type.</param>
        public NCMachineEditors(WTDataProvider wtdp, int ncMachineNr, int ncObjectTypeNr):
            base(wtdp)
        {
            // Together the two numbers form the compound key (NCMachineNr, NCObjectTypeNr) named
            // in DBTable. Both must be set before the row is read or written, and one machine with
            // one object type identifies one settings row.
            this.NCMachineNr = ncMachineNr;
            this.NCObjectTypeNr = ncObjectTypeNr;
        }
    }
}
