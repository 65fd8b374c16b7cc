/*
 * Maps rows of the Parts table, keyed by ID, to a part entity with identification, stock and price
 * fields, and adds stock arithmetic for reorder suggestions. Its metadescriptor limits the update
 * field list to UDisp and UStock. A successful update notifies WTEntityChangeObserver.
 * ActionToolPart keeps the same fields and update behaviour but selects through an inner join with
 * ToolParts, so only parts listed there load, and it adds Nbr.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("Parts", KeyName = "ID")]
    public class ActionPart : WTEntity
    {
        /// <summary>
        /// Mirrors the result of the most recent Exists call.
        /// </summary>
        public bool Loaded;

        #region Constructor

        public ActionPart() : base() { }

        public ActionPart(WTDataProvider wtdp, long activeNr)
            : base(wtdp, activeNr)
        {
            // The number passed to the base is also copied into ID, and values outside the int
            // range make Convert.ToInt32 throw OverflowException. UID and UNr start as null.
            this.ID = System.Convert.ToInt32(activeNr);
            this.UID = null;
            this.UNr = null;
        }

        #endregion Constructor

        public override bool Exists()
        {
            // The assignment both records and returns the result, so Loaded follows the latest
            // check.
            if (base.Exists())
                return this.Loaded = true;
            return this.Loaded = false;
        }

        #region DB Fields

        [DBFieldLong(Copyable = false)]
        public override long Nr
        {
            get { return base.Nr; }
            set { base.Nr = value; }
        }

        [DBFieldInt(Copyable = false)]
        public int ID { get; set; }                 // Identifier #9999999 / mit R#9999999 mit IDOld = 2001 Mat. Gruppe 2 = 20 Laufnummer = 01

        [DBFieldString]
        public string MID { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string UID { get; set; }             // User-Part-ID

        [DBFieldInt(DefaultValue = null)]
        public int? UNr { get; set; }               // User-Part-Nr-StdLib

        [DBFieldShort(DefaultValue = null)]
        public short OwnerNr { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string Adapt { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string Sort { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string Descript { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string Design { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string U1 { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string U2 { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string U3 { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string U4 { get; set; }

        #region DB Fields for Services

        [DBFieldString(DefaultValue = null)]
        public string UPlace { get; set; }

        [DBFieldShort]
        public short UQuant { get; set; }

        [DBFieldDouble]
        public double UPrice { get; set; }

        [DBFieldShort]
        public short UDisp { get; set; }

        [DBFieldShort]
        public short UMin { get; set; }

        [DBFieldShort]
        public short UStock { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? UClass { get; set; }

        #endregion DB Fields for Services

        #region DB Fields for Prices

        [DBFieldDouble]
        public double OPrice { get; set; }

        #endregion DB Fields for Prices

        [DBFieldString(DefaultValue = null)]
        public string KeyWord { get; set; }
        #endregion DB Fields

        #region Methods

        public short Missing
        {
            get
            {
                // The difference is taken in int so short operands cannot wrap, and a negative
                // result is clamped to 0. UMin 10 and UStock 4 give 6, while UMin 3 and UStock 8
                // give 0.
                int M = this.UMin - this.UStock;
                if (M < 0) return 0;
                else return (short)M;
            }
        }

        public short OrderSuggest(short Ordered)
        {
            int M = 0;

            // Quantities already on order are subtracted from the shortfall. With no shortfall, M
            // stays 0 and the result is 0.
            if (this.Missing > 0)
              M = this.Missing - Ordered;

            // A positive need is raised to at least UQuant. Missing 6 and Ordered 2 give 4, which
            // becomes 10 when UQuant is 10 and stays 4 when UQuant is 3.
            if (M <= 0)
              return 0;
            else
            if (M < this.UQuant)
              return this.UQuant;
            else
              return (short)M;
        }

        #endregion Methods

        #region Metadescriptor helpers

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            // Supplies the metadescriptor whose update field list holds only the two stock fields.
            return new ActionPartMetaDescriptor(wtdp);
        }

        public class ActionPartMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ActionPartMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

            protected internal override string GetUpdateFieldsList()
            {
                // Only these two columns appear in the update field list, so other changed
                // properties are not part of it.
                return "UDisp, UStock";
            }
        }

        protected override void AssignValuesToUpdateParameters()
        {  
            // Fügt mithilfe der WTDataBoundEntity-Methode AssignValueToCommandParameter den Wert der aufgelisteten Felder zu den Update-Parametern hinzu:
            AssignValueToCommandParameter(UpdateCommand, "UDisp");
            AssignValueToCommandParameter(UpdateCommand, "UStock");
            // The key value follows the two field values. Keep the field names here in step with
            // GetUpdateFieldsList.
            AssignValueToCommandParameter(UpdateCommand, GetKeyName());
        }

        public override int DBUpdate()
        {
            // The observer is told about the part's ID only when at least one row was affected, so
            // an update that touches nothing sends no notification.
            int aff = base.DBUpdate();
            if (aff > 0)
                WTEntityChangeObserver.GetInstance().NotifyPartLogisticsDataChange(this, ID);
            return aff;
        }
        #endregion
    }

    public class ActionToolPart : ActionPart
    {
        #region Constructor

        public ActionToolPart() : base() { }

        public ActionToolPart(WTDataProvider wtdp, long Nr)
            : base(wtdp, Nr)
        { }
        #endregion Constructor

        #region DB Fields

        [DBFieldShort(DefaultValue = (short)1)]
        public short Nbr { get; set; }

        #endregion DB Fields

        #region Metadescriptor helpers

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new ActionToolPartMetaDescriptor(wtdp);
        }

        public class ActionToolPartMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ActionToolPartMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

            public override string GetSelectQuery()
            {
                // The join limits results to parts that have a ToolParts row. With a key name of
                // ID, the condition reads (ID=@ID) and the value arrives as a named parameter.
                return string.Format("SELECT {0} FROM Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID WHERE ({1}=@{1});",
                                     string.Join(", ", GetFieldsAsArray()), KeyName);
            }

            protected internal override string GetUpdateFieldsList()
            {
                // Restated because this descriptor does not derive from ActionPartMetaDescriptor.
                // The inherited AssignValuesToUpdateParameters and DBUpdate still apply.
                return "UDisp, UStock";
            }
        }
        #endregion
    }
}
