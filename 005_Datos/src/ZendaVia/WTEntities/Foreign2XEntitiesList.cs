/*
 * Extends a parent-keyed entity list with a second filter id that descendant queries can use.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	public abstract class Foreign2XEntitiesList<T> : ForeignEntitiesList<T>
		where T : WTEntity, new()
	{
		//>Instance--------------------------------------------
		protected int ParentId2;

		public Foreign2XEntitiesList(WTDataProvider wtdp, int parentId, int parentId2) : base(wtdp, parentId)
		{
			ParentId2 = parentId2;
		}

		//for internal use by descendants: instantly set values & reload
		public virtual void Load(int pId1, int pId2)
		{
			// The second id is stored before the reload runs, so the query already sees both ids.
			ParentId2 = pId2;
			base.Load(pId1);
		}
	}
}
