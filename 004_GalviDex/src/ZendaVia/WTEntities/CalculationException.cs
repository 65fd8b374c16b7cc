/*
 * Defines the exception thrown when a calculation fails; without a message it defaults to
 * "Calculation failed", otherwise it passes the message and inner exception to Exception.
 */
using System;

namespace GalviDex.ZendaVia.WTEntities
{
    public class CalculationException : Exception
    {
        public CalculationException()
            : base("Calculation failed")
        {
        }

        public CalculationException(string message)
            : base(message)
        {
        }

        public CalculationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
