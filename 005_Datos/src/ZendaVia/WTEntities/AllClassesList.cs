using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Every class in one list, sorted by name, regardless of its parent group.
    /// </summary>
    public class AllClassesList : EntitiesList<Class>
	{
        public AllClassesList(WTDataProvider wtdp)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            return "SELECT Nr, Name, Comment, ClassGroup2Nr FROM Classes ORDER BY Name;";
        }
    }
}
