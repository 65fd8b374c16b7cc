/*
 * Maps rows of the Commissions table, keyed by Nr, to a commission entity. Its caption is
 * generated as a numbered, zero-padded name that is unique in the table and sized to the database
 * column width. AddNew builds a new entity and fills Caption from NewDefaultCaption. The Address
 * property loads the linked address lazily, and CommissionList loads commissions with an optional
 * SQL suffix.
 */
using System;
using System.Data;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable(TableName = "Commissions", KeyName = "Nr")]
    public class Commission : WTEntity
    {
        #region Constructor

        public Commission() { }

        public Commission(WTDataProvider wtdp)
            : base(wtdp)
        { }

        public static Commission AddNew(WTDataProvider wtdp)
        {
            Commission commission = new Commission(wtdp);
            //Hier ist das eigentliche AddNew ...
            //Auftragsnummer darf von User nicht geändert werden! Aus fortlaufender Nummer generieren:
            commission.Caption = commission.NewDefaultCaption();
            return commission;
        }

        public string StrLeft(string str, int len)
        {
            // Returns at most len leading characters, and a negative len makes Substring throw.
            return str.Substring(0, Math.Min(len, str.Length));
        }

        public string StrRight(string str, int len)
        {
            // Returns the whole string when it is not longer than len, otherwise its last len
            // characters.
            if (str.Length <= len)
                return str;
            else
                return str.Substring(str.Length - len);
        }

        private WTLanguage wtl;
        public string NewDefaultCaption()
        {
            wtl = WTApplication.WTLang;
            // The column width drives every truncation below, so the generated caption fits the
            // Caption column.
            int ColumnLength = new FieldProperties(WTDP, "Commissions", "Caption").ColumnSize;
            // Four characters are reserved for a space and at least three digits.
            string CaptionPart1 = StrLeft(wtl.GetMsg(187), ColumnLength - 4); //Standard

            try
            {
                DataTable dt = WTDP.OpenDataTable("SELECT Nr, Caption FROM Commissions WHERE Caption LIKE '" + CaptionPart1.Replace("'", "''") + "%'" + " ORDER BY Caption ");
                int NextNr;
                string AuftLast;
                int Stelle;
                char Wert;
                int AufZahl;
                // Falls noch keine Aufträge vorhanden sind:
                if (dt.Rows.Count == 0)
                {
                    NextNr = 1;
                }
                else
                {
                    // Die erste gefundene ist der letzte Caption:
                    AuftLast = dt.Rows[dt.Rows.Count - 1].Field<string>("Caption");
                    Stelle = AuftLast.Length;
                    // Walks left from the end while characters are digits, and afterwards Stelle
                    // counts the characters before the trailing digit run. For X 007, of length 5,
                    // it stops at 2 because the second character is a space.
                    while (Stelle >= 1)
                    {
                        Wert = AuftLast[Stelle - 1];
                        if (!Int32.TryParse(Wert.ToString(), out AufZahl))
                            break;
                        Stelle--;
                    }
                    if (Stelle == AuftLast.Length)
                    {
                        // Es wurde keine Zahl gefunden.
                        NextNr = 1;
                    }
                    else
                    {
                        // Es wurde eine Zahl gefunden -> nächste holen:
                        Stelle++;
                        // Stelle becomes the 1-based start of the digits, so for X 007
                        // Substring(2) yields 007 and NextNr becomes 8. A digit run too long for
                        // int makes Convert.ToInt32 throw.
                        NextNr = Convert.ToInt32(AuftLast.Substring(Stelle - 1)) + 1;
                    }
                }
                // Wieviele Stellen braucht NextNr?
                Stelle = 3;
                // The number takes at least three digits and widens only when needed, so 8 becomes
                // 008 and 1234 stays 1234.
                if (NextNr.ToString().Length > 3)
                {
                    Stelle = NextNr.ToString().Length;
                }
                // DefaultCaption zusammenbauen:
                string DefaultCaption = StrLeft(CaptionPart1, ColumnLength - (Stelle + 1));
                DefaultCaption = DefaultCaption + " ";
                DefaultCaption = DefaultCaption + StrRight("0000000000" + NextNr.ToString(), Stelle);

                // Sorting is alphabetical, so X 999 sorts after X 1000 and the proposed X 1000 may
                // already exist. The loop increments and rebuilds the caption until no row has it.
                while (WTDP.OpenDataTable("SELECT Caption FROM Commissions WHERE Caption = '" + DefaultCaption.Replace("'", "''") + "'").Rows.Count > 0)
                {
                    NextNr++;
                    Stelle = 3;
                    if (NextNr.ToString().Length > 3)
                    {
                        Stelle = NextNr.ToString().Length;
                    }
                    DefaultCaption = StrLeft(CaptionPart1, ColumnLength - (Stelle + 1));
                    DefaultCaption = DefaultCaption + " ";
                    DefaultCaption = DefaultCaption + StrRight("0000000000" + NextNr.ToString(), Stelle);
                }
                return DefaultCaption;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Constructor

        #region DB Fields

        [DBFieldString(DefaultValue = null)]
        public string Caption { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string Subject { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? AddressNr { get; set; }

        [DBFieldString(DefaultValue = null, DBFieldName="[Text]")]
        public string Text { get; set; }

        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateStart { get; set; }

        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateEnd { get; set; }

        [DBFieldShort(DBFieldName="[State]")]
        public short StateNr { get; set; }

        #endregion DB Fields

        #region Object Fields

        public AddressType _Address;

        #endregion Object Fields

        #region Object Properties

        public AddressType Address
        {
            get
            {
                // The address is built once from AddressNr. A later change to AddressNr does not
                // replace an existing instance.
                if (_Address == null && AddressNr != null)
                    _Address = new AddressType(WTDP, AddressNr.Value);
                // FillData runs on every read, so each access reloads the address data.
                if (_Address != null)
                    _Address.FillData(false);

                return _Address;
            }
        }
        
        public bool Loaded;

        #endregion Object Properties

        #region Overridables

        public override void FillData(bool beQuiet)
        {
            base.FillData(beQuiet);
            this.Loaded = true;
        }

        #endregion Overridables
    }

    public class CommissionList : EntitiesList<Commission>
    {
        /// <summary>
        /// Appended directly after the table name, so it must start with a space, as in WHERE
        /// [State]=1 preceded by a blank. Null loads every row.
        /// </summary>
        public string Filter;

        public CommissionList(WTDataProvider wtdp)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            return "SELECT * FROM Commissions" + (Filter ?? "");
        }

        public bool Loaded = false;

        public override void Load()
        {
            base.Load();
            Loaded = true;
        }
    }
}
