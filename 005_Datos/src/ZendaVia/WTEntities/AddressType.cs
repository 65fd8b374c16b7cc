/*
 * Reads rows of the Addresses table, keyed by Nr, as a read-only entity with string columns.
 * NewDefaultCaption proposes a caption that is not yet taken. It starts from a localized base text
 * and looks at the existing captions that begin with it. It then either uses the base text as it
 * stands or appends a two-digit counter or a number one above the highest Nr.
 */
using System;

using System.Data;
using System.Data.SqlClient;

using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("Addresses", KeyName = "Nr")]
    public class AddressType : WTReadOnlyEntity
    {
        WTLanguage wtl;

        #region Other Props

        [DBFieldString]
        public String Caption { get; set; }

        [DBFieldString]
        public String Address { get; set; }

        [DBFieldString]
        public String Tel { get; set; }

        [DBFieldString]
        public String Fax { get; set; }

        [DBFieldString]
        public String EMail { get; set; }

        /// <summary>
        /// The column name is given in square brackets so that SQL Server reads Text as a quoted
        /// identifier and not as a keyword.
        /// </summary>
        [DBFieldString(DBFieldName = "[Text]")]
        public String Text { get; set; }
        
        [DBFieldString]
        public String Rem { get; set; }

        #endregion


        #region Constructors

        public AddressType() 
        { }

        public AddressType(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        { }

        #endregion


        #region Other methods

        public override string ToString()
        {
            // Includes the current select command text, which is useful when logging which query
            // loaded the row.
            return 
                  String.Format("AddressType instance: Nr={0}, Caption='{1}', Address='{2}', Tel={3}, Fax={4}...,\nquery='{5}'",
                  Nr, Caption, Address, Tel, Fax, SelectCommand.CommandText);
        }

        /// <summary>
        /// Worked example with base "Address": no matches gives "Address"; only "Address" gives
        /// "Address 01"; a last row of "Address 02" gives "Address 03".
        /// </summary>
        public String NewDefaultCaption()
        {
            // Stores the application's language object in the wtl field before reading message
            // 187.
            wtl = WTApplication.WTLang;
            String baseCaption = wtl.GetMsg(187);
            DataTable dt;
            String result;

            try
            {
                // Single quotes are doubled for the SQL literal. The trailing % makes this a
                // prefix match, and ORDER BY puts the greatest caption in the last row.
                dt = WTDP.OpenDataTable("SELECT Caption FROM Addresses WHERE Caption LIKE '" + (baseCaption ?? String.Empty).Replace("'", "''") + "%' ORDER BY Caption");
                if (dt.Rows.Count == 0)
                {
                    result = baseCaption;
                }
                else
                {
                    String maxCaption = dt.Rows[dt.Rows.Count - 1].Field<String>("Caption");
                    if (maxCaption == baseCaption)
                        result =baseCaption + " 01";
                    else
                    {
                        int numAtEnd;
                        // Only the last two characters are parsed. A caption shorter than two
                        // characters falls back to "", which fails to parse.
                        if (Int32.TryParse((maxCaption.Length >= 2) ? maxCaption.Substring(maxCaption.Length - 2) : "", out numAtEnd))
                        {
                            result =baseCaption + " " + (numAtEnd + 1).ToString("00");
                        }
                        else
                        {
                            // Used when the suffix is not numeric, for example a last row of
                            // "Address X" with 5 as the highest Nr gives "Address 6".
                            result = baseCaption + " " + (WTDP.OpenDataTable("SELECT MAX(Nr) AS MaxNr FROM Addresses").Rows[0].Field<Int32>("MaxNr") + 1);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        #endregion
    }
}
