/*
 * Exception type for DrawingXMLConfig errors, derived from WTException; the parameterless
 * constructor supplies a fixed default message, and the others pass message and inner exception
 * through.
 */
using System;

using Datos.WTNT.Util;

namespace Datos.ZendaVia
{
    public class DrawingXMLConfigException : WTException
    {
        public DrawingXMLConfigException()
            : base("A DrawingXMLConfig error has occured")
        {
        }

        public DrawingXMLConfigException(string message)
            : base(message)
        {
        }

        public DrawingXMLConfigException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
