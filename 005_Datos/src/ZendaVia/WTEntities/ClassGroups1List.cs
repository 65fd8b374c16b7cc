/*
 * Lists every top-level class group by name; the table name comes from the ClassGroup1 attribute
 * through a throwaway instance.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class ClassGroups1List : EntitiesList<ClassGroup1>
    {
        public ClassGroups1List(WTDataProvider wtdp)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            return string.Format("SELECT Nr, Name FROM {0} ORDER BY Name;", new ClassGroup1().GetTableName());
        }        
    }
}
