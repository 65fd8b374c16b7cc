using System.Collections.Generic;
using System.Data;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// A list of entities of one type, loaded from the database by GetQuery (all rows of the
    /// item's table unless overridden).
    /// </summary>
    public class WTDataBoundList<T> : List<T> where T : WTDataBound, new()
    {
        public WTDataBoundList() : this(null) { }

        public WTDataBoundList(WTDataProvider wtdp)
        {
            // No provider given: the application's.
            WTDP = wtdp ?? WTDataProvider.GetInstance();
        }

        public virtual WTDataProvider WTDP { get; set; }

        public string ItemKeyName
        {
            get { return GetItemKeyName(); }
        }

        public string ItemTableName
        {
            get { return new T().GetTableName(); }
        }

        public WTDataBoundMetaDescriptor ItemDBMeta
        {
            get { return new T().DBMeta; }
        }

        public virtual string GetItemKeyName()
        {
            return new T().GetKeyName();
        }

        public virtual T GetItemInstance()
        {
            T item = new T();
            item.WTDP = WTDP;
            return item;
        }

        protected virtual string GetQuery()
        {
            return GetItemInstance().GetSelectAllQuery();
        }

        /// <summary>The values of GetQuery's placeholders, in their order.</summary>
        protected virtual QueryParametersDefinition[] GetQueryParameters()
        {
            return new QueryParametersDefinition[0];
        }

        public virtual void Load()
        {
            Clear();
            using (WTDataSet wtds = WTDP.OpenDataset(GetQuery(), GetQueryParameters()))
            {
                foreach (DataRow dr in wtds.GetDefaultTable().Rows)
                {
                    T item = GetItemInstance();
                    LoadDataRow(dr, item);
                    Add(item);
                }
            }
            DefaultSort();
        }

        /// <summary>
        /// An entity's key (Nr) is not selectable: it is read from the key column, as
        /// EntitiesList does, so a loaded item can be updated and removed.
        /// </summary>
        protected virtual void LoadDataRow(DataRow dr, WTDataBound entity)
        {
            entity.FillDataFromWTDataSet(dr);
            var item = entity as Datos.ZendaVia.WTEntities.WTEntity;
            if (item != null && dr.Table.Columns.Contains(item.KeyName))
                item.Nr = WTDataProvider.GetFieldValueAsLong(dr, item.KeyName);
            entity.Changed = false;
        }

        public virtual void DefaultSort() { }

        public virtual void DBAdd(T item)
        {
            Add(item);
            item.DBInsert();
        }

        public virtual void DBRemove(T item)
        {
            item.DBDelete();
            Remove(item);
        }

        public virtual void DBRemoveAll()
        {
            foreach (T item in ToArray())
                DBRemove(item);
        }
    }
}
