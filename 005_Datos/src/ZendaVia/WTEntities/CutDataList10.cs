/*
 * Keeps an in-memory list of CutData10 items in step with the CutData table, so each add, remove
 * or clear also inserts or deletes rows.
 */
using System;
using System.Collections.Generic;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class CutDataList10 : ForeignEntitiesList<CutData10>
    {
        /// <summary>
        /// Convert.ToInt32 throws OverflowException for ids outside Int32 range before the base
        /// constructor runs.
        /// </summary>
        public CutDataList10(WTDataProvider wtdp, Int64 toolPartId)
            : base(wtdp, Convert.ToInt32(toolPartId))
        {
        }

        public override void DBAdd(CutData10 cutData)
        {
            this.Add(cutData);
            cutData.DBInsert();
        }

        public override void DBRemove(CutData10 cutData)
        {
            cutData.DBDelete();
            this.Remove(cutData);
        }

        public override void DBRemoveAll()
        {
            // The in-memory list is cleared first, then one parameterized DELETE removes every row
            // whose key column equals ParentId; for ToolNr 7 this runs "... WHERE ToolNr=?" with
            // the value 7.
            this.Clear();
            string query = "DELETE * FROM CutData WHERE " + this.GetItemKeyName() + "=?;";
            string[] paramNames = { this.GetItemKeyName() };
            object[] paramValues = { this.ParentId };
            WTDP.ExecuteNonQuery(query, paramNames, paramValues);
        }
    }

}
