/*
 * Extends a ToolDuplo row with job-planning data: the job, the tool-list entry and the next
 * storage place, plus display values taken from the related tool, location, place and job records.
 * FillData loads the row through the base class and then calls SetRelatedData. SetRelatedData
 * needs ToolNr, CurLoc, NextLocationId, NextLocationPlaceId, JobId and ToolListToolNr to be set
 * first. It fetches those records, computes the required tool life and the Fixed flag, and finally
 * prepares the add-on list. RequiredParts and RequiredInserts query per-tool parts for a site on
 * first access and keep the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Entity class for ToolDuplo as a link between Tool and physical duplos.
    /// </summary>
    [ComVisible(false)]
    public class NettoCalcDuplo : ToolDuplo, ICloneable
    {
        #region public and private fields        
        
        public int JobStatus = 0;
        public int AlternativesCount;
        public int AvailableAlternativesCount;

        private RequiredPartsList requiredParts;
        private RequiredPartsList requiredInserts;
        
        #endregion

        #region additional persistent fields

        public int NextLocationId { get; set; } = 0;
        public int NextLocationPlaceId { get; set; } = 0;
        public int JobId { get; set; } = 0;
        public int ToolListToolNr { get; set; } = 0;

        #endregion

        #region calculated properties

        public string Descript { get; private set; }

        public byte[] Drawing { get; private set; }

        public string Sort { get; private set; }

        public int Size { get; private set; }
        
        public TimeSpan OrgToolLife { get; private set; }

        public string CurLocationName { get; private set; }

        public string NextLocationName { get; private set; }

        public int NextLocationPlaceDim1 { get; private set; }

        public int NextLocationPlaceDim2 { get; private set; }

        public int NextLocationPlaceDim3 { get; private set; }
        
        public short? DisassemblyState { get; set; }
        
        public int DActionId { get; set; }

        public int? RebuildToolNr { get; set; }

        public int? RebuildDuploNr { get; set; }

        public NettoCalcDuplo ReplacedDuplo { get; set; }

        public DuploRelationType RelationType { get; set; }
        
        public bool Fixed { get; private set; }
        
        public List<AlternativeTool> AlternativeTools { get; set; }

        /// <summary>
        /// Shows the available alternatives followed by the total in brackets; for example 2
        /// available out of 5 gives "2 (5)".
        /// </summary>
        public string AlternativeCounterString => $"{AvailableAlternativesCount} ({AlternativesCount})";

        public float RequiredToolLife { get; set; }
        
        public string RequiredToolLifeString
        {
            // A duplo with no tool-list entry has no requirement, so it shows a dash. Otherwise
            // the fraction is formatted as a whole percent in the current culture, for example
            // 0.25 as 25 percent.
            get => ToolListToolNr == 0 ? "-" : RequiredToolLife.ToString("P0", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// This value is not clamped: with ToolLife 0.8 and RequiredToolLife 0.95 the result is
        /// -0.15, so a negative value means the requirement is larger than the life that is left.
        /// </summary>
        public float RemainingToolLife => ToolLife - RequiredToolLife;

        public float? OriginalToolLife { get; set; }

        public NettoCalcJobAddOnList AdditionalAddOnList { get; set; }
        #endregion
        
        public int? SiblingToolListToolNr { get; set; }
        #region methods

        public override string ToString()
        {
            string originStatesString = $"OS={GetOriginStatesString(OriginState)}, DS={GetOriginStatesString(DisassemblyState)}";
            return $"{GetType().Name}({ID}): JobId={JobId}, ToolNr='{ToolNr}', DuploNr={DuploNr}, {(DAction)DActionId}, {originStatesString}";
        }

        /// <summary>
        /// Puts a minus in front of negative states and shows the absolute value as its
        /// OriginStates name when that name is defined, otherwise as a plain number. Null is
        /// treated as 0, so it gets no sign.
        /// </summary>
        private static string GetOriginStatesString(short? state)
        {
            var sign = state < 0 ? "-" : "";
            var absState = Math.Abs(state ?? 0);
            return sign + (Enum.IsDefined(typeof(OriginStates), absState) ? ((OriginStates)absState).ToString() : absState.ToString());
        }

        public NettoCalcDuplo() : base() { }

        public NettoCalcDuplo(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }
        
        public NettoCalcDuplo(ToolDuplo baseToBeCopied) : this()
        {
            // Copies every readable property of the source that has a writable counterpart of the
            // same name here. The copy goes through the setters, so their side effects also run
            // for the copy, such as loading the tool for ToolNr or recording the first duplo
            // number.
            baseToBeCopied.GetType().GetProperties().ToList().ForEach(prop => { if (this.GetType().GetProperty(prop.Name).CanWrite) this.GetType().GetProperty(prop.Name).SetValue(this, prop.GetValue(baseToBeCopied, null), null); });
        }
        
        public NettoCalcDuplo(NettoCalcDuplo source) : this()
        {
            // Same reflection copy for a NettoCalcDuplo source, so its extra settable properties
            // such as JobId, DActionId and AlternativeTools are carried over as well, with
            // reference values shared.
            source.GetType().GetProperties().ToList().ForEach(prop => { if (this.GetType().GetProperty(prop.Name).CanWrite) this.GetType().GetProperty(prop.Name).SetValue(this, prop.GetValue(source, null), null); });
        }

        public void SetRelatedData()
        {
            Tool_allData tool = new Tool_allData(WTDP, ToolNr);
            tool.FillData(true);
            Descript = tool.Descript;
            Drawing = tool.Drawing;
            Sort = tool.Sort;
            Size = (int)tool.Size;
            OrgToolLife = tool.ToolLife;

            Location loc = new Location(WTDP, CurLoc);
            loc.FillData(true);
            CurLocationName = loc.Name;

            Location nextLoc = new Location(WTDP, NextLocationId);
            nextLoc.FillData(true);
            NextLocationName = nextLoc.Name;

            LocationPlace nextPlace = new LocationPlace(WTDP, NextLocationPlaceId);
            nextPlace.FillData(true);
            NextLocationPlaceDim1 = nextPlace.Dim1;
            NextLocationPlaceDim2 = nextPlace.Dim2;
            NextLocationPlaceDim3 = nextPlace.Dim3;

            Job job = new Job(WTDP, JobId);
            job.FillData(true);
            JobStatus = job.Status;

            ToolListToolExt toolListToolExt = new ToolListToolExt(WTDP, ToolListToolNr);
            toolListToolExt.FillData(true);
            // The per-unit tool life is scaled by the job quantity, with 0 treated as 1; for
            // example 0.05 per unit and a quantity of 4 gives 0.2.
            RequiredToolLife = toolListToolExt.RequiredToolLife * (job.Qty == 0 ? 1 : job.Qty);

            // The duplo is Fixed when the next place's default tool is this tool and the place's
            // default duplo is either unset (0) or exactly this duplo.
            Fixed = nextPlace.DefTool == ToolNr && (nextPlace.DefDuploNr == 0 || nextPlace.DefDuploNr == DuploNr);

            SetAddOnList();
        }

        private void SetAddOnList()
        {
            // The list is bound to JobId and ToolNr only when it is first created; later calls
            // reuse it unchanged.
            if (AdditionalAddOnList == null) AdditionalAddOnList = new NettoCalcJobAddOnList(WTDP, JobId, ToolNr);
            // Possible add-ons are loaded only for a duplo that has a tool-list entry and an empty
            // list. A duplo without such an entry has its list emptied.
            if (ToolListToolNr != 0 && !AdditionalAddOnList.Any())
            {
                AdditionalAddOnList.LoadPossibleAddOns(true);
            }
            else if (ToolListToolNr == 0 && AdditionalAddOnList.Any())
            {
                AdditionalAddOnList.Clear();
            }
        }

        public override void FillData(bool beQuiet = false)
        {
            base.FillData();
            SetRelatedData();
        }

        #region ICloneable interface methods

        public object Clone()
        {
            // This is a shallow copy: reference members such as ReplacedDuplo, AlternativeTools,
            // the add-on list and the cached part lists are shared with the original.
            return MemberwiseClone();
        }

        #endregion
        #endregion

        #region additional entities as list/DB view

        public RequiredPartsList RequiredParts
        {
            get
            {
                // The list is queried once and cached; later reads return the same list even if
                // ToolNr changes.
                return requiredParts
                    ?? (requiredParts = GetRequiredPartsList("Parts.MeasurePoint = 0 AND Parts.UActiv <> 0", ToolNr));
            }
        }
        public RequiredPartsList RequiredInserts
        {
            get
            {
                return requiredInserts
                    ?? (requiredInserts = GetRequiredPartsList("Parts.Cutter <> 0 AND Parts.NameGiving = 0", ToolNr));
            }
        }

        private static RequiredPartsList GetRequiredPartsList(string whereClause, int toolNr, int? siteNr = null)
        {
            // Sums ToolParts.Nbr per part of the tool and joins the site stock. The UNION adds a
            // row with zero stock for parts that have no SiteParts entry at that site, so those
            // parts still appear. Without siteNr the current site is used, and the query runs on
            // the default provider instance rather than on this entity's provider.
            string sql = "SELECT ToolParts.PartId, SUM(ToolParts.Nbr) AS Required, Parts.Descript, Stock, Available "
                   + "FROM (ToolParts INNER JOIN Parts ON Parts.Id = ToolParts.PartId) INNER JOIN "
                   + $"(SELECT SiteParts.PartId, SiteParts.Stock, SiteParts.Available FROM SiteParts WHERE SiteParts.SiteNr = {siteNr ?? Site.CurrentNr} "
                   + "UNION "
                   + $"SELECT Parts.Id, 0, 0 FROM Parts WHERE Id NOT IN (SELECT PartId FROM SiteParts WHERE SiteParts.SiteNr={siteNr ?? Site.CurrentNr}) "
                   + ") AS FSP ON FSP.PartId = Parts.Id "
                   + $"WHERE {whereClause} AND ToolParts.ToolNr = {toolNr} "
                   + "GROUP BY ToolParts.PartId, Descript, Stock, Available";

            return new RequiredPartsList().Load(WTDataProvider.GetDefaultInstance().OpenDataTable(sql));
        }
        #endregion
    }
}
