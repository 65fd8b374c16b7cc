/*
 * Entity contract exposing id, number, owner number, data provider and table.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	public interface IHasOwner
	{
		int ID { get; set; }
		int NrAsInt { get; set; }
		short OwnerNr { get; set; }
		WTDataProvider WTDP { get; set; }
		string TableName { get; }
	}
}
