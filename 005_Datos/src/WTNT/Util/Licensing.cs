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
}
