/*
 * The classes belonging to one ClassGroup2, sorted by name. The parent number becomes ParentId and
 * fills the WHERE clause; ClassGroup2.Classes compares it with its own Nr before reusing the list.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class ClassesList : ForeignEntitiesList<Class>
    {
        public ClassesList(WTDataProvider wtdp, long classGroup2Nr)
            : base(wtdp, Convert.ToInt32(classGroup2Nr))
        { }

        protected override string GetQuery()
        {
            return string.Format("SELECT Nr, Name, Comment, ClassGroup2Nr FROM {0} WHERE (ClassGroup2Nr={1}) ORDER BY Name;",
                new Class().GetTableName(),
                ParentId);
        }
    }
}
