using System.IO;

namespace Datos.WTNT.Util
{
    public static partial class WTIO
    {
        /// <summary>
        /// The LanriNor front-end database: registry value WTAppPath under LanriNor_RegistryRoot.
        /// </summary>
        public static string LanriNorMDEPath
        {
            get { return (string)WTDataExchange.GetRegistry(WTConst.LanriNor_RegistryRoot, WTConst.LanriNorApp_RegistryKey, ""); }
        }

        /// <summary>
        /// The installation root: the folder of the front-end database (DBManager\, WTPresettingTool.exe, WTE&lt;n&gt;.*).
        /// </summary>
        public static string WTApplicationRootDirectory
        {
            get { return Path.GetDirectoryName(LanriNorMDEPath) ?? ""; }
        }
    }

    /// <summary>
    /// The data folders of the installation.
    /// </summary>
    public static class WTDataPaths
    {
        /// <summary>Scratch files of the exit tools: the system temp folder.</summary>
        public static string Temp
        {
            get { return Path.GetTempPath(); }
        }

        /// <summary>The presetting definitions (WTPS-*.xml), ending with a separator.</summary>
        public static string PresetDefs
        {
            get { return Path.Combine(WTIO.WTApplicationRootDirectory, "PresetDefs") + Path.DirectorySeparatorChar; }
        }
    }
}
