namespace Datos.ZendaVia.Controls.Search
{
    /// <summary>
    /// Query texts of the search grids. The slot {0} takes the criteria set's text: " WHERE ..."
    /// (or "") for the wrapped queries, whose inner column names (aliases such as RCState,
    /// MatClassNr, MachineName) the criteria filter on; " AND ..." for MachinesForTools; " ..." for
    /// the ActiveTool/ActivePart variants.
    /// </summary>
    public static class SQLQueries
    {
        /// <summary>
        /// The state of each entry's latest revision in the revision table (key column, ChangeToState).
        /// </summary>
        private static string LatestRevisionStates(string rcTable, string key)
        {
            return string.Format("(SELECT {0}.{1}, {0}.ChangeToState FROM " +
                "(SELECT {1}, Max(Revision) AS MaxRev FROM {0} GROUP BY {1}) AS RCMax " +
                "INNER JOIN {0} ON {0}.{1} = RCMax.{1} AND {0}.Revision = RCMax.MaxRev)", rcTable, key);
        }

        private static readonly string LatestRCTools = LatestRevisionStates("RCTools", "ToolsNr");

        private static readonly string LatestRCToolLists = LatestRevisionStates("RCToolLists", "ToolListsNr");

        private static readonly string LatestRCParts = LatestRevisionStates("RCParts", "PartID");

        private static readonly string ToolColumns =
            "Tools.Nr AS ID, Tools.Nr, DMC, CLength, CRadius, CArc, LColl, Descript, Design, ClassNr, MachineNr, Preferred";

        public static readonly string Tools =
            "SELECT * FROM (SELECT DISTINCT " + ToolColumns + " FROM Tools) AS Tools{0} ORDER BY Tools.Nr;";

        /// <summary>
        /// One row per tool and material class of its cut data; tools without cut data are left out.
        /// </summary>
        public static readonly string ToolsByMatClass =
            "SELECT * FROM (SELECT DISTINCT " + ToolColumns + ", CutData.MatClassNr " +
            "FROM Tools INNER JOIN CutData ON Tools.Nr = CutData.ToolNr) AS Tools{0} ORDER BY Tools.Nr;";

        /// <summary>
        /// RCState is the state of the tool's latest revision, NULL without revisions.
        /// </summary>
        public static readonly string ToolsByRCState =
            "SELECT * FROM (SELECT DISTINCT " + ToolColumns + ", RevTools.ChangeToState AS RCState " +
            "FROM Tools LEFT JOIN " + LatestRCTools + " AS RevTools ON Tools.Nr = RevTools.ToolsNr) AS Tools{0} ORDER BY Tools.Nr;";

        public static readonly string ToolsByMatClassAndRCState =
            "SELECT * FROM (SELECT DISTINCT " + ToolColumns + ", CutData.MatClassNr, " +
            "IIF(IsNull(RevTools.ChangeToState), 1, RevTools.ChangeToState) AS RCState " +
            "FROM (Tools LEFT JOIN " + LatestRCTools + " AS RevTools ON Tools.Nr = RevTools.ToolsNr) " +
            "LEFT JOIN CutData ON CutData.ToolNr = Tools.Nr) AS Tools{0} ORDER BY Tools.Nr;";

        /// <summary>
        /// The tools that hold the active part (the slot takes " AND ...").
        /// </summary>
        public static readonly string ToolsForActivePart =
            "SELECT * FROM (SELECT DISTINCT " + ToolColumns + ", ToolParts.PartID " +
            "FROM Tools INNER JOIN ToolParts ON ToolParts.ToolNr = Tools.Nr) AS Tools WHERE{0} ORDER BY Tools.Nr;";

        private static readonly string ToolListColumns =
            "ToolLists.Nr AS ID, ToolLists.Nr, Ident, Descript, NCP, [Order], MachineNr, Machines.Name AS MachineName";

        public static readonly string ToolLists =
            "SELECT * FROM (SELECT " + ToolListColumns + " FROM ToolLists LEFT JOIN Machines ON ToolLists.MachineNr = Machines.Nr) AS ToolLists{0} ORDER BY Ident;";

        public static readonly string ToolListsByRCState =
            "SELECT * FROM (SELECT " + ToolListColumns + ", RevLists.ChangeToState AS RCState " +
            "FROM (ToolLists LEFT JOIN Machines ON ToolLists.MachineNr = Machines.Nr) " +
            "LEFT JOIN " + LatestRCToolLists + " AS RevLists ON ToolLists.Nr = RevLists.ToolListsNr) AS ToolLists{0} ORDER BY Ident;";

        /// <summary>
        /// The tool lists holding the active tool (the slot takes " ...", e.g. "ToolNr=5").
        /// </summary>
        public static readonly string ToolListsForActiveTool =
            "SELECT * FROM (SELECT DISTINCT " + ToolListColumns + ", ToolList.ToolNr " +
            "FROM (ToolLists LEFT JOIN Machines ON ToolLists.MachineNr = Machines.Nr) " +
            "INNER JOIN ToolList ON ToolList.ToolListNr = ToolLists.Nr) AS ToolLists WHERE{0} ORDER BY Ident;";

        public static readonly string MachinesForTools =
            "SELECT * FROM (SELECT Machines.Nr AS ID, Machines.Nr, Machines.Name, Machines.Rem, MatchCodes.Code AS MatchCode, Machines.DisableTools " +
            "FROM Machines LEFT JOIN MatchCodes ON Machines.MatchC = MatchCodes.ID) AS Machines WHERE NOT DisableTools{0} ORDER BY Name;";

        private static readonly string PartColumns =
            "Parts.ID, Parts.Nr, Parts.UNr, Parts.MID, Parts.UID, Parts.Descript, Parts.Design, Parts.DMC, Parts.CLength, Parts.OwnerNr, Parts.GroupID";

        private static readonly string PartsRC =
            "Parts LEFT JOIN " + LatestRCParts + " AS RevParts ON Parts.ID = RevParts.PartID";

        /// <summary>
        /// Stock per part and account: what the actions booked to the account less what they took
        /// from it.
        /// </summary>
        private static readonly string PartStock =
            "(SELECT Moves.PartID, Moves.AccountNr, Accounts.AccountTypeNr, Sum(Moves.Qty) AS DSum FROM " +
            "(SELECT PartID, AccountNrTo AS AccountNr, [Value] AS Qty FROM Actions " +
            "UNION ALL SELECT PartID, AccountNrFrom AS AccountNr, -[Value] AS Qty FROM Actions) AS Moves " +
            "INNER JOIN Accounts ON Accounts.Nr = Moves.AccountNr GROUP BY Moves.PartID, Moves.AccountNr, Accounts.AccountTypeNr)";

        public static readonly string Parts =
            "SELECT * FROM (SELECT " + PartColumns + " FROM Parts) AS Parts{0} ORDER BY Parts.Nr;";

        public static readonly string PartsOfOwner = Parts;

        public static readonly string PartsOfGroupByRCAndAllAccounts =
            "SELECT * FROM (SELECT " + PartColumns + ", RevParts.ChangeToState AS RCState FROM " + PartsRC + ") AS Parts{0} ORDER BY Parts.Nr;";

        public static readonly string PartsOfGroupByRCAndOnStock =
            "SELECT * FROM (SELECT " + PartColumns + ", RevParts.ChangeToState AS RCState, Stock.AccountNr, Stock.AccountTypeNr, Stock.DSum " +
            "FROM (" + PartsRC + ") INNER JOIN " + PartStock + " AS Stock ON Stock.PartID = Parts.ID) AS Parts{0} ORDER BY Parts.Nr;";

        public static readonly string PartsOfGroupByRCAndNotOnStock =
            "SELECT * FROM (SELECT " + PartColumns + ", RevParts.ChangeToState AS RCState, Stock.AccountNr, Stock.AccountTypeNr, Stock.DSum " +
            "FROM (" + PartsRC + ") LEFT JOIN " + PartStock + " AS Stock ON Stock.PartID = Parts.ID) AS Parts{0} ORDER BY Parts.Nr;";

        public static readonly string PartsOfGroupByNoRCAndOnStock =
            "SELECT * FROM (SELECT " + PartColumns + ", Stock.AccountNr, Stock.AccountTypeNr, Stock.DSum " +
            "FROM Parts INNER JOIN " + PartStock + " AS Stock ON Stock.PartID = Parts.ID) AS Parts{0} ORDER BY Parts.Nr;";

        public static readonly string PartsOfGroupByNoRCAndNotOnStock =
            "SELECT * FROM (SELECT " + PartColumns + ", Stock.AccountNr, Stock.AccountTypeNr, Stock.DSum " +
            "FROM Parts LEFT JOIN " + PartStock + " AS Stock ON Stock.PartID = Parts.ID) AS Parts{0} ORDER BY Parts.Nr;";
    }
}
