/*
 * Maps a tool list row in the ToolLists table, keyed by Nr, to a revisioned entity whose string
 * and nullable number fields raise change notification only when the value really changes. The
 * Machine property turns MachineNr into a loaded Machine and caches it. ShowFS and PresetFileDef
 * read from that machine. The revision overrides name the entity, its revision table RCToolLists
 * and the link column ToolListsNr. HasCascaded and GetCascadedCommand query the tools linked to
 * this list through the ToolList join table together with their RCTools revision rows.
 */
using Datos.WTNT.Util;
using System.Data.OleDb;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("ToolLists", KeyName = "Nr")]
    public class ToolListBase : RevisionedEntity
    {
        private string _Ident;
        [DBFieldString]
        public string Ident
        {
            get { return _Ident; }
            set
            {
                if (value != _Ident)
                {
                    _Ident = value;
                    OnPropertyChanged("Ident");
                }
            }
        }

        private string _Descript;
        [DBFieldString]
        public string Descript
        {
            get { return _Descript; }
            set
            {
                if (value != _Descript)
                {
                    _Descript = value;
                    OnPropertyChanged("Descript");
                }
            }
        }

        private int? _MatClassNr;
        [DBFieldInt(DefaultValue = null)]
        public int? MatClassNr
        {
            get { return _MatClassNr; }
            set
            {
                if (value != _MatClassNr)
                {
                    _MatClassNr = value;
                    OnPropertyChanged("MatClassNr");
                }
            }
        }

        private int? _MaterialNr;
        [DBFieldInt(DefaultValue = null)]
        public int? MaterialNr
        {
            get { return _MaterialNr; }
            set
            {
                if (value != _MaterialNr)
                {
                    _MaterialNr = value;
                    OnPropertyChanged("MaterialNr");
                }
            }
        }

        private int? _MachineNr;
        [DBFieldInt(DefaultValue = null)]
        public int? MachineNr
        {
            get { return _MachineNr; }
            set
            {
                if (value != _MachineNr)
                {
                    _MachineNr = value;
                    OnPropertyChanged("MachineNr");
                }
            }
        }
        /// <summary>
        /// Cache key for machine: it holds the MachineNr that machine was last loaded for, or null
        /// when nothing valid is cached.
        /// </summary>
        int? machineNr = null;
        Machine machine;
        public Machine Machine
        {
            get
            {
                // The machine is reloaded only when MachineNr differs from the cached key. For
                // example, with MachineNr = 5 the first read loads machine 5 and later reads reuse
                // it until MachineNr changes. If MachineNr is null while the key is also null,
                // nothing is looked up and null is returned.
                if (machineNr != MachineNr)
                {
                    // A null MachineNr that differs from the cached key is looked up as number 0.
                    machine = new Machine(WTDP, MachineNr ?? 0);
                    if (machine.Exists())
                        machineNr = MachineNr;
                    else
                    {
                        // When the machine is not found, the key is cleared as well, so a later
                        // read with the same non-null MachineNr tries the lookup again.
                        machineNr = null;
                        machine = null;
                    }
                }
                return machine;
            }
        }
        /// <summary>
        /// Both fall back when there is no machine: false for ShowFS and an empty string for
        /// PresetFileDef.
        /// </summary>
        public bool ShowFS { get { return Machine != null && Machine.ShowFS;  } }
        public string PresetFileDef { get { return Machine != null ? Machine.PresetFileDef : ""; } }
        public ToolListBase() { }
        public ToolListBase(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr) { EntityName = "ToolList"; }

        public override string GetRevisionEntityName() { return "ToolList"; }

        public override string GetRevisionEntityDescription() { return Ident + "   " + Descript; }

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr) { return new ToolListRevision(wtdp, nr); }

        public override string GetRevisionsTableName() { return "RCToolLists"; }

        public override string GetRevisionEntityFieldName() { return "ToolListsNr"; }

        public override bool HasCascaded()
        {
            // True when at least one tool in this list has no RCTools row at all. The LEFT JOIN
            // leaves Revision null only for tools that were never revisioned. Nr is concatenated
            // straight into the SQL text.
            using (WTDataSet r = WTDP.OpenDataset("SELECT Tools.Nr, RCTools.Revision FROM (Tools INNER JOIN ToolList ON Tools.Nr = ToolList.ToolNr) LEFT JOIN RCTools ON Tools.Nr = RCTools.ToolsNr WHERE ToolList.ToolListNr=" + Nr + " AND RCTools.Revision IS NULL ORDER BY RCTools.Revision;"
                ))
                return !r.IsEmpty();
        }

        public override OleDbCommand GetCascadedCommand()
        {
            // Returns one row per tool in the list. The row carries that tool's highest revision
            // and its ChangeToState, or nulls if the tool has no revision. The command is created
            // on WTDP.WTConnection and handed to the caller.
            OleDbCommand r = new OleDbCommand(
                      "SELECT " +
                          "RCTools.ID, " +
                          "ToolList.ToolNr, " +
                          "Tools.Descript, " +
                          "MaxRev.MaxRevision AS Revision, " +
                          "RCTools.ChangeToState AS State " +
                      "FROM (" +
                          "RCTools " +
                          "RIGHT JOIN Tools ON RCTools.ToolsNr = Tools.Nr) " +
                          "INNER JOIN (" +
                              "ToolList " +
                              "LEFT JOIN [SELECT RCTools.ToolsNr AS ToolNr, Max(RCTools.Revision) AS MaxRevision FROM RCTools GROUP BY RCTools.ToolsNr]. AS MaxRev " +
                              "ON ToolList.ToolNr = MaxRev.ToolNr) " +
                          "ON Tools.Nr = ToolList.ToolNr " +
                      "WHERE (((RCTools.Revision)=[MaxRev].[MaxRevision] OR (RCTools.Revision) Is Null) AND (ToolList.ToolListNr=?)) " +
                      "ORDER BY RCTools.ToolsNr;", WTDP.WTConnection);

            // Binds Nr to the single positional ? placeholder in the WHERE clause.
            OleDbParameter p = new OleDbParameter("ToolListNr", OleDbType.Integer);
            p.SourceColumn = "ToolListNr";
            p.Value = Nr;

            r.Parameters.Add(p);

            return r;
        }

        public override int DBUpdate()
        {
            // Ident may be null here. When set, it is trimmed before the base save so the stored value
            // has no surrounding spaces.
            if (Ident != null)
                Ident = Ident.Trim();
            return base.DBUpdate();
        }
    }
}
