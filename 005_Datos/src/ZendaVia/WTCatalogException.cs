/*
 * Exception for failed catalog operations; it derives directly from System.Exception and passes
 * its message and inner exception to the base.
 */
using System;

namespace Datos.ZendaVia
{
    public class WTCatalogException : Exception
    {
        /// <summary>
        /// With no arguments, the base gets a fixed generic message.
        /// </summary>
        public WTCatalogException()
            : base("Catalog operation failed")
        {
        }

        public WTCatalogException(string message)
            : base(message)
        {
        }

        public WTCatalogException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
