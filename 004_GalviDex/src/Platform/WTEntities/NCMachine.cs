using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Data.Common;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Represents an entity for the NCMachine table.
    /// </summary>
    [DBTable("NCMachines", "ID", KeyName = "Nr")]
    [ComVisible(false)] 
    public class NCMachine : WTEntity
    {

        private string _Name;
        private string _Descript;
        private string _CommandExe;
        private string _CommandParams;
        private string _CommandToolTip;
        private bool _FolderNameTypeFixed;

        /// <inheritdoc/>
        [DBFieldLong("Nr", Selectable = true, Copyable = false, Autonumber = true)]
        public override long Nr
        {
            // The override only carries the attribute, which marks Nr as database-assigned and not
            // copied to duplicates.
            get { return base.Nr; }
            set { base.Nr = value; }
        }

        /// <summary>
        /// Represents the "NCMachines" table column "Name".
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // PropertyChanged is raised only when the value really changes. Assigning the
                // current value is silent. The other setters follow the same rule.
                if (value != _Name)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Represents the "NCMachines" table column "Descript".
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string Descript
        {
            get
            {
                return _Descript;
            }
            set
            {
                if (value != _Descript)
                {
                    _Descript = value;
                    OnPropertyChanged("Descript");
                }
            }
        }

        /// <summary>
        /// Represents the "NCMachines" table column "CommandExe".
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string CommandExe
        {
            get
            {
                return _CommandExe;
            }
            set
            {
                if (value != _CommandExe)
                {
                    _CommandExe = value;
                    OnPropertyChanged("CommandExe");
                }
            }
        }

        /// <summary>
        /// Represents the "NCMachines" table column "CommandParams".
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string CommandParams
        {
            get
            {
                return _CommandParams;
            }
            set
            {
                if (value != _CommandParams)
                {
                    _CommandParams = value;
                    OnPropertyChanged("CommandParams");
                }
            }
        }

        /// <summary>
        /// Represents the "NCMachines" table column "CommandToolTip".
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string CommandToolTip
        {
            get
            {
                return _CommandToolTip;
            }
            set
            {
                if (value != _CommandToolTip)
                {
                    _CommandToolTip = value;
                    OnPropertyChanged("CommandToolTip");
                }
            }
        }

        /// <summary>
        /// Represents the "NCMachines" table column "FolderNameTypeFixed".
        /// </summary>
        [DBFieldBool(DefaultValue = true)]
        public bool FolderNameTypeFixed
        {
            get
            {
                return _FolderNameTypeFixed;
            }
            set
            {
                if (value != _FolderNameTypeFixed)
                {
                    _FolderNameTypeFixed = value;
                    OnPropertyChanged("FolderNameTypeFixed");
                }
            }
        }

        /// <summary>
        /// Standard no-args constructor for a new entity.
        /// </summary>
        public NCMachine(): base(null, 0)
        {
        }

        /// <summary>
        /// A constructor for wrapping an existing NCMachine.
        /// </summary>
        /// <param name="_wtdp">A WTDataProvider object or null to use the default WTDataProvider instance.</param>
        /// <param name="nr">ID of your NCMachine.</param>
        public NCMachine(WTDataProvider _wtdp, int nr = 0): base(_wtdp, 0)
        {
            // The base is built with 0 and the key is set afterwards, so the base constructor
            // never sees nr.
            this.Nr = nr;
        }

        /// <inheritdoc/>
        /// <remarks>With 'generateNameIfEmpty' set to true, you can avoid the requirement of a unique name.</remarks>
        public long DBInsert(bool generateNameIfEmpty = false)
        {
            // Generate a temporary (unique) name if the name is null or empty string.
            // This is used as a fall-back/escape strategy during NC setup when the actual NC machine name is not unique anyway...
            string temporaryName = null;
            // Without the flag, the insert runs with the name as it is and must satisfy the
            // unique-name rule on its own.
            if (generateNameIfEmpty)
            {
                 // The GUID text without dashes is 32 hexadecimal characters. The first 20 are
                 // kept as a name unlikely to clash.
                 temporaryName = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);
                // A name that is already set is kept. Because Name then differs from
                // temporaryName, the later rename is skipped.
                if (string.IsNullOrEmpty(this.Name)) 
                {
                    // The temporary name only gets the row inserted. The final name needs the Nr,
                    // which exists only after the insert. If message 32 is "Machine" and the new
                    // Nr is 12, the name becomes "Machine12".
                    this.Name = temporaryName;
                }
            }

            // Standard INSERT execution
            long result = base.DBInsert();

            // Set to the default "NewName" for NC machines (language dependend!)
            // Requirement: result must indicate success - and only if using generateNameIfEmpty 
            if ((result > 0) & generateNameIfEmpty && (this.Name == temporaryName))
            {
                // Get string messages ID 32 ("NewName") from the "NC" language instance
                var defaultName = WTLanguage.GetInstance("NC").GetMsg(32);
                // The NC machine now has a Nr that can be used as a suffix for the default name to make it unique
                this.Name = defaultName + this.Nr;
                // Update the NC machine in the database
                this.DBUpdate();
            }

            // Report result back to caller
            return result;
        }

        /// <inheritdoc/>
        /// <remarks>
        /// Informs observers how the NC setup is changed.
        /// </remarks>
        public override int DBUpdate()
        {
            int res = base.DBUpdate();
            // Observers are told only when the update reports at least one affected row.
            if (res > 0)
            {
                WTEntityChangeObserver.GetInstance().NotifyNCMachineChanged(this, NrAsInt, UpdateMode.ById, EntityState.Modified);
            }
            return res;
        }

        /// <inheritdoc/>
        public override int DBDelete()
        {
            // The number is read before the delete, so the notification carries this machine's
            // number.
            int mNr = NrAsInt;
            int res = base.DBDelete();
            if (res > 0)
            {
                // The entity is passed as null because the row no longer exists.
                WTEntityChangeObserver.GetInstance().NotifyNCMachineChanged(null, mNr, UpdateMode.ById, EntityState.Deleted);
            }
            return res;
        }

        public bool HasNCFoldersAttached
        {
            // True as soon as one NCFolders row references this machine. The rows are not counted.
            get
            {
                // Query for *any* NCFolders rows having the current NCMachineNr
                return WTDP.OpenDataTable("SELECT TOP 1 * FROM NCFolders WHERE NCMachineNr = {0}", Nr).Rows.Count > 0;
            }
        }

        public void RemoveAttachedNCFolders()
        {
            // The files are found only through their folders. They must be deleted before the
            // folders, or this join would no longer reach them.
            string deleteNCObjectFilesQuery = 
                "DELETE FROM NCObjectsFiles WHERE Nr IN " +
                    "(SELECT NCObjectsFiles.Nr FROM NCFolders INNER JOIN NCObjectsFiles ON NCFolders.Nr = NCObjectsFiles.NCFolderNr " +
                    "WHERE NCFolders.NCMachineNr=@MachineNr);";
            WTDP.ExecuteNonQuery(deleteNCObjectFilesQuery, 
                                 new string[] { "MachineNr" }, 
                                 new object[] { Nr });

            // Runs after the file delete, for the reason given above.
            string deleteNCFoldersQuery = "DELETE FROM NCFolders WHERE NCMachineNr=@MachineNr;";
            WTDP.ExecuteNonQuery(deleteNCFoldersQuery, 
                                 new string[] { "MachineNr" }, 
                                 new object[] { Nr });
        }

        /// <summary>
        /// Removes all the references this NCMachine may have to other entities.
        /// </summary>
        public void RemoveReferences()
        {
            // First handle main references
            var foreignKeyReferencesToRemove = new string[] { 
                    "NCMachineEditors", 
                    "NCMachinePath", 
                    "NCPorts", 
                    "NCRoleMachines" 
            };
            // Every table listed must have an NCMachineNr column. Its matching rows are deleted,
            // not unlinked.
            foreach (var FKRefToRemove in foreignKeyReferencesToRemove)
            {
                var deleteQry = string.Format("DELETE FROM {0} WHERE NCMachineNr=@NCMachineNr", FKRefToRemove);
                WTDP.ExecuteNonQuery(deleteQry, new string[] { "@NCMachineNr" }, 
                                     new object[] { Nr });
            }

            // Then handle references from from other entities to this
            string updateLocations = "UPDATE Locations SET NCMachineNr=NULL WHERE NCMachineNr=@NCMachineNr";
            // Locations rows stay, and only their link to this machine is cleared. The column must
            // therefore accept NULL.
            WTDP.ExecuteNonQuery(updateLocations, new string[] { "@NCMachineNr" }, 
                                 new object[] { Nr });
        }
    }

    /// <summary>
    /// This collection is used as a list of all NC machines to allow queries for all NC machines.
    /// </summary>
    [ComVisible(false)] 
    public class NCMachinesAll : EntitiesList<NCMachine>
    {
        public NCMachinesAll(WTDataProvider wtdp) : base(wtdp) { }
    }
    
    /// <summary>
    /// This collection is a list of referenced NC machines.
    /// </summary>
    [ComVisible(false)] 

    public class NCMachinesList : WTDataBoundList<NCMachine>
    {
        public NCMachinesList(WTDataProvider wtdp) : base(wtdp) { }

        /// <summary>
        /// The default order of this list is by name.
        /// </summary>
        public override void DefaultSort() 
        { 
            SortByName(); 
        }

        /// <summary>
        /// Sorts the list by name.
        /// </summary>
        public void SortByName()
        {
            // A null name compares as an empty string, so it sorts before named machines.
            // CompareTo uses the current culture's ordering.
            Sort((e1, e2) => {return (e1.Name ?? "").CompareTo(e2.Name ?? "");});
        }
    }
}
