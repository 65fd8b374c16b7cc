/*
 * An exception type raised with a fixed default message, a caller's message, or a message wrapping
 * the exception that caused it.
 */
using System;

namespace Datos.WTNT.Util
{
    public class OLEHelperException : Exception
    {
        public OLEHelperException()
            : base("OLEHelper error has occured.")
        {
        }

        public OLEHelperException(string msg)
            : base(msg)
        {
        }
        
        /// <summary>
        /// Passing innerException to the base keeps the causing error and its stack trace reachable
        /// through InnerException.
        /// </summary>
        public OLEHelperException(string msg, Exception innerException)
            : base(msg, innerException)
        {
        }
    }
}
