/*
 * Collects the key of each grid row, in row order, and can also write them into the IDListEntry
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;


namespace Datos.ZendaVia
{
    public class ZendaViaUtil
    {
        public static List<object> FillIdList(Datos.WTNT.Util.WTDataProvider wtdp, Datos.WTNT.Controls.WTDataBoundDataGridViewBase dgv, bool loadIntoDB = true)
        {
            var idListEntry = new WTEntities.IDListEntry(wtdp, 0);
            // Clears the table first, even when loadIntoDB is false.
            idListEntry.DBDeleteAll();

            List<object> listIds = new List<object>(dgv.Counter);

            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                // Reads the key from the bound DataRowView column named by ValueMember.
                object curId = (dgvr.DataBoundItem as DataRowView)[dgv.ValueMember];
                listIds.Add(curId);
                
                if (loadIntoDB)
                {
                    // One entity is reused for every insert; the key is converted to int first.
                    idListEntry.ID = Convert.ToInt32(curId);
                    idListEntry.DBInsert();
                }
            }

            return listIds;
        }
    }
}
