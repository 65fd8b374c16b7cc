/*
 * Holds the database version pair, MainVersion and Version, read from and written to the table
 * named by the DBTable attribute. The select and update commands are built from TableName, so
 * LanriNorWTData gets the same commands against its own table. The pair can also be filled from a
 * catalog DataRow through IUpdatableFromCat.
 */
namespace GalviDex.Platform.WTEntities
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Runtime.InteropServices;

    using GalviDex.Base;

    [DBTable("WTData", "ID", KeyName = "MainVersion")]
    [ComVisible(false)]
    public class WTData : WTDataBound, IUpdatableFromCat
    {
        public WTData(WTDataProvider wtdp = null) : base(wtdp) { }

        [DBFieldInt]
        public int MainVersion { get; set; }

        [DBFieldInt]
        public int Version { get; set; }

        #region DataModification

        protected override DbCommand SelectCommand
        {
            get
            {
                // The select has no WHERE clause and no parameters, which is why
                // AssignValuesToSelectParameters is empty.
                const string TemplateQuery = "SELECT MainVersion, Version FROM {0};";
                return WTDP.GetCommand(string.Format(TemplateQuery, TableName));
            }
        }

        protected override DbCommand UpdateCommand
        {
            get
            {
                // With no WHERE clause every row of the table receives the new pair. The ?
                // placeholders are positional, so MainVersion must be bound before Version.
                const string TemplateQuery = "UPDATE {0} SET MainVersion=?, Version=?;";
                return WTDP.GetCommand(string.Format(TemplateQuery, TableName));
            }
        }
        #endregion

        public void SetVer(int mainVer, int ver)
        {
            MainVersion = mainVer;; Version = ver;
        }

        private float VersionAsSingle
        {
            get
            {
                return Convert.ToSingle(MainVersion + CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator + Version);
            }
        }

        public override string ToString()
        {
            return string.Format("{0}: v{1}.{2}", GetType().Name, MainVersion, Version);
        }

        protected override void AssignValuesToSelectParameters() { }

        /// <summary>
        /// Ignores keyvalue and always returns a plain WTData on the given provider.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new WTData(wtdp);
        }

        /// <summary>
        /// Filling and replacing from the catalog behave the same: both overwrite both version
        /// fields from the row.
        /// </summary>
        public void FillDataFromCatalog(DataRow dr)
        {
            ReplaceDataFromCatalog(dr);
        }

        public void ReplaceDataFromCatalog(DataRow dr)
        {
            Version = WTDataProvider.GetFieldValue<int>(dr, "Version");
            MainVersion = WTDataProvider.GetFieldValue<int>(dr, "MainVersion");
        }
    }

    /// <summary>
    /// Same version record shape stored in the LanriNor table. It reuses the inherited commands
    /// through TableName.
    /// </summary>
    [ComVisible(false)]
    [DBTable("LanriNor", "ID", KeyName="MainVersion")]
    public class LanriNorWTData : WTData
    {
        public LanriNorWTData(WTDataProvider wtdp) : base(wtdp) { }
    }
}
