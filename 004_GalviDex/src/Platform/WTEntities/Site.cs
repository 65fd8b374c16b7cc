using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// A site (plant) of a multi-site installation; tools, workstations and stock belong to one.
    /// </summary>
    [DBTable("Sites", "Nr")]
    [ComVisible(false)]
    public class Site : WTEntity
    {
        [DBFieldString]
        public string Name { get; set; }

        public Site() { }
        public Site(WTDataProvider wtdp, int nr = 0) : base(wtdp, nr) { }

        /// <summary>
        /// The site this workstation works for: setting "SiteNr" of the application settings, 1 when unset.
        /// </summary>
        public static int CurrentNr
        {
            get { return (int)WTDataExchange.GetRegistry(WTConst.WTAppSettings_RegistryRoot, "SiteNr", 1); }
            set { WTDataExchange.SetRegistry(WTConst.WTAppSettings_RegistryRoot, "SiteNr", value); }
        }

        /// <summary>
        /// The SQL condition "SiteNr=&lt;current site&gt;", led by AND when it extends a condition.
        /// </summary>
        public static string CurrentSiteSQLWhere(bool withAnd)
        {
            return (withAnd ? " AND " : "") + "SiteNr=" + CurrentNr;
        }
    }

    /// <summary>
    /// The data of a part at one site: price, storage place, stock; PSUsed tells the site keeps it.
    /// </summary>
    [DBTable("SiteParts", "SiteNr, PartId")]
    [ComVisible(false)]
    public class SitePart : WTDataBoundWithCompoundKey
    {
        [DBFieldInt]
        public int SiteNr { get; set; }
        [DBFieldInt]
        public int PartId { get; set; }
        [DBFieldFloat]
        public float Price { get; set; }
        [DBFieldString]
        public string Place { get; set; }
        [DBFieldBool]
        public bool PSUsed { get; set; }
        [DBFieldFloat]
        public float Stock { get; set; }
        [DBFieldFloat]
        public float Available { get; set; }

        public SitePart() { }
        public SitePart(WTDataProvider wtdp) : base(wtdp) { }
    }

    /// <summary>
    /// The site entries of one part.
    /// </summary>
    [ComVisible(false)]
    public class SitePartsList : WTDataBoundList<SitePart>
    {
        public int PartID { get; private set; }

        public SitePartsList(WTDataProvider wtdp, int partId) : base(wtdp)
        {
            PartID = partId;
        }

        protected override string GetQuery()
        {
            return "SELECT * FROM SiteParts WHERE PartId=@PartId ORDER BY SiteNr;";
        }

        protected override QueryParametersDefinition[] GetQueryParameters()
        {
            return new[] { new QueryParametersDefinition("@PartId", System.Data.OleDb.OleDbType.Integer, 0, PartID) };
        }

        public void Load(int partId)
        {
            PartID = partId;
            Clear();
            Load();
        }
    }
}
