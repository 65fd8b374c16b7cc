/*
 * Maps rows of the Workstations table, each a named workstation at a site, and resolves the
 * workstation this program runs on. The current name comes from local settings, falling back to
 * the machine name or the application user's name, and is cached for the process.
 * GetCurrentWorkstation looks that name up at a site and inserts a row when none is found. New
 * generic workstations are named from the PC- prefix and the highest existing counter. The lists
 * load a site's workstations and sort them by name.
 */
namespace GalviDex.Platform.WTEntities
{
    using System;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using GalviDex.Base;

    [DBTable("Workstations", "ID", KeyName = "WorkstationId")]
    [ComVisible(false)]
    public class Workstation : WTDataBoundWithNumNoAutoKey
    {
        /// <summary>
        /// Autonumber marks the key as generated by the database; the constructors pass 0 for a
        /// record not yet stored.
        /// </summary>
        [DBFieldInt(Autonumber = true)]
        public int WorkstationId
        {
            get;
            set;
        }

        private int _SiteNr;
        [DBFieldInt(DefaultValue = 1)]
        public int SiteNr
        {
            get
            {
                return _SiteNr;
            }
            set
            {
                // The property-changed notification is raised only when the value actually
                // differs, and the same holds for Name and Comment.
                if (value != _SiteNr)
                {
                    _SiteNr = value;
                    OnPropertyChanged("SiteNr");
                }
            }
        }

        private string _Name;
        [DBFieldString]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (value != _Name)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        private string _Comment;
        [DBFieldString]
        public string Comment
        {
            get
            {
                return _Comment;
                           }
            set
            {
                if (value != _Comment)
                {
                    _Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        public override string ToString()
        {
            return string.Format("{0} instance: WorkstationId={1}, SiteNr={2}, Name='{3}', Comment='{4}'",
                GetType().Name, WorkstationId, SiteNr, Name, Comment);
        }

        public Workstation() : this(null) { }

        // No needed constructors for column WorkstationName

        public Workstation(WTDataProvider _wtdp = null, int wsId = 0, int siteNr = int.MaxValue)
            : base(_wtdp)
        {
            // int.MaxValue is the marker for the current site; any other value, 0 included, is
            // used as given.
            WorkstationId = wsId;
            SiteNr = siteNr == int.MaxValue ? Site.CurrentNr : siteNr;
        }

        public static Workstation GetNewInstance(Workstation sourceWorkstation = null, bool generateNewName = true, int siteNr = int.MaxValue)
        {
            var newEntity = new Workstation();
            // A last index of 7 gives "PC-008", and no generic names at all give "PC-001". The 000
            // format pads to at least three digits, so index 1000 gives "PC-1000".
            if (generateNewName)
                newEntity.Name = string.Format("{0}{1:000}", NewGenericNamePrefix, GetLastGenericWSIndex() + 1);
            // Only Comment is copied from the source; the name and site are set here.
            if (sourceWorkstation != null)
                newEntity.Comment = sourceWorkstation.Comment;            
            newEntity.SiteNr = siteNr == int.MaxValue ? Site.CurrentNr : siteNr;
            return newEntity;
        }

        public static Workstation GetWorkstationByName(WTDataProvider wtdp, string workstationName, int SiteNr)
        {
            // Name and site are passed as parameters rather than built into the text.
            const string Query = "SELECT WorkstationId, [Name], Comment, SiteNr FROM Workstations WHERE [Name] = @Name AND SiteNr = @SiteNr";
            using (var wds = wtdp.OpenDataset(Query, new[] { "@Name", "@SiteNr" }, new object[] { workstationName, SiteNr }))
            {
                // Returns null when no row matches the name at that site.
                if (wds.IsEmpty()) return null;

                var ws = new Workstation(wtdp, wds.GetFieldValue<int>("WorkstationId"));
                // The first row fills the remaining fields.
                ws.FillDataFromSource(wds.DefaultTable.Rows[0]);
                return ws;
            }
        }

        private static string _CurrentWorkstationName = null;
        public static string CurrentWorkstationName
        {
            get
            {
                // Computed once per process; later changes to the local setting are not seen.
                if (_CurrentWorkstationName == null)
                    _CurrentWorkstationName = GetCurrentWorkstationName();
                return _CurrentWorkstationName;
            }
        }

        public static string GetCurrentWorkstationName()
        {
            // The setting is trimmed and upper-cased. An empty value falls back to the machine
            // name. The literal %WTUSERNAME% selects the application user's name, also trimmed and
            // upper-cased.
            var currentWorkstationName = LocalSettings.GetInstance().WorkstationName.Trim().ToUpper();
            if (currentWorkstationName.Length == 0)
                currentWorkstationName = SystemInformation.ComputerName;
            else if (currentWorkstationName == "%WTUSERNAME%")
                currentWorkstationName = ZendaViaApplication.appUser.Name.Trim().ToUpper();

            return currentWorkstationName;
        }

        public static Workstation GetCurrentWorkstation(int SiteNr)
        {
            var dp = WTDataProvider.GetDefaultInstance();
            var current = Workstation.GetWorkstationByName(dp, Workstation.CurrentWorkstationName, SiteNr);
            // A missing row, or one with WorkstationId 0, leads to inserting a new record for this
            // name and site.
            if ((current == null) || (current.WorkstationId == 0))
            {
                current = new Workstation( dp, 0, SiteNr ) { Name = CurrentWorkstationName };
                current.DBInsert();
            }
            return current;
        }

        public const string NewGenericNamePrefix = "PC-";
        public static int GetLastGenericWSIndex()
        {
            int lastIndex = 0;
            // WSCounter is read from the first row of the query built for the PC- prefix; with no
            // rows the index stays 0.
            var dstb = WTDataBound.GetWTDataProvider().OpenDataTable(WTDataBound.GetWTDataProvider().GetQuery.S_LastGenericWSIndex(NewGenericNamePrefix));
            if (dstb.Rows.Count > 0)
                lastIndex = WTDataProvider.GetFieldValue<int>(dstb.Rows[0], "WSCounter");

            return lastIndex;
        }

        /// <summary>
        /// Проверка на наличие НЦ-портов для данного рабочего места
        /// </summary>
        public static bool HasPorts(object intWorkstationId)
        {
            // True when at least one NCPorts row carries the given WorkstationId; the argument is
            // converted with Convert.ToInt32.
            return WTDataBound.GetWTDataProvider().OpenDataTable("SELECT TOP 1 Nr FROM NCPorts WHERE WorkstationId = {0}", Convert.ToInt32(intWorkstationId)).Rows.Count > 0;
        }
    }

    [ComVisible(false)]
    public class WorkstationsList : WTDataBoundList<Workstation>
    {
        public WorkstationsList(WTDataProvider wtdp) : base(wtdp) { }

        // Сортировка списка по умолчанию
        public override void DefaultSort()
        {
            SortByName();
        }

        public void SortByName()
        {
            // Null names compare as empty strings, so they sort before any named workstation.
            this.Sort((e1, e2) => (e1.Name ?? "").CompareTo(e2.Name ?? ""));
        }
    }

    [ComVisible(false)]
    public class WorkstationsBySiteList : WorkstationsList
    {
        private readonly int SiteNr;

        public WorkstationsBySiteList(WTDataProvider wtdp, int siteNr = int.MaxValue) : base(wtdp)
        {
            this.SiteNr = siteNr;
        }

        protected override string GetQuery()
        {
            // int.MaxValue selects the current site's condition; any other value filters on that
            // SiteNr.
            string condition = SiteNr == int.MaxValue ? Site.CurrentSiteSQLWhere(false) : "SiteNr=" + SiteNr;

            return
                string.Format("SELECT {0}, {1} FROM {2} WHERE {3} ORDER BY {0};",
                              ItemKeyName, ItemDBMeta.GetFieldsAsString("", false, true, false), ItemTableName, condition
                    );
        }
    }

}
