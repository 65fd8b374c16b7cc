using System.IO;

namespace Datos.WTNT.Util
{
    // Stand-ins for the licence checks (dongle/registry licence, WTRC and presetting INI
    // protection). The licence service is not available here: every check refuses.

    public class WTRegistryProtection
    {
        private static readonly WTRegistryProtection instance = new WTRegistryProtection();

        public static WTRegistryProtection GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// No licence can be read here: the lowest level.
        /// </summary>
        public WTKeyLicense GetLicense()
        {
            return WTKeyLicense.Compact;
        }
    }

    public class WTRCToolIniProtection
    {
        public WTRCToolIniProtection(string dbpath) { }

        /// <summary>
        /// Licence not confirmed: always false.
        /// </summary>
        public bool IsLOk()
        {
            return false;
        }
    }

    public class PresettingIniProtection
    {
        public PresettingIniProtection(string dbpath) { }

        /// <summary>
        /// Licence not confirmed: always false.
        /// </summary>
        public bool IsLOk()
        {
            return false;
        }
    }

    /// <summary>
    /// Starts WTPresettingTool.exe next to the database for a tool list.
    /// </summary>
    public class WTPresettingAppLauncher : WTAppLauncher
    {
        private int ToolListNr { get; set; }
        private string PresetFileDef { get; set; }

        public WTPresettingAppLauncher(string dbpath, int toolListNr, string presetFileDef)
            : base(dbpath)
        {
            ToolListNr = toolListNr;
            PresetFileDef = presetFileDef;
        }

        protected override string AppPath
        {
            get { return Path.Combine(Path.GetDirectoryName(DBPath) ?? "", "WTPresettingTool.exe"); }
        }

        public override string CmdLine
        {
            get { return string.Format(" -l {0} -PresetFormat \"WTPS-{1}.xml\" -LanriNorAppPath \"{2}\"", ToolListNr, PresetFileDef, Path.GetDirectoryName(DBPath)); }
        }
    }
}
