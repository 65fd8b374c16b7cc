/*
 * Maps rows of the Accounts table, keyed by Nr, to an entity with an account type and a caption.
 * NewDefaultCaption proposes a caption for a new account from a localized message and the existing
 * captions that start with it.
 */
using System;
using System.Data;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable(TableName = "Accounts", KeyName = "Nr")]
    public class Account : WTEntity
    {
        #region Constructor

        private WTLanguage wtl;

        public Account(WTDataProvider wtdp)
            : base(wtdp)
        { }

        #endregion Constructor

        #region Methods

        public string NewDefaultCaption()
        {
            // The language is read from WTApplication on each call, so the proposal follows the
            // language active at that moment.
            wtl = WTApplication.WTLang;
            string ret = wtl.GetMsg(187); //Standard
            DataTable dt;
            try
            {
                // Single quotes are doubled to keep the text inside the SQL literal. Rows sort by
                // caption, so the last row holds the alphabetically greatest match.
                dt = WTDP.OpenDataTable("SELECT Caption FROM Accounts WHERE Caption LIKE '" + (ret ?? "").Replace("'", "''") + "%' ORDER BY Caption");
                if (dt.Rows.Count == 0)
                    return ret;
                string lastEntry = dt.Rows[dt.Rows.Count - 1].Field<string>("Caption");
                if (lastEntry == ret)
                    return ret + " 01";
                int counter;
                // Only the last two characters are parsed, and a leading blank is accepted. With
                // message X, a last caption of X 07 gives 7 and returns X 08, and X 7 also parses
                // as 7.
                if (Int32.TryParse(lastEntry.Length >= 2 ? lastEntry.Substring(lastEntry.Length - 2) : "", out counter))
                {
                    return ret + " " + (counter + 1).ToString("00");
                }
                else
                {
                    // When the tail is not a number, the suffix falls back to the largest Nr plus
                    // one: a MaxNr of 41 gives the suffix 42.
                    return ret + " " + (WTDP.OpenDataTable("SELECT MAX(Nr) AS MaxNr FROM Accounts").Rows[0].Field<int>("MaxNr") + 1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Methods

        #region DB Fields

        [DBFieldInt(DefaultValue = null)]
        public int AccountTypeNr { get; set; }

        [DBFieldString]
        public string Caption { get; set; }

        #endregion DB Fields
    }
}
