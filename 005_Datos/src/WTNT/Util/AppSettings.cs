using System;

namespace Datos.WTNT.Util
{
    /// <summary>
    ///  Global settings of the application, which is saved in AppSettings table of DB
    /// </summary>
    public class AppSettings : WTSettings
    {
        public int TrackMode
        {
            // Stored as int, so this setting belongs to the L list and the ValL column; 0 when no
            // value is stored.
            get { return GetIntSetting("TrackMode", 0); }
            set { SetSetting("TrackMode", value); }
        }

        public int TrackMethod
        {
            get { return GetIntSetting("TrackMethod", 0); }
            set { SetSetting("TrackMethod", value); }
        }

        #region NCFHeaderProperties

        private string GetNCHeaderName(string headerField, string ctrlName)
        {
            // A stored empty caption is treated the same as a missing one.
            string headerName = GetStringSetting(headerField, "");

            if (headerName == "")
            {
                // Falls back to the language caption of the matching control and stores it.
                // Reading the property therefore writes the registry and raises PropertyChanged,
                // and later reads return the stored caption even if the language entry changes.
                headerName = WTLanguage.GetInstance("NC").GetEntry("NC", "NCFolder", ctrlName).Caption;
                SetSetting(headerField, headerName);
            }

            return headerName;
        }

        private static string QuoteLiteral(string value)
        {
            // Doubles apostrophes so a caption stays inside its '...' literal, e.g. Tool's becomes
            // 'Tool''s'.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Creates a view to show Evolution report own NC headers
        /// </summary>
        public void CreateQryNCFFieldNames(WTDataProvider WTDP)
        {
            // Reading the caption properties here can write fallback captions to the registry. The
            // constant row is repeated once for each row of WTData.
            CreateView(WTDP, "qryNCFFieldNames",
                 string.Format("SELECT '{0}' AS NCFNameH, '{1}' AS NCFDescript1H, '{2}' AS NCFDescript2H, '{3}' AS NCFDescript3H, '{4}' AS NCFInfo1H, '{5}' AS NCFInfo2H, '{6}' AS NCFInfo3H, '{7}' AS NCFInfo4H FROM WTData;",
                 QuoteLiteral(NCFNameH), QuoteLiteral(NCFDescript1H), QuoteLiteral(NCFDescript2H), QuoteLiteral(NCFDescript3H),
                 QuoteLiteral(NCFInfo1H), QuoteLiteral(NCFInfo2H), QuoteLiteral(NCFInfo3H), QuoteLiteral(NCFInfo4H)));
        }

        /// <summary>
        /// Header caption of the Name field
        /// </summary>
        public string NCFNameH
        {
            get { return GetNCHeaderName("NCFNameH", "cmtName"); }
            set { SetSetting("NCFNameH", value); }
        }

        /// <summary>
        /// Header caption of the Comment 1 field
        /// </summary>
        public string NCFDescript1H
        {
            get { return GetNCHeaderName("NCFDescript1H", "cmtDescript1"); }
            set { SetSetting("NCFDescript1H", value); }
        }

        /// <summary>
        /// Header caption of the Comment 2 field
        /// </summary>
        public string NCFDescript2H
        {
            get { return GetNCHeaderName("NCFDescript2H", "cmtDescript2"); }
            set { SetSetting("NCFDescript2H", value); }
        }

        /// <summary>
        /// Header caption of the Comment 3 field
        /// </summary>
        public string NCFDescript3H
        {
            get { return GetNCHeaderName("NCFDescript3H", "cmtDescript3"); }
            set { SetSetting("NCFDescript3H", value); }
        }

        /// <summary>
        /// Header caption of the Info 1 field
        /// </summary>
        public string NCFInfo1H
        {
            get { return GetNCHeaderName("NCFInfo1H", "cmtInfo1"); }
            set { SetSetting("NCFInfo1H", value); }
        }

        /// <summary>
        /// Header caption of the Info 2 field
        /// </summary>
        public string NCFInfo2H
        {
            get { return GetNCHeaderName("NCFInfo2H", "cmtInfo2"); }
            set { SetSetting("NCFInfo2H", value); }
        }

        /// <summary>
        /// Header caption of the Info 3 field
        /// </summary>
        public string NCFInfo3H
        {
            get { return GetNCHeaderName("NCFInfo3H", "cmtInfo3"); }
            set { SetSetting("NCFInfo3H", value); }
        }

        /// <summary>
        /// Header caption of the Info 4 field
        /// </summary>
        public string NCFInfo4H
        {
            get { return GetNCHeaderName("NCFInfo4H", "cmtInfo4"); }
            set { SetSetting("NCFInfo4H", value); }
        }

        #endregion

        #region Export Attributes
        /// <summary>
        /// Export Attribute to track Part
        /// </summary>
        public bool TrackParts
        {
            get { return GetBooleanSetting("TrackParts", false); }
            set { SetSetting("TrackParts", value); }
        }

        /// <summary>
        /// Export Attribute to track Tool
        /// </summary>
        public bool TrackTools
        {
            get { return GetBooleanSetting("TrackTools", false); }
            set { SetSetting("TrackTools", value); }
        }

        /// <summary>
        /// Export Attribute to track ToolList
        /// </summary>
        public bool TrackToolLists
        {
            get { return GetBooleanSetting("TrackToolLists", false); }
            set { SetSetting("TrackToolLists", value); }
        }

        /// <summary>
        /// Export Attribute to track Barcode
        /// </summary>
        public bool BarCode
        {
            get { return GetBooleanSetting("BarCode", false); }
            set { SetSetting("BarCode", value); }
        }

        /// <summary>
        /// Export Attribute WTPlus
        /// </summary>
        public bool WTPlus
        {
            // Unlike the other export attributes, this one defaults to true when no value is
            // stored.
            get { return GetBooleanSetting("WTPlus", true); }
            set { SetSetting("WTPlus", value); }
        }

        /// <summary>
        /// Export Attribute ProductiveDB
        /// </summary>
        public bool ProductiveDB
        {
            get { return GetBooleanSetting("ProductiveDB", false); }
            set { SetSetting("ProductiveDB", value); }
        }
        #endregion

        #region Constructor

        public static AppSettings GetInstance()
        {
            // Created on the first call; later calls return the same instance.
            if (Instance == null) Instance = new AppSettings();
            return Instance;
        }
        #endregion

        /// <summary>
        /// Singleton instance
        /// </summary>
        static private AppSettings Instance;

        protected override string TableName { get { return "AppSettings"; } }

        /// <summary>
        /// The settings rows carry no AppUserId, so the AppUserId arguments of the base methods
        /// have no effect here.
        /// </summary>
        protected override bool UserDependent { get { return false; } }

        /// <summary>
        /// Name of the key column that holds the setting name.
        /// </summary>
        protected override string Mode { get { return "Setting"; } }

        protected override string SettingRoot
        {
            // Stored under HKEY_CURRENT_USER, so each Windows user keeps a separate copy until
            // ReRead reloads it from the table.
            get
            { return "HKEY_CURRENT_USER\\Software\\Datos\\LanriNor\\Settings"; }
        }

    }

}
