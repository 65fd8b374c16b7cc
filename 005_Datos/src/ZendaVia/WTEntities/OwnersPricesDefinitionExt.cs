using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Definición de moneda, tasas de cambio y precios de los clientes
    /// </summary>
    [DBTable("Owner", KeyName="Nr")]
    public class OwnersPricesDefinitionExt : OwnersPricesDefinition, IUpdatableFromCat
    {
        /// <summary>
        /// Constructor de la clase. Crea un objeto OwnersPricesDefinitionExt a partir de un registro de la tabla "OwnersPricesDefinition"
        /// </summary>
        /// <param name="_wtdp">WTDataProvider asociado a este objeto</param>
        /// <param name="_activeNr">Clave del registro de la tabla "OwnersPricesDefinition"</param>
        public OwnersPricesDefinitionExt(WTDataProvider _wtdp, int _activeNr) : base(_wtdp, _activeNr) { }

        /// <summary>
        /// Se obtiene una versión de sí mismo (this) pero sin cargar datos del objeto.
        /// </summary>
        /// <param name="wtdp">Proveedor de datos asociado</param>
        /// <param name="keyvalue">Clave para apuntar el registro asociado</param>
        /// <returns>Versión de la clase que hizo la llamada</returns>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // Returns a new, unloaded OwnersPricesDefinitionExt rather than the base type, so
            // records created through IUpdatableFromCat get this subclass and its interface
            // implementation.
            return new OwnersPricesDefinitionExt(wtdp, keyvalue);
        }
    }
}
