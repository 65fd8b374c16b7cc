/*
 * Loads every NCObjectVerbs row in key order, selecting the mapped fields plus the key. The field
 * list and key come from a fresh item instance; FROM and ORDER BY name NCObjectVerbs directly.
 */
using System;

namespace Datos.ZendaVia.WTEntities
{
    public class NCObjectVerbsAll : EntitiesList<NCObjectVerb>
	{
        public NCObjectVerbsAll(Datos.WTNT.Util.WTDataProvider wtdp)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            WTEntity dbf = GetItemInstance();
            // {0} is the entity's table name and only qualifies the key column, so the query
            // relies on that table being NCObjectVerbs.
            return String.Format("SELECT {1}, {0}.{2} FROM NCObjectVerbs ORDER BY NCObjectVerbs.Nr", dbf.TableName, dbf.DBMeta.GetFieldsAsString(), dbf.KeyName);
        }
    }
}
