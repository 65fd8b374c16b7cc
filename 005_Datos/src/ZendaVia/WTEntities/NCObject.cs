using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("NCObjects", KeyName = "Nr")]
    public class NCObject : WTEntity
	{
        #region FK Fields:
        [DBFieldInt]
        public int NCFolderNr;
        private NCFolder _ncFolder;
        /// <summary>
        /// Loads lazily and reloads only when NCFolderNr changes; 0 means no folder and gives null.
        /// </summary>
        public NCFolder ncFolder
        {
            get
            {
                if (NCFolderNr == 0) _ncFolder = null;
                else if (_ncFolder == null  ||  NCFolderNr != _ncFolder.Nr)
                {
                    _ncFolder = new NCFolder(WTDP, NCFolderNr);
                    _ncFolder.FillData(false);
                }
                return _ncFolder;
            }
        }

        [DBFieldInt]
        public int NCObjectTypeNr;
        private NCObjectTypeBase _ncObjectType;
        /// <summary>
        /// Same caching rule as ncFolder: 0 gives null, and it reloads only when NCObjectTypeNr
        /// changes.
        /// </summary>
        public NCObjectTypeBase ncObjectType
        {
            get
            {
                if (NCObjectTypeNr == 0) _ncObjectType = null;
                else if (_ncObjectType == null  ||  NCObjectTypeNr != _ncObjectType.Nr)
                {
                    _ncObjectType = new NCObjectTypeBase(WTDP, NCObjectTypeNr);
                    _ncObjectType.FillData(false);
                }
                return _ncObjectType;
            }
        }
        #endregion // FK Fields

        #region Constructor
        public NCObject(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr)
        {
            EntityName = "NCObject";
        }
        #endregion // Constructor
    }	
}
