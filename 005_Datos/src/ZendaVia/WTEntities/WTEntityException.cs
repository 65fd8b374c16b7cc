/*
 * Exception for entity processing errors, derived from WTException; each constructor passes its
 * arguments to the base, and the parameterless one supplies a fixed message.
 */
using System;

namespace Datos.ZendaVia.WTEntities
{
    public class WTEntityException : Datos.WTNT.Util.WTException
    {
        public WTEntityException()
            : base("WTEntity processing error.")
        {
        }

        public WTEntityException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// The message and args go to the base unchanged; the base constructor decides how they
        /// combine.
        /// </summary>
        public WTEntityException(string message, params object[] args) : base(message, args)
        {
        }

        public WTEntityException(string msg, Exception innerException) : base(msg, innerException)
        {
        }
    }
}
