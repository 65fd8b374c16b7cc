/*
 * Mask maps one row of its table, keyed by Nr through the DBTable attribute, to a set of string
 * properties that each hold the comment text for one field. Loading runs in one direction:
 * FillDataFromCatalog hands the row to FillDataFromWTDataSet, which lets MaskBase fill its part
 * and then calls ReplaceDataFromCatalog. That method again starts with the base and then copies
 * every comment column by name. GetWTDataBoundInstance builds a new Mask through the
 * provider-and-number constructor, so callers can get a separate bound object for another key
 * without changing this one.
 */
namespace Datos.ZendaVia.WTEntities
{
    using System.Data;

    using Datos.WTNT.Util;

    /// <summary>
    /// Mask with the comment texts of its fields, stored in the table Masks.
    /// </summary>
    [DBTable("Masks", KeyName = "Nr")]
    public class Mask : MaskBase, IUpdatableFromCat
    {
        #region Properties

        /// <summary>
        /// Every property in this region carries DBFieldString and has exactly one matching
        /// assignment in ReplaceDataFromCatalog, where the column string equals the property name.
        /// A property added here without a line there keeps whatever value it had before, even
        /// after a row is loaded.
        /// </summary>
        [DBFieldString]
        public string AdaptCmt { get; set; }

        [DBFieldString]
        public string AdapterCmt { get; set; }

        [DBFieldString]
        public string AddOnCmt { get; set; }

        [DBFieldString]
        public string AdjArcCmt { get; set; }

        [DBFieldString]
        public string AdjDMCmt { get; set; }

        [DBFieldString]
        public string AdjZCmt { get; set; }

        [DBFieldString]
        public string ArcInfluenceCmt { get; set; }

        [DBFieldString]
        public string AutoZCmt { get; set; }

        [DBFieldString]
        public string CArcCmt { get; set; }

        [DBFieldString]
        public string CFreeArcCmt { get; set; }

        [DBFieldString]
        public string ChipCmt { get; set; }

        [DBFieldString]
        public string CLengthCmt { get; set; }

        [DBFieldString]
        public string ClutchCmt { get; set; }

        [DBFieldString]
        public string CMainArcCmt { get; set; }

        /// <summary>
        /// The column string used for this property in ReplaceDataFromCatalog is spelled the same
        /// way. Renaming the property alone breaks the assignment line, and changing only the
        /// string makes the load read a different column.
        /// </summary>
        [DBFieldString]
        public string CoolentCmt { get; set; }

        [DBFieldString]
        public string CRadiusCmt { get; set; }

        [DBFieldString]
        public string CutterCmt { get; set; }

        [DBFieldString]
        public string CWidthCmt { get; set; }

        [DBFieldString]
        public string DescriptCmt { get; set; }

        [DBFieldString]
        public string DesignCmt { get; set; }

        [DBFieldString]
        public string DINNormCmt { get; set; }

        [DBFieldString]
        public string DMCCmt { get; set; }

        [DBFieldString]
        public string DMChangeCmt { get; set; }

        [DBFieldString]
        public string DMConflictCmt { get; set; }

        [DBFieldString]
        public string DMMaxCmt { get; set; }

        [DBFieldString]
        public string DMMinCmt { get; set; }

        [DBFieldString]
        public string DMNoseCmt { get; set; }

        [DBFieldString]
        public string ISONormCmt { get; set; }

        [DBFieldString]
        public string IsUniqueCmt { get; set; }

        [DBFieldString]
        public string KeyWordCmt { get; set; }

        [DBFieldString]
        public string LengthCmt { get; set; }

        [DBFieldString]
        public string Link1Cmt { get; set; }

        [DBFieldString]
        public string Link2Cmt { get; set; }

        [DBFieldString]
        public string MatchCCmt { get; set; }

        [DBFieldString]
        public string MatchMCmt { get; set; }

        [DBFieldString]
        public string MIDCmt { get; set; }

        [DBFieldString]
        public string MultiCCmt { get; set; }

        [DBFieldString]
        public string NameGivingCmt { get; set; }

        [DBFieldString]
        public string NeckDiaCmt { get; set; }

        [DBFieldString]
        public string NMControlCmt { get; set; }

        [DBFieldString]
        public string NonMetricCmt { get; set; }

        [DBFieldString]
        public string SenseCmt { get; set; }

        [DBFieldString]
        public string SortCmt { get; set; }

        [DBFieldString]
        public string SpinArcCmt { get; set; }

        [DBFieldString]
        public string SpinDirCmt { get; set; }

        [DBFieldString]
        public string StandardCmt { get; set; }

        [DBFieldString]
        public string TeethCmt { get; set; }

        /// <summary>
        /// U1Cmt through U9Cmt are nine separate properties, not an indexed list. Each has its own
        /// column and its own assignment line, so a tenth would need a new property and a new line
        /// in ReplaceDataFromCatalog.
        /// </summary>
        [DBFieldString]
        public string U1Cmt { get; set; }

        [DBFieldString]
        public string U2Cmt { get; set; }

        [DBFieldString]
        public string U3Cmt { get; set; }

        [DBFieldString]
        public string U4Cmt { get; set; }

        [DBFieldString]
        public string U5Cmt { get; set; }

        [DBFieldString]
        public string U6Cmt { get; set; }

        [DBFieldString]
        public string U7Cmt { get; set; }

        [DBFieldString]
        public string U8Cmt { get; set; }

        [DBFieldString]
        public string U9Cmt { get; set; }

        [DBFieldString]
        public string UActivCmt { get; set; }

        [DBFieldString]
        public string UClassCmt { get; set; }

        [DBFieldString]
        public string UFocusCmt { get; set; }

        [DBFieldString]
        public string UNormCmt { get; set; }

        [DBFieldString]
        public string UNrCmt { get; set; }

        [DBFieldString]
        public string UPlaceCmt { get; set; }

        [DBFieldString]
        public string UPriceCmt { get; set; }

        [DBFieldString]
        public string URemCmt { get; set; }

        [DBFieldString]
        public string UseLengthCmt { get; set; }

        [DBFieldString]
        public string UTextCmt { get; set; }

        [DBFieldString]
        public string XInfluenceCmt { get; set; }

        [DBFieldString]
        public string ZAdaptCmt { get; set; }

        [DBFieldString]
        public string ZConflictCmt { get; set; }

        [DBFieldString]
        public string ZInfluenceCmt { get; set; }

        [DBFieldString]
        public string ZMaxCmt { get; set; }

        [DBFieldString]
        public string ZMinCmt { get; set; }

        /// <summary>
        /// ZNoseCmt is the last of the 73 comment properties. ReplaceDataFromCatalog assigns them
        /// in the same order as they are declared here, which keeps the two lists easy to compare
        /// line by line when one of them is edited.
        /// </summary>
        [DBFieldString]
        public string ZNoseCmt { get; set; }

        #endregion Properties

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Mask"/> class.
        /// </summary>
        public Mask()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Mask"/> class.
        /// </summary>
        /// <param name="_wtdp">
        /// The _wtdp.
        /// </param>
        /// <param name="_activeNr">
        /// The _active nr.
        /// </param>
        public Mask(WTDataProvider _wtdp, int _activeNr) : base(_wtdp, _activeNr)
        {
        }

        #endregion Constructors and Destructors

        #region Public Methods and Operators

        /// <summary>
        /// The fill data from wt data set.
        /// </summary>
        /// <param name="dr">
        /// The dr.
        /// </param>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            // MaskBase fills its own fields first, and the following call then writes the comment
            // texts from the same row. ReplaceDataFromCatalog begins with
            // base.ReplaceDataFromCatalog, so the base's catalog copy also runs in this path,
            // after base.FillDataFromWTDataSet has finished.
            base.FillDataFromWTDataSet(dr);
            // The virtual call goes to this class's override, so all 73 comment properties are set
            // from dr before the method returns.
            this.ReplaceDataFromCatalog(dr);
        }

        /// <summary>
        /// The get wt data bound instance.
        /// </summary>
        /// <param name="wtdp">
        /// The wtdp.
        /// </param>
        /// <param name="keyvalue">
        /// The keyvalue.
        /// </param>
        /// <returns>
        /// The <see cref="WTDataBound"/>.
        /// </returns>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // Returns a new, separate Mask for keyvalue on the given data provider; the
            // current object is left as it is.
            return new Mask(wtdp, keyvalue);
        }

        /// <summary>
        /// The fill data from catalog.
        /// </summary>
        /// <param name="dr">
        /// The dr.
        /// </param>
        public void FillDataFromCatalog(DataRow dr)
        {
            // Catalog rows take exactly the same path as data-set rows. A catalog row is therefore
            // read with the same column names, including all 73 comment columns, and also passes
            // through both base methods.
            this.FillDataFromWTDataSet(dr);
        }

        /// <summary>
        /// The replace data from catalog.
        /// </summary>
        /// <param name="dr">
        /// The dr.
        /// </param>
        public override void ReplaceDataFromCatalog(DataRow dr)
        {
            // The base part runs first. The 73 lines after it then replace every comment property
            // of this object with the row's values, so calling this again with another row leaves
            // no text from the earlier row.
            base.ReplaceDataFromCatalog(dr);
                
            // Each line reads the column by the literal name given. The result from
            // GetFieldValueAsString goes straight into the property with no further check or
            // trimming, so how a null or absent column becomes a string is decided inside that
            // helper.
            this.AdaptCmt = WTDataProvider.GetFieldValueAsString(dr, "AdaptCmt");
            this.AdapterCmt = WTDataProvider.GetFieldValueAsString(dr, "AdapterCmt");
            this.AddOnCmt = WTDataProvider.GetFieldValueAsString(dr, "AddOnCmt");
            this.AdjArcCmt = WTDataProvider.GetFieldValueAsString(dr, "AdjArcCmt");
            this.AdjDMCmt = WTDataProvider.GetFieldValueAsString(dr, "AdjDMCmt");
            this.AdjZCmt = WTDataProvider.GetFieldValueAsString(dr, "AdjZCmt");
            this.ArcInfluenceCmt = WTDataProvider.GetFieldValueAsString(dr, "ArcInfluenceCmt");
            this.AutoZCmt = WTDataProvider.GetFieldValueAsString(dr, "AutoZCmt");
            this.CArcCmt = WTDataProvider.GetFieldValueAsString(dr, "CArcCmt");
            this.CFreeArcCmt = WTDataProvider.GetFieldValueAsString(dr, "CFreeArcCmt");
            this.ChipCmt = WTDataProvider.GetFieldValueAsString(dr, "ChipCmt");
            this.CLengthCmt = WTDataProvider.GetFieldValueAsString(dr, "CLengthCmt");
            this.ClutchCmt = WTDataProvider.GetFieldValueAsString(dr, "ClutchCmt");
            this.CMainArcCmt = WTDataProvider.GetFieldValueAsString(dr, "CMainArcCmt");
            // The string "CoolentCmt" must stay spelled exactly like the property and the table
            // column for this text to load.
            this.CoolentCmt = WTDataProvider.GetFieldValueAsString(dr, "CoolentCmt");
            this.CRadiusCmt = WTDataProvider.GetFieldValueAsString(dr, "CRadiusCmt");
            this.CutterCmt = WTDataProvider.GetFieldValueAsString(dr, "CutterCmt");
            this.CWidthCmt = WTDataProvider.GetFieldValueAsString(dr, "CWidthCmt");
            this.DescriptCmt = WTDataProvider.GetFieldValueAsString(dr, "DescriptCmt");
            this.DesignCmt = WTDataProvider.GetFieldValueAsString(dr, "DesignCmt");
            this.DINNormCmt = WTDataProvider.GetFieldValueAsString(dr, "DINNormCmt");
            this.DMCCmt = WTDataProvider.GetFieldValueAsString(dr, "DMCCmt");
            this.DMChangeCmt = WTDataProvider.GetFieldValueAsString(dr, "DMChangeCmt");
            this.DMConflictCmt = WTDataProvider.GetFieldValueAsString(dr, "DMConflictCmt");
            this.DMMaxCmt = WTDataProvider.GetFieldValueAsString(dr, "DMMaxCmt");
            this.DMMinCmt = WTDataProvider.GetFieldValueAsString(dr, "DMMinCmt");
            this.DMNoseCmt = WTDataProvider.GetFieldValueAsString(dr, "DMNoseCmt");
            this.ISONormCmt = WTDataProvider.GetFieldValueAsString(dr, "ISONormCmt");
            this.IsUniqueCmt = WTDataProvider.GetFieldValueAsString(dr, "IsUniqueCmt");
            this.KeyWordCmt = WTDataProvider.GetFieldValueAsString(dr, "KeyWordCmt");
            this.LengthCmt = WTDataProvider.GetFieldValueAsString(dr, "LengthCmt");
            this.Link1Cmt = WTDataProvider.GetFieldValueAsString(dr, "Link1Cmt");
            this.Link2Cmt = WTDataProvider.GetFieldValueAsString(dr, "Link2Cmt");
            this.MatchCCmt = WTDataProvider.GetFieldValueAsString(dr, "MatchCCmt");
            this.MatchMCmt = WTDataProvider.GetFieldValueAsString(dr, "MatchMCmt");
            this.MIDCmt = WTDataProvider.GetFieldValueAsString(dr, "MIDCmt");
            this.MultiCCmt = WTDataProvider.GetFieldValueAsString(dr, "MultiCCmt");
            this.NameGivingCmt = WTDataProvider.GetFieldValueAsString(dr, "NameGivingCmt");
            this.NeckDiaCmt = WTDataProvider.GetFieldValueAsString(dr, "NeckDiaCmt");
            this.NMControlCmt = WTDataProvider.GetFieldValueAsString(dr, "NMControlCmt");
            this.NonMetricCmt = WTDataProvider.GetFieldValueAsString(dr, "NonMetricCmt");
            this.SenseCmt = WTDataProvider.GetFieldValueAsString(dr, "SenseCmt");
            this.SortCmt = WTDataProvider.GetFieldValueAsString(dr, "SortCmt");
            this.SpinArcCmt = WTDataProvider.GetFieldValueAsString(dr, "SpinArcCmt");
            this.SpinDirCmt = WTDataProvider.GetFieldValueAsString(dr, "SpinDirCmt");
            this.StandardCmt = WTDataProvider.GetFieldValueAsString(dr, "StandardCmt");
            this.TeethCmt = WTDataProvider.GetFieldValueAsString(dr, "TeethCmt");
            // The nine numbered texts are loaded one by one, U1Cmt to U9Cmt, each from the column
            // with the same name and in declaration order.
            this.U1Cmt = WTDataProvider.GetFieldValueAsString(dr, "U1Cmt");
            this.U2Cmt = WTDataProvider.GetFieldValueAsString(dr, "U2Cmt");
            this.U3Cmt = WTDataProvider.GetFieldValueAsString(dr, "U3Cmt");
            this.U4Cmt = WTDataProvider.GetFieldValueAsString(dr, "U4Cmt");
            this.U5Cmt = WTDataProvider.GetFieldValueAsString(dr, "U5Cmt");
            this.U6Cmt = WTDataProvider.GetFieldValueAsString(dr, "U6Cmt");
            this.U7Cmt = WTDataProvider.GetFieldValueAsString(dr, "U7Cmt");
            this.U8Cmt = WTDataProvider.GetFieldValueAsString(dr, "U8Cmt");
            this.U9Cmt = WTDataProvider.GetFieldValueAsString(dr, "U9Cmt");
            this.UActivCmt = WTDataProvider.GetFieldValueAsString(dr, "UActivCmt");
            this.UClassCmt = WTDataProvider.GetFieldValueAsString(dr, "UClassCmt");
            this.UFocusCmt = WTDataProvider.GetFieldValueAsString(dr, "UFocusCmt");
            this.UNormCmt = WTDataProvider.GetFieldValueAsString(dr, "UNormCmt");
            this.UNrCmt = WTDataProvider.GetFieldValueAsString(dr, "UNrCmt");
            this.UPlaceCmt = WTDataProvider.GetFieldValueAsString(dr, "UPlaceCmt");
            this.UPriceCmt = WTDataProvider.GetFieldValueAsString(dr, "UPriceCmt");
            this.URemCmt = WTDataProvider.GetFieldValueAsString(dr, "URemCmt");
            this.UseLengthCmt = WTDataProvider.GetFieldValueAsString(dr, "UseLengthCmt");
            this.UTextCmt = WTDataProvider.GetFieldValueAsString(dr, "UTextCmt");
            this.XInfluenceCmt = WTDataProvider.GetFieldValueAsString(dr, "XInfluenceCmt");
            this.ZAdaptCmt = WTDataProvider.GetFieldValueAsString(dr, "ZAdaptCmt");
            this.ZConflictCmt = WTDataProvider.GetFieldValueAsString(dr, "ZConflictCmt");
            this.ZInfluenceCmt = WTDataProvider.GetFieldValueAsString(dr, "ZInfluenceCmt");
            this.ZMaxCmt = WTDataProvider.GetFieldValueAsString(dr, "ZMaxCmt");
            this.ZMinCmt = WTDataProvider.GetFieldValueAsString(dr, "ZMinCmt");
            // This is the last assignment and matches the last declared property. A new comment
            // property needs its own line added to this list, or that line's column is never read.
            this.ZNoseCmt = WTDataProvider.GetFieldValueAsString(dr, "ZNoseCmt");
        }

        #endregion Public Methods and Operators
    }
}
