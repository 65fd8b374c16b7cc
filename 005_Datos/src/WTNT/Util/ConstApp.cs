/*
 * Holds application-wide constants: file and executable names, unit factors, registry key paths,
 * database group names and size limits, plus DNC response and settings enums and a COM interface
 * for language lookup. Registry paths are built by concatenating const strings, so each resolves
 * at compile time from Datos_RegistryRoot. Paths containing {0} are format strings that must go
 * through string.Format before use.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Datos.WTNT.Util {
	public struct WTConst {

		#region "basics"

		//basic file names
		public const string LanriNorName = "LanriNor.mde";
		public const string LanriNorDBName = "WTData.mdb";
		public const string LanriNorCatalogName = "WTData";
		public const string WinNCDBName = "WinData.mdb";
		public const string WinNCCatalogName = "WNCData";
		public const string LanriNorSystemDBName = "system.mdw";
		public const string WTReportingAppPath = "WT-Reporting\\WT-Reporting.exe";
		public const string WTExpertsAppPath = "WTExperts.exe";
		public const string WTProcessAppPath = "WT-Process.exe";
        public const string WTRCToolApp = "RCTool.exe";
        public const string WTShape = "WTxTShape.exe";
		public const string WTDXFGenerator = "WTXPDxfGenerator.exe";
		public const string DBManagerAppName = "DBManager.exe";
		public const string WTPresettingTool = "WTPresettingTool.exe";
        public const string WTDBCompact = "WT-DBCompact.exe";
        public const string WTIniFileName = "WTCFG.INI";
		public const string DBMETA_FILE_RELPATH = "DBManager\\LanriNor_dbdef.xml";
		public const string WinNCName = "WinNC.mde";

		/// <summary>
		/// Millimetres per inch; multiply inches by it, for example 2 × 25.4 = 50.8 mm.
		/// </summary>
		public const float WTmmPerInch = 25.4f;
		/// <summary>
		/// Feet per metre; for example 10 m × 3.28084 gives about 32.8 ft.
		/// </summary>
		public const float WTfeetPerMeter = 3.28084f;

		//registry paths 
		public const string Datos_RegistryRoot = "HKEY_CURRENT_USER\\Software\\Datos";
		/// <summary>
		/// The path starts with the hive name, for example
		/// HKEY_CURRENT_USER\Software\Datos\WT-Technology, which is the full form Registry.GetValue
		/// and Registry.SetValue accept.
		/// </summary>
		public const string WTTechnology_RegistryRoot = Datos_RegistryRoot + "\\WT-Technology";  // archive files etc
		public const string ZendaVia_RegistryRoot = Datos_RegistryRoot + "\\WT-Tech";  // user files etc
        public const string WTProcess_RegistryRoot = Datos_RegistryRoot + "\\WT-Process";
        public const string WTToolExport_RegistryRoot = Datos_RegistryRoot + "\\WT-ToolExport";
        /// <summary>
        /// Temp settings for the export tool sit under its own Settings subtree, apart from the
        /// LanriNor temp tree.
        /// </summary>
        public const string WTToolExportTemp_RegistryRoot = WTToolExport_RegistryRoot + "\\Settings\\Temp";

        public const string LanriNor_RegistryRoot = Datos_RegistryRoot + "\\LanriNor";
		public const string WT_Reporting_RegistryRoot = Datos_RegistryRoot + "\\WT-Reporting";	
        public const string WT_SearchLib_RegistryRoot = Datos_RegistryRoot + "\\WT-SearchLib";
		public const string LanriNorApp_RegistryKey = "WTAppPath";
		public const string WinNC_RegistryRoot = Datos_RegistryRoot + "\\WinNC";
		public const string WTLicenseMode_RegistryKey = "WTCompactMode";
		// Tempory volatile registry tree, Must NEVER NEVER be mixed up with user settings
		public const string WTTemp_RegistryRoot = LanriNor_RegistryRoot + "\\Settings\\Temp";
		public const string WTAppSettings_RegistryRoot = LanriNor_RegistryRoot + "\\Settings";
		public const string WTAppUserSelections_RegistryRoot = LanriNor_RegistryRoot + "\\Selections\\{0}";
		/// <summary>
		/// Resolves to the same key as WTTemp_RegistryRoot, ...\LanriNor\Settings\Temp, so values
		/// written under either name share one tree.
		/// </summary>
		public const string WTUserSettingsTemp_RegistryRoot = LanriNor_RegistryRoot + "\\Settings\\Temp";
		/// <summary>
		/// Fill in with string.Format: passing "Admin" gives ...\LanriNor\Settings\Users\Admin.
		/// </summary>
		public const string WTUserSettings_RegistryRoot = LanriNor_RegistryRoot+"\\Settings\\Users\\{0}";

        #endregion "basics"
		
		#region "system"
		//db users group, DO NOT CHANGE never in this lifetime
	public const string DEFAULT_USERID = "Admin";
	public const string DEFAULT_ROLEID = "Admins";
	public const string DEFAULT_UROLEID = "Users";
		#endregion "system"

        private const string WT_RC_KEY_NAME = "RevisionTracking";
        private const string WNC_RC_KEY_NAME = "RevisionTracking";
        private const string WT_RC_CODE = "2591";
        private const string WNC_RC_CODE = "3602";

        public const int MAX_CATALOGS = 100;

        // length of an PermanentBLOB
        public const int WTOLE_BLOBMaxSize = 256000;

        // OPERATION_TIME_THRESHOLD - used only to show a hourglass if the operation time will longer than the threshold...
        public const long OPERATION_TIME_THRESHOLD = 3000;
		
	}

	/// <summary>
	/// The numbers equal the dnc...Done constants in WTDNCLib.Constants; for example, FileLoadDone
	/// and dncFileLoadDone are both 2. A short from that source therefore casts straight to this
	/// enum, and 8 and 9 have no member.
	/// </summary>
	public enum WTDNCResponse: short
	{
		FileLoadDone = 2,
		FileSaveDone = 3,
		ReceiveDone = 4,
		SendDone = 5,
		EditDone = 6,
		ClearDone = 7,
		EditActivatedDone = 10,
		EditFileSaved = 11,
	}
	//
	// Flags for DNC editors (parameters for "ConfigureEditor" method)
	//
	public enum WTDNCSettings: short
	{
		/// <summary>
		/// Matches dncSettingsMachine (100) and dncSettingsEditor (101) in WTDNCLib.Constants.
		/// </summary>
		Machine = 100,
		Editor = 101,
	}
}
namespace Datos.WTNT.Util.COMInterop {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The Guid fixes the COM interface id; changing it breaks callers bound to it.
	/// </summary>
	[GuidAttribute("E8230165-59DA-490f-ABEF-CEE5F4D18DDC")]
	public interface IComInteropWTLanguage {
			 
		bool Initialize(string dbpath,string user,string appName);
			 
		string GetMsg(int msgNo);
			 
		string[] GetEntry(string application, string obj, string name);
	}
}
