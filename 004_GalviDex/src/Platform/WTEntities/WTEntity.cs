/*
 * Base for entities identified by a numeric Nr key, adding key-based helpers on top of
 * WTDataBound. These cover select-all and existence queries, first/min/max key lookups, an insert
 * that stores the generated key back into Nr, and lazy loading of a related entity by id.
 * TableName and KeyName come from the concrete type's DBTable attribute. WTReadOnlyEntity keeps
 * reading but makes insert, update and delete throw.
 */
namespace GalviDex.Platform.WTEntities
{
    using System;
    using System.Runtime.InteropServices;

    using GalviDex.Base;

    // Base class for LanriNor Tables, that have no other columns except : KeyName, Name
    
    [DBTable("", "ID", KeyName = "ID")]
    [ComVisible(false)]
    public abstract class WTEntity : WTDataBound
    {
        #region Nr

        private long _Nr;
        
        /// <summary>
        /// Selectable and Copyable are false, so Nr is left out of generated field lists.
        /// GetSelectAllQuery adds KeyName itself as the first column.
        /// </summary>
        [DBFieldLong("Nr", Selectable = false, Copyable = false)]
        public virtual long Nr
        {
            get { return _Nr; }
            set { _Nr = value; }
        }

        public int NrAsInt
        {
            // Convert.ToInt32 throws OverflowException when Nr lies outside the int range.
            get { return Convert.ToInt32(Nr); }
            set { Nr = value; }
        }
        #endregion

        protected WTEntity(WTDataProvider _wtdp = null, long activeNr = 0) : base(_wtdp)
        {
            this.Nr = activeNr;
        }

        public virtual void FillData(long nr, bool beQuiet)
        {
            Nr = nr;
            FillData(beQuiet);
        }

        protected override string GetSelectAllQuery()
        {
            // Yields "SELECT <key>, <fields> FROM <table> ORDER BY <key>;", with the key always
            // first.
            return string.Format("SELECT {2}, {0} FROM {1} ORDER BY {2};", DBMeta.GetFieldsAsString("", false, false, false), TableName, KeyName);
        }

        public virtual bool RecordExists(int nr)
        {
            // True when at least one row has KeyName equal to nr.
            return (int)WTDP.ExecuteScalar(string.Format("SELECT COUNT({1}) AS cnt FROM {0} WHERE (({1}={2}));", TableName, KeyName, nr)) > 0;
        }

        public int GetFirstNr()
        {
            return GetFirstNr(WTDP, TableName, KeyName);
        }

        public static int GetFirstNr(WTDataProvider wtdp, string tableName, string keyName = "Nr")
        {
            return GetSomeNr(wtdp, "TOP 1 {0}", tableName, keyName);
        }

        public int GetMinNr()
        {
            return GetMinNr(WTDP, TableName, KeyName);
        }

        public static int GetMinNr(WTDataProvider wtdp, string tableName, string keyName = "Nr")
        {
            return GetSomeNr(wtdp, "MIN({0})", tableName, keyName);
        }

        public int GetMaxNr(bool catchIfNoRecords = true)
        {
            return GetMaxNr(WTDP, TableName, KeyName, catchIfNoRecords);
        }

        public static int GetMaxNr(WTDataProvider wtdp, string tableName, string keyName = "Nr", bool catchIfNoRecords = true)
        {
            try
            {
                // MIN and MAX over an empty table return a NULL, which GetSomeNr turns into
                // WTRecordNotFoundException. With catchIfNoRecords left true this yields 0
                // instead.
                return GetSomeNr(wtdp, "MAX({0})", tableName, keyName);
            }
            catch (WTRecordNotFoundException)
            {
                if (catchIfNoRecords)
                    return 0;
                throw;
            }
        }

        private static int GetSomeNr(WTDataProvider wtdp, string selectString, string tableName, string keyName = "Nr")
        {
            // For example "MAX({0})" with key Nr becomes "MAX(Nr)", giving "SELECT MAX(Nr) FROM
            // <table>;".
            selectString = string.Format(selectString, keyName);
            var someNr = wtdp.ExecuteScalar(string.Format("SELECT {0} FROM {1};", selectString, tableName));
            // null arrives when no row is returned, as with TOP 1 on an empty table; DBNull
            // arrives when an aggregate runs over no rows.
            if ((someNr == null) || (DBNull.Value == someNr))
                throw new WTRecordNotFoundException(string.Format("No records is found in {0} table.", tableName));

            return Convert.ToInt32(someNr);
        }

        public override int DBInsert()
        {
            int curKeyValue = 0;

            // Parameters are filled before the connection is taken, so an error here opens no
            // transaction.
            AssignValuesToInsertParameters();

            var dbConnection = WTDP.GetConnection();
            var dbTransaction = dbConnection.BeginTransaction();
            int result;
            try
            {
                // The key is read on the same connection and transaction as the insert, so it
                // belongs to this insert.
                result = WTDP.ExecuteNonQuery(InsertCommand, dbConnection, dbTransaction, false);
                Changed = result > 0;
                curKeyValue = GetLastKey(true, dbConnection, dbTransaction);
            }
            catch (Exception)
            {
                // A rollback that fails with InvalidOperationException is swallowed so that the
                // original exception is the one rethrown.
                try { dbTransaction.Rollback(); }
                catch (InvalidOperationException) { }
                throw;
            }
            finally { WTDP.ReleaseConnection(dbConnection); }

            // Nr receives the new key only after the connection has been released and no exception
            // occurred.
            this.Nr = curKeyValue;
            return result;
        }

        protected override void AssignValuesToDeleteParameters()
        {
            DeleteCommand.Parameters[WTDataBoundMetaDescriptor.FieldNameToParamName(KeyName)].Value = Nr;
        }

        public override string ToString()
        {
            return string.Format("{0}: Nr={1}", GetType().Name, Nr);
        }

        public static T GetForeignRelation<T>(WTDataProvider wtdp, int? id, ref T entity) where T : WTEntity, new()
        {
            // Rules, traced: an id of null or 0 clears entity. A cached entity with Nr 5 and id 5
            // is returned unchanged without a read. An id of 7 builds a new T with Nr 7 and fills
            // it from the database.
            if (id.GetValueOrDefault() == 0) entity = null;
            else if ((entity == null) || (entity.Nr != id))
            {
                entity = new T() { WTDP = wtdp, Nr = id.Value };
                entity.FillData(false);
            }
            return entity;
        }
    }

    /// <summary>
    /// WTEntity that allows only DBSelect operations. So, any CUD-operations cause an Exception.
    /// </summary>
    [ComVisible(false)]
    public class WTReadOnlyEntity : WTEntity
    {
        protected WTReadOnlyEntity() : base(null) { }
        
        // activeNr need to reset here, because it is overloaded as 0 in base's constructor
        public WTReadOnlyEntity(WTDataProvider wtdp = null, long activeNr = 0) : base(wtdp, activeNr) { }

        #region DataModification

        /// <summary>
        /// Each modifying operation throws InvalidOperationException naming the concrete type.
        /// </summary>
        public override int DBInsert()
        {
            throw new InvalidOperationException(string.Format("Disallowed to use DBInsert for {0}", GetType()));
        }

        public override int DBUpdate()
        {
            throw new InvalidOperationException(string.Format("Disallowed to use DBUpdate for {0}", GetType()));
        }

        public override int DBDelete()
        {
            throw new InvalidOperationException(string.Format("Disallowed to use DBDelete for {0}", GetType()));
        }
        #endregion
    }
}
