/*
 * Subclass of WTSettings that supplies the table name "WTToolExportTempSettings", reports the
 * settings as not user dependent, sets the mode "Setting", and gives a registry path under
 * HKEY_CURRENT_USER. GetInstance creates one shared instance on first call and returns it
 * afterwards.
 */
using Datos.WTNT.Util;
using Microsoft.Win32;

namespace Datos.WTToolExport
{
    public class WTToolExportTempSettings : WTSettings
    {
        private static volatile WTToolExportTempSettings Instance = null;

        protected override string TableName
        {
            get { return "WTToolExportTempSettings"; }
        }

        protected override bool UserDependent
        {
            get { return false; }
        }

        protected override string Mode
        {
            get { return "Setting"; }
        }

        protected override string SettingRoot
        {
            // string.Format with no placeholders returns the path text unchanged.
            get { return string.Format(@"HKEY_CURRENT_USER\Software\Datos\WT-ToolExport\Settings\Temp"); }
        }

        public static WTToolExportTempSettings GetInstance()
        {
            if (Instance == null)
            {
                Instance = new WTToolExportTempSettings();
            }

            return Instance;
        }

        /// <summary>
        /// Public, so instances other than the one from GetInstance can still be created.
        /// </summary>
        public WTToolExportTempSettings()
        {

        }
    }
}
