/*
 * Maps one row of the Parts table, keyed by the integer ID, to properties for diameter, arc and Z
 * settings, part flags and info links. It also exposes two cut-data child lists. Each list is
 * created on first access and reloaded whenever its ParentId no longer matches ID. After a reload,
 * every loaded entry gets this part's MaskNr.
 */
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Parts-Elementklasse. ID ist als INT-Feld implementiert
    /// </summary>
    [DBTable("Parts", "ID", KeyName = "ID")]
    [ComVisible(false)]
    public class PartData : WTDataBound
    {
        #region Backing Fields

        /// <summary>
        /// Cached child lists, created with parent 0 on first access; they are reused, and reloaded
        /// rather than replaced, when ID changes.
        /// </summary>
        protected PartCutDataList _CutDataList;
        protected PartCutDataList10 _CutDataList10;

        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        public PartData(WTDataProvider wtdp = null, int id = 0)
            : base(wtdp)
        {
            // An ID of 0 is the default when no id is given.
            this.ID = id;
        }

        [DBFieldInt(Copyable = false)]
        public int ID { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string How { get; set; }

        [DBFieldBool]
        public bool NonMetric { get; set; }

        [DBFieldBool]
        public bool AdjDM { get; set; }

        [DBFieldBool]
        public bool DMChange { get; set; }

        [DBFieldBool]
        public bool NameGiving { get; set; }

        [DBFieldBool]
        public bool MeasurePoint { get; set; }

        [DBFieldFloat]
        public float DMC { get; set; }

        [DBFieldFloat]
        public float DMMin { get; set; }

        [DBFieldFloat]
        public float DMMax { get; set; }

        [DBFieldBool]
        public bool AdjArc { get; set; }

        [DBFieldFloat]
        public float CArc { get; set; }

        [DBFieldShort]
        public short ArcInfluence { get; set; }

        [DBFieldFloat]
        public float ZInfluence { get; set; }

        [DBFieldFloat]
        public float XInfluence { get; set; }

        [DBFieldBool]
        public bool AdjZ { get; set; }

        [DBFieldFloat]
        public float ZMax { get; set; }

        [DBFieldFloat]
        public float ZMin { get; set; }

        [DBFieldBool]
        public bool Adapter { get; set; }

        [DBFieldBool]
        public bool Clutch { get; set; }

        [DBFieldBool]
        public bool Cutter { get; set; }

        [DBFieldShort]
        public short MaskNr { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string InfoLink2 { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string InfoLink3 { get; set; }

        /// <summary>
        /// Repeated reads with an unchanged ID return the cached list without querying again.
        /// </summary>
        public PartCutDataList CutDataList
        {
            get
            {
                if (this._CutDataList == null)
                {
                    this._CutDataList = new PartCutDataList(this.WTDP, 0);
                }

                // Any mismatch with the current ID triggers a reload, so changing ID and then
                // reading the property fetches the other part's cut data.
                if (this._CutDataList.ParentId != this.ID)
                {
                    this._CutDataList.Load(this.ID);

                    foreach (PartCutData cutData in this._CutDataList)
                    {
                        // MaskNr is copied only during a reload, so a later change to this part's
                        // MaskNr does not reach entries that are already loaded.
                        cutData.MaskNr = this.MaskNr;
                    }
                }

                return this._CutDataList;
            }
        }

        /// <summary>
        /// Follows the same create, reload-on-ID-change and MaskNr-copy steps as CutDataList, for
        /// the PartCutDataList10 entries.
        /// </summary>
        public PartCutDataList10 CutDataList10
        {
            get
            {
                if (this._CutDataList10 == null)
                {
                    this._CutDataList10 = new PartCutDataList10(this.WTDP, 0);
                }

                if (this._CutDataList10.ParentId != this.ID)
                {
                    this._CutDataList10.Load(this.ID);

                    foreach (PartCutData10 cutData in this._CutDataList10)
                    {
                        cutData.MaskNr = this.MaskNr;
                    }
                }

                return this._CutDataList10;
            }
        }
    }
}
