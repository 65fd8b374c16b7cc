using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Base class for entities suitable for Windows Technology
    /// </summary>
    [DBTable(KeyName = "ID")]
    public abstract class WTEntity : WTDataBound
    {
        /// <summary>
        /// Record number, used as the key value by delete, insert and ToString.
        /// </summary>
        private long _Nr;

        /// <summary>
        /// Not selectable and not copied; DBInsert sets it from the key value it reads back.
        /// </summary>
        [DBFieldLong("Nr", Selectable = false, Copyable = false)]
        public virtual long Nr
        {
            get { return _Nr; }
            set { _Nr = value;  }
        }

        public int NrAsInt
        {
            // Convert.ToInt32 throws OverflowException when Nr is outside the int range.
            get { return Convert.ToInt32(Nr); }
            set { Nr = value; }
        }
        public WTEntity() {}

        public WTEntity(WTDataProvider _wtdp) : base(_wtdp) { }

        public WTEntity(WTDataProvider _wtdp, long activeNr) : base(_wtdp) { Nr = activeNr; }

        #region Methods specific for WTEntity
        /// <summary>
        /// Sets Nr first, because the parameterless FillData loads the record by the current Nr.
        /// </summary>
        public virtual void FillData(long nr, bool beQuiet)
        {
            Nr = nr;
            FillData(beQuiet);
        }
        #endregion

        #region Methods currently virtual, but should be, maybe, re-implemented or overriden
        [Obsolete("Moved to WTDataBoundMetaDescriptor")]
        public override string GetSelectQuery()
        {
            // The key is passed as the named parameter @Key rather than put into the SQL text.
            return string.Format("SELECT {0} FROM {1} WHERE (({2}=@{2})) ORDER BY {2};",
                                 GetFieldsAsString(), GetTableName(), GetKeyName());
        }

        public override string GetSelectAllQuery()
        {
            return string.Format("SELECT {2}, {0} FROM {1} ORDER BY {2};",
                                 GetFieldsAsString(), GetTableName(), GetKeyName());
        }

        public virtual bool RecordExists(int nr)
        {
            // nr is put directly into the SQL text; cnt is 0 when no row has that key.
            string query = string.Format("SELECT COUNT({1}) AS cnt FROM {0} WHERE (({1}={2}));", GetTableName(),
                                         GetKeyName(), nr);
            using (var wds = WTDP.OpenDataset(query))
            {
                return (wds.GetFieldValueAsLong("cnt") > 0);
            }
        }

        public int GetFirstNr()
        {
            // Without ORDER BY, TOP 1 gives no defined row, so the result is any existing Nr, not
            // the lowest.
            using (var wds = WTDP.OpenDataset(string.Format("SELECT TOP 1 Nr FROM {0};", TableName)))
            {
                if (!wds.IsEmpty()) return wds.GetFieldValueAsInt("Nr");
            }
            throw new WTRecordNotFoundException(string.Format("No records is found in {0} table.", TableName)); 
        }

        public int GetMaxNr()
        {
            // On an empty table MAX returns one row holding NULL, so IsEmpty is false there.
            using (var wds = WTDP.OpenDataset(string.Format("SELECT MAX(Nr) AS MaxNr FROM {0};", TableName)))
            {
                if (!wds.IsEmpty()) return wds.GetFieldValueAsInt("MaxNr");
            }
            throw new WTRecordNotFoundException(string.Format("No records is found in {0} table.", TableName)); 
        }

        /// <summary>
        /// Runs the insert and the MAX(key) read in one transaction, so the key read back sees this
        /// insert. It assumes new keys are always larger than existing ones.
        /// </summary>
        public override long DBInsert(out int affected)
        {
            long ret = 0;
            AssignValuesToInsertParameters();

            var transaction = WTDP.WTConnection.BeginTransaction();
            // Works on a clone so that switching CommandText to the MAX query leaves the shared
            // InsertCommand unchanged.
            var dbCommand = InsertCommand.Clone();
            dbCommand.Transaction = transaction;
            try
            {
                affected = WTDP.ExecuteNonQuery(dbCommand);
                dbCommand.CommandText = "SELECT Max(" + GetKeyName() + ") AS MaxKey FROM " + GetTableName() + ";";
                ret = GetLastKey(dbCommand);
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back, then wraps the error with the entity and the failed command text; Nr
                // is left unchanged.
                transaction.Rollback();
                string s = String.Format("DBInsert transaction failed for {0},\n\t{1}",
                    this, Diag.OleDbCommand2String(dbCommand));
                throw new WTEntityException(s, ex);
            }

            // Nr is set only after Commit succeeds.
            Nr = ret;
            return ret;
        }

        #endregion

        #region Methods reimplemented from base class;
        protected override void AssignValuesToDeleteParameters()
        {
            // The delete parameter is named by the key name, so the key parameter must exist in
            // DeleteCommand.
            DeleteCommand.Parameters[GetKeyName()].Value = Nr;
        }
        public override string ToString()
        {
            return string.Format("{0}: Nr={1}", GetType().Name, Nr);
        }
        #endregion

        public static T GetForeignRelation<T>(WTDataProvider wtdp, int? id, ref T entity)
            where T : WTEntity, new()
        {
            // A null id and 0 are both taken as "no relation" and clear the cached entity.
            if (id.GetValueOrDefault() == 0) entity = null;     // 0 - NULL equalent
            else if (entity == null || id != entity.Nr)
            {
                // Reloads only when the id changed, so repeated calls with the same id reuse the
                // cached instance. The (int) cast throws if id is null, but the branch above
                // already handles null.
                entity = new T() {WTDP = wtdp, Nr = (int) id};
                entity.FillData(false);
            }
            return entity;
        }
    }


	/// <summary>
	/// Summary description for Machine.
	/// </summary>
	[DBTable("Machines", KeyName = "Nr")]
    public class MachineBase : WTEntity
	{
        private string _Name;
        private string _Rem;

        /// <summary>
        /// Set only by the two-argument constructor; after the parameterless one it stays null, and
        /// GetNewName would throw.
        /// </summary>
        private WTLanguage wtl;    // direct, because maybe is an application task.

        #region DBField Properties
        [DBFieldString(Copyable = false)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [DBFieldString]
        public string Rem
        {
            get { return _Rem; }
            set { _Rem = value; }
        }
        [DBFieldBool]
        public bool DisableTools { get; set; }

        [DBFieldBool]
        public bool DisableToolLists { get; set; }
        #endregion

        public MachineBase() { }

        public MachineBase(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) {
            wtl = WTLanguage.GetInstance("WTT");
        }

        // Creates default value for machine Name
        public string GetNewName(long newNr)
        {
            // For example, newNr 7 gives the localized text for message 1 plus " 7".
            return wtl.GetMsgSafe(1, "New machine type") + " " + newNr.ToString();
        }

        #region Methods reimplemented from base class
        /// <summary>
        /// Gives an empty Name a default built from the last key plus one, then inserts through the
        /// base class.
        /// </summary>
        public override long DBInsert()
        {
            // Because of redirect to DBInsert(out affected) - no need to repeat assignation
            if (String.IsNullOrEmpty(Name))
                Name = GetNewName((new Machine(WTDP, 0)).GetLastKey() + 1);

            return base.DBInsert();   // Original implementation of DBInsert
        }
            #endregion
            #region Overriden methods
        public override string ToString()
        {
            return String.Format("{3} instance: Nr={0}, Name='{1}', Rem='{2}'",
                Nr, Name, Rem, GetType().Name);
        }
        #endregion
        #region Methods that should be moved to either base class or complex methods of GenericList

        /// <summary>
        /// Nr is not read here; EntitiesList.LoadDataRow sets it before calling the base loader.
        /// </summary>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            this.Name = WTDataProvider.GetFieldValueAsString(dr, "Name");
            this.Rem = WTDataProvider.GetFieldValueAsString(dr, "Rem");
            this.DisableToolLists = WTDataProvider.GetFieldValueAsBool(dr, "DisableToolLists");
            this.DisableTools = WTDataProvider.GetFieldValueAsBool(dr, "DisableTools");
        }
        #endregion
    }

    /// <summary>
    /// Complete entity description of a machine. Inherits MachineBase that contains
    /// only subset of fields to be showed on machine list form.
    /// </summary>
    public class Machine : MachineBase
    {
        private float _FMax;
        private float _SMax;
        private float _PMax;
        private float _Stability;
        private int _ToolsNrPrefix;
        private int _TDigits;
        private int _Places;
        private string _PresetAdapter;
        private string _PresetPP;
        private string _C1Cmt;
        private string _C2Cmt;
        private string _C3Cmt;
        private string _C4Cmt;
        private string _C5Cmt;
        private string _C6Cmt;
        private string _C7Cmt;
        private string _C8Cmt;
        private string _C9Cmt;
        private string _C10Cmt;
        private string _C11Cmt;
        private string _C12Cmt;
        private string _C13Cmt;
        private string _C14Cmt;
        private string _C15Cmt;
        private bool _TRelation;
        private bool _Chip;
        private bool _ShowFS;
        private bool _RotTool;
        private bool _OriginL;
        private int? _MatchC;
        private string _PresetFileDef;
        private bool _FSSynchro;
        #region DBField Properties
        [DBFieldFloat(DefaultValue = 999999)]
        public float FMax
        {
            get { return _FMax; }
            set { _FMax = value; }
        }

        [DBFieldFloat(DefaultValue = 999999)]
        public float SMax
        {
            get { return _SMax; }
            set { _SMax = value; }
        }

        [DBFieldFloat(DefaultValue = 999999)]
        public float PMax
        {
            get { return _PMax; }
            set { _PMax = value; }
        }

        [DBFieldFloat(DefaultValue = 1)]
        public float Stability
        {
            get { return _Stability; }
            set { _Stability = value; }
        }

        [DBFieldInt]
        public int ToolsNrPrefix
        {
            get { return _ToolsNrPrefix; }
            set { _ToolsNrPrefix = value; }
        }

        [DBFieldInt]
        public int TDigits
        {
            get { return _TDigits; }
            set { _TDigits = value; }
        }

        [DBFieldInt]
        public int Places
        {
            get { return _Places; }
            set { _Places = value; }
        }

        [DBFieldString]
        public string PresetAdapter
        {
            get { return _PresetAdapter; }
            set { _PresetAdapter = value; }
        }

        [DBFieldString]
        public string PresetPP
        {
            get { return _PresetPP; }
            set { _PresetPP = value; }
        }

        [DBFieldString]
        public string C1Cmt
        {
            get { return _C1Cmt; }
            set { _C1Cmt = value; }
        }

        [DBFieldString]
        public string C2Cmt
        {
            get { return _C2Cmt; }
            set { _C2Cmt = value; }
        }

        [DBFieldString]
        public string C3Cmt
        {
            get { return _C3Cmt; }
            set { _C3Cmt = value; }
        }

        [DBFieldString]
        public string C4Cmt
        {
            get { return _C4Cmt; }
            set { _C4Cmt = value; }
        }

        [DBFieldString]
        public string C5Cmt
        {
            get { return _C5Cmt; }
            set { _C5Cmt = value; }
        }

        [DBFieldString]
        public string C6Cmt
        {
            get { return _C6Cmt; }
            set { _C6Cmt = value; }
        }

        [DBFieldString]
        public string C7Cmt
        {
            get { return _C7Cmt; }
            set { _C7Cmt = value; }
        }

        [DBFieldString]
        public string C8Cmt
        {
            get { return _C8Cmt; }
            set { _C8Cmt = value; }
        }

        [DBFieldString]
        public string C9Cmt
        {
            get { return _C9Cmt; }
            set { _C9Cmt = value; }
        }

        [DBFieldString]
        public string C10Cmt
        {
            get { return _C10Cmt; }
            set { _C10Cmt = value; }
        }

        [DBFieldString]
        public string C11Cmt
        {
            get { return _C11Cmt; }
            set { _C11Cmt = value; }
        }

        [DBFieldString]
        public string C12Cmt
        {
            get { return _C12Cmt; }
            set { _C12Cmt = value; }
        }

        [DBFieldString]
        public string C13Cmt
        {
            get { return _C13Cmt; }
            set { _C13Cmt = value; }
        }

        [DBFieldString]
        public string C14Cmt
        {
            get { return _C14Cmt; }
            set { _C14Cmt = value; }
        }

        [DBFieldString]
        public string C15Cmt
        {
            get { return _C15Cmt; }
            set { _C15Cmt = value; }
        }

        [DBFieldBool]
        public bool TRelation
        {
            get { return _TRelation; }
            set { _TRelation = value; }
        }

        [DBFieldBool]
        public bool Chip
        {
            get { return _Chip; }
            set { _Chip = value; }
        }

        [DBFieldBool(DefaultValue = false)]
        public bool ShowFS
        {
            get { return _ShowFS; }
            set { _ShowFS = value; }
        }

        [DBFieldBool(DefaultValue = true)]
        public bool RotTool
        {
            get { return _RotTool; }
            set { _RotTool = value; }
        }

        [DBFieldBool(DefaultValue = true)]
        public bool OriginL
        {
            get { return _OriginL; }
            set { _OriginL = value; }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? MatchC
        {
            get { return _MatchC; }
            // 0 and null are both stored as null, so reading 0 back from the DB yields no match
            // code.
            set { if (value == 0 || !value.HasValue) _MatchC = null; else _MatchC = value; }
        }  // DB allows to keep 0 in field

        [DBFieldInt(DefaultValue = null)]
        public int? Clutch { get; set; }

        /// <summary>
        /// The default is a single space, not an empty string.
        /// </summary>
        [DBFieldString(DefaultValue = " ")]
        public string PresetFileDef
        {
            get { return _PresetFileDef; }
            set { _PresetFileDef = value; }
        }

        [DBFieldBool]
        public bool Invers;

        [DBFieldBool]
        public bool OverHead;

        [DBFieldFloat]
        public float StartAngle;

        [DBFieldBool]
        public bool FSSynchro
        {
            get { return _FSSynchro; }
            set { _FSSynchro = value; }
        }

        [DBFieldInt]
        public int ToolNrScopeStart;

        [DBFieldInt]
        public int ToolNrScopeEnd;
        #endregion

        public Machine() { }

        public Machine(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        public override string ToString()
        {
            return string.Format("{0}, SMax={1}, Clutch(Parts.ID)={2}, MatchC(MatchCodes.ID)={3}...",
                                 base.ToString(), SMax, Clutch, MatchC);
        }
 
        public void SetDefault()
        {
            // Only SMax is reset; all other fields keep their current values.
            SMax = 60000;
        }

    }

    public class EntitiesList<T> : WTDataBoundList<T>
        where T : WTEntity, new()
    {
        public EntitiesList(WTDataProvider wtdp) : base(wtdp) { }

        /// <summary>
        /// The key column named by KeyName is copied into Nr before the base class loads the other
        /// fields.
        /// </summary>
        protected override void LoadDataRow(DataRow dr, WTDataBound entity)
        {
            ((WTEntity)entity).Nr = WTDataProvider.GetFieldValueAsInt(dr, entity.KeyName);
            base.LoadDataRow(dr, entity);
        }

        /// <summary>
        /// Linear search; returns null when no entity has this Nr.
        /// </summary>
        public virtual T GetItemById(int id)
        {
            foreach (T entity in this)
            {
                if (entity.Nr == id) return entity;
            }

            return null;    // No more item in the list
        }

        /// <summary>
        /// The entity joins the list before the insert, so it stays in the list even if DBInsert
        /// throws.
        /// </summary>
        public virtual long DBAdd(T foreignObject, out int affected)
        {
            Add(foreignObject);
            return foreignObject.DBInsert(out affected);
        }
    }

    public class Machines : EntitiesList<MachineBase>
    {
        public Machines(WTDataProvider wtdp) : base(wtdp) { }

        protected override string GetQuery()
        {
            // Only the MachineBase columns are read, and rows come back ordered by name, not by
            // Nr.
            return "SELECT Nr, Name, Rem, DisableTools, DisableToolLists FROM Machines ORDER BY Name;";
        }
    }
}
