/*
 * Represents one physical duplo of a tool as a row of the ToolDuplos table, keyed by ID.
 * Attributes mark which properties map to columns and which are left out of copies. Most setters
 * store the value and raise a change notification only when it differs. The foreign-key setters
 * for ToolNr, PrevLoc, PrevPlace and CurPlace also load the referenced tool, location or place on
 * every assignment; these feed the read-only display properties. The first non-zero duplo number
 * is remembered, and DBUpdate and DBUpdateOrInsert rewrite the matching tool-list entries before
 * saving when that number has changed. New instances get the next free duplo number, the tool's T
 * number and the lowest tool-crib location.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using GalviDex.Base;
using System.Linq;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Entity class for ToolDuplo as a link between Tool and physical duplos.
    /// </summary>
    [DBTable("ToolDuplos", "ID"), ComVisible(false)]
    public class ToolDuplo : WTEntity
    {
        #region fields
        private int _ToolNr = 0;
        /// <summary>
        /// Tool loaded by the ToolNr setter and null while ToolNr is not positive; ToolText and
        /// UpdateNewInstance read it.
        /// </summary>
        private Tool tool;
        private int _DuploNr = 0;
        /// <summary>
        /// The duplo number as tool-list entries last knew it. It is set by the first non-zero
        /// assignment to DuploNr and after each save, and it is compared with DuploNr to decide
        /// whether those entries must be renumbered.
        /// </summary>
        private int? prevDuploNr = null;
        private int? _PrevLoc;
        /// <summary>
        /// Related entities cached by the PrevLoc, PrevPlace and CurPlace setters; each is null
        /// while its key is null.
        /// </summary>
        private Location PrevLocation;
        private int? _PrevPlace;
        private LocationPlace PrevLocationPlace;
        private long _CurLoc;
        private int? _CurPlace;
        private LocationPlace CurLocationPlace;
        private int? _DefPlace;
        private int _Station = 0;
        private int _T;
        private float _ToolLife;
        private int _D1 = 0;
        private double _D1val = 0;
        private int _H1 = 0;
        private double _H1val = 0;
        private int _D2 = 0;
        private double _D2val = 0;
        private int _H2 = 0;
        private double _H2val = 0;
        private int _D3 = 0;
        private double _D3val = 0;
        private int _H3 = 0;
        private double _H3val = 0;
        private DateTime? _Measured = null;
        private DateTime? _LastUsed;
        private bool _Locked = false;
        private DateTime _GDate;
        private string _GUser;
        private DateTime _MDate;
        private string _MUser;
        private int? _OriginId = null;
        private short? _OriginState = null;
        private string _How;
        #endregion

        #region properties

        /// <summary>
        /// Hides the inherited ID and maps directly to base.Nr; the attribute marks the column as
        /// an autonumber.
        /// </summary>
        [DBFieldLong(Autonumber = true)]
        public new long ID
        {
            get { return base.Nr; }
            set { base.Nr = value; }
        }
        public int IDAsInt
        {
            // Convert.ToInt32 throws OverflowException when Nr is outside the int range.
            get { return Convert.ToInt32(base.Nr); }
            set { base.Nr = value; }
        }

        [DBFieldInt]
        public int ToolNr
        {
            get
            {
                return _ToolNr;
            }
            set
            {
                // The notification fires only on a real change, but the related tool below is
                // reloaded on every assignment, including a repeat of the same number.
                if (value != _ToolNr)
                {
                    _ToolNr = value;
                    OnPropertyChanged("ToolNr");
                }
                // update related objects
                if (_ToolNr > 0)
                {
                    tool = new Tool(WTDP, value);
                    tool.FillData(true);
                }
                else
                {
                    // A number of 0 or below clears the tool, so ToolText becomes empty and
                    // UpdateNewInstance cannot read a T number.
                    tool = null;
                }
            }
        }

        public string ToolText
        {
            get
            {
                // Joins Descript and Design with a comma, or returns an empty string when no tool
                // is loaded.
                return (tool != null) ? tool.Descript + ", " + tool.Design : "";
            }
        }

        /// <summary>
        /// FK for Tool table, PK for ToolDuplos
        /// </summary>
        [DBFieldInt(Copyable = false)]
        public int DuploNr
        {
            get
            {
                return _DuploNr;
            }
            set
            {
                // Only the first non-zero value is captured. If a loaded row sets 3 and the user
                // later sets 5, prevDuploNr stays 3 until the next save renumbers the list entries
                // from 3 to 5. An assignment of 0 leaves it open for the next value.
                if (prevDuploNr == null || prevDuploNr == 0)
                {
                    prevDuploNr = value;
                }
                if (value != _DuploNr)
                {
                    _DuploNr = value;
                    OnPropertyChanged("DuploNr");
                }
            }
        }

        /// <summary>
        /// FK for Location table
        /// </summary>
        [DBFieldInt(DefaultValue = null, Copyable = false)]
        public int? PrevLoc
        {
            get
            {
                return _PrevLoc;
            }
            set
            {
                if (value != _PrevLoc)
                {
                    _PrevLoc = value;
                    OnPropertyChanged("PrevLoc");
                }
                // update related objects
                if (value == null)
                {
                    PrevLocation = null;
                }
                else
                {
                    // A non-null key loads the location at once so PrevLocName reflects it; null
                    // clears the cached location.
                    PrevLocation = new Location(WTDP, Convert.ToInt64(value)) { };
                    PrevLocation.FillData();
                }
            }
        }

        public string PrevLocName
        {
            get
            {

                return (PrevLocation != null) ? PrevLocation.Name : "";
            }
        }

        /// <summary>
        /// FK for LocationPlaces table
        /// </summary>
        [DBFieldInt(DefaultValue = null, Copyable = false)]
        public int? PrevPlace
        {
            get
            {
                return _PrevPlace;
            }
            set
            {
                if (value != _PrevPlace)
                {
                    _PrevPlace = value;
                    OnPropertyChanged("PrevPlace");
                }
                // update related objects
                if (value == null)
                {
                    PrevLocationPlace = null;
                }
                else
                {
                    PrevLocationPlace = new LocationPlace(WTDP, Convert.ToInt64(value)) { };
                    PrevLocationPlace.FillData();
                }
            }
        }

        /// <summary>
        /// Dimension of the previous place, or 0 when no place is set. PPlaceD2, PPlaceD3 and
        /// PPlaceName follow the same pattern, with an empty name as the fallback.
        /// </summary>
        public int PPlaceD1
        {
            get
            {
                return (PrevLocationPlace != null) ? PrevLocationPlace.Dim1 : 0;
            }
        }

        public int PPlaceD2
        {
            get
            {
                return (PrevLocationPlace != null) ? PrevLocationPlace.Dim2 : 0;
            }
        }

        public int PPlaceD3
        {
            get
            {
                return (PrevLocationPlace != null) ? PrevLocationPlace.Dim3 : 0;
            }
        }

        public string PPlaceName
        {
            get
            {
                return (PrevLocationPlace != null) ? PrevLocationPlace.Name : "";
            }
        }

        /// <summary>
        /// FK for Location table
        /// </summary>
        [DBFieldLong(Copyable = false)]
        public long CurLoc
        {
            get
            {
                return _CurLoc;
            }
            set
            {
                // Unlike PrevLoc and CurPlace, this setter loads no location entity, so the
                // current location has no name property here.
                if (value != _CurLoc)
                {
                    _CurLoc = value;
                    OnPropertyChanged("CurLoc");
                }
            }
        }

        /// <summary>
        /// FK for LocationPlaces table
        /// </summary>
        [DBFieldInt(DefaultValue = null, Copyable = false)]
        public int? CurPlace
        {
            get
            {
                return _CurPlace;
            }
            set
            {
                if (value != _CurPlace)
                {
                    _CurPlace = value;
                    OnPropertyChanged("CurPlace");
                }
                // update related objects
                if (value == null)
                {
                    CurLocationPlace = null;
                }
                else
                {
                    // Same loading rule as PrevPlace; the place feeds CPlaceD1 to CPlaceD3 and
                    // CPlaceName, which fall back to 0 and an empty name.
                    CurLocationPlace = new LocationPlace(WTDP, Convert.ToInt64(value)) { };
                    CurLocationPlace.FillData();
                }
            }
        }

        public int CPlaceD1
        {
            get
            {
                return (CurLocationPlace != null) ? CurLocationPlace.Dim1 : 0;
            }
        }

        public int CPlaceD2
        {
            get
            {
                return (CurLocationPlace != null) ? CurLocationPlace.Dim2 : 0;
            }
        }

        public int CPlaceD3
        {
            get
            {
                return (CurLocationPlace != null) ? CurLocationPlace.Dim3 : 0;
            }
        }

        public string CPlaceName
        {
            get
            {
                return (CurLocationPlace != null) ? CurLocationPlace.Name : "";
            }
        }

        /// <summary>
        /// Der Lagerplatz, auf dem der Tool-Duplo permanent gelagert werden soll und j um den dieser Tool-Duplo dann erweitert wird.
        /// Wird im System gesetzt.
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int? DefPlace
        {
            get
            {
                return _DefPlace;
            }
            set
            {
                if (value != _DefPlace)
                {
                    _DefPlace = value;
                    OnPropertyChanged("DefPlace");
                }
            }
        }

        /// <summary>
        /// FK for Maschinen table, PK for Station
        /// </summary>
        [DBFieldInt()]
        public int Station
        {
            get
            {
                return _Station;
            }
            set
            {
                if (value != _Station)
                {
                    _Station = value;
                    OnPropertyChanged("Station");
                }
            }
        }

        /// <summary>
        /// Tool number from original tool and duplo
        /// </summary>
        [DBFieldInt()]
        public int T
        {
            get
            {
                return _T;
            }
            set
            {
                if (value != _T)
                {
                    _T = value;
                    OnPropertyChanged("T");
                }
            }
        }

        /// <summary>
        /// Actual Toollife of a duplo is a percentage value:
        /// </summary>
        [DBFieldFloat(DefaultValue = 1f)]
        public float ToolLife
        {
            get
            {
                return _ToolLife;
            }
            set
            {
                // limit value between 0-1
                if (value < 0)
                {
                    // The value is clamped to the range 0 to 1 before it is stored: -0.2 becomes 0
                    // and 1.5 becomes 1, so the value read back is a fraction of full life.
                    value = 0;
                }
                else if (value > 1f)
                {
                    value = 1f;
                }
                SetField(ref _ToolLife, value, "ToolLife");
            }
        }
        public string ToolLifeString
        {
            // Formatted as a whole percent in the current culture, for example 0.75 as 75 percent.
            get { return ToolLife.ToString("P0", CultureInfo.CurrentCulture); }
            set
            {
                // Input that does not parse is ignored and leaves ToolLife unchanged; a parsed
                // value still goes through the clamp in ToolLife.
                if (WTPercentValueFormatter.TryParse(value, out float percentageValue))
                {
                    ToolLife = percentageValue;
                }
            }
        }
        #region dimensions

        /// <summary>
        /// The D and H entries come in pairs of an int field and a double value for indices 1 to 3;
        /// each setter notifies only when the value differs.
        /// </summary>
        [DBFieldInt()]
        public int D1
        {
            get
            {
                return _D1;
            }
            set
            {
                if (value != _D1)
                {
                    _D1 = value;
                    OnPropertyChanged("D1");
                }
            }
        }
        [DBFieldFloat()]
        public double D1val
        {
            get
            {
                return _D1val;
            }
            set
            {
                if (value != _D1val)
                {
                    _D1val = value;
                    OnPropertyChanged("D1val");
                }
            }
        }

        [DBFieldInt()]
        public int H1
        {
            get
            {
                return _H1;
            }
            set
            {
                if (value != _H1)
                {
                    _H1 = value;
                    OnPropertyChanged("H1");
                }
            }
        }
        [DBFieldFloat()]
        public double H1val
        {
            get
            {
                return _H1val;
            }
            set
            {
                if (value != _H1val)
                {
                    _H1val = value;
                    OnPropertyChanged("H1val");
                }
            }
        }

        [DBFieldInt()]
        public int D2
        {
            get
            {
                return _D2;
            }
            set
            {
                if (value != _D2)
                {
                    _D2 = value;
                    OnPropertyChanged("D2");
                }
            }
        }
        [DBFieldFloat()]
        public double D2val
        {
            get
            {
                return _D2val;
            }
            set
            {
                if (value != _D2val)
                {
                    _D2val = value;
                    OnPropertyChanged("D2val");
                }
            }
        }

        [DBFieldInt()]
        public int H2
        {
            get
            {
                return _H2;
            }
            set
            {
                if (value != _H2)
                {
                    _H2 = value;
                    OnPropertyChanged("H2");
                }
            }
        }
        [DBFieldFloat()]
        public double H2val
        {
            get
            {
                return _H2val;
            }
            set
            {
                if (value != _H2val)
                {
                    _H2val = value;
                    OnPropertyChanged("H2val");
                }
            }
        }

        [DBFieldInt()]
        public int D3
        {
            get
            {
                return _D3;
            }
            set
            {
                if (value != _D3)
                {
                    _D3 = value;
                    OnPropertyChanged("D3");
                }
            }
        }
        [DBFieldFloat()]
        public double D3val
        {
            get
            {
                return _D3val;
            }
            set
            {
                if (value != _D3val)
                {
                    _D3val = value;
                    OnPropertyChanged("D3val");
                }
            }
        }

        [DBFieldInt()]
        public int H3
        {
            get
            {
                return _H3;
            }
            set
            {
                if (value != _H3)
                {
                    _H3 = value;
                    OnPropertyChanged("H3");
                }
            }
        }
        [DBFieldFloat()]
        public double H3val
        {
            get
            {
                return _H3val;
            }
            set
            {
                if (value != _H3val)
                {
                    _H3val = value;
                    OnPropertyChanged("H3val");
                }
            }
        }

        #endregion dimensions

        /// <summary>
        /// Timestamp of the last measurement
        /// </summary>
        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? Measured
        {
            get
            {
                return _Measured;
            }
            set
            {
                // This is a nullable comparison, so switching between null and a time counts as a
                // change and raises a notification.
                if (value != _Measured)
                {
                    _Measured = value;
                    OnPropertyChanged("Measured");
                }
            }
        }


        /// <summary>
        /// Timestamp of the last movement pick and place
        /// </summary>
        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? LastUsed
        {
            get
            {
                return _LastUsed;
            }
            set
            {
                if (value != _LastUsed)
                {
                    _LastUsed = value;
                    OnPropertyChanged("LastUsed");
                }
            }
        }

        /// <summary>
        /// True: a movement is already ordered and waits for physical movement.
        /// </summary>
        [DBFieldBool(Copyable = false)]
        public bool Locked
        {
            get
            {
                return _Locked;
            }
            set
            {
                if (value != _Locked)
                {
                    _Locked = value;
                    OnPropertyChanged("Locked");
                }
            }
        }

        /// <summary>
        /// CreationDate
        /// </summary>
        [DBFieldDateTime(Copyable = false)]
        public DateTime GDate
        {
            // GDate, GUser, MDate and MUser store values without change notifications;
            // UpdateToolAndDate and UpdateModified set them.
            get
            {
                return _GDate;
            }
            set
            {
                _GDate = value;
            }
        }

        /// <summary>
        /// CreationUser
        /// </summary>
        [DBFieldString(Copyable = false)]
        public string GUser
        {
            get
            {
                return _GUser;
            }
            set
            {
                _GUser = value;
            }
        }

        /// <summary>
        /// ModificationDate
        /// </summary>
        [DBFieldDateTime(Copyable = false)]
        public DateTime MDate
        {
            get
            {
                return _MDate;
            }
            set
            {
                _MDate = value;
            }
        }

        /// <summary>
        /// ModificationUser
        /// </summary>
        [DBFieldString(Copyable = false)]
        public string MUser
        {
            get
            {
                return _MUser;
            }
            set
            {
                _MUser = value;
            }
        }

        /// <summary>
        /// Locking User name
        /// </summary>
        public string LUser
        {
            get
            {
                // Shows the last modifying user only while the duplo is locked, otherwise an empty
                // string.
                return (Locked) ? MUser : "";
            }
            set
            {
            }
        }

        [DBFieldInt(DefaultValue = null, Copyable = false)]
        public int? OriginId
        {
            get
            {
                return _OriginId;
            }
            set
            {
                if (value != _OriginId)
                {
                    _OriginId = value;
                    OnPropertyChanged("OriginId");
                }
            }
        }

        [DBFieldNullableShort(Copyable = false)]
        public short? OriginState
        {
            get
            {
                return _OriginState;
            }
            set
            {
                // Stored as a signed short; NettoCalcDuplo.ToString shows negative values with a
                // leading minus.
                if (value != _OriginState)
                {
                    _OriginState = value;
                    OnPropertyChanged("OriginState");
                }
            }
        }

        /// <summary>
        /// Short description of 'how it was done'.
        /// </summary>
        [DBFieldString(Copyable = false)]
        public string How
        {
            get
            {
                return _How;
            }
            set
            {
                _How = value;
            }
        }
        #endregion

        #region constructors

        public ToolDuplo() : base() { }

        public ToolDuplo(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        #endregion

        #region methods

        public override string ToString()
        {
            return string.Format("{0}: Id={1}, ToolNr='{2}', DuploNr={3}, MDate={4}",
                GetType().Name, ID, ToolNr, DuploNr, MDate);
        }

        public override void PrepareThisForCopy()
        {
            base.PrepareThisForCopy();
            // Re-initialises the copy for the same tool, giving it the next duplo number, fresh
            // creation and modification stamps, the tool's T number and the tool-crib location.
            UpdateNewInstance(ToolNr);
        }

        public static ToolDuplo GetNewInstance(WTDataProvider wtdp, int toolNr)
        {
            // Created with record number 0 and then initialised for the given tool.
            ToolDuplo obj = new ToolDuplo(wtdp, 0);
            obj.UpdateNewInstance(toolNr);
            return obj;
        }

        public static object GetDuploIdByToolNr(WTDataProvider wtdp, int toolNr)
        {
            // A parameterised lookup whose scalar result is returned as an untyped object.
            string sql = "SELECT Id FROM ToolDuplos WHERE ToolNr=@toolNr";
            string[] pNames = { "@toolNr" };
            object[] pValues = { toolNr };
            return wtdp.ExecuteScalar(sql, pNames, pValues);
        }

        private void UpdateNewInstance(int toolNr)
        {
            // ToolNr must be set first and must be positive, because its setter loads the tool
            // that T is read from below.
            ToolNr = toolNr;
            UpdateToolAndDate();
            // The next number within the tool: existing duplos 1, 2 and 4 give a maximum of 4, so
            // the new duplo gets 5.
            DuploNr = GetMaxDuploNr(toolNr)+1;
            T = tool.TNumber;
            // The new duplo starts in the tool-crib location with the lowest id.
            CurLoc = LocationBase.GetMinLocationIdOfLocationType(WTDP, LocationType.ToolCrib);
        }

        public void UpdateToolAndDate()
        {
            // The creation and modification stamps are set to the same user and time.
            MUser = GUser = ZendaViaApplication.appUser.Name;
            MDate = GDate = DateTime.Now;
        }

        private static int GetMaxDuploNr(int toolNr = 0)
        {
            // Uses the static WTDP provider rather than the instance's provider, and takes the
            // maximum over all duplos of the tool.
            string sql = $"SELECT MAX(DuploNr) FROM ToolDuplos WHERE ToolNr = {toolNr};";
            return WTDataProvider.WTDP.GetScalar<int>(sql, 0);
        }

        public void UpdateModified()
        {
            // Only the modification stamp changes; the creation data stays as it was.
            MDate = DateTime.Now;
            MUser = ZendaViaApplication.appUser.Name;
        }
        
        public override int DBUpdate()
        {
            // Tool-list entries are renumbered before the base save so they follow a changed duplo
            // number.
            CheckAndUpdateDuploNrInLists();
            return base.DBUpdate();
        }
        
        public override int DBUpdateOrInsert()
        {
            // Same renumbering as DBUpdate, so inserts and updates both keep tool-list entries in
            // step.
            CheckAndUpdateDuploNrInLists();
            return base.DBUpdateOrInsert();
        }

        private void CheckAndUpdateDuploNrInLists()
        {
            // Runs only when the remembered number differs from DuploNr. For each tool-list entry
            // of this tool with the old number, S is set to the new number and the entry is saved
            // on its own.
            if (prevDuploNr != null && prevDuploNr != DuploNr)
            {
                // Entries are looked up by the current ToolNr, so if the tool changed in the same
                // edit, the search runs under the new tool.
                ToolListToolExtByToolAndDuploNr listEntries = new ToolListToolExtByToolAndDuploNr(ToolNr, (int)prevDuploNr);
                listEntries.Load();
                foreach (ToolListToolExt existTllToolDuplo in listEntries)
                {
                    existTllToolDuplo.S = DuploNr;
                    existTllToolDuplo.DBUpdate();
                }
            }
            // Updating the remembered number makes later saves skip renumbering until DuploNr
            // changes again.
            prevDuploNr = DuploNr;
        }
        #endregion
    }
}
