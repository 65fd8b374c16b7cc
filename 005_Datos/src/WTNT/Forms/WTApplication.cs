using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace Datos.WTNT.Forms
{
    /// <summary>
    /// The running application: its database connection, language and WTCFG.INI.
    /// </summary>
    public class WTApplication
    {
        public static WTDataProvider WTDP { get; set; }
        public static WTLanguage WTLang { get; set; }
        public static WTINIFile IniFile { get; set; }
        public static string AppId { get; set; }

        /// <summary>
        /// Revision tracking (WTRC) is licensed: set from the WTRC licence check.
        /// </summary>
        public static bool IsWTRCEnabled { get; set; }

        /// <summary>
        /// Sets the culture and the user, opens the database (system.mdw beside it) for the user
        /// and loads the language of langAppId and the WTCFG.INI beside the database.
        /// </summary>
        public static void Initialize(string user, string dbpath, string culture, string appId, string langAppId)
        {
            if (!string.IsNullOrEmpty(culture))
            {
                CultureInfo ci = new CultureInfo(culture);
                Thread.CurrentThread.CurrentCulture = ci;
                Thread.CurrentThread.CurrentUICulture = ci;
            }
            if (string.IsNullOrEmpty(user))
                user = WTConst.DEFAULT_USERID;
            AppId = appId;
            TempSettings.GetInstance().UserName = user;
            string dir = Path.GetDirectoryName(Path.GetFullPath(dbpath));
            WTDataProvider wtdp = new WTDataProvider(dbpath, Path.Combine(dir, "system.mdw"));
            wtdp.OpenConnection(user);
            WTDP = wtdp;
            WTLang = new WTLanguage(wtdp, langAppId);
            IniFile = WTINIFileFactory.GetWTINIFile(Path.Combine(dir, WTConst.WTIniFileName), false);
            IsWTRCEnabled = new WTRCToolIniProtection(dbpath).IsLOk();
        }

        public static string GetDBDirPath()
        {
            return Path.GetDirectoryName(WTDP.ServerPath);
        }
    }

    /// <summary>
    /// The arguments WTAppLauncher writes: /dbpath:"path" /culture:xx-XX /user:name.
    /// </summary>
    public class WTAppArguments
    {
        public string dbpath = "";
        public string culture = "";
        public string user = "";

        public WTAppArguments() { }

        public WTAppArguments(string[] args)
            : this(string.Join(" ", Array.ConvertAll(args, a => a.IndexOf(' ') >= 0 && a.IndexOf('"') < 0 ? Quote(a) : a)))
        {
        }

        public WTAppArguments(string cmdLine)
        {
            foreach (Match m in Regex.Matches(cmdLine ?? "", "/(dbpath|culture|user):(\"[^\"]*\"|\\S*)", RegexOptions.IgnoreCase))
            {
                string value = m.Groups[2].Value.Trim('"');
                switch (m.Groups[1].Value.ToLowerInvariant())
                {
                    case "dbpath": dbpath = value; break;
                    case "culture": culture = value; break;
                    default: user = value; break;
                }
            }
        }

        // "/dbpath:C:\a b\x.mdb" as one argument (quotes removed by the shell) gets its quotes back
        private static string Quote(string arg)
        {
            int colon = arg.IndexOf(':');
            return colon < 0 ? arg : arg.Substring(0, colon + 1) + "\"" + arg.Substring(colon + 1) + "\"";
        }
    }
}
