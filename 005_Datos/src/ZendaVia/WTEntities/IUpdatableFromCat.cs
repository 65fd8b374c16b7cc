/*
 * Lets an entity build its data-bound instance and fill or replace its fields from a catalog
 * DataRow.
 */
using System.Data;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	public interface IUpdatableFromCat {
		WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue);
		void	FillDataFromCatalog(DataRow dr);
		void	ReplaceDataFromCatalog(DataRow dr);
	}
}
