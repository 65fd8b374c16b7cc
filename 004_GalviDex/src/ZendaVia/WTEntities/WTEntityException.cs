using System;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{  
    /// <summary>
    /// General error on this level
    /// </summary>
    public class WTEntityException : WTException
    {
        
        /// <summary>
        /// Default-Konstruktor
        /// </summary>
        public WTEntityException()
            : base ("WTEntity processing error.")
        {
        }
        
        /// <summary>
        /// Konstruktor mit Fehlermeldungstext
        /// </summary>
        public WTEntityException(string msg) : base(msg)
        {
        }
        
        /// <summary>
        /// Konstruktor mit Fehlermeldungstext
        /// </summary>
        public WTEntityException(string message, params object[] args) : base(message, args)
        { }
       
        /// <summary>
        /// Konstruktor mit Fehlermeldungstext und innerer Ausnahme
        /// </summary>
        public WTEntityException(string msg, Exception innerException)
            :base(msg, innerException)
        {
 
        }
 
    }
     
}
