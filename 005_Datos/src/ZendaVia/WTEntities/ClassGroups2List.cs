/*
 * The ClassGroup2 rows of one ClassGroup1, sorted by name. The parent number passed in becomes
 * ParentId, which ClassGroup1.CG2List compares with its Nr to decide whether to reload;
 * Convert.ToInt32 throws for values outside the int range.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	public class ClassGroups2List : ForeignEntitiesList<ClassGroup2>
	{
        public ClassGroups2List(WTDataProvider wtdp, long classGroup1Nr)
            : base(wtdp, Convert.ToInt32(classGroup1Nr))
        { }

        protected override string GetQuery()
        {
            return  string.Format("SELECT Nr, Name, ClassGroup1Nr FROM {0} WHERE (ClassGroup1Nr={1}) ORDER BY Name;", 
                        new ClassGroup2().GetTableName(), 
                        ParentId);
        }        
    }
}
