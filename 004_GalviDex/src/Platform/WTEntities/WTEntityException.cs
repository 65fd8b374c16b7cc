/*
 * Exception for entity-processing errors; each constructor passes its message, format arguments or
 * inner exception on to WTException.
 */
namespace GalviDex.Platform.WTEntities
{
    using System;
    using System.Runtime.InteropServices;

    using GalviDex.Base;

    [ComVisible(false)]
    public class WTEntityException : WTException
    {
        #region Constructors

        /// <summary>
        /// The parameterless form supplies a generic message.
        /// </summary>
        public WTEntityException() : base("WTEntity processing error.") { }

        public WTEntityException(string msg) : base(msg) { }

        public WTEntityException(string message, params object[] args) : base(message, args) { }

        public WTEntityException(string msg, Exception innerException) : base(msg, innerException) { }

        #endregion
    }
}
