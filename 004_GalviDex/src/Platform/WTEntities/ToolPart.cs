/*
 * Represents one part mounted in a tool, together with the lists that load such parts. Each list
 * runs its own SQL and maps the result columns onto ToolPart's DB-field properties, so column
 * aliases in a query must match property names. ToolPartList and UsedToolPartList instead map with
 * ToolPartBase's metadata. They then copy a few extra columns by hand, including a prebuilt
 * PartData that carries the NameGiving and Cutter flags. Weight, ActualPrice, Price and Place are
 * computed on each read, from the loaded fields and from the part's site records; those records
 * are loaded lazily per PartID and filtered to the current site.
 */
namespace GalviDex.Platform.WTEntities
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Runtime.InteropServices;

    using GalviDex.Base;
    using GalviDex.Platform.NC;

    /// <summary>
    /// The nested ToolPartMetaDescriptor named here decides which columns are written on update and
    /// insert. Only ToolParts columns are written, never the Parts columns mapped below.
    /// </summary>
    [DBMetaDescriptor(typeof(ToolPartMetaDescriptor))]
    [ComVisible(false)]
    public class ToolPart : ToolPartBase
    {
        /// <summary>
        /// Created once and reused; the SiteParts getter reloads it whenever PartID no longer
        /// matches the PartID it was loaded for.
        /// </summary>
        private SitePartsList _SiteParts;
        /// <summary>
        /// Either preset by a list loader from the query row, or loaded on first read of Part.
        /// </summary>
        private PartData _Part;
        
        // attantion: Don't use AppUserSelections in heritance in this class! 
        AppUserSelections AUS = AppUserSelections.GetInstance();

        public ToolPart()
            : base()
        {
        }

        public ToolPart(WTDataProvider wtdp)
            : base(wtdp)
        {
        }
        
        /// <summary>
        /// Always throws, so a ToolPart cannot load itself by key; its data only arrives through
        /// the list queries below.
        /// </summary>
        public override void FillData(bool beQuiet = false)
        {
            throw new NotImplementedException("Filled from list only, to  implement - override FillFromDataSource");
        }

        #region data properties

        // by ToolsListQuery
        [DBFieldString(DefaultValue = null)]
        public string Owner { get; set; }

        // by ToolsListQuery
        [DBFieldInt(DefaultValue = null)]
        public int? UNr { get; set; }

        [DBFieldString]
        public string MID { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string Descript { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string Sort { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string Design { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string UID { get; set; }

        // by ToolsListQuery, but! if Part='' then NonMetric=TRUE
        [DBFieldBool(DefaultValue = false)]
        public bool NonMetric { get; set; }

        // by ToolsListQuery, but! ZInfluence = 0.0 for Cutter parts
        [DBFieldFloat]
        public float ZInfluence { get; set; }

        // by ToolsListQuery
        [DBFieldShort(DefaultValue = null)]
        public short OwnerNr { get; set; }

        // by ToolsListQuery, but. There are PartWeight is ? - to show #Error in GUI
        [DBFieldFloat]
        public float PRTWeight { get; set; }

        // by ToolsListQuery
        [DBFieldFloat]
        public float OPrice { get; set; }

        #endregion        

        #region properties that calculated from dependent data

        // by ToolsListQuery
        public float Weight
        {
            // For example, Nbr 3 and PRTWeight 0.25 give 0.75.
            get { return Nbr * PRTWeight; }
        }

        public float ActualPrice
        {
            get
            { 
                // A part with a nonzero OwnerNr is priced from its own OPrice. Otherwise it takes
                // the current site's price, e.g. Nbr 2 with OPrice 5 gives 10.
                if (OwnerNr != 0)
                    return Nbr * OPrice;

                return Nbr * Price; 
            }
        }

        public float Price
        {
            get
            {
                // No site record for the current site means a price of 0, and likewise an empty
                // Place.
                if (currentSitePart != null)
                    return currentSitePart.Price;
                return 0f;
            }
        }

        public string Place
        {
            get
            {
                if (currentSitePart != null)
                    return currentSitePart.Place;
                return "";
            }
        }

        private SitePart currentSitePart
        {
            // Takes the first record whose SiteNr equals Site.CurrentNr and that has PSUsed set;
            // later matches are ignored.
            get { return SiteParts.FirstOrDefault(sp => (sp.SiteNr == Site.CurrentNr) && sp.PSUsed); }
        }

        private SitePartsList SiteParts
        {
            get
            {
                // The list starts with PartID 0 and is loaded on first access.
                if (_SiteParts == null)
                    _SiteParts = new SitePartsList(WTDP, 0);
                // This comparison reloads the site records when PartID changes, so a reused entity
                // never shows another part's prices.
                if (PartID != _SiteParts.PartID)
                    _SiteParts.Load(PartID);
                return _SiteParts;
            }
        }        
        #endregion

        #region data properties
        
        [DBFieldBool]
        public bool AddOn { get; set; }

        [DBFieldShort(DefaultValue=(short)1)]
        public short Following { get; set; }

        [DBFieldShort]
        public short ArcInfluence { get; set; }

        [DBFieldBool]
        public bool Coolent { get; set; }

        [DBFieldFloat]
        public float XInfluence { get; set; }
        #endregion

        public PartData Part
        {
            get 
            {
                // A loader may already have set _Part with only the flags from its query row; only
                // when it is still null is the full record read and filled quietly.
                if (_Part == null)
                {
                    _Part = new PartData(WTDP, PartID);
                    _Part.FillData(true);
                }
                return _Part;
            }
            set { _Part = value; }
        }

        public bool IsInsert
        {
            // True for a part flagged Cutter but not NameGiving. When the list preset Part, this
            // is answered from the query row without a database read.
            get { return ((!Part.NameGiving) && Part.Cutter); }
        }

        #region data properties

        /// <summary>
        /// These M and C groups, each with a mode and a size or min/max, are selected from Parts by
        /// BindingToolPartList's query.
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int? MatchM1 { get; set; } // default null

        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchMMode1 { get; set; } // default 1 

        [DBFieldFloat]
        public float MatchSize1 { get; set; } // default 0

        [DBFieldInt(DefaultValue = null)]
        public int? MatchC1 { get; set; } // default null

        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode1 { get; set; } // default 1

        [DBFieldFloat]
        public float MatchCMin1 { get; set; }  // default 0

        [DBFieldFloat]
        public float MatchCMax1 { get; set; }  // default 0

        [DBFieldInt(DefaultValue = null)]
        public int? MatchC2 { get; set; } // default null

        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode2 { get; set; } // default 1

        [DBFieldFloat]
        public float MatchCMin2 { get; set; } // default 0

        [DBFieldFloat]
        public float MatchCMax2 { get; set; } // default 0

        [DBFieldInt(DefaultValue = null)]
        public int? MatchC3 { get; set; } // default null

        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode3 { get; set; } // default 1

        [DBFieldFloat]
        public float MatchCMin3 { get; set; } // default 0

        [DBFieldFloat]
        public float MatchCMax3 { get; set; } // default 0

        #endregion

        public override string ToString()
        {
            // Prefixes the base description with OwnerNr, UNr and MID.
            return string.Format("{0}: OwnerNr={1}, UNr={2}, MID='{3}'", base.ToString(), OwnerNr, UNr, MID);
        }

        #region Nested class ToolPartMetaDescriptor

        /// <summary>
        /// Restricts writes to the per-tool columns of ToolParts.
        /// </summary>
        private class ToolPartMetaDescriptor : WTDataBoundWithCompoundKeyMetaDescriptor
        {
            public ToolPartMetaDescriptor(WTDataProvider wtdp)
                : base(wtdp) { }

            // Hack: "PartID" key-field gets first in list and form update

            protected internal override string GetUpdateFieldsList()
            {
                // Nbr, How and the Adj values are the per-tool settings; the descriptive columns
                // come from Parts and are never part of this list.
                return "PartID, Nbr, How, AdjDMVal, AdjZVal, AdjArcVal, AdjXVal";
            }

            protected internal override string GetInsertFieldsAsString()
            {
                // Pos and ToolNr place the part in a tool, so they are written only when the row
                // is created.
                return this.GetUpdateFieldsList() + ", Pos, ToolNr";
            }
            #endregion
        }
    }

    [ComVisible(false)]
    public class BindingToolPartList : WTDataBoundList<ToolPart>
    {
        /// <summary>
        /// Restricts the query to the parts of this one tool.
        /// </summary>
        private readonly int toolNr;

        public BindingToolPartList(WTDataProvider wtdp, int toolNr)
            : base(wtdp)
        {
            this.toolNr = toolNr;
        }

        /// <summary>
        /// Parts inner-joined to ToolParts, then right-joined to Tools and Owner, so a part with no
        /// owner row still appears with a null Owner. The aliases Owner and PRTWeight line up with
        /// the property names. Rows come in Pos order.
        /// </summary>
        protected override string GetQuery()
        {
            return

            "SELECT Tools.Nr, ToolParts.ToolNr, ToolParts.PartID, ToolParts.Pos, ToolParts.Nbr, ToolParts.AdjXVal, ToolParts.AdjZVal, " +
            "ToolParts.AdjDMVal, ToolParts.AdjArcVal, Parts.Sort, Parts.Design, Parts.Descript, ToolParts.How, Parts.UNr, Parts.MID, " +
            "Parts.UID, Parts.NonMetric, Parts.ZInfluence, Parts.OwnerNr, Owner.OName AS Owner, Parts.Weight AS PRTWeight, Parts.OPrice, " +
            "Tools.Weight, Tools.Price AS ToolPrice, Parts.AddOn, Parts.MeasurePoint, Parts.Following, Parts.ArcInfluence, Parts.Coolent, " +
            "Parts.XInfluence, Parts.MatchM1, Parts.MatchMMode1, Parts.MatchSize1, Parts.MatchC1, Parts.MatchCMode1, Parts.MatchCMin1, Parts.MatchCMax1, " +
            "Parts.MatchC2, Parts.MatchCMode2, Parts.MatchCMin2, Parts.MatchCMax2, Parts.MatchC3, Parts.MatchCMode3, Parts.MatchCMin3, Parts.MatchCMax3 " +
            "FROM Owner RIGHT JOIN (Tools RIGHT JOIN (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) ON Tools.Nr = ToolParts.ToolNr) " +
            "ON Owner.Nr = Parts.OwnerNr WHERE Tools.Nr=" + toolNr + " ORDER BY Tools.Nr, ToolParts.Pos;";
        }
    }

    [ComVisible(false)]
    public class ToolPartList : WTDataBoundList<ToolPart>
    {
        /// <summary>
        /// Stays 0 with the single-argument constructor, so the query then asks for ToolNr = 0.
        /// </summary>
        private readonly int toolNr;

        public ToolPartList(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public ToolPartList(WTDataProvider wtdp, int toolNr)
            : base(wtdp)
        {
            this.toolNr = toolNr;
        }

        /// <summary>
        /// Add-on and measure-point parts are left out; MID, Descript, Namegiving and Cutter are
        /// taken along for LoadDataRow.
        /// </summary>
        protected override string GetQuery()
        {
            return
                "SELECT ToolParts.*, Parts.MID, Parts.Descript, Parts.Namegiving, Parts.Cutter FROM Parts INNER JOIN ToolParts ON ToolParts.PartID = Parts.ID " + 
                string.Format("WHERE ToolParts.ToolNr = {0} ", this.toolNr) +
                "AND AddOn = 0  AND MeasurePoint = 0 " +
                "ORDER BY ToolNr, Pos;";
        }

        /// <summary>
        /// With ToolPartBase's metadata the base loader maps only the base columns. This is needed
        /// because ToolPart's fields such as Owner or the Match values are not in this query's
        /// columns.
        /// </summary>
        protected override void LoadDataRow(DataRow dr, WTDataBound entity)
        {
            entity.DBMeta = WTDataBound.GetDBMeta(typeof (ToolPartBase));
            // The extra columns are copied by hand, and Part is preset so IsInsert works without
            // loading the part.
            base.LoadDataRow(dr, (ToolPartBase)entity);

            ((ToolPart)entity).MID = dr.Field<string>("MID");
            ((ToolPart)entity).Descript = dr.Field<string>("Descript");
            ((ToolPart)entity).Part = new PartData(null, dr.Field<int>("PartID")) { NameGiving = dr.Field<bool>("Namegiving"), Cutter = dr.Field<bool>("Cutter") };
        }
    }

    /// <summary>
    /// Lists the parts of every tool that shares at least one part with the master tool, the master
    /// itself included.
    /// </summary>
    [ComVisible(false)]
    public class UsedToolPartList : WTDataBoundList<ToolPart>
    {
        private readonly int masterToolNr;

        public UsedToolPartList(WTDataProvider wtdp, int masterToolNr)
            : base(wtdp)
        {
            this.masterToolNr = masterToolNr;
        }

        /// <summary>
        /// The nested IN selects first collect the master tool's part IDs, then every tool using
        /// any of them. Add-ons and measure points are excluded. Rows are ordered by tool and then
        /// position.
        /// </summary>
        protected override string GetQuery()
        {
            return
                "SELECT ToolParts.*, Parts.AddOn, Parts.MeasurePoint, Parts.Namegiving, Parts.Cutter FROM Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID" +
                string.Format(" WHERE AddOn=0 AND MeasurePoint=0 AND ToolNr IN (SELECT ToolNr FROM ToolParts WHERE PartID IN(SELECT PartID FROM ToolParts WHERE ToolNr = {0}))", this.masterToolNr) +
                " ORDER BY ToolNr, Pos;";
        }

        /// <summary>
        /// Same mapping as ToolPartList, but AddOn and MeasurePoint are carried over as well.
        /// </summary>
        protected override void LoadDataRow(DataRow dr, WTDataBound entity)
        {
            entity.DBMeta = WTDataBound.GetDBMeta(typeof(ToolPartBase));
            base.LoadDataRow(dr, (ToolPartBase)entity);
            ((ToolPart)entity).AddOn = dr.Field<bool>("AddOn");            
            ((ToolPart)entity).Part = new PartData(null, dr.Field<int>("PartID")) { NameGiving = dr.Field<bool>("Namegiving"), Cutter = dr.Field<bool>("Cutter"), MeasurePoint = dr.Field<bool>("MeasurePoint") };
        }
    }
}
