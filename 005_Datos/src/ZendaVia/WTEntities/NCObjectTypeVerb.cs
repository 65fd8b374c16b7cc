/*
 * Maps one row of NCObjectTypeVerbs, which links an object type number and a verb number with a
 * parameter string. GetOTVByObjectTypeAndVerb finds the Nr for such a pair and returns a filled
 * entity, or null when no row matches.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("NCObjectTypeVerbs", KeyName = "Nr")]
    public class NCObjectTypeVerb : WTEntity
    {
        #region DBFields

        [DBFieldInt]
        public int NCObjectTypeNr { get; set; }

        [DBFieldInt]
        public int NCObjectVerbNr { get; set; }

        [DBFieldString]
        public string Parameter { get; set; }

        #endregion // DBFields

        #region Construction
        public NCObjectTypeVerb()
        {
        }

        /// <summary>
        /// Sets only the key; the fields stay empty until FillData runs, as it does in
        /// GetOTVByObjectTypeAndVerb.
        /// </summary>
        public NCObjectTypeVerb(WTDataProvider _wtdp, int otvID) :
            base(_wtdp)
        {
            Nr = otvID;
        }
        #endregion // Construction

        /// <summary>Returns the entry for the given object type and verb, or null if there is none</summary>
        public static NCObjectTypeVerb GetOTVByObjectTypeAndVerb(WTDataProvider wtdp, int NCObjectTypeNr, int NCObjectVerbNr)
        {
            // The numbers are formatted straight into the SQL; the using block disposes the data
            // set on both return paths.
            using (WTDataSet wtds = wtdp.OpenDataset(string.Format("SELECT Nr FROM NCObjectTypeVerbs WHERE NCObjectTypeNr={0} AND NCObjectVerbNr={1}", NCObjectTypeNr, NCObjectVerbNr)))
            {
                if (wtds.IsEmpty())
                {
                    return null;
                }
                // Only Nr is selected by the query; the full row is then loaded by FillData(true).
                NCObjectTypeVerb otv = new NCObjectTypeVerb(wtdp, wtds.GetFieldValueAsInt("Nr"));
                otv.FillData(true);
                return otv;
            }
        }
    }
}
