/*
 * Extends ZendaViaApplication with static application state: three WTLanguage instances fetched
 * lazily by fixed codes and cached in static fields, a settable current Workstation, and facts
 * read from the entry assembly's attributes. Nothing here is set up ahead of time. Each language
 * is produced on its first access, and each assembly fact is read again on every access.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Datos.WTNT.Util;
using Datos.WTNT.Controls;
using Datos.WTNT.Forms;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    public class LanriNorApp : ZendaViaApplication
    {
        #region WTLanguage
        static WTLanguage _WTLangUS;
        public static WTLanguage WTLangUS
        { 
            get 
            {
                // Fetched on first access only, and later reads return the cached instance. The
                // two language properties below follow the same pattern, each with its own code.
                if (_WTLangUS == null) _WTLangUS = WTLanguage.GetInstance("WTUS");
                return _WTLangUS; 
            }
        }

        static WTLanguage _WTLangPCS;
        public static WTLanguage WTLangPCS
        {
            get
            {
                if (_WTLangPCS == null) _WTLangPCS = WTLanguage.GetInstance("PCS");
                return _WTLangPCS;
            }
        }

        static WTLanguage _NCLang;
        public static WTLanguage NCLang
        {
            get
            {
                if (_NCLang == null) _NCLang = WTLanguage.GetInstance("NC");
                return _NCLang;
            }
        }
        #endregion

        #region WTEntities

        public static Workstation Workstation { get; set; } 

        #endregion

        #region Application
        public static string Title
        {
            // Read from the entry assembly's attributes on every call, so the executable must
            // carry an AssemblyTitleAttribute. The two properties below have the same requirement
            // for their own attributes.
            get { return ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTitleAttribute))).Title; }
        }

        public static string Copyright
        {
            get { return ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCopyrightAttribute))).Copyright; }
        }

        public static string CompanyName
        {
            get { return ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCompanyAttribute))).Company; }
        }

        public static DateTime ReleaseDate
        {
            get
            {
                // The assembly description is reused as a date string and parsed with the current
                // culture, so a description that is not a date makes Convert.ToDateTime throw
                // FormatException.
                return Convert.ToDateTime(((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyDescriptionAttribute))).Description);
            }
        }
        #endregion
    }
}
