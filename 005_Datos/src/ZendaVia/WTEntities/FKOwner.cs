using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// An entity that belongs to a catalog owner. Its ID lies in the owner's band of keys,
    /// OwnerNr * 65536 - 32768 to OwnerNr * 65536 + 32767 (the rule Catalog.CatRefsFound uses).
    /// </summary>
    [DBTable(KeyName = "ID")]
    public class FKOwner : WTEntity, IHasOwner
    {
        private OwnerBase _owner;

        [DBFieldInt(Copyable = false)]
        public virtual int ID { get; set; }

        [DBFieldShort]
        public short OwnerNr { get; set; }

        public string OName { get; set; }

        public virtual string Name { get; set; }

        /// <summary>
        /// The owner of OwnerNr, loaded on first use (empty when there is no such owner).
        /// </summary>
        public OwnerBase owner
        {
            get
            {
                if (_owner == null || _owner.Nr != OwnerNr)
                {
                    _owner = new OwnerBase(WTDP, OwnerNr);
                    _owner.FillData(true);
                }
                return _owner;
            }
        }

        public FKOwner() { }

        public FKOwner(WTDataProvider wtdp) : base(wtdp) { }

        public FKOwner(WTDataProvider wtdp, int id) : base(wtdp) { ID = id; }

        protected override void AssignValuesToDeleteParameters()
        {
            AssignValueToCommandParameter(DeleteCommand, GetKeyName(), ID);
        }

        /// <summary>
        /// Gives the entity (a copy) a new key in its owner's band.
        /// </summary>
        protected void SetKeyValue()
        {
            ID = GetNewKey(WTDP, TableName, OwnerNr);
        }

        /// <summary>
        /// Moves the entity under the master owner (0 when none) with a new key in its band.
        /// </summary>
        public virtual void SetNewKeys(short? masterOwnerNr)
        {
            SetNewKeys(this, masterOwnerNr);
        }

        public static bool AreOwnerKeysConsistent(IHasOwner entity)
        {
            long centre = entity.OwnerNr * 65536L;
            return entity.ID != 0 && entity.ID >= centre - 32768 && entity.ID <= centre + 32767;
        }

        public static void SetNewKeys(IHasOwner entity, short? masterOwnerNr)
        {
            entity.OwnerNr = masterOwnerNr ?? 0;
            entity.ID = GetNewKey(entity.WTDP, entity.TableName, entity.OwnerNr);
        }

        /// <summary>
        /// The highest ID in the owner's band plus one; OwnerNr * 65536 + 1 for an empty band.
        /// </summary>
        public static int GetNewKey(WTDataProvider wtdp, string tableName, short ownerNr)
        {
            int centre = ownerNr * 65536;
            using (WTDataSet wtds = wtdp.OpenDataset("SELECT MAX(ID) AS MaxID FROM " + tableName + " WHERE ID>=@Low AND ID<=@High;",
                new QueryParametersDefinition("@Low", System.Data.OleDb.OleDbType.Integer, 0, centre - 32768),
                new QueryParametersDefinition("@High", System.Data.OleDb.OleDbType.Integer, 0, centre + 32767)))
            {
                object max = wtds.GetDefaultTable().Rows[0]["MaxID"];
                return (max == System.DBNull.Value ? centre : System.Convert.ToInt32(max)) + 1;
            }
        }
    }

    /// <summary>
    /// A catalog picture: two names and the owner's keys.
    /// </summary>
    public class PartPicBase : FKOwner
    {
        [DBFieldString]
        public string Name1 { get; set; }

        [DBFieldString]
        public string Name2 { get; set; }

        public override string Name
        {
            get { return Name1; }
            set { Name1 = value; }
        }

        /// <summary>
        /// The message number of the name a new picture gets.
        /// </summary>
        protected virtual int NewNameLangId
        {
            get { return 0; }
        }

        public PartPicBase() { }

        public PartPicBase(WTDataProvider wtdp) : base(wtdp) { }

        public PartPicBase(WTDataProvider wtdp, int id) : base(wtdp, id) { }

        /// <summary>
        /// New keys; a picture without a name gets the "new" name with its ID.
        /// </summary>
        public override void SetNewKeys(short? masterOwnerNr)
        {
            base.SetNewKeys(masterOwnerNr);
            if (string.IsNullOrEmpty(Name1))
                Name1 = WTLanguage.GetInstance("WTT").GetMsgSafe(NewNameLangId, "New") + " " + ID;
        }
    }
}
