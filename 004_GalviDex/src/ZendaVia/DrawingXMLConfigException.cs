using System;

namespace GalviDex.ZendaVia
{
    /// <summary>
    /// Exception which is thrown on the event the DrawingXMLConfig class has problems
    /// </summary>
    public class DrawingXMLConfigException : GalviDex.Base.WTException
    {
        /// <summary>
        /// Standard Exception with no parameter
        /// </summary>
        public DrawingXMLConfigException() : base("A DrawingXMLConfig error has occured")
        {

        }
        /// <summary>
        /// Standard Exception with a message
        /// </summary>
        /// <param name="message">reason why the exception occured</param>
        public DrawingXMLConfigException(String message) : base(message)
        {
        }
        /// <summary>
        /// Standard Exception with a message and an inner exception
        /// </summary>
        /// <param name="message">reason why the exception occured</param>
        /// <param name="innerException">inner Exception</param>
        public DrawingXMLConfigException(String message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
