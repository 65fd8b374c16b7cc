using System;
using System.Data;
using System.Runtime.InteropServices;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Description of Mask.
    /// </summary>
    [DBTable("Masks", "ID", KeyName = "Nr")]
    [ComVisible(false)] 
    public class Mask : MaskBase, IUpdatableFromCat, ITempSettingBound
    {
        /// <summary>
        /// Specify the type of adapter for this cutter adapter combination.
        /// </summary>
        [DBFieldString]
        public string AdaptCmt { get; set; }
        /// <summary>
        /// Specify the type of tool adapter used for this mode.
        /// </summary>
        [DBFieldString]
        public string AdapterCmt { get; set; }
        /// <summary>
        /// The column name and the string read for this property in ReplaceDataFromCatalog must
        /// both stay "AddOnCmt". Renaming only the property breaks the mapping. The same holds for
        /// every comment column below.
        /// </summary>
        [DBFieldString]
        public string AddOnCmt { get; set; }
        /// <summary>
        /// Specify the shape of the arc-cut on the endmill bottom that describes the limits of up to which point the tool can go to the outside if the stock looks like a bathtub.
        /// </summary>
        [DBFieldString]
        public string AdjArcCmt { get; set; }
        /// <summary>
        /// Name of the function used when adjusting the diameter offset value, as described in the "Function_Name_ADJDM_Call_Break_Through_Cut_TAG" chapter.
        /// </summary>
        [DBFieldString]
        public string AdjDMCmt { get; set; }
        /// <summary>
        /// Name of the function used when the tool length compensation is changed, as described in the "Function_Name_ADJZ_Call_Break_Through_Cut_TAG" chapter.
        /// </summary>
        [DBFieldString]
        public string AdjZCmt { get; set; }
        /// <summary>
        /// Specify to what extent the arc-cut actually influences the ordinary compensated area. 1 is equal to 100 percent.
        /// </summary>
        [DBFieldString]
        public string ArcInfluenceCmt { get; set; }
        [DBFieldString]
        public string CArcCmt { get; set; }
        /// <summary>
        /// Rounding/radius to be ignored in the endmill bottom.
        /// </summary>
        [DBFieldString]
        public string CFreeArcCmt { get; set; }
        /// <summary>
        /// Specify max clutch length for this mode/cutter/adapter combination.
        /// </summary>
        [DBFieldString]
        public string CLengthCmt { get; set; }
        /// <summary>
        /// Specify clutch for the cutter and adapter combination.
        /// </summary>
        [DBFieldString]
        public string ClutchCmt { get; set; }
        [DBFieldString]
        public string CMainArcCmt { get; set; }
        /// <summary>
        /// Specify what to use for the described mode.
        /// </summary>
        [DBFieldString]
        public string CoolentCmt { get; set; }
        /// <summary>
        /// Specifies the radius of the rounding of the endmill.
        /// </summary>
        [DBFieldString]
        public string CRadiusCmt { get; set; }
        /// <summary>
        /// Specify the tool to be used in this combination.
        /// </summary>
        [DBFieldString]
        public string CutterCmt { get; set; }
        /// <summary>
        /// Specify the width of the tip of the tool.
        /// </summary>
        [DBFieldString]
        public string CWidthCmt { get; set; }
        ///<summary>
        ///Specify the type of tool used in this combination.
        ///</summary>
        [DBFieldString]
        public string DesignCmt { get; set; }
        /// <summary>
        /// Diameter offset compensation in this tool and adapter combination.
        /// If more than one value is needed to cover NC file production note separation with any number from two to six as the first character.
        /// </summary>
        [DBFieldString]
        public string DMCCmt { get; set; }
        [DBFieldString]
        public string DMChangeCmt { get; set; }
        /// <summary>
        /// Decides if the diameter offset shall be cancelled when a Z conflict is present.
        /// </summary>
        [DBFieldString]
        public string DMConflictCmt { get; set; }
        /// <summary>
        /// Specifies the maximum diameter compensation value.
        /// </summary>
        [DBFieldString]
        public string DMMaxCmt { get; set; }
        /// <summary>
        /// Specifies the minimum diameter compensation value.
        /// </summary>
        [DBFieldString]
        public string DMMinCmt { get; set; }
        /// <summary>
        /// Specifies if the adjustments are symmetric around nose or measured from the side.
        /// </summary>
        [DBFieldString]
        public string DMNoseCmt { get; set; }
        /// <summary>
        /// Specifies second mask or mode lock for this mask.
        /// </summary>
        [DBFieldString]
        public string KeyWordCmt { get; set; }
        ///<summary>
        /// Specifies length-compensation in this tool and adapter combination. If more than one length compensation is needed to cover the NC production note separation using any number from two to six as the first position of the length compensation.
        /// </summary>
        [DBFieldString]
        public string LengthCmt { get; set; }
        [DBFieldString]
        public string MatchCCmt { get; set; }
        /// <summary>
        /// Specifies that the tool is longer than the rotary cutting diameter.
        /// </summary>
        [DBFieldString]
        public string MIDCmt { get; set; }
        /// <summary>
        /// Specifies that several cutters can be used simultaneously.
        /// </summary>
        [DBFieldString]
        public string MultiCCmt { get; set; }
        [DBFieldString]
        public string NameGivingCmt { get; set; }
        /// <summary>
        /// Explain what the specified neck diameter means and where it gets its value. Can for example be logic based on table or setting.
        /// Valid options are MIN.
        /// </summary>
        [DBFieldString]
        public string NeckDiaCmt { get; set; }
        /// <summary>
        /// Cutter nose staggered (forward/backward).
        /// </summary>
        [DBFieldString]
        public string SenseCmt { get; set; }
        [DBFieldString]
        public string SortCmt { get; set; }
        /// <summary>
        /// Specify the shape of the arc-cut on the endmill bottom that describes the limits of up to which point the tool can go to the outside before it starts to go backwards.
        /// </summary>
        [DBFieldString]
        public string SpinArcCmt { get; set; }
        /// <summary>
        /// This is the starting point of the tool compensation, and can be measured from the spindle nose and towards the defined adapter or the other way and towards the cutter.
        /// </summary>
        [DBFieldString]
        public string SpinDirCmt { get; set; }
        /// <summary>
        /// Decides what royal to use for the described mode.
        /// </summary>
        [DBFieldString]
        public string StandardCmt { get; set; }
        /// <summary>
        /// Specify the number of teeth for the tool.
        /// </summary>
        [DBFieldString]
        public string TeethCmt { get; set; }
        /// <summary>
        /// Unique field to mask Spindle.
        /// </summary>
        [DBFieldString]
        public string U1Cmt { get; set; }
        /// <summary>
        /// Unique field to mask CoolentOnCmd.
        /// </summary>
        [DBFieldString]
        public string U2Cmt { get; set; }
        /// <summary>
        /// Unique field to mask FeedOption.
        /// </summary>
        [DBFieldString]
        public string U3Cmt { get; set; }
        /// <summary>
        /// Unique field to mask VelocityOption.
        /// </summary>
        [DBFieldString]
        public string U4Cmt { get; set; }
        /// <summary>
        /// Unique field to mask CalcInfluOption.
        /// </summary>
        [DBFieldString]
        public string U5Cmt { get; set; }
        /// <summary>
        /// Unique field to mask LimitsOption.
        /// </summary>
        [DBFieldString]
        public string U6Cmt { get; set; }
        /// <summary>
        /// Unique field to mask ArcInflOption.
        /// </summary>
        [DBFieldString]
        public string U7Cmt { get; set; }
        /// <summary>
        /// Unique field to mask Type.
        /// </summary>
        [DBFieldString]
        public string U8Cmt { get; set; }
        /// <summary>
        /// Unique field to mask " BreakThrough".
        /// </summary>
        [DBFieldString]
        public string U9Cmt { get; set; }
        /// <summary>
        /// Lead the tool into and from, that is, on air, safe height.
        /// </summary>
        [DBFieldString]
        public string UseLengthCmt { get; set; }
        /// <summary>
        /// Specify to what extent arc-cut actually is present on the outside. 1 is equal to 100 percent.
        /// </summary>
        [DBFieldString]
        public string XInfluenceCmt { get; set; }
        [DBFieldString]
        public string ZConflictCmt { get; set; }
        /// <summary>
        /// Specify to what extent tool length calibration is actually present in the ordinary compensated area. 1 is equal to 100 percent.
        /// </summary>
        [DBFieldString]
        public string ZInfluenceCmt { get; set; }
        /// <summary>
        /// Maximum LCC/Z value.
        /// </summary>
        [DBFieldString]
        public string ZMaxCmt { get; set; }
        /// <summary>
        /// Minimum LCC/Z value.
        /// </summary>
        [DBFieldString]
        public string ZMinCmt { get; set; }
        /// <summary>
        /// Specify if the Z values are measured from the nose, or to the nose.
        /// </summary>
        [DBFieldString]
        public string ZNoseCmt { get; set; }

        /// <summary>
        /// Standard constructor for a new instance.
        /// </summary>
        public Mask() { }

        /// <summary>
        /// Standard constructor for WTDataBound objects.
        /// </summary>
        /// <param name="_wtdp">A WTDataProvider object or null for using the default WTDataProvider instance.</param>
        /// <param name="_activeNr">0 for new entity or > 0 for entity to read</param>
        public Mask(WTDataProvider _wtdp = null, int _activeNr = 0)
            : base(_wtdp, _activeNr) { }

        /// <inheritdoc/>
        public override void FillDataFromSource(DataRow dr)
        {
            // The base fills the columns that MaskBase declares, and the catalog step then reads
            // this class's comment columns. The row passed in must therefore carry both sets of
            // columns.
            base.FillDataFromSource(dr);
            // Loading from the database and loading from a catalog end in the same code here, so a
            // mask reads the same from either source.
            ReplaceDataFromCatalog(dr);
        }

        #region IUpdatableFromCat

        /// <inheritdoc/>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // The key value is taken as the mask Nr, following the constructor's contract: 0 gives
            // a new mask and a value above 0 gives a mask to read.
            return new Mask(wtdp, keyvalue);
        }

        /// <inheritdoc/>
        public void FillDataFromCatalog(DataRow dr)
        {
            // A catalog row goes through the normal fill, base columns included, so it must be
            // shaped like a Masks table row.
            FillDataFromSource(dr);
        }

        /// <inheritdoc/>
        public override void ReplaceDataFromCatalog(DataRow dr)
        {
            // The base replaces its own columns first. This method then overwrites only the
            // properties declared in Mask, so the order of the two steps does not matter for any
            // single field.
            base.ReplaceDataFromCatalog(dr);
            
            // Declared by this class
            AdaptCmt = WTDataProvider.GetFieldValue<string>(dr, "AdaptCmt");
            // Each string names a column of the row passed in. It must match the column exactly,
            // or the property gets no catalog value.
            AdapterCmt = WTDataProvider.GetFieldValue<string>(dr, "AdapterCmt");
            AddOnCmt = WTDataProvider.GetFieldValue<string>(dr, "AddOnCmt");
            AdjArcCmt = WTDataProvider.GetFieldValue<string>(dr, "AdjArcCmt");
            AdjDMCmt = WTDataProvider.GetFieldValue<string>(dr, "AdjDMCmt");
            AdjZCmt = WTDataProvider.GetFieldValue<string>(dr, "AdjZCmt");

            // Moving an assignment within this block changes nothing, because each line writes a
            // different property from a different column.
            ArcInfluenceCmt = WTDataProvider.GetFieldValue<string>(dr, "ArcInfluenceCmt");
            CArcCmt = WTDataProvider.GetFieldValue<string>(dr, "CArcCmt");
            CFreeArcCmt = WTDataProvider.GetFieldValue<string>(dr, "CFreeArcCmt");
            CLengthCmt = WTDataProvider.GetFieldValue<string>(dr, "CLengthCmt");
            ClutchCmt = WTDataProvider.GetFieldValue<string>(dr, "ClutchCmt");
            CMainArcCmt = WTDataProvider.GetFieldValue<string>(dr, "CMainArcCmt");
            CoolentCmt = WTDataProvider.GetFieldValue<string>(dr, "CoolentCmt");
            CRadiusCmt = WTDataProvider.GetFieldValue<string>(dr, "CRadiusCmt");
            CutterCmt = WTDataProvider.GetFieldValue<string>(dr, "CutterCmt");
            CWidthCmt = WTDataProvider.GetFieldValue<string>(dr, "CWidthCmt");
            DesignCmt = WTDataProvider.GetFieldValue<string>(dr, "DesignCmt");
            DMCCmt = WTDataProvider.GetFieldValue<string>(dr, "DMCCmt");
            DMChangeCmt = WTDataProvider.GetFieldValue<string>(dr, "DMChangeCmt");
            DMConflictCmt = WTDataProvider.GetFieldValue<string>(dr, "DMConflictCmt");
            DMMaxCmt = WTDataProvider.GetFieldValue<string>(dr, "DMMaxCmt");
            DMMinCmt = WTDataProvider.GetFieldValue<string>(dr, "DMMinCmt");
            DMNoseCmt = WTDataProvider.GetFieldValue<string>(dr, "DMNoseCmt");
            KeyWordCmt = WTDataProvider.GetFieldValue<string>(dr, "KeyWordCmt");
            LengthCmt = WTDataProvider.GetFieldValue<string>(dr, "LengthCmt");
            MatchCCmt = WTDataProvider.GetFieldValue<string>(dr, "MatchCCmt");
            MIDCmt = WTDataProvider.GetFieldValue<string>(dr, "MIDCmt");
            MultiCCmt = WTDataProvider.GetFieldValue<string>(dr, "MultiCCmt");
            NameGivingCmt = WTDataProvider.GetFieldValue<string>(dr, "NameGivingCmt");
            NeckDiaCmt = WTDataProvider.GetFieldValue<string>(dr, "NeckDiaCmt");
            SenseCmt = WTDataProvider.GetFieldValue<string>(dr, "SenseCmt");
            SortCmt = WTDataProvider.GetFieldValue<string>(dr, "SortCmt");
            SpinArcCmt = WTDataProvider.GetFieldValue<string>(dr, "SpinArcCmt");
            SpinDirCmt = WTDataProvider.GetFieldValue<string>(dr, "SpinDirCmt");
            StandardCmt = WTDataProvider.GetFieldValue<string>(dr, "StandardCmt");
            TeethCmt = WTDataProvider.GetFieldValue<string>(dr, "TeethCmt");
            // U1Cmt to U9Cmt each belong to one fixed field, as their summaries state. Their
            // numbers are not interchangeable.
            U1Cmt = WTDataProvider.GetFieldValue<string>(dr, "U1Cmt");
            U2Cmt = WTDataProvider.GetFieldValue<string>(dr, "U2Cmt");
            U3Cmt = WTDataProvider.GetFieldValue<string>(dr, "U3Cmt");
            U4Cmt = WTDataProvider.GetFieldValue<string>(dr, "U4Cmt");
            U5Cmt = WTDataProvider.GetFieldValue<string>(dr, "U5Cmt");
            U6Cmt = WTDataProvider.GetFieldValue<string>(dr, "U6Cmt");
            U7Cmt = WTDataProvider.GetFieldValue<string>(dr, "U7Cmt");
            U8Cmt = WTDataProvider.GetFieldValue<string>(dr, "U8Cmt");
            U9Cmt = WTDataProvider.GetFieldValue<string>(dr, "U9Cmt");
            UseLengthCmt = WTDataProvider.GetFieldValue<string>(dr, "UseLengthCmt");
            XInfluenceCmt = WTDataProvider.GetFieldValue<string>(dr, "XInfluenceCmt");
            ZConflictCmt = WTDataProvider.GetFieldValue<string>(dr, "ZConflictCmt");
            ZInfluenceCmt = WTDataProvider.GetFieldValue<string>(dr, "ZInfluenceCmt");
            ZMaxCmt = WTDataProvider.GetFieldValue<string>(dr, "ZMaxCmt");
            ZMinCmt = WTDataProvider.GetFieldValue<string>(dr, "ZMinCmt");
            ZNoseCmt = WTDataProvider.GetFieldValue<string>(dr, "ZNoseCmt");
        }

        #endregion IUpdatableFromCat

        #region ITempSettingBound
        /// <inheritdoc/>
        public string SettingName()
        {
            // The active mask Nr is kept as a temporary setting under this name. Changing the name
            // means a value saved under the old name is no longer found.
            return "ActiveMaskNr";
        }
        #endregion
    }

    /// <summary>
    /// A list of minimal Masks. The Masks of this list just contain Data 
    /// filled from a DataRow of a DataSet containing columns Nr, Adapt, 
    /// Cutter, Bore, Sort, SpinDir, Keyword.
    /// </summary>
    [ComVisible(false)] 
    public class MaskBaseList : WTDataBoundList<MaskBase>
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public MaskBaseList(WTDataProvider wtdp = null) : base(wtdp) { }
    }

    /// <summary>
    /// A list of Masks.
    /// </summary>
    [ComVisible(false)] 
    public class MaskList : WTDataBoundList<Mask>
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public MaskList(WTDataProvider wtdp) : base(wtdp) { }
    }
}
