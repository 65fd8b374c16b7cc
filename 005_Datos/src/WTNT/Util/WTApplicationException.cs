using System;
using Datos.WTNT.Util;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Special exception with support for String.Format_ formatting of message strings.
    /// </summary>
    public class WTApplicationException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the WTApplicationException class with a specified error message.
        /// </summary>
        public WTApplicationException() : base("WTApplication error.")
        {
        }

        /// <summary>
        /// Initializes a new instance of the WTApplicationException class with a specified error message.
        /// </summary>
        /// <param name="msg">The message that describes the error.</param>
        public WTApplicationException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Initializes a new instance of the WTApplicationException class with a specified error message.
        /// </summary>
        /// <param name="msg">The message that describes the error.</param>
        /// <param name="parameters">Parameters to be applied to msg as described in String.Format_ style</param>
        public WTApplicationException(string msg, params object[] parameters) :
            this(String.Format(msg, parameters))
        {
        }

        /// <summary>
        /// Initializes a new instance of the WTApplicationException class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="msg">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public WTApplicationException(string msg, Exception innerException) :
            base(msg,innerException)
        {
        }
    }
}
