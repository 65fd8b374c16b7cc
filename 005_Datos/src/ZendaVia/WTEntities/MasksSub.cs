/*
 * Maps one row of the MasksSub table, keyed by Nr, to an optional mask number, a code and a
 * picture blob. Loading a row sets Nr, then copies the other three fields through
 * ReplaceDataFromCatalog, and FillDataFromCatalog takes that same path.
 */
using System;
using System.Data;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("MasksSub", KeyName = "Nr")]
    public class MasksSub : WTDataBoundWithNumNoAutoKey, IUpdatableFromCat
    {
        #region Properties
        [DBFieldShort(Autonumber = true)]
        public Int16 Nr { get; set; }
        [DBFieldShort(DefaultValue = null)]
        public Int16? MaskNr { get; set; }
        [DBFieldString(DefaultValue=null)]
        public string MasksSubCode { get; set; }
        [DBFieldBLOB(DefaultValue=null)]
        public Byte[] MasksSubPic { get; set; }
        #endregion // Properties

        #region Constructors
        public MasksSub()
            : base()
        {
        }

        public MasksSub(WTDataProvider _wtdp, int _activeNr)
            : base(_wtdp)
        {
            // The int key is narrowed to Int16 to match the Nr column's type.
            Nr = (Int16)_activeNr;
        }
        #endregion // Constructors

        #region Methods
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            Nr = WTDataProvider.GetFieldValueAsShort(dr, "Nr");
            ReplaceDataFromCatalog(dr);
        }

        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // Uses the wtdp argument as the provider for the new record.
            return new MasksSub(wtdp,keyvalue);
        }

        public void FillDataFromCatalog(DataRow dr)
        {
            FillDataFromWTDataSet(dr);
        }
        /// <summary>
        /// Copies every field except Nr, so the record keeps its own key when catalog data replaces
        /// its contents.
        /// </summary>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            MaskNr = WTDataProvider.GetFieldValueAsShort(dr, "MaskNr");
            MasksSubCode = WTDataProvider.GetFieldValueAsString(dr, "MasksSubCode");
            MasksSubPic = WTDataProvider.GetFieldValueAsByteArray(dr, "MasksSubPic");
        }
        #endregion // Methods
    }
}
