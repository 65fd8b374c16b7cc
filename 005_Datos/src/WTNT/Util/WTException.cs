using System;
using System.Runtime.Serialization;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Base of the WT exceptions.
    /// </summary>
    [Serializable]
    public class WTException : Exception
    {
        public WTException() : base("WT error.") { }
        public WTException(string msg) : base(msg) { }
        public WTException(string msg, Exception innerException) : base(msg, innerException) { }
        public WTException(string msg, params object[] parameters) : this(String.Format(msg, parameters)) { }
        public WTException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class WTItemNotFoundException : WTException
    {
        public WTItemNotFoundException() : base("Item not found.") { }
        public WTItemNotFoundException(string msg) : base(msg) { }
        public WTItemNotFoundException(string msg, Exception innerException) : base(msg, innerException) { }
    }

    public class WTRecordNotFoundException : WTException
    {
        public WTRecordNotFoundException() : base("Record not found.") { }
        public WTRecordNotFoundException(string msg) : base(msg) { }
        public WTRecordNotFoundException(string msg, Exception innerException) : base(msg, innerException) { }
    }

    public class WTUserAbortException : WTException
    {
        public WTUserAbortException() : base("User aborted the operation.") { }
        public WTUserAbortException(string msg) : base(msg) { }
    }

    /// <summary>
    /// An operation refused; Subject names what it was refused on.
    /// </summary>
    public class WTOperationDeniedException : WTException
    {
        public WTOperationDeniedException(string msg) : base(msg) { }
        public WTOperationDeniedException(string msg, object subject) : base(msg) { Subject = subject; }
        public object Subject { get; private set; }
    }

    public class WTINIFileException : WTException
    {
        public WTINIFileException(string msg) : base(msg) { }
        public WTINIFileException(string msg, Exception innerException) : base(msg, innerException) { }
    }
}
