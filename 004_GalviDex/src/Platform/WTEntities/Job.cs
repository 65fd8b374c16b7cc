/*
 * Maps one row of the Jobs table to an entity whose key is not generated by the database, so the
 * caller supplies ID. Property setters report changes, and lookups for the related location, tool
 * list and NC folder are loaded from the same data provider (WTDP) when needed. A group of
 * nullable date/user pairs records one timestamp and one user for each of the nine state values
 * from 00 to 80. Loading a row resets the change flag. Inserting fills in the creation date and
 * user when they are missing.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// The table and key name are both "ID"; the base class takes no autonumber key, so ID must be
    /// set before insert.
    /// </summary>
    [DBTable("Jobs", "ID", KeyName = "ID")]
    [ComVisible(false)]
    public class Job : WTDataBoundWithNumNoAutoKey
    {
        /// <summary>
        /// Backing field for ID; the setter assigns it directly rather than through SetField.
        /// </summary>
        private long _ID;
        [DBFieldLong]
        public long ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
        /// <summary>
        /// Int view of ID; Convert.ToInt32 throws OverflowException once ID is outside the int
        /// range, while the setter widens implicitly.
        /// </summary>
        public int IDAsInt
        {
            get { return Convert.ToInt32(ID); }
            set { ID = value; }
        }

        private string _OrderNo;
        [DBFieldString]
        public string OrderNo
        {
            get
            {
                return _OrderNo;
            }
            set
            {
                SetField(ref _OrderNo, value, "OrderNo");
            }
        }

        /// <summary>
        /// Nullable foreign key to a location; the setter keeps MLocation in step with it.
        /// </summary>
        private int? _MLocationId;
        [DBFieldNullableLong]
        public int? MLocationId
        {
            get { return _MLocationId; }
            set
            {
                // Only a real change reloads the location and raises the notification, so
                // assigning the same value repeatedly costs nothing.
                if (_MLocationId != value)
                {
                    _MLocationId = value;
                    if (!_MLocationId.HasValue)
                        MLocation = null;
                    else
                    {
                        // Each new non-null id builds a Location from the same data provider and
                        // reads it at once with FillData, so this setter hits the database.
                        MLocation = new Location(WTDP, MLocationId.Value);
                        MLocation.FillData();
                    }
                    OnPropertyChanged("MLocationId");
                }
            }
        }
        /// <summary>
        /// Public field filled only by the MLocationId setter; assigning it directly does not
        /// change MLocationId.
        /// </summary>
        public Location MLocation;

        private DateTime _PrepDate;
        [DBFieldDateTime]
        public DateTime PrepDate
        {
            get
            {
                return _PrepDate;
            }
            set
            {
                // The value is compared first so an unchanged date raises no PropertyChanged,
                // matching what SetField does for the other fields.
                if (value != _PrepDate)
                {
                    _PrepDate = value;
                    OnPropertyChanged("PrepDate");
                }
            }
        }

        private DateTime _EndDate;
        [DBFieldDateTime]
        public DateTime EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                if (value != _EndDate)
                {
                    _EndDate = value;
                    OnPropertyChanged("EndDate");
                }
            }
        }

        private string _Rem;
        [DBFieldString]
        public string Rem
        {
            get
            {
                return _Rem;
            }
            set
            {
                SetField(ref _Rem, value, "Rem");
            }
        }

        /// <summary>
        /// Auto-property with Copyable = false, so it is excluded from copies; it raises no change
        /// notification.
        /// </summary>
        [DBFieldDateTime(Copyable = false)]
        public DateTime MDate { get; set; }

        [DBFieldString(Copyable = false)]
        public String MUser { get; set; }

        private int _Qty;
        [DBFieldInt]
        public int Qty
        {
            get
            {
                return _Qty;
            }
            set
            {
                SetField(ref _Qty, value, "Qty");
            }
        }

        private DateTime _GDate;
        [DBFieldDateTime(Copyable = false)]
        public DateTime GDate
        {
            get { return _GDate; }
            set { SetField(ref _GDate, value, "GDate"); }
        }

        private string _GUser;
        [DBFieldString(Copyable = false)]
        public string GUser
        {
            get { return _GUser; }
            set { SetField(ref _GUser, value, "GUser"); }
        }

        private int _Status;
        [DBFieldInt(Copyable = false)]
        public int Status
        {
            get { return _Status; }
            set { SetField(ref _Status, value, "Status"); }
        }

        /// <summary>
        /// Status given to every job built through the id constructor.
        /// </summary>
        public const int DefaultStatus = 0;

        private int? _ToolListNr;
        [DBFieldNullableLong]
        public int? ToolListNr
        {
            get { return _ToolListNr; }
            set { SetField(ref _ToolListNr, value, "ToolListNr"); }
        }
        /// <summary>
        /// Cached tool list behind the toolList property; it is rebuilt whenever its Nr no longer
        /// matches ToolListNr.
        /// </summary>
        private ToolListBase _toolList;
        public ToolListBase toolList
        {
            get
            {
                // Reloads when nothing is cached or the cached Nr differs from ToolListNr widened
                // to long, e.g. ToolListNr 5 with a cached Nr of 3 triggers a fresh load of list
                // 5.
                if ((_toolList == null) || (_toolList.Nr != (_ToolListNr.HasValue? Convert.ToInt64(_ToolListNr.Value) : (Int64?)null)))
                {
                    // Without a tool list number, an object with number 0 is created and FillData
                    // is not called, so no read happens.
                    if(!_ToolListNr.HasValue)
                        _toolList = new ToolListBase(WTDP, 0);
                    else
                    {
                        _toolList = new ToolListBase(WTDP, _ToolListNr.Value);
                        _toolList.FillData();
                    }
                }
                return _toolList;
            }
        }
        /// <summary>
        /// toolList itself is never null here, so the fallback covers a null Ident or Descript and
        /// returns an empty string.
        /// </summary>
        public string ToolListIdent => toolList?.Ident ?? string.Empty;
        public string ToolListDescript => toolList?.Descript ?? string.Empty;

        private int? _PSToolListNr;
        [DBFieldNullableLong(Copyable=false)]
        public int? PSToolListNr
        {
            get { return _PSToolListNr; }
            set { SetField(ref _PSToolListNr, value, "PSToolListNr"); }
        }

        private int? _NCFolderNr;
        [DBFieldNullableLong]
        public int? NCFolderNr
        {
            get { return _NCFolderNr; }
            set { SetField(ref _NCFolderNr, value, "NCFolderNr"); }
        }
        private NCFolder _ncFolder;
        /// <summary>
        /// Same lazy pattern as toolList: the cache is rebuilt when its Nr differs from NCFolderNr,
        /// and number 0 without FillData is used when there is no folder.
        /// </summary>
        private NCFolder ncFolder
        {
            get
            {
                if ((_ncFolder == null) || (_ncFolder.Nr != (_NCFolderNr.HasValue ? Convert.ToInt64(_NCFolderNr.Value) : (Int64?)null)))
                {
                    if (!_NCFolderNr.HasValue)
                        _ncFolder = new NCFolder(WTDP, 0);
                    else
                    {
                        _ncFolder = new NCFolder(WTDP, _NCFolderNr.Value);
                        _ncFolder.FillData();
                    }
                }
                return _ncFolder;
            }
        }
        /// <summary>
        /// These pass values straight through with no empty-string fallback, so a null Name or
        /// Descript1 reaches the caller as null.
        /// </summary>
        public string NCFolderName => ncFolder.Name;
        public string NCFolderDescript1 => ncFolder.Descript1;
        public int NCFolderNCMachineNr => ncFolder.NCMachineNr;

        private double _Effort;
        [DBFieldLong]
        public double Effort
        {
            get { return _Effort; }
            set { SetField(ref _Effort, value, "Effort"); }
        }

#region Stateliste
        private DateTime? _S00Date;
        /// <summary>
        /// DefaultValue = null keeps an unreached state as null instead of DateTime.MinValue;
        /// Copyable = false leaves these out of copies.
        /// </summary>
        [DBFieldDateTime(DefaultValue=null,Copyable=false)]
        public DateTime? S00Date
        {
            get { return _S00Date; }
            set { SetField(ref _S00Date, value, "S00Date"); }
        }
        private string _S00User;
        [DBFieldString(Copyable = false)]
        public string S00User
        {
            get { return _S00User; }
            set { SetField(ref _S00User, value, "S00User"); }
        }

        private DateTime? _S10Date;
        [DBFieldDateTime(DefaultValue=null,Copyable=false)]
        public DateTime? S10Date
        {
            get { return _S10Date; }
            set { SetField(ref _S10Date, value, "S10Date"); }
        }
        private string _S10User;
        [DBFieldString(Copyable = false)]
        public string S10User
        {
            get { return _S10User; }
            set { SetField(ref _S10User, value, "S10User"); }
        }

        private DateTime? _S20Date;
        [DBFieldDateTime(DefaultValue=null,Copyable=false)]
        public DateTime? S20Date
        {
            get { return _S20Date; }
            set { SetField(ref _S20Date, value, "S20Date"); }
        }
        private string _S20User;
        [DBFieldString(Copyable = false)]
        public string S20User
        {
            get { return _S20User; }
            set { SetField(ref _S20User, value, "S20User"); }
        }

        private DateTime? _S30Date;
        [DBFieldDateTime(DefaultValue=null,Copyable=false)]
        public DateTime? S30Date
        {
            get { return _S30Date; }
            set { SetField(ref _S30Date, value, "S30Date"); }
        }
        private string _S30User;
        [DBFieldString(Copyable = false)]
        public string S30User
        {
            get { return _S30User; }
            set { SetField(ref _S30User, value, "S30User"); }
        }

        private DateTime? _S40Date;
        [DBFieldDateTime(DefaultValue=null,Copyable=false)]
        public DateTime? S40Date
        {
            get { return _S40Date; }
            set { SetField(ref _S40Date, value, "S40Date"); }
        }
        private string _S40User;
        [DBFieldString(Copyable = false)]
        public string S40User
        {
            get { return _S40User; }
            set { SetField(ref _S40User, value, "S40User"); }
        }

        private DateTime? _S50Date;
        [DBFieldDateTime(DefaultValue=null,Copyable=false)]
        public DateTime? S50Date
        {
            get { return _S50Date; }
            set { SetField(ref _S50Date, value, "S50Date"); }
        }
        private string _S50User;
        [DBFieldString(Copyable = false)]
        public string S50User
        {
            get { return _S50User; }
            set { SetField(ref _S50User, value, "S50User"); }
        }

        private DateTime? _S60Date;
        [DBFieldDateTime(DefaultValue=null,Copyable=false)]
        public DateTime? S60Date
        {
            get { return _S60Date; }
            set { SetField(ref _S60Date, value, "S60Date"); }
        }
        private string _S60User;
        [DBFieldString(Copyable = false)]
        public string S60User
        {
            get { return _S60User; }
            set { SetField(ref _S60User, value, "S60User"); }
        }

        private DateTime? _S70Date;
        [DBFieldDateTime(DefaultValue=null,Copyable=false)]
        public DateTime? S70Date
        {
            get { return _S70Date; }
            set { SetField(ref _S70Date, value, "S70Date"); }
        }
        private string _S70User;
        [DBFieldString(Copyable = false)]
        public string S70User
        {
            get { return _S70User; }
            set { SetField(ref _S70User, value, "S70User"); }
        }

        private DateTime? _S80Date;
        [DBFieldDateTime(DefaultValue=null,Copyable=false)]
        public DateTime? S80Date
        {
            get { return _S80Date; }
            set { SetField(ref _S80Date, value, "S80Date"); }
        }
        private string _S80User;
        [DBFieldString(Copyable = false)]
        public string S80User
        {
            get { return _S80User; }
            set { SetField(ref _S80User, value, "S80User"); }
        }
#endregion
        public Job() : base() {}
        /// <summary>
        /// Both arguments are optional; the base receives the provider, then ID and the default
        /// Status are set.
        /// </summary>
        public Job(WTDataProvider _wtdp = null, long id = 0) : base(_wtdp)
        {
            ID = id;
            Status = DefaultStatus;
        }

        /// <summary>
        /// After the base has read the row through the setters, Changed is cleared so a freshly
        /// loaded job starts out unmodified.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            base.FillDataFromSource(dr);
            Changed = false;
        }

        public override int DBInsert()
        {
            // A MinValue GDate means it was never set, so the current local time is stamped; a
            // value already present, for example from a copy, is kept.
            if (GDate == DateTime.MinValue)
                GDate = DateTime.Now;
            // Falls back to an empty string when there is no application user or no name, so GUser
            // is never left null on insert.
            if (String.IsNullOrEmpty(GUser))
                GUser = ZendaViaApplication.appUser?.Name ?? "";
            return base.DBInsert();
        }

        public override string ToString()
        {
            // Formatting toolList reads its getter, which may load the tool list from the
            // database.
            return string.Format("{0}: Id={1}, MLocationId='{2}', ToolList={3}...", base.ToString(),
                                 ID, MLocationId, toolList);
        }
    }
}
