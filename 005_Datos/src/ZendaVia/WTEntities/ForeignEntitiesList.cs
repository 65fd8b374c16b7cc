/*
 * Base for entity lists filtered by one parent id; setting the id and reloading are done together.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	public abstract class ForeignEntitiesList<T> : EntitiesList<T>, IValueDependent 
		where T : WTEntity, new()
	{
		public int ParentId { get; set; }

		public ForeignEntitiesList(WTDataProvider wtdp, int parentId) : base(wtdp)
		{
			ParentId = parentId;
		}

		public virtual void Load(int pId)
		{
			ParentId = pId;
			Load();
		}

		public virtual void LoadIfParentChanged(int pId)
		{
			// Reloads only when the id changes: with ParentId 5, passing 5 does nothing and
			// passing 7 reloads.
			if (ParentId != pId) Load(pId);
		}
	}
}
