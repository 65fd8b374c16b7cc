/*
 * Loads the CutData rows that belong to one tool or one part, in two list flavours built on
 * CutDataList and CutDataList10. Each subclass supplies three hooks: the key column name, a SELECT
 * that filters CutData on that column by ParentId, and a new item already bound to that parent.
 * For the CutDataList10 variants, DBRemoveAll builds its DELETE from the key column name, so the
 * name and the query filter must name the same column.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class ToolCutDataList : CutDataList
    {
        public ToolCutDataList(WTDataProvider wtdp, Int64 toolNr)
            : base(wtdp, toolNr)
        { }

        public override string GetItemKeyName() { return "ToolNr"; }

        protected override String GetQuery()
        {
            return "SELECT CutData.* FROM CutData WHERE (ToolNr=" + ParentId + ");";
        }

        public override CutData GetItemInstance()
        {
            // Convert.ToInt32 narrows ParentId for ToolNr and throws OverflowException if the id
            // is outside Int32 range; part items take ParentId unchanged.
            return new ToolCutData(WTDP) { ToolNr = Convert.ToInt32(ParentId) };
        }
    }

    public class ToolCutDataList10 : CutDataList10
    {
        public ToolCutDataList10(WTDataProvider wtdp, Int64 toolNr)
            : base(wtdp, toolNr)
        { }

        /// <summary>
        /// This name drives the DELETE in CutDataList10.DBRemoveAll, so it must match the column
        /// filtered in GetQuery.
        /// </summary>
        public override string GetItemKeyName() { return "ToolNr"; }

        protected override String GetQuery()
        {
            return "SELECT CutData.* FROM CutData WHERE (ToolNr=" + ParentId + ");";
        }

        public override CutData10 GetItemInstance()
        {
            return new ToolCutData10(WTDP) { ToolNr = Convert.ToInt32(ParentId) };
        }
    }

    public class PartCutDataList : CutDataList
    {
        public PartCutDataList(WTDataProvider wtdp, Int64 partId)
            : base(wtdp, partId)
        { }

        public override string GetItemKeyName() { return "PartId"; }

        protected override String GetQuery()
        {
            // Builds the same SQL shape as the tool queries; for parent 42 it yields "SELECT
            // CutData.* FROM CutData WHERE (PartId=42);".
            return String.Format("SELECT CutData.* FROM CutData WHERE (PartId={0});", ParentId);
        }

        public override CutData GetItemInstance()
        {
            return new PartCutData(WTDP) { PartId = ParentId };
        }
    }

    public class PartCutDataList10 : CutDataList10
    {
        public PartCutDataList10(WTDataProvider wtdp, Int64 partId)
            : base(wtdp, partId)
        { }

        public override string GetItemKeyName() { return "PartId"; }

        protected override String GetQuery()
        {
            return String.Format("SELECT CutData.* FROM CutData WHERE (PartId={0});", ParentId);
        }

        public override CutData10 GetItemInstance()
        {
            return new PartCutData10(WTDP) { PartId = ParentId };
        }
    }
}
