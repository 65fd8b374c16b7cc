using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using GalviDex.Base;

// The pieces of the netto calculation that the files name and the repository lacks: the tool with
// all its data, the booking counts of a part, the add-ons a job's tool can take, and the enums
// shown in a duplo's text.
namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// A tool with the data the netto calculation shows; its life is a duration (seconds column).
    /// </summary>
    [DBTable("Tools", "Nr")]
    [ComVisible(false)]
    public class Tool_allData : WTEntity
    {
        [DBFieldString]
        public string Descript { get; set; }
        [DBFieldBLOB(DefaultValue = null)]
        public byte[] Drawing { get; set; }
        [DBFieldString]
        public string Sort { get; set; }
        [DBFieldFloat]
        public float Size { get; set; }
        [DBFieldTimeSpan]
        public TimeSpan ToolLife { get; set; }

        public Tool_allData() { }
        public Tool_allData(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }
    }

    /// <summary>Stock, availability and ordered count of a part at a site.</summary>
    [ComVisible(false)]
    public class BookingInfoBase
    {
        public short Stock { get; set; }
        public short Available { get; set; }
        public int Ordered { get; set; }
    }

    /// <summary>
    /// The add-on parts a tool of a job can take (its tool parts flagged AddOn).
    /// </summary>
    [ComVisible(false)]
    public class NettoCalcJobAddOnList : WTDataBoundList<ToolPart>
    {
        public int JobId { get; }
        public int ToolNr { get; }

        public NettoCalcJobAddOnList(WTDataProvider wtdp, int jobId, int toolNr) : base(wtdp)
        {
            JobId = jobId;
            ToolNr = toolNr;
        }

        protected override string GetQuery()
        {
            return "SELECT ToolParts.* FROM ToolParts INNER JOIN Parts ON Parts.ID = ToolParts.PartID WHERE Parts.AddOn <> 0 AND ToolParts.ToolNr = @ToolNr ORDER BY Pos;";
        }

        protected override QueryParametersDefinition[] GetQueryParameters()
        {
            return new[] { new QueryParametersDefinition("@ToolNr", System.Data.OleDb.OleDbType.Integer, 0, ToolNr) };
        }

        protected override void LoadDataRow(DataRow dr, WTDataBound entity)
        {
            entity.DBMeta = WTDataBound.GetDBMeta(typeof(ToolPartBase));
            base.LoadDataRow(dr, entity);
        }

        /// <summary>Loads the add-ons; replace drops those loaded before.</summary>
        public void LoadPossibleAddOns(bool replace)
        {
            if (replace)
                Clear();
            Load();
        }
    }

    /// <summary>Another tool that can stand in for a duplo's tool.</summary>
    [ComVisible(false)]
    public class AlternativeTool
    {
    }

    /// <summary>How a duplo of the calculation relates to the job's tool-list entry.</summary>
    [ComVisible(false)]
    public enum DuploRelationType
    {
        None
    }

    /// <summary>The action planned for a duplo (shown by number where unnamed).</summary>
    [ComVisible(false)]
    public enum DAction
    {
        None
    }

    /// <summary>Where a duplo came from (shown by number where unnamed; negative: undone).</summary>
    [ComVisible(false)]
    public enum OriginStates
    {
        None
    }
}

namespace GalviDex.Base
{
    public static class DataRowExtensions
    {
        /// <summary>The column value as T: NULL gives default(T), other numeric widths are converted.</summary>
        public static T FValue<T>(this DataRow row, string column)
        {
            object value = row[column];
            if (value == null || value == DBNull.Value)
                return default(T);
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, type);
        }
    }
}
