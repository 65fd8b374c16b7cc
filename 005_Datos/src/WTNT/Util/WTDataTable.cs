using System;
using System.Data;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// A table of entity rows that gives back the entity of a row.
    /// </summary>
    public abstract class WTDataTableBase : DataTable
    {
        public abstract WTDataBound GetWTDataBoundInstance(DataRow row);
    }

    /// <summary>
    /// The rows of all entities of type T (their select-all query); each row gives its entity.
    /// </summary>
    public class WTDataTable<T> : WTDataTableBase where T : WTDataBound, new()
    {
        public WTDataTable(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        public WTDataProvider WTDP { get; private set; }

        private T NewItem()
        {
            T item = new T();
            item.WTDP = WTDP;
            return item;
        }

        /// <summary>
        /// Replaces the rows with the entities' rows from the database.
        /// </summary>
        public void Load()
        {
            Clear();
            Merge(WTDP.OpenDataTable(NewItem().GetSelectAllQuery()), false, MissingSchemaAction.Add);
        }

        public override WTDataBound GetWTDataBoundInstance(DataRow row)
        {
            T item = NewItem();
            item.FillDataFromWTDataSet(row);
            string key = item.GetKeyName();
            if (row.Table.Columns.Contains(key) && row[key] != DBNull.Value)
            {
                object current = item.GetFieldOrPropertyValueByName(key);
                item.SetFieldOrPropertyValueByName(key, current == null ? row[key] : Convert.ChangeType(row[key], current.GetType()));
            }
            item.Changed = false;
            return item;
        }
    }
}
