/*
 * Maps one NCMachines row onto a WTEntity whose string properties raise OnPropertyChanged only
 * when the value actually changes. DBInsert can give a nameless machine a placeholder name, insert
 * it, and then rename it from a language message followed by the new Nr. The other methods act on
 * rows in other tables tied to this machine through NCMachineNr: checking for NCFolders, deleting
 * folders together with their files, and deleting or clearing further references. Each of them
 * uses the current Nr, so Nr must be set or loaded before they are called.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// NCMachines Entity
    /// </summary>
    [DBTable("NCMachines", KeyName = "Nr")]
    public class NCMachine : WTEntity
    {
        #region Properties
        /// <summary>
        /// Nr. Unique identifier, autonumber
        /// </summary>
        [DBFieldLong("Nr", Selectable=true, Copyable=false, Autonumber=true)]
        public override long Nr
        {
            // The override adds the DBFieldLong attribute, which marks Nr as autonumbered and not
            // copyable, while the value itself stays in the base entity.
            get { return base.Nr; }
            set { base.Nr = value; }
        }

        private string _Name;
        /// <summary>
        /// Name
        /// </summary>
        [DBFieldString(DefaultValue=null)]
        public string Name
        {
            get { return _Name; }
            set
            {
                // The equality check keeps a repeated assignment of the same value from raising
                // OnPropertyChanged; the other string properties follow the same rule.
                if (value != _Name)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        
        private string _Descript;
        /// <summary>
        /// Description
        /// </summary>
        [DBFieldString(DefaultValue = null)]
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

        private string _CommandExe;
        /// <summary>
        /// Command to execute
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string CommandExe
        {
            get { return _CommandExe; }
            set
            {
                if (value != _CommandExe)
                {
                    _CommandExe = value;
                    OnPropertyChanged("CommandExe");
                }
            }
        }

        private string _CommandParams;
        /// <summary>
        /// Command parameters
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string CommandParams
        {
            get { return _CommandParams; }
            set
            {
                if (value != _CommandParams)
                {
                    _CommandParams = value;
                    OnPropertyChanged("CommandParams");
                }
            }
        }

        private string _CommandToolTip;
        /// <summary>
        /// Tooltip to show in GUI
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string CommandToolTip
        {
            get { return _CommandToolTip; }
            set
            {
                if (value != _CommandToolTip)
                {
                    _CommandToolTip = value;
                    OnPropertyChanged("CommandToolTip");
                }
            }
        }

        #endregion Properties

        #region Ctor
        public NCMachine()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_wtdp">WTDataProvider</param>
        /// <param name="nr">NCMachine Nr to load (="0" create new record)</param>
        public NCMachine(WTDataProvider _wtdp, int nr = 0)
            : base(_wtdp)
        {
            Nr = nr;
        }
        #endregion Ctor

        #region Methods
        /// <summary>
        /// Inserts the record and returns Nr. When generateNameIfEmpty is true and Name is null or
        /// empty, a placeholder name is stored so the row is inserted with a name. After an insert
        /// that reports more than zero rows, the placeholder is replaced by message 32 of the NC
        /// language set followed by Nr, and the entity is saved again with DBUpdate.
        /// </summary>
        public long DBInsert(bool generateNameIfEmpty = false)
        {
            var rows = 0;
            string randomName = null;
            if (generateNameIfEmpty)
            {
                // A GUID string has 36 characters; removing the hyphens leaves 32 hex digits, and
                // the first 20 of them are kept.
                randomName = System.Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);
                if (string.IsNullOrEmpty(Name))
                {
                    Name = randomName;
                }
            }

            base.DBInsert(out rows);

            if (rows > 0)
            {
                // Name equals randomName only when the placeholder was assigned above, so a name
                // supplied by the caller is not replaced.
                if (generateNameIfEmpty && Name == randomName)
                {
                    Name = WTLanguage.GetInstance("NC").GetMsg(32) + Nr;
                    DBUpdate();
                }
            }

            // Nr is returned even when the insert reported no rows.
            return Nr;
        }

        public bool HasNCFoldersAttached
        {
            get
            {
                // TOP 1 is enough because only the existence of a row matters; {0} takes Nr, which
                // is passed as an argument to OpenDataTable.
                const string sql = "SELECT TOP 1 * FROM NCFolders WHERE NCMachineNr = {0}";
                return this.WTDP.OpenDataTable(sql, Nr).Rows.Count > 0;
            }
        }

        /// <summary>
        /// Deletes the NCObjectsFiles rows before the NCFolders rows, because the file rows are
        /// found by joining through NCFolders and could no longer be matched once the folders are
        /// gone.
        /// </summary>
        public void RemoveAttachedNCFolders()
        {
            string sql;

            // NCObjectsFiles
            sql = "DELETE FROM NCObjectsFiles WHERE Nr IN (SELECT NCObjectsFiles.Nr FROM NCFolders INNER JOIN NCObjectsFiles ON NCFolders.Nr = NCObjectsFiles.NCFolderNr WHERE NCFolders.NCMachineNr=?);";
            // The SQL uses a positional ? placeholder, so the name "MachineNr" given with the
            // value does not appear in the query text.
            WTDP.ExecuteNonQuery(sql, new string[] { "MachineNr" }, new object[] { Nr });

            // NCFolders
            sql = "DELETE FROM NCFolders WHERE NCMachineNr=?;";
            WTDP.ExecuteNonQuery(sql, new string[] { "MachineNr" }, new object[] { Nr });

        }

        /// <summary>
        /// Deletes this machine's rows from four link tables and sets NCMachineNr to NULL in
        /// Locations, so those location rows remain but no longer point to a machine.
        /// </summary>
        public void RemoveReferences()
        {
            string[] refTables = new string[] { "NCMachineEditors", "NCMachinePath", "NCPorts", "NCRoleMachines" };
            foreach (var refTable in refTables)
            {
                // Only a table name from the array above is formatted into the SQL; Nr goes in as
                // the @NCMachineNr parameter.
                string sql = string.Format("DELETE FROM {0} WHERE NCMachineNr=@NCMachineNr", refTable);
                WTDP.ExecuteNonQuery(sql, new string[] { "@NCMachineNr" }, new object[] { Nr });
            }

            // Locations
            string sql2 = "UPDATE Locations SET NCMachineNr=NULL WHERE NCMachineNr=@NCMachineNr";
            WTDP.ExecuteNonQuery(sql2, new string[] { "@NCMachineNr" }, new object[] { Nr });
        }
        #endregion Methods
    }
}
