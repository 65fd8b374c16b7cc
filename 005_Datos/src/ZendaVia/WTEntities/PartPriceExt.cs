/*
 * Extends a priced part with an MID, owner number, group and two nullable integers, mapped to the
 * "Parts" table keyed on ID. Catalog loading fills the base fields first, then three of the
 * extended ones from the same row.
 */
using System.Data;
namespace Datos.ZendaVia.WTEntities
{
    using WTNT.Util;

    [DBTable("Parts", KeyName="ID")]
    public class PartPriceExt : PartPrice
    {
        #region Campos

        [DBFieldInt(Copyable=false)]
        public override int ID { get; set; }

        [DBFieldString]
        public string MID { get; set; }

        [DBFieldShort(DefaultValue = null)]
        public short OwnerNr { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int GroupID { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? UNr { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? UClass { get; set; }

        #endregion Campos

        #region Constructores

        public PartPriceExt(WTDataProvider wtdp, int id) : base(wtdp, id)
        {
        }

        #endregion Constructores

        public override string ToString()
        {
            return string.Format("{0}, MID={1}, OwnerNr={2}, GroupID={3}, UNr={4}, UClass={5}", base.ToString(), MID, OwnerNr, GroupID, UNr, UClass);
        }

        #region WTDataBoundTools

        /// <summary>
        /// Returns the extended type, so instances built through this factory carry the extra
        /// fields rather than only the base ones.
        /// </summary>
        public override WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new PartPriceExt(wtdp, keyvalue);
        }

        #endregion WTDataBoundTools

        #region Funcionalidad

        /// <summary>
        /// UNr and UClass are not read from the row here, so a catalog fill leaves them as they
        /// were.
        /// </summary>
        public override void FillDataFromCatalog(DataRow dr)
        {
            // Runs before the extended fields so the base part data is filled from the same row
            // first.
            base.FillDataFromCatalog(dr);

            this.MID = WTDataProvider.GetFieldValueAsString(dr, "MID");
            this.OwnerNr = WTDataProvider.GetFieldValueAsShort(dr, "OwnerNr");
            this.GroupID = WTDataProvider.GetFieldValueAsInt(dr, "GroupID");
        }

        #endregion Funcionalidad
    }
}
