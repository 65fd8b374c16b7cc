/*
 * Contract for an entity that carries a settable parent id.
 */
namespace Datos.ZendaVia.WTEntities
{
	public interface IValueDependent {
		int ParentId { get; set; }
	}
}
