using System;
using Datos.WTNT.Util;
using System.Data;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Propietario o empresa de catálogo de lectura
    /// </summary>
    [DBTable("Owner", KeyName="Nr")]
    public class Owner : OwnerBase, IUpdatableFromCat 
    {
        /// <summary>
        /// Número fijo de esta entidad. Siempre está precargada con ella igual que el User
        /// </summary>
        public const int DATOS_OWNERNR = 1;

        #region Propiedades autogeneradas
        [DBFieldString]
        public string DName { get; set; }
        [DBFieldString]
        public string OAddr1 { get; set; }
        [DBFieldString]
        public string OAddr2 { get; set; }
        [DBFieldString]
        public string OAddr3 { get; set; }
        [DBFieldString]
        public string OAddr4 { get; set; }
        [DBFieldString]
        public string OTel { get; set; }
        [DBFieldString]
        public string OFax { get; set; }
        [DBFieldString]
        public string DAddr1 { get; set; }
        [DBFieldString]
        public string DAddr2 { get; set; }
        [DBFieldString]
        public string DAddr3 { get; set; }
        [DBFieldString]
        public string DAddr4 { get; set; }
        [DBFieldString]
        public string DTel { get; set; }
        [DBFieldString]
        public string DFax { get; set; }
        [DBFieldString]
        public string DCond { get; set; }       
        /// <summary>
        /// PriceDate is a plain DateTime and can never hold null, unlike AddressNr.
        /// </summary>
        [DBFieldDateTime]
        public DateTime PriceDate { get; set; }
        //Necesario porque Currency es una palabra reservada por SQL/ACCESS
        [DBFieldString(DBFieldName="[Currency]")]
        public string Currency { get; set; }
        [DBFieldBool]
        public bool Expert { get; set; }
        [DBFieldString]
        public string URLPath { get; set; }
        [DBFieldString]
        public string URLLocalPath { get; set; }
        [DBFieldString]
        public string URL { get; set; }
        [DBFieldInt(DefaultValue=null)]
        public int? AddressNr { get; set; }
        [DBFieldString]
        public string OEmail { get; set; }
        #endregion

        /// <summary>
        /// Constructor de la clase. Crea un objeto Owner a partir de un registro de la tabla "Owner"
        /// </summary>
        /// <param name="_wtdp">WTDataProvider asociado a este objeto</param>
        /// <param name="_activeNr">Clave del registro de la tabla "Owner". Igual que el propietario</param>
        public Owner(WTDataProvider _wtdp, int _activeNr) : base(_wtdp, _activeNr) { }

        /// <summary>
        /// Propiedad sobrecargada para detallar la entidad
        /// </summary>
        public override string ToString()
        {
            // Only DName is added to the base text, followed by a literal ellipsis.
            return string.Format("{0}, DName={1}...", base.ToString(), DName);
        }

        /// <summary>
        /// Implementación abstracta. Rellena los datos persistentes del objeto
        /// </summary>
        /// <param name="wtds">Conjunto de datos con el registro con los datos</param>
        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            // Only the first row is used. An empty table throws here, because Rows[0] is outside
            // the try in the overload below.
            FillDataFromWTDataSet(wtds.GetDefaultTable().Rows[0]);
        }

        /// <summary>
        /// Rellena la entidad con la información del registro pasado como parámetro
        /// </summary>
        /// <param name="dr">Registro con la información del propietario</param>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            //Primero rellenamos los datos básicos de la clase
            base.FillDataFromWTDataSet(dr);
            // The assignments run in turn, so the first missing column throws and stops the rest.
            // Fields above it are loaded and fields below it keep their earlier values, so keep
            // that order in mind when adding columns.
            try
            {
                //Ahora invocamos todos los métodos DbGetFieldValue (y equivalentes) que necesitemos para cargar los datos
                DName = WTDataProvider.GetFieldValueAsString(dr, "DName");
                // OName, Description and ODate are not read in this method; they keep whatever the
                // base fill gave them.
                OAddr1 = WTDataProvider.GetFieldValueAsString(dr, "OAddr1");
                OAddr2 = WTDataProvider.GetFieldValueAsString(dr, "OAddr2");
                OAddr3 = WTDataProvider.GetFieldValueAsString(dr, "OAddr3");
                OAddr4 = WTDataProvider.GetFieldValueAsString(dr, "OAddr4");
                OTel = WTDataProvider.GetFieldValueAsString(dr, "OTel");
                OFax = WTDataProvider.GetFieldValueAsString(dr, "OFax");
                DAddr1 = WTDataProvider.GetFieldValueAsString(dr, "DAddr1");
                DAddr2 = WTDataProvider.GetFieldValueAsString(dr, "DAddr2");
                DAddr3 = WTDataProvider.GetFieldValueAsString(dr, "DAddr3");
                DAddr4 = WTDataProvider.GetFieldValueAsString(dr, "DAddr4");
                DTel = WTDataProvider.GetFieldValueAsString(dr, "DTel");
                DFax = WTDataProvider.GetFieldValueAsString(dr, "DFax");
                PriceDate = WTDataProvider.GetFieldValueAsDateTime(dr, "PriceDate");
                // The column is read by its plain name, because the brackets in the attribute only
                // quote the name in SQL.
                Currency = WTDataProvider.GetFieldValueAsString(dr, "Currency");
                Expert = WTDataProvider.GetFieldValueAsBool(dr, "Expert");
                URLPath = WTDataProvider.GetFieldValueAsString(dr, "URLPath");
                URL = WTDataProvider.GetFieldValueAsString(dr, "URL");
                URLLocalPath = WTDataProvider.GetFieldValueAsString(dr, "URLLocalPath");
                // AddressNr is nullable, so a row without an address number gives null rather than
                // zero.
                AddressNr = WTDataProvider.GetFieldValueAsNullableInt(dr, "AddressNr");
                OEmail = WTDataProvider.GetFieldValueAsString(dr, "OEmail");
                DCond = WTDataProvider.GetFieldValueAsString(dr, "DCond");
            }
            catch (ArgumentException) { }
            //No se considera error y tendrá el valor por defecto que tenga hacia abajo en la cadena de herencia
        }
        /// <summary>
        /// Se obtiene una versión de sí mismo (this) pero sin cargar datos del objeto.
        /// </summary>
        /// <param name="wtdp">Proveedor de datos asociado</param>
        /// <param name="keyvalue">Clave para apuntar el registro asociado</param>
        /// <returns>Versión de la clase que hizo la llamada</returns>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // Returns a new, unloaded Owner for the given key and leaves this instance untouched.
            return new Owner(wtdp, keyvalue);
        }
        /// <summary>
        /// Rellena los datos del registro
        /// </summary>
        /// <param name="dr">Registro con los datos</param>
        public void FillDataFromCatalog(DataRow dr)
        {
            // This is the same full load as for a database row, unlike ReplaceDataFromCatalog,
            // which touches only part of the fields.
            FillDataFromWTDataSet(dr);
        }
        /// <summary>
        /// Rellena los datos del registro
        /// </summary>
        /// <param name="dr">Registro con los datos</param>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            //Primero rellenamos los datos básicos de la clase
            base.FillDataFromWTDataSet(dr);
            // Only the owner-side fields are replaced. DName, the D addresses and phones, DCond,
            // URLLocalPath, AddressNr and OEmail keep their current values, and a missing column
            // stops the rest of the list as in FillDataFromWTDataSet.
            try
            {
                //Ahora invocamos todos los métodos DbGetFieldValue (y equivalentes) que necesitemos para cargar los datos
                OName = WTDataProvider.GetFieldValueAsString(dr, "OName");
                Description = WTDataProvider.GetFieldValueAsString(dr, "Description");
                OAddr1 = WTDataProvider.GetFieldValueAsString(dr, "OAddr1");
                OAddr2 = WTDataProvider.GetFieldValueAsString(dr, "OAddr2");
                OAddr3 = WTDataProvider.GetFieldValueAsString(dr, "OAddr3");
                OAddr4 = WTDataProvider.GetFieldValueAsString(dr, "OAddr4");
                ODate = WTDataProvider.GetFieldValueAsDateTime(dr, "ODate");
                OTel = WTDataProvider.GetFieldValueAsString(dr, "OTel");
                OFax = WTDataProvider.GetFieldValueAsString(dr, "OFax");
                PriceDate = WTDataProvider.GetFieldValueAsDateTime(dr, "PriceDate");
                Currency = WTDataProvider.GetFieldValueAsString(dr, "Currency");
                Expert = WTDataProvider.GetFieldValueAsBool(dr, "Expert");
                URLPath = WTDataProvider.GetFieldValueAsString(dr, "URLPath");
                URL = WTDataProvider.GetFieldValueAsString(dr, "URL");
            }
            catch (ArgumentException) { }

            //La operación de reemplazar datos no debe salta ante errores en claves extranjeras
            //porque no existen en el catálogo para los niveles de seguridad pertinentes
            //Entonces dichos datos se quedarán a null por defecto
        }
    }
}
