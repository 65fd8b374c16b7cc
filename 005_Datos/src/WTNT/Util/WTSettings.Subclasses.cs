/*
 * Defines five settings stores on WTSettings, each supplying a table name, a mode, a
 * user-dependence flag and a root path under HKEY_CURRENT_USER. Typed properties pass a key name,
 * and usually a default, to the base getters and setters. Three roots end in the user name read
 * from TempSettings, so its UserName decides whose values AppUserSelections, AppUserSettings and
 * LocalUserSettings address. Each class is reached through its own static instance created on
 * first request. AppUserSettings also turns stored values into SQL view text, and LocalSettings
 * rewrites the queries so each setting is a column of one table.
 */
using System;
using Microsoft.Win32;
using System.Data.OleDb;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Keeps a user's last list choices: selected record numbers, filter strings and "all" or
    /// "exact" flags. Its root sits under a Selections key instead of Settings, and its mode is
    /// "Selection", where every other store here uses "Setting".
    /// </summary>
    public class AppUserSelections : WTSettings
    {
        protected override string TableName { get { return "AppUserSelections"; } }
        protected override bool UserDependent { get { return true; } }
        protected override string Mode { get { return "Selection"; } }

        protected override string SettingRoot {
            get { return (string.Format("HKEY_CURRENT_USER\\Software\\Datos\\LanriNor\\Selections\\{0}", TempSettings.GetInstance().UserName)); }
        }

        public int SelOwnerNr { get { return GetIntSetting("SelOwnerNr", 0); } set { SetSetting("SelOwnerNr", value); } }
        public int SelFormatPartSelectGroup { get { return GetIntSetting("SelFormatPartSelectGroup", 0); } set { SetSetting("SelFormatPartSelectGroup", value); } }
        /// <summary>
        /// These three use the overload without a default and are typed int?, so an address,
        /// account or part selection can come back as absent, unlike the 0-defaulted numbers around
        /// them.
        /// </summary>
        public int? SelAddressNr { get { return GetIntSetting("SelAddressNr"); } set { SetSetting("SelAddressNr", value); } }
        public int? SelAccountNr { get { return GetIntSetting("SelAccountNr"); } set { SetSetting("SelAccountNr", value); } }
        public int? SelPartID { get { return GetIntSetting("SelPartID"); } set { SetSetting("SelPartID", value); } }
        public int SelClassNr { get { return GetIntSetting("SelClassNr", 0); } set { SetSetting("SelClassNr", value); } }
        public int SelMachineNr { get { return GetIntSetting("SelMachineNr", 0); } set { SetSetting("SelMachineNr", value); } }
        /// <summary>
        /// Both the L and the T setters also write SelMachineNr, so SelMachineNr holds whichever of
        /// the three setters ran last. E.g. setting L to 4 and then T to 7 leaves L=4, T=7 and
        /// SelMachineNr=7. Reading L or T returns only its own key.
        /// </summary>
        public int SelMachineNrL { get { return GetIntSetting("SelMachineNrL", 0); } set { SetSetting("SelMachineNrL", value); SetSetting("SelMachineNr", value); } }
        public int SelMachineNrT { get { return GetIntSetting("SelMachineNrT", 0); } set { SetSetting("SelMachineNrT", value); SetSetting("SelMachineNr", value); } }
        public int SelMaterialNr { get { return GetIntSetting("SelMaterialNr", 0); } set { SetSetting("SelMaterialNr", value); } }
        public int SelMatClassNr { get { return GetIntSetting("SelMatClassNr", 0); } set { SetSetting("SelMatClassNr", value); } }
        public int SelNCMachineNr { get { return GetIntSetting("SelNCMachineNr", 0); } set { SetSetting("SelNCMachineNr", value); } }
        public int SelStatusNr { get { return GetIntSetting("SelStatusNr", 0); } set { SetSetting("SelStatusNr", value); } }
        public int SelMatchCodeID { get { return GetIntSetting("SelMatchCodeID", 0); } set { SetSetting("SelMatchCodeID", value); } }
        public int SelNCObjectTypeNr { get { return GetIntSetting("SelNCObjectTypeNr", 0); } set { SetSetting("SelNCObjectTypeNr", value); } }

        public string SelIdentFilter { get { return GetStringSetting("SelIdentFilter", ""); } set { SetSetting("SelIdentFilter", value); } }
        public string SelKundeFilter { get { return GetStringSetting("SelKundeFilter", ""); } set { SetSetting("SelKundeFilter", value); } }
        public string SelRefFilter { get { return GetStringSetting("SelRefFilter", ""); } set { SetSetting("SelRefFilter", value); } }
        public string SelTeileFilter { get { return GetStringSetting("SelTeileFilter", ""); } set { SetSetting("SelTeileFilter", value); } }
        public string SelDrawingIdxFilter { get { return GetStringSetting("SelDrawingIdxFilter", ""); } set { SetSetting("SelDrawingIdxFilter", value); } }
        public string SelWorkSeqFilter { get { return GetStringSetting("SelWorkSeqFilter", ""); } set { SetSetting("SelWorkSeqFilter", value); } }
        public string SelMatFormFilter1 { get { return GetStringSetting("SelMatFormFilter1", ""); } set { SetSetting("SelMatFormFilter1", value); } }
        public string SelMatFormFilter2 { get { return GetStringSetting("SelMatFormFilter2", ""); } set { SetSetting("SelMatFormFilter2", value); } }
        public string SelMatFormFilter3 { get { return GetStringSetting("SelMatFormFilter3", ""); } set { SetSetting("SelMatFormFilter3", value); } }
        public string SelMatFormMode { get { return GetStringSetting("SelMatFormMode", "SelectMaterial"); } set { SetSetting("SelMatFormMode", value); } }
        public string SelMatFormDMC { get { return GetStringSetting("SelMatFormDMC", "111"); } set { SetSetting("SelMatFormDMC", value); } }

        public bool SelUNormParts { get { return GetBooleanSetting("SelUNormParts", false); } set { SetSetting("SelUNormParts", value); } }
        public bool SelPreferred { get { return GetBooleanSetting("SelPreferred", false); } set { SetSetting("SelPreferred", value); } }
        /// <summary>
        /// When WTApplication.IsWTRCEnabled is false this reads true whatever is stored; when it is
        /// true, the stored flag is read with true as the default. The setter writes in both cases,
        /// so a value saved while disabled shows once enabled. Because | does not short-circuit,
        /// the stored flag is fetched either way.
        /// </summary>
        public bool SelRCStatesAll { get { return (!WTApplication.IsWTRCEnabled | GetBooleanSetting("SelRCStatesAll", true)); } set { SetSetting("SelRCStatesAll", value); } }
        /// <summary>
        /// This is the counterpart: it reads false whenever IsWTRCEnabled is false, and otherwise
        /// the stored flag with false as the default. With the feature off the pair always reads
        /// All=true and FreeOnly=false. With it on, both can read true if both were stored true.
        /// </summary>
        public bool SelRCStatesFreeOnly { get { return (WTApplication.IsWTRCEnabled & GetBooleanSetting("SelRCStatesFreeOnly", false)); } set { SetSetting("SelRCStatesFreeOnly", value); } }
        public bool SelClassesAll { get { return GetBooleanSetting("SelClassesAll", false); } set { SetSetting("SelClassesAll", value); } }
        public bool SelMachinesAll { get { return GetBooleanSetting("SelMachinesAll", false); } set { SetSetting("SelMachinesAll", value); } }
        /// <summary>
        /// The L and T flags also overwrite the shared SelMachinesAll, following the same
        /// last-setter-wins pattern as the machine numbers.
        /// </summary>
        public bool SelMachinesAllL { get { return GetBooleanSetting("SelMachinesAllL", false); } set { SetSetting("SelMachinesAllL", value); SetSetting("SelMachinesAll", value); } }
        public bool SelMachinesAllT { get { return GetBooleanSetting("SelMachinesAllT", false); } set { SetSetting("SelMachinesAllT", value); SetSetting("SelMachinesAll", value); } }
        public bool SelAccountsAll { get { return GetBooleanSetting("SelAccountsAll", false); } set { SetSetting("SelAccountsAll", value); } }
        public bool SelAvailability { get { return GetBooleanSetting("SelAvailability", false); } set { SetSetting("SelAvailability", value); } }
        public bool SelMaterialsAll { get { return GetBooleanSetting("SelMaterialsAll", false); } set { SetSetting("SelMaterialsAll", value); } }
        public bool SelExactIdentFilter { get { return GetBooleanSetting("SelExactIdentFilter", false); } set { SetSetting("SelExactIdentFilter", value); } }
        public bool SelExactKundeFilter { get { return GetBooleanSetting("SelExactKundeFilter", false); } set { SetSetting("SelExactKundeFilter", value); } }
        public bool SelExactRefFilter { get { return GetBooleanSetting("SelExactRefFilter", false); } set { SetSetting("SelExactRefFilter", value); } }
        public bool SelExactTeileFilter { get { return GetBooleanSetting("SelExactTeileFilter", false); } set { SetSetting("SelExactTeileFilter", value); } }
        public bool SelNCMachinesAll { get { return GetBooleanSetting("SelNCMachinesAll", false); } set { SetSetting("SelNCMachinesAll", value); } }
        public bool SelStatusAll { get { return GetBooleanSetting("SelStatusAll", false); } set { SetSetting("SelStatusAll", value); } }
        public bool SelNCStatusAll { get { return GetBooleanSetting("SelNCStatusAll", false); } set { SetSetting("SelNCStatusAll", value); } }
        public bool SelExactDrawingIdxFilter { get { return GetBooleanSetting("SelExactDrawingIdxFilter", false); } set { SetSetting("SelExactDrawingIdxFilter", value); } }
        public bool SelExactWorkSeqFilter { get { return GetBooleanSetting("SelExactWorkSeqFilter", false); } set { SetSetting("SelExactWorkSeqFilter", value); } }
        public bool SelMatFormMyMatOnly { get { return GetBooleanSetting("SelMatFormMyMatOnly", false); } set { SetSetting("SelMatFormMyMatOnly", value); } }
        public bool SelMatchCodesAll { get { return GetBooleanSetting("SelMatchCodesAll", false); } set { SetSetting("SelMatchCodesAll", value); } }
        public bool AllOwners { get { return GetBooleanSetting("AllOwners", false); } set { SetSetting("AllOwners", value); } }
        public bool SelActiveGroups { get { return GetBooleanSetting("SelActiveGroups", false); } set { SetSetting("SelActiveGroups", value); } }
        public bool SelUpperGroups { get { return GetBooleanSetting("SelUpperGroups", false); } set { SetSetting("SelUpperGroups", value); } }

        #region Singleton instance

        private static AppUserSelections Instance;

        /// <summary>
        /// Created on the first call and returned afterwards. Each store class has its own static
        /// field, so the five shared instances are independent of one another.
        /// </summary>
        public static AppUserSelections GetInstance()
        {
            if (Instance == null)
            {
                Instance = new AppUserSelections();
            }
            return Instance;
        }

        #endregion Singleton instance
    }


    /// <summary>
    /// Per-user settings: address and contact text, three material column names, a master owner
    /// number that raises an event when set, and a shown-states value. Two methods turn the current
    /// values into database views.
    /// </summary>
    public class AppUserSettings : WTSettings
    {
        protected override string TableName { get { return "AppUserSettings"; } }
        /// <summary>
        /// AppUserSettings are user dependent
        /// </summary>
        protected override bool UserDependent { get { return true; } }

        protected override string Mode { get { return "Setting"; } }

        protected override string SettingRoot {
            get {
                // This is the same Users\<name> path that LocalUserSettings builds, so both
                // classes share one root per user and differ by table name. As with the other user
                // roots, the name is fetched from TempSettings on each read.
                return (string.Format("HKEY_CURRENT_USER\\Software\\Datos\\LanriNor\\Settings\\Users\\{0}", TempSettings.GetInstance().UserName));
            }
        }

        public void CreateQryUserAddress(WTDataProvider WTDP)
        {
            // Hands CreateView a SELECT of constant columns from WTData, so the view yields one
            // identical row per WTData row. The values are baked in as literals when this runs, so
            // an address changed later shows only after the view is created again. Each value goes
            // through SqlText, e.g. A'B becomes 'A''B'.
            CreateView(WTDP, "qryUserAddress", String.Format("SELECT '{0}' AS UAddr1, '{1}' AS UAddr2, '{2}' AS UAddr3, '{3}' AS UAddr4, '{4}' AS UTel, '{5}' AS UFax FROM WTData;",
                SqlText(UAddr1), SqlText(UAddr2), SqlText(UAddr3), SqlText(UAddr4), SqlText(UTel), SqlText(UFax)));
        }

        public void CreateQryMaterials4User(WTDataProvider WTDP)
        {
            // Each material field appears twice: escaped as a literal label and bracketed as a
            // column of Materials. With the defaults this reads 'StNr' AS MF1Name, [StNr] AS
            // MaterialField1, and likewise for DIN and AFNOR. Each configured name must therefore
            // be a Materials column for the view's query to run.
            CreateView(WTDP, "qryMaterials4User", String.Format("SELECT Nr, MatClassNr, Description, Quality, '{0}' AS MF1Name , {1} AS MaterialField1, '{2}' AS MF2Name , {3} AS MaterialField2, '{4}' AS MF3Name , {5} AS MaterialField3 FROM Materials;",
                SqlText(MaterialField1), SqlName(MaterialField1), SqlText(MaterialField2), SqlName(MaterialField2), SqlText(MaterialField3), SqlName(MaterialField3)));
        }

        /// <summary>
        /// Fits text inside single quotes by doubling each quote. Null becomes empty, e.g. null
        /// gives '' in the query and It's gives 'It''s'.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Makes a bracketed identifier after dropping every ], so the name cannot end the bracket
        /// early. E.g. "A]B" gives [AB], "DIN" gives [DIN] and null gives [].
        /// </summary>
        private static string SqlName(string value)
        {
            return "[" + (value ?? "").Replace("]", "") + "]";
        }

        /// <summary>
        /// The setter calls SetSetting before raising MasterOwnerNrChanged, so handlers run after
        /// the value has been handed to storage and get it in the event args. The event is raised
        /// on every assignment, including one that repeats the current value.
        /// </summary>
        public short MasterOwnerNr
        {
            get
            {
                return GetShortSetting("MasterOwnerNr", 0);
            }
            set
            {
                SetSetting("MasterOwnerNr", value);
                OnMasterOwnerNrChanged(new ValueEventArgs<short>(value));
            }
        }

        public int ShownRCStates
        {
            get { return GetIntSetting("ShownRCStates", 15); }
            set { SetSetting("ShownRCStates", value); }
        }

        /// <summary>
        /// These names feed CreateQryMaterials4User as labels and as column identifiers. Changing
        /// one here does not alter a view already created; only calling that method again rebuilds
        /// it.
        /// </summary>
        public string MaterialField1 { get { return GetStringSetting("MaterialField1", "StNr"); } set { SetSetting("MaterialField1", value); } }
        public string MaterialField2 { get { return GetStringSetting("MaterialField2", "DIN"); } set { SetSetting("MaterialField2", value); } }
        public string MaterialField3 { get { return GetStringSetting("MaterialField3", "AFNOR"); } set { SetSetting("MaterialField3", value); } }
        public string UAddr1 { get { return GetStringSetting("UAddr1", ""); } set { SetSetting("UAddr1", value); } }
        public string UAddr2 { get { return GetStringSetting("UAddr2", ""); } set { SetSetting("UAddr2", value); } }
        public string UAddr3 { get { return GetStringSetting("UAddr3", ""); } set { SetSetting("UAddr3", value); } }
        public string UAddr4 { get { return GetStringSetting("UAddr4", ""); } set { SetSetting("UAddr4", value); } }
        public string UTel { get { return GetStringSetting("UTel", ""); } set { SetSetting("UTel", value); } }
        public string UFax { get { return GetStringSetting("UFax", ""); } set { SetSetting("UFax", value); } }
        public string MasterIdent { get { return GetStringSetting("MasterIdent", ""); } set { SetSetting("MasterIdent", value); } }

        #region Events

        public event EventHandler<ValueEventArgs<short>> MasterOwnerNrChanged;

        /// <summary>
        /// Public, so code other than the MasterOwnerNr setter can raise the event as well. With no
        /// subscribers it does nothing.
        /// </summary>
        public void OnMasterOwnerNrChanged(ValueEventArgs<short> e)
        {
            if (MasterOwnerNrChanged != null)
            {
                MasterOwnerNrChanged(this, e);
            }
        }
        #endregion Events

        #region Singleton instance

        private static AppUserSettings Instance;

        public static AppUserSettings GetInstance()
        {
            if (Instance == null)
            {
                Instance = new AppUserSettings();
            }
            return Instance;
        }

        #endregion Singleton instance
    }


    /// <summary>
    /// Settings not bound to the logged-in name, such as menu collapse states, logon options and
    /// display-suppression flags, kept under a fixed root. Its read and update queries are
    /// rewritten so each setting is a column of one table.
    /// </summary>
    public class LocalSettings : WTSettings
    {
        protected override string TableName { get { return "LanriNor"; } }
        protected override bool UserDependent { get { return false; } }
        protected override string Mode { get { return "Setting"; } }

        protected override string SettingRoot {
            get { return ("HKEY_CURRENT_USER\\Software\\Datos\\LanriNor\\Settings"); }
        }

        public bool WTInitialized { get { return GetBooleanSetting("WTInitialized", false); } set { SetSetting("WTInitialized", value); } }
        public bool Menu1Collapsed { get { return GetBooleanSetting("Menu1Collapsed", false); } set { SetSetting("Menu1Collapsed", value); } }
        public bool Menu2Collapsed { get { return GetBooleanSetting("Menu2Collapsed", false); } set { SetSetting("Menu2Collapsed", value); } }
        public bool Menu3Collapsed { get { return GetBooleanSetting("Menu3Collapsed", false); } set { SetSetting("Menu3Collapsed", value); } }
        public bool Menu4Collapsed { get { return GetBooleanSetting("Menu4Collapsed", false); } set { SetSetting("Menu4Collapsed", value); } }
        public bool Menu5Collapsed { get { return GetBooleanSetting("Menu5Collapsed", false); } set { SetSetting("Menu5Collapsed", value); } }
        public string PreviousUser { get { return GetStringSetting("PreviousUser", ""); } set { SetSetting("PreviousUser", value); } }
        public bool UseWinLogon { get { return GetBooleanSetting("UseWinLogon", false); } set { SetSetting("UseWinLogon", value); } }
        public bool UseAutoLogon { get { return GetBooleanSetting("UseAutoLogon", false); } set { SetSetting("UseAutoLogon", value); } }
        public bool NoDispSSlow { get { return GetBooleanSetting("NoDispSSlow", false); } set { SetSetting("NoDispSSlow", value); } }
        public bool NoDispSOld { get { return GetBooleanSetting("NoDispSOld", false); } set { SetSetting("NoDispSOld", value); } }
        public bool NoDispCOld { get { return GetBooleanSetting("NoDispCOld", false); } set { SetSetting("NoDispCOld", value); } }
        public bool NoDispDBSize { get { return GetBooleanSetting("NoDispDBSize", false); } set { SetSetting("NoDispDBSize", value); } }

        #region Singleton instance

        private static LocalSettings Instance;

        public static LocalSettings GetInstance()
        {
            if (Instance == null)
            {
                Instance = new LocalSettings();
            }
            return Instance;
        }

        #endregion Singleton instance

        #region OleDB specific methods

        /// <summary>
        /// The setting type is ignored. Each setting is a column of the LanriNor table rather than a
        /// name/value row, and WHERE 1=1 reads every row.
        /// </summary>
        protected override string GetSelectQuery(string FieldName, string SettingType)
        {
            return "SELECT [" + FieldName + "] FROM [" + TableName + "] WHERE 1=1";
        }

        protected override string GetUpdateQuery(string FieldName, string settingType)
        {
            // Updates the column in every row, matching the unfiltered read above. The new value
            // is not placed in the text but left as the @SettingVal placeholder. E.g. field
            // NoDispDBSize gives UPDATE [table] SET [NoDispDBSize] = @SettingVal WHERE 1=1.
            return String.Format("UPDATE [{1}] SET [{0}] = @SettingVal WHERE 1=1", FieldName, TableName);
        }

        #endregion OleDB specific methods
    }

    /// <summary>
    /// Per-user file locations and the option to use a separate user path. The two folder
    /// properties check the stored folder on every read.
    /// </summary>
    public class LocalUserSettings : WTSettings
    {
        protected override string TableName { get { return "LocalUserSettings"; } }
        protected override bool UserDependent { get { return true; } }
        protected override string Mode { get { return "Setting"; } }

        protected override string SettingRoot {
            get { return (string.Format("HKEY_CURRENT_USER\\Software\\Datos\\LanriNor\\Settings\\Users\\{0}", TempSettings.GetInstance().UserName)); }
        }

        /// <summary>
        /// Falls back to ExportPath, which is checked first, so an unusable DXF folder resolves to
        /// the export folder, or to the temp folder if that is unusable too. The chosen fallback is
        /// also stored as the DXF path.
        /// </summary>
        public string DXFPath { get { return GetPathSetting("DXFPath", ExportPath); } set { SetSetting("DXFPath", value); } }
        /// <summary>
        /// The last fallback is the current user's temporary folder from Path.GetTempPath.
        /// </summary>
        public string ExportPath { get { return GetPathSetting("ExportPath", System.IO.Path.GetTempPath()); } set { SetSetting("ExportPath", value); } }
        public string WTUserPath { get { return GetStringSetting("WTUserPath", ""); } set { SetSetting("WTUserPath", value); } }
        public bool UseWTUser { get { return GetBooleanSetting("UseWTUser", false); } set { SetSetting("UseWTUser", value); } }

        /// <summary>
        /// Returns the stored path only when it is non-empty and the directory exists at the moment
        /// of reading; otherwise it stores the default and returns it. E.g. if a stored folder was
        /// deleted, the next read saves and returns the default, and the old path is lost even if
        /// the folder comes back.
        /// </summary>
        private string GetPathSetting(string pathSettingName, string defaultPath)
        {
            string resultPath = GetStringSetting(pathSettingName, null);
            if (!string.IsNullOrEmpty(resultPath) && System.IO.Directory.Exists(resultPath))
            {
                return resultPath;
            }
            else
            {
                // Because of this write, calling the getter can change stored settings.
                SetSetting(pathSettingName, defaultPath);
                return defaultPath;
            }
        }

        #region Singleton instance

        private static LocalUserSettings Instance;

        public static LocalUserSettings GetInstance()
        {
            if (Instance == null)
            {
                Instance = new LocalUserSettings();
            }
            return Instance;
        }

        #endregion Singleton instance
    }

    /// <summary>
    /// Session values such as active record numbers, the user name and readiness flags, kept under
    /// a fixed root not tied to a user. Its UserName is what the user-bound stores put into their
    /// paths.
    /// </summary>
    public class TempSettings : WTSettings
    {
        protected override string TableName { get { return "TempSettings"; } }
        protected override bool UserDependent { get { return false; } }
        protected override string Mode { get { return "Setting"; } }

        protected override string SettingRoot {
            get { return (string.Format("HKEY_CURRENT_USER\\Software\\Datos\\LanriNor\\Settings\\Temp")); }
        }

        /// <summary>
        /// Active ids use the overload without a default and are nullable, so "no active record"
        /// can come back as null.
        /// </summary>
        public int? ActivePartID { get { return GetIntSetting("ActivePartID"); } set { SetSetting("ActivePartID", value); } }
        public int? ActivePartPicID { get { return GetIntSetting("ActivePartPicID"); } set { SetSetting("ActivePartPicID", value); } }
        public int? ActiveGroupID { get { return GetIntSetting("ActiveGroupID"); } set { SetSetting("ActiveGroupID", value); } }
        public int? ActiveMatchCodeID { get { return GetIntSetting("ActiveMatchCodeID"); } set { SetSetting("ActiveMatchCodeID", value); } }
        public short? ActiveMaskNr { get { return GetShortSetting("ActiveMaskNr"); } set { SetSetting("ActiveMaskNr", value); } }
        public int? ActiveMachineNr { get { return GetIntSetting("ActiveMachineNr"); } set { SetSetting("ActiveMachineNr", value); } }
        public int? ActiveToolNr { get { return GetIntSetting("ActiveToolNr"); } set { SetSetting("ActiveToolNr", value); } }
        public int? ActiveToolListNr { get { return GetIntSetting("ActiveToolListNr"); } set { SetSetting("ActiveToolListNr", value); } }
        public int? ActiveToolListEntryNr { get { return GetIntSetting("ActiveToolListEntryNr"); } set { SetSetting("ActiveToolListEntryNr", value); } }
        public int? ActiveCutDataNrP { get { return GetIntSetting("ActiveCutDataNrP"); } set { SetSetting("ActiveCutDataNrP", value); } }
        public int? ActiveCutDataNrT { get { return GetIntSetting("ActiveCutDataNrT"); } set { SetSetting("ActiveCutDataNrT", value); } }
        public int? ActiveGroupTreeID { get { return GetIntSetting("ActiveGroupTreeID"); } set { SetSetting("ActiveGroupTreeID", value); } }
        public int? ActivePartListID { get { return GetIntSetting("ActivePartListID"); } set { SetSetting("ActivePartListID", value); } }
        public int? ActivePartHistNr { get { return GetIntSetting("ActivePartHistNr"); } set { SetSetting("ActivePartHistNr", value); } }
        public int? ActiveActionNr { get { return GetIntSetting("ActiveActionNr"); } set { SetSetting("ActiveActionNr", value); } }
        public int? ActiveActionTypeNr { get { return GetIntSetting("ActiveActionTypeNr"); } set { SetSetting("ActiveActionTypeNr", value); } }
        public int? ActiveAccountTypeNr { get { return GetIntSetting("ActiveAccountTypeNr"); } set { SetSetting("ActiveAccountTypeNr", value); } }
        public int? ActiveRoleActionAccountNr { get { return GetIntSetting("ActiveRoleActionAccountNr"); } set { SetSetting("ActiveRoleActionAccountNr", value); } }
        public int? ActiveCommissionNr { get { return GetIntSetting("ActiveCommissionNr"); } set { SetSetting("ActiveCommissionNr", value); } }
        /// <summary>
        /// There is no setter, so this class only reads this value.
        /// </summary>
        public int? NCAccessHwnd { get { return GetIntSetting("NCAccessHwnd"); } }
        public int? ActiveNCObjectFileNr { get { return GetIntSetting("ActiveNCObjectFileNr"); } set { SetSetting("ActiveNCObjectFileNr", value); } }
        public int? ActiveNCFolderNr { get { return GetIntSetting("ActiveNCFolderNr"); } set { SetSetting("ActiveNCFolderNr", value); } }

        /// <summary>
        /// No default is passed. The user-bound roots format whatever this returns into their
        /// paths, and string.Format turns null into empty text, so an unset name makes those roots
        /// end in a bare backslash.
        /// </summary>
        public string UserName { get { return GetStringSetting("UserName"); } set { SetSetting("UserName", value); } }
        public string LVal { get { return GetStringSetting("LVal"); } set { SetSetting("LVal", value); } }
        public string LValCNC { get { return GetStringSetting("LValCNC"); } set { SetSetting("LValCNC", value); } }
        public string SelFilter { get { return GetStringSetting("SelFilter"); } set { SetSetting("SelFilter", value); } }

        public bool CNCIsReady { get { return GetBooleanSetting("CNCIsReady", false); } set { SetSetting("CNCIsReady", value); } }
        public bool UserAddNoLogin { get { return GetBooleanSetting("UserAddNoLogin", false); } set { SetSetting("UserAddNoLogin", value); } }
        public bool WTIsReady { get { return GetBooleanSetting("WTIsReady", false); } set { SetSetting("WTIsReady", value); } }

        /// <summary>
        /// Redeclared with new and made public. It only forwards to base.Flush, so a call through a
        /// TempSettings reference runs the base logic unchanged.
        /// </summary>
        new public void Flush()
        {
            base.Flush();
        }

        #region Singleton instance

        private static TempSettings Instance;

        public static TempSettings GetInstance()
        {
            if (Instance == null)
            {
                Instance = new TempSettings();
            }
            return Instance;
        }

        #endregion Singleton instance
    }

}
