/*
 * Maps rows of the Actions table, keyed by Nr, to an entity carrying type, source and target
 * account numbers, part, value, dates, user, state and price. ActionList loads sets of these
 * entities by running whatever SQL its Select field holds, and records when loading has finished.
 * GetMaxTID reads the largest TID currently stored.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable(TableName = "Actions", KeyName = "Nr")]
    public class ActionBase : WTEntity
    {
        #region Constructor

        public ActionBase() { }

        public ActionBase(WTDataProvider wtdp)
            : base(wtdp)
        { }

        public ActionBase(WTDataProvider wtdp, long nr)
            : base(wtdp, nr)
        { }

        #endregion Constructor

        public int GetMaxTID()
        {
            // The DataTable is disposed when the block ends. An aggregate query returns one row
            // even on an empty table, so the result then depends on how GetFieldValueAsInt treats
            // a null MaxTID. The -1 branch only covers a result with no rows.
            using (var dt = WTDP.OpenDataTable("SELECT Max(Actions.TID) AS MaxTID FROM Actions;"))
            {
                if (dt.Rows.Count > 0)
                {
                    return WTDataProvider.GetFieldValueAsInt(dt.Rows[0], "MaxTID");
                }
                else
                {
                    return -1;
                }
            }
        }

        #region DB Fields

        [DBFieldInt(DefaultValue=null)]
        public int TID { get; set; }

        [DBFieldInt(DefaultValue=null)]
        public int ActionTypeNr { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int AccountNrTo { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int AccountNrFrom { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int PartID { get; set; }

        /// <summary>
        /// The brackets quote the column name in SQL, and Text below is mapped the same way.
        /// </summary>
        [DBFieldInt(DBFieldName="[Value]")]
        public int Value { get; set; }

        [DBFieldInt]
        public int Debit { get; set; }

        [DBFieldDateTime(DefaultValue=null)]
        public DateTime? DateStart { get; set; }

        [DBFieldDateTime(DefaultValue=null)]
        public DateTime? DateEnd { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string UserName { get; set; }

        /// <summary>
        /// Maps this property to the State column.
        /// </summary>
        [DBFieldShort(DBFieldName="State")]
        public short StateNr { get; set; }

        [DBFieldShort]
        public short History { get; set; }

        [DBFieldString(DefaultValue=null, DBFieldName="[Text]")]
        public string Text { get; set; }

        [DBFieldInt(DefaultValue=null)]
        public int? AddressNr { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? CommissionNr { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string MID { get; set; }
        
        [DBFieldFloat]
        public float Price { get; set; }
        #endregion DB Fields
    }

    public class ActionList : EntitiesList<ActionBase>
    {
        /// <summary>
        /// Holds the complete SQL text used by Load. It must be set before Load is called, because
        /// GetQuery returns it unchanged.
        /// </summary>
        public string Select;

        public ActionList(WTDataProvider wtdp)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            return this.Select;
        }

        public bool Loaded = false;

        public override void Load()
        {
            base.Load();
            // Set only after base.Load returns, so a load that throws leaves Loaded false.
            this.Loaded = true;
        }

    }
}
