/*
 * Address records with a caption, contact fields and remarks, mapped to the Addresses table
 * through DB attributes and keyed by Nr. Besides the mapped fields, the class proposes an unused
 * caption for a new record and checks whether another record already uses a caption.
 * NewDefaultCaption uses the instance's data provider and the application's language object.
 * CaptionExists is static and takes both the provider and the entity to check.
 */
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// This class implements an object of an address type
    /// </summary>
    [DBTable("Addresses", "ID", KeyName = "Nr")]
    [ComVisible(false)]
    public class AddressType : WTEntity, IAppUserSelectionBound, ISettingBound
    {
        /// <summary>
        /// Set by NewDefaultCaption on every call, before it reads the base caption.
        /// </summary>
        private WTLanguage wtl;

        [DBFieldString] public string Caption { get; set; }

        [DBFieldString] public string Address { get; set; }

        [DBFieldString] public string Tel  { get; set; }

        [DBFieldString] public string Fax  { get; set; }

        [DBFieldString] public string EMail { get; set; }

        [DBFieldString(DBFieldName = "[Text]")] public string Text  { get; set; }

        [DBFieldString] public string Rem  { get; set; }

        public AddressType(WTDataProvider _wtdp = null, int _activeNr = 0) : base(_wtdp)
        {
            Nr = _activeNr;
        }

        public AddressType() : base()
        { }

        public override string ToString()
        {
            return $"AddressType instance: Nr={Nr}, Caption='{Caption}', Address='{Address}', Tel={Tel}, Fax={Fax}...,\nquery='{SelectCommand.CommandText}'";
        }

        public string SelectionName()
        {
            return "SelAddressNr";
        }

        public string NewDefaultCaption()
        {
            wtl = WTApplication.WTLang;
            var baseCaption = wtl.GetMsg(187);
            var dt = WTDP.OpenDataTable("SELECT Caption FROM Addresses WHERE Caption LIKE '" + baseCaption + "%' ORDER BY Caption");
            if (dt.Rows.Count == 0)
            {
                return baseCaption;
            }
            else
            {
                // Rows are sorted by Caption as text, so the last row holds the highest suffix.
                // For example, base "X" with the rows "X", "X 01" and "X 07" yields "X 07".
                var lastCaption = dt.Rows[dt.Rows.Count - 1].Field<string>("Caption");
                if (lastCaption == baseCaption) return baseCaption + " 01";
                // Only the last two characters are parsed: "X 07" yields 7 and the result "X 08".
                // A caption shorter than two characters, or one not ending in digits, fails the
                // parse.
                var result = int.TryParse(lastCaption.Length >= 2 ? lastCaption.Substring(lastCaption.Length - 2) : "", out int runningNr);
                if (result)
                {
                    return baseCaption + " " + (runningNr + 1).ToString("00");
                }
                else
                {
                    // Fallback when the suffix is not numeric: it appends the highest Nr in
                    // Addresses plus one, without zero padding. For example, a maximum Nr of 42
                    // gives "X 43".
                    return baseCaption + " " + (WTDP.OpenDataTable("SELECT MAX(Nr) AS MaxNr FROM Addresses").Rows[0].Field<int>("MaxNr") + 1);
                }
            }
        }

        public static bool CaptionExists(WTDataProvider wtdp, AddressType caption)
        {
            // The entity's own Nr is excluded, so an existing record keeps its caption without
            // counting as its own duplicate. A null caption is compared as an empty string.
            using (var dt = wtdp.OpenDataTable("SELECT Nr FROM Addresses WHERE Caption = @Caption AND Not (Nr = @Nr)",
                                               new string[] { "@Caption", "@Nr" },
                                               new object[] { caption.Caption ?? "", caption.Nr }))
            {
                return dt.Rows.Count > 0;
            }
        }
    }
}
