/*
 * Maps one row of the Jobs table, keyed by ID, to a bindable object. Most setters store the value
 * and call OnPropertyChanged only when the value really changes. The setters for MLocationId,
 * ToolListNr and NCFolderNr also build and fill the related Location, ToolListBase or NCFolder at
 * once. Read-only properties then expose fields of those objects. DBInsert stamps the creation
 * date and user before the base insert runs. FillDataFromWTDataSet clears Changed once loading is
 * done.
 */
using System;

using System.Data.SqlClient;


using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("Jobs", KeyName = "ID")]
    public class Job : WTDataBoundWithNumNoAutoKey
    {
        #region Fields

        private long _ID;
        private String _OrderNo;
        private int? _MLocationId;
        /// <summary>
        /// Public and replaced by the MLocationId setter. It is null whenever the id is null.
        /// </summary>
        public Location MLocation;
        private DateTime _PrepDate;
        private DateTime _EndDate;
        private String _Rem;
        private int _Qty;
        private DateTime _GDate;
        private String _GUser;
        private int _Status;
        private int? _ToolListNr;
        /// <summary>
        /// Set by the ToolListNr setter. A null number gives an unfilled ToolListBase with key 0,
        /// not null, so this field is null only until that setter sees a change.
        /// </summary>
        public ToolListBase toolList;
        private long? _PSToolListNr;
        private int? _NCFolderNr;
        /// <summary>
        /// Preset to an unfilled NCFolder with key 0 by the id constructor. After that it is
        /// replaced by the NCFolderNr setter.
        /// </summary>
        private NCFolder ncFolder;
        private long _Effort;
        private DateTime? _S00Date;
        private String _S00User;
        private DateTime? _S10Date;
        private String _S10User;
        private DateTime? _S20Date;
        private String _S20User;
        private DateTime? _S30Date;
        private String _S30User;
        private DateTime? _S40Date;
        private String _S40User;
        private DateTime? _S50Date;
        private String _S50User;
        private DateTime? _S60Date;
        private String _S60User;
        private DateTime? _S70Date;
        private String _S70User;
        private DateTime? _S80Date;
        private String _S80User;
        

        #endregion


        #region Props
        
        /// <summary>
        /// Marked Selectable = false, unlike the other mapped properties, and it raises no change
        /// notification.
        /// </summary>
        [DBFieldLong(Selectable = false)]
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Convert.ToInt32 throws OverflowException when ID is outside the Int32 range. The setter
        /// widens the int to long implicitly.
        /// </summary>
        public Int32 IDAsInt
        {
            get 
            { 
                return Convert.ToInt32(ID); 
            }
            set 
            { 
                ID = value;
            }
        }

        [DBFieldString()]
        public String OrderNo
        {
            get { return _OrderNo; }
            set
            {
                // Only a real change stores the value and raises OnPropertyChanged. Assigning the
                // same value again does nothing, and every setter below follows this pattern.
                if (value != _OrderNo)
                {
                    _OrderNo = value;
                    OnPropertyChanged("OrderNo");
                }
            }
        }

        /// <summary>
        /// Declared as int? although the attribute is DBFieldNullableLong. The cast to long below
        /// widens the value for the Location key.
        /// </summary>
        [DBFieldNullableLong()]
        public int? MLocationId
        {
            get { return _MLocationId; }
            set
            {
                // Because of this check, assigning the same id again does not rebuild or refill
                // MLocation.
                if (value != _MLocationId)
                {
                    _MLocationId = value;
                    if (_MLocationId == null)
                        MLocation = null;
                    else
                    {
                        // The cast is safe here because null was handled above. The new Location
                        // is filled right away, so MLocation is ready to use after the setter
                        // returns.
                        MLocation = new Location(WTDP, (long)MLocationId);
                        MLocation.FillData(true);
                    }
                    OnPropertyChanged("MLocationId");
                }
            }
        }

        [DBFieldDateTime()]
        public DateTime PrepDate
        {
            get { return _PrepDate; }
            set
            {
                if (value != _PrepDate)
                {
                    _PrepDate = value;
                    OnPropertyChanged("PrepDate");
                }
            }
        }

        [DBFieldDateTime()]
        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                if (value != _EndDate)
                {
                    _EndDate = value;
                    OnPropertyChanged("EndDate");
                }
            }
        }

        [DBFieldString()]
        public String Rem
        {
            get { return _Rem; }
            set
            {
                if (value != _Rem)
                {
                    _Rem = value;
                    OnPropertyChanged("Rem");
                }
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification, excluded from copying like the other
        /// audit fields.
        /// </summary>
        [DBFieldDateTime(Copyable = false)]
        public DateTime MDate { get; set; }

        [DBFieldString(Copyable = false)]
        public String MUser { get; set; }

        [DBFieldInt()]
        public int Qty
        {
            get { return _Qty; }
            set
            {
                if (value != _Qty)
                {
                    _Qty = value;
                    OnPropertyChanged("Qty");
                }
            }
        }

        /// <summary>
        /// Overwritten by DBInsert with the current local time, so a value set before inserting
        /// does not survive.
        /// </summary>
        [DBFieldDateTime(Copyable = false)]
        public DateTime GDate
        {
            get { return _GDate; }
            set
            {
                if (value != _GDate)
                {
                    _GDate = value;
                    OnPropertyChanged("GDate");
                }
            }
        }

        /// <summary>
        /// Overwritten by DBInsert with ZendaViaApplication.appUser.Name.
        /// </summary>
        [DBFieldString(Copyable = false)]
        public String GUser
        {
            get { return _GUser; }
            set
            {
                if (value != _GUser)
                {
                    _GUser = value;
                    OnPropertyChanged("GUser");
                }
            }
        }

        /// <summary>
        /// Marked Copyable = false, so it is excluded where the attribute's copy setting is
        /// honoured.
        /// </summary>
        [DBFieldInt(Copyable = false)]
        public int Status
        {
            get { return _Status; }
            set
            {
                if (value != _Status)
                {
                    _Status = value;
                    OnPropertyChanged("Status");
                }
            }
        }

        [DBFieldNullableLong()]
        public int? ToolListNr
        {
            get { return _ToolListNr; }
            set
            {
                if (value != _ToolListNr)
                {
                    _ToolListNr = value;
                    // A null number still gives a ToolListBase object, with key 0 and not filled.
                    // ToolListIdent and ToolListDescript then read from that object instead of
                    // returning String.Empty.
                    if (_ToolListNr == null)
                        toolList = new ToolListBase(WTDP, 0);
                    else
                    {
                        toolList = new ToolListBase(WTDP, (long)_ToolListNr);
                        toolList.FillData(true);
                    }
                    OnPropertyChanged("ToolListNr");
                }
            }
        }

        /// <summary>
        /// Returns String.Empty only while toolList is null, which means the ToolListNr setter has
        /// not yet seen a changed value.
        /// </summary>
        public String ToolListIdent
        {
            get { return ((toolList == null) ? String.Empty : toolList.Ident); }
        }

        public String ToolListDescript
        {
            get { return ((toolList == null) ? String.Empty : toolList.Descript); }
        }


        /// <summary>
        /// Typed long?, unlike ToolListNr's int?. No related object is loaded for it.
        /// </summary>
        [DBFieldNullableLong(Copyable = false)]
        public long? PSToolListNr
        {
            get { return _PSToolListNr; }
            set
            {
                if (value != _PSToolListNr)
                {
                    _PSToolListNr = value;
                    OnPropertyChanged("PSToolListNr");
                }
            }
        }

        [DBFieldNullableLong()]
        public int? NCFolderNr
        {
            get { return _NCFolderNr; }
            set
            {
                if (value != _NCFolderNr)
                {
                    _NCFolderNr = value;
                    // Works like ToolListNr: null gives an unfilled NCFolder with key 0, and any
                    // other value gives a filled one.
                    if (_NCFolderNr == null)
                        ncFolder = new NCFolder(WTDP, 0);
                    else
                    {
                        ncFolder = new NCFolder(WTDP, (long)_NCFolderNr);
                        ncFolder.FillData(true);
                    }
                    OnPropertyChanged("NCFolderNr");
                }
            }
        }

        public String NCFolderName
        {
            // ncFolder is only created by the id constructor or the NCFolderNr setter; on other
            // instances it stays null and these getters return empty values.
            get { return ((ncFolder == null) ? String.Empty : ncFolder.Name); }
        }

        public String NCFolderDescript1
        {
            get { return ((ncFolder == null) ? String.Empty : ncFolder.Descript1); }
        }

        /// <summary>
        /// Returns 0 when ncFolder is null, in the same way as the string getters return
        /// String.Empty.
        /// </summary>
        public Int32 NCFolderNCMachineNr
        {
            get { return ((ncFolder == null) ? 0 : ncFolder.NCMachineNr); }
        }

        [DBFieldLong]
        public long Effort
        {
            get { return _Effort; }
            set
            {
                if (value != _Effort)
                {
                    _Effort = value;
                    OnPropertyChanged("Effort");
                }
            }
        }

        /// <summary>
        /// S00 to S80 form nine independent date and user pairs. Each date has DefaultValue null
        /// and none of them is copied. Nothing in this class sets them, and nothing checks their
        /// order.
        /// </summary>
        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? S00Date
        {
            get { return _S00Date; }
            set
            {
                if (value != _S00Date)
                {
                    _S00Date = value;
                    OnPropertyChanged("S00Date");
                }
            }
        }

        [DBFieldString(Copyable = false)]
        public String S00User
        {
            get { return _S00User; }
            set
            {
                if (value != _S00User)
                {
                    _S00User = value;
                    OnPropertyChanged("S00User");
                }
            }
        }

        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? S10Date
        {
            get { return _S10Date; }
            set
            {
                if (value != _S10Date)
                {
                    _S10Date = value;
                    OnPropertyChanged("S10Date");
                }
            }
        }

        [DBFieldString(Copyable = false)]
        public String S10User
        {
            get { return _S10User; }
            set
            {
                if (value != _S10User)
                {
                    _S10User = value;
                    OnPropertyChanged("S10User");
                }
            }
        }

        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? S20Date
        {
            get { return _S20Date; }
            set
            {
                if (value != _S20Date)
                {
                    _S20Date = value;
                    OnPropertyChanged("S20Date");
                }
            }
        }

        [DBFieldString(Copyable = false)]
        public String S20User
        {
            get { return _S20User; }
            set
            {
                if (value != _S20User)
                {
                    _S20User = value;
                    OnPropertyChanged("S20User");
                }
            }
        }

        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? S30Date
        {
            get { return _S30Date; }
            set
            {
                if (value != _S30Date)
                {
                    _S30Date = value;
                    OnPropertyChanged("S30Date");
                }
            }
        }

        [DBFieldString(Copyable = false)]
        public String S30User
        {
            get { return _S30User; }
            set
            {
                if (value != _S30User)
                {
                    _S30User = value;
                    OnPropertyChanged("S30User");
                }
            }
        }

        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? S40Date
        {
            get { return _S40Date; }
            set
            {
                if (value != _S40Date)
                {
                    _S40Date = value;
                    OnPropertyChanged("S40Date");
                }
            }
        }

        [DBFieldString(Copyable = false)]
        public String S40User
        {
            get { return _S40User; }
            set
            {
                if (value != _S40User)
                {
                    _S40User = value;
                    OnPropertyChanged("S40User");
                }
            }
        }

        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? S50Date
        {
            get { return _S50Date; }
            set
            {
                if (value != _S50Date)
                {
                    _S50Date = value;
                    OnPropertyChanged("S50Date");
                }
            }
        }

        [DBFieldString(Copyable = false)]
        public String S50User
        {
            get { return _S50User; }
            set
            {
                if (value != _S50User)
                {
                    _S50User = value;
                    OnPropertyChanged("S50User");
                }
            }
        }

        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? S60Date
        {
            get { return _S60Date; }
            set
            {
                if (value != _S60Date)
                {
                    _S60Date = value;
                    OnPropertyChanged("S60Date");
                }
            }
        }

        [DBFieldString(Copyable = false)]
        public String S60User
        {
            get { return _S60User; }
            set
            {
                if (value != _S60User)
                {
                    _S60User = value;
                    OnPropertyChanged("S60User");
                }
            }
        }

        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? S70Date
        {
            get { return _S70Date; }
            set
            {
                if (value != _S70Date)
                {
                    _S70Date = value;
                    OnPropertyChanged("S70Date");
                }
            }
        }

        [DBFieldString(Copyable = false)]
        public String S70User
        {
            get { return _S70User; }
            set
            {
                if (value != _S70User)
                {
                    _S70User = value;
                    OnPropertyChanged("S70User");
                }
            }
        }

        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? S80Date
        {
            get { return _S80Date; }
            set
            {
                if (value != _S80Date)
                {
                    _S80Date = value;
                    OnPropertyChanged("S80Date");
                }
            }
        }

        [DBFieldString(Copyable = false)]
        public String S80User
        {
            get { return _S80User; }
            set
            {
                if (value != _S80User)
                {
                    _S80User = value;
                    OnPropertyChanged("S80User");
                }
            }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Passes no data provider. The related objects stay null until one of the key setters sees
        /// a change.
        /// </summary>
        public Job()
        { }

        public Job(WTDataProvider _wtdp)
            : base(_wtdp)
        { }

        /// <summary>
        /// Sets the key only and does not load the row. ncFolder gets a key-0 placeholder, so the
        /// NCFolder getters read from that object until NCFolderNr changes.
        /// </summary>
        public Job(WTDataProvider _wtdp, long id)
            : base(_wtdp)
        {
            ID = id;
            ncFolder = new NCFolder(WTDP, 0);
        }

        /// <summary>
        /// Changed is reset after the base fill, so a job that has just been loaded starts out
        /// unchanged whatever the fill did to it.
        /// </summary>
        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            base.FillDataFromWTDataSet(wtds);
            Changed = false;
        }

        #endregion


        #region DB-methods

        /// <summary>
        /// The stamps are set before base.DBInsert so that they are part of the inserted values.
        /// The method returns whatever the base insert returns.
        /// </summary>
        public override long DBInsert()
        {
            GDate = DateTime.Now;
            GUser = ZendaViaApplication.appUser.Name;

            return base.DBInsert();
        }

        #endregion


        #region Other

        public override string ToString()
        {
            // toolList is formatted through its own ToString and shows as empty when it is null.
            return String.Format("{0} instance: Id={1}, MLocationId='{2}', ToolList={3}...", GetType().Name, ID, MLocationId, toolList);
        }

        #endregion

    }



}
