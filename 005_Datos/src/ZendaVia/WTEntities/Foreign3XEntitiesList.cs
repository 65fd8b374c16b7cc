using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	//use this for N:M mapping table having 3 fields as foreign keys
	public abstract class Foreign3XEntitiesList<T> : Foreign2XEntitiesList<T>
		where T : WTEntity, new()
	{
		//>Instance--------------------------------------------
		protected int ParentId3;

		public Foreign3XEntitiesList(WTDataProvider wtdp, int parentId, int parentId2, int parentId3)
			: base(wtdp, parentId, parentId2)
		{
			ParentId3 = parentId3;
		}

		//for internal use by descendants: instantly set values & reload
		public virtual void Load(int pId1, int pId2, int pId3)
		{
			// Set before the chained Load, which reloads at once; every key must already hold its
			// new value.
			this.ParentId3 = pId3;
			base.Load(pId1, pId2);
		}
	}
}
