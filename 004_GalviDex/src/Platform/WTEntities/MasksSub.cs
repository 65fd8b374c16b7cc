using System.Data;
using System.Runtime.InteropServices;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Description of MasksSub.
    /// </summary>
    [DBTable("MasksSub", "ID", KeyName = "Nr")]
    [ComVisible(false)] 
    public class MasksSub : WTDataBoundWithNumNoAutoKey, IUpdatableFromCat
    {
        /// <summary>
        /// The two named values of MasksSubCode. Compare against these constants instead of
        /// repeating the literals.
        /// </summary>
        public const string MaskSubCode_NONE = "00";
        public const string MaskSubCode_SOME = "99";
        
        /// <summary>
        /// Record ID.
        /// </summary>
        [DBFieldShort(Autonumber = true)]
        public short Nr { get; set; }
        /// <summary>
        /// Ownership to Mask.
        /// </summary>
        [DBFieldShort]
        public short MaskNr { get; set; }
        /// <summary>
        /// Mask code for exceptions.
        /// </summary>
        [DBFieldString(DefaultValue=null)]
        public string MasksSubCode { get; set; }
        /// <summary>
        /// Bitmap of MasksSub without enclosing borders.
        /// </summary>
        [DBFieldBLOB(DefaultValue=null)]
        public byte[] MasksSubPic { get; set; }
        
        /// <summary>
        /// Constructor for non-existing instance.
        /// </summary>
        public MasksSub() { } 
        
        /// <summary>
        /// Constructor for an existing instance. You still have to call FillData() to load the data.
        /// </summary>
        /// <param name="_wtdp">A WTDataProvider object.</param>
        /// <param name="_activeNr">Nr of the entity to create.</param>
        public MasksSub(WTDataProvider _wtdp, int _activeNr) : base(_wtdp)
        {
            // The key is a short, so a number above 32767 does not survive the cast. Only the low
            // 16 bits are kept.
            Nr = (short)_activeNr;
        }

        /// <inheritdoc/>
        public override void FillDataFromSource(DataRow dr)
        {
            // Nr is read only here and not in ReplaceDataFromCatalog. Replacing data from a
            // catalog row therefore keeps the record's own key.
            Nr = WTDataProvider.GetFieldValue<short>(dr, "Nr");
            ReplaceDataFromCatalog(dr);
        }


        #region IUpdatableFromCat

        /// <inheritdoc/>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // The key value is cast to short by the constructor, so it must lie in the short
            // range.
            return new MasksSub(wtdp, keyvalue);
        }

        /// <inheritdoc/>
        public void FillDataFromCatalog(DataRow dr)
        {
            FillDataFromSource(dr);
        }

        /// <inheritdoc/>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            // MaskNr links the sub-picture to the Mask with that Nr. Changing it moves the
            // sub-picture to another mask.
            MaskNr = WTDataProvider.GetFieldValue<short>(dr, "MaskNr");
            MasksSubCode = WTDataProvider.GetFieldValue<string>(dr, "MasksSubCode");
            MasksSubPic = WTDataProvider.GetFieldValue<byte[]>(dr, "MasksSubPic");
        }

        #endregion IUpdatableFromCat

    }
}
