/*
 * Loads lists of ToolListToolExt with the same ToolList-to-Tools join used for single rows. The
 * base list returns the entries of one tool list, ordered by Pos and then T. The derived list
 * instead selects the entries of job tool lists that match a tool number and a duplo number S.
 */
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [ComVisible(false)]
    public class ToolListToolExtList : EntitiesList<ToolListToolExt>
    {
        /// <summary>
        /// Defaults to 0 when no tool list number is given.
        /// </summary>
        private readonly int toolListNr;

        /// <summary>
        /// The same column list and join as the single-row descriptor, so list and single loads
        /// fill the same properties.
        /// </summary>
        internal const string QueryBase = "SELECT ToolList.Nr AS Nr, ToolNr, ToolListNr, Pos, T, S, Revolver, Speed, ToolList.[Size], D, H, D2, H2, D3, H3, Station, ToolList.Orientation, ToolList.Rem, How, Time, OperatingTime, Feed, ToolQuantity, Tools.[Size] AS TSize, Tools.Descript AS Descript, Tools.Design AS Design, Tools.DMC AS DMC, Tools.Sort AS Sort, Tools.CLength AS CLength, Tools.CRadius AS CRadius, Tools.CMainArc AS CMainArc, Tools.Drawing AS Drawing FROM (ToolList INNER JOIN Tools ON ToolList.ToolNr = Tools.Nr)";

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="wtdp">DB-Verbindungs-Referenz</param>
        /// <param name="_toolListNr">Aktuelle Annordnung</param>
        public ToolListToolExtList(WTDataProvider wtdp = null, int _toolListNr = 0)
            : base(wtdp)
        {
            this.toolListNr = _toolListNr;
        }

        protected override string GetQuery()
        {
            // For tool list 12 this appends " WHERE ToolListNr = 12 ORDER BY Pos, T;".
            return QueryBase + string.Format(" WHERE ToolListNr = {0} ORDER BY Pos, T;", this.toolListNr);
        }
    }

    [ComVisible(false)]
    public class ToolListToolExtByToolAndDuploNr : ToolListToolExtList
    {
        private readonly int _duploNr;
        private readonly int _toolNr;

        /// <summary>
        /// Calls the base constructor with its defaults, which means no provider and tool list
        /// number 0.
        /// </summary>
        public ToolListToolExtByToolAndDuploNr(int toolNr, int duploNr)
            : base()
        {
            this._duploNr = duploNr;
            this._toolNr = toolNr;
        }

        /// <summary>
        /// Statement query to fetch the tool data using the given tool number. The tool data is used to fetch required tool values.
        /// </summary>
        /// <returns>The query for the preset.</returns>
        protected override string GetQuery()
        {
            // Joins ToolLists to keep only entries of lists whose IsJobToolList is non-zero; for
            // tool 4 and duplo 2 the filter ends "ToolNr = 4 AND S = 2", and toolListNr plays no
            // part.
            return "SELECT ToolList.Nr AS Nr, ToolNr, ToolListNr, Pos, T, S, Revolver, Speed, ToolList.[Size], D, H, D2, H2, D3, H3, Station, ToolList.Orientation, ToolList.Rem, How, Time, OperatingTime, Feed, ToolQuantity, Tools.[Size] AS TSize, Tools.Descript AS Descript, Tools.Design AS Design, Tools.DMC AS DMC, Tools.Sort AS Sort, Tools.CLength AS CLength, Tools.CRadius AS CRadius, Tools.CMainArc AS CMainArc, Tools.Drawing AS Drawing FROM (ToolList INNER JOIN Tools ON ToolList.ToolNr = Tools.Nr) INNER JOIN ToolLists ON ToolLists.Nr = ToolList.ToolListNr " +
                   string.Format("WHERE NOT (IsJobToolList = 0) AND ToolNr = {0} AND S = {1}", this._toolNr, this._duploNr);
        }
    }
}
