using System;
using Datos.WTNT.Util;
using System.Data.OleDb;
using System.Linq;
using System.Windows;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// NCFolder class
	/// </summary>
	[DBTable("NCFolders", KeyName = "Nr")]
	public class NCFolder : RevisionedEntity
	{
		/// <summary>
		/// The cached machine is loaded on demand from this number through the foreign relation.
		/// </summary>
		private Int32 _NCMachineNr;
		private NCMachine _ncMachine;
        /// <summary>
        /// Gets or sets the NC machine nr.
        /// </summary>
        /// <value>The NC machine nr.</value>
		[DBFieldInt]
		public Int32 NCMachineNr
		{
			get { return _NCMachineNr; }
			set
			{
				if (value != _NCMachineNr)
				{
					_NCMachineNr = value;
					OnPropertyChanged("NCMachineNr");
				}
			}
		}

        /// <summary>
        /// Gets the NC machine.
        /// </summary>
        /// <value>The NC machine.</value>
		public NCMachine ncMachine
		{
			// Resolves the related machine through the cached field, so the lookup happens lazily.
			get { return GetForeignRelation<NCMachine>(WTDP, NCMachineNr, ref _ncMachine); }
		}

		private String _Name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
		[DBFieldString(DBFieldName = "[Name]", Copyable = false)]
		public String Name
		{
			get { return _Name; }
			set
			{
				if (value != _Name)
				{
					_Name = value;
					OnPropertyChanged("Name");
				}
			}
		}

        /// <summary>
        /// Gets or sets the name of the stored.
        /// </summary>
        /// <value>The name of the stored.</value>
		public string StoredName { get; set; }

		private Int32 _No;
        /// <summary>
        /// Gets or sets the no.
        /// </summary>
        /// <value>The no.</value>
		[DBFieldInt(DBFieldName = "[No]", Copyable = false)]
		public Int32 No
		{
			get { return _No; }
			set
			{
				if (value != _No)
				{
					_No = value;
					OnPropertyChanged("No");
				}
			}
		}

		private String _Descript1;
        /// <summary>
        /// Gets or sets the descript1.
        /// </summary>
        /// <value>The descript1.</value>
		[DBFieldString(DefaultValue = null)]
		public String Descript1
		{
			get { return _Descript1; }
			set
			{
				if (value != _Descript1)
				{
					_Descript1 = value;
					OnPropertyChanged("Descript1");
				}
			}
		}

		private String _Descript2;
        /// <summary>
        /// Gets or sets the descript2.
        /// </summary>
        /// <value>The descript2.</value>
		[DBFieldString(DefaultValue = null)]
		public String Descript2
		{
			get { return _Descript2; }
			set
			{
				if (value != _Descript2)
				{
					_Descript2 = value;
					OnPropertyChanged("Descript2");
				}
			}
		}

		private String _Descript3;
        /// <summary>
        /// Gets or sets the descript3.
        /// </summary>
        /// <value>The descript3.</value>
		[DBFieldString(DefaultValue = null)]
		public String Descript3
		{
			get { return _Descript3; }
			set
			{
				if (value != _Descript3)
				{
					_Descript3 = value;
					OnPropertyChanged("Descript3");
				}
			}
		}

		private String _Info1;
        /// <summary>
        /// Gets or sets the info1.
        /// </summary>
        /// <value>The info1.</value>
		[DBFieldString(DefaultValue = null)]
		public String Info1
		{
			get { return _Info1; }
			set
			{
				if (value != _Info1)
				{
					_Info1 = value;
					OnPropertyChanged("Info1");
				}
			}
		}

		private String _Info2;
        /// <summary>
        /// Gets or sets the info2.
        /// </summary>
        /// <value>The info2.</value>
		[DBFieldString(DefaultValue = null)]
		public String Info2
		{
			get { return _Info2; }
			set
			{
				if (value != _Info2)
				{
					_Info2 = value;
					OnPropertyChanged("Info2");
				}
			}
		}

		private String _Info3;
        /// <summary>
        /// Gets or sets the info3.
        /// </summary>
        /// <value>The info3.</value>
		[DBFieldString(DefaultValue = null)]
		public String Info3
		{
			get { return _Info3; }
			set
			{
				if (value != _Info3)
				{
					_Info3 = value;
					OnPropertyChanged("Info3");
				}
			}
		}

		private String _Info4;
        /// <summary>
        /// Gets or sets the info4.
        /// </summary>
        /// <value>The info4.</value>
		[DBFieldString(DefaultValue = null)]
		public String Info4
		{
			get { return _Info4; }
			set
			{
				if (value != _Info4)
				{
					_Info4 = value;
					OnPropertyChanged("Info4");
				}
			}
		}

		private String _Rem;
        /// <summary>
        /// Gets or sets the rem.
        /// </summary>
        /// <value>The rem.</value>
		[DBFieldString(DefaultValue = null)]
		public String Rem
		{
			get { return _Rem; }
			set
			{
				if (value != _Rem)
				{
					_Rem = value;
					OnPropertyChanged("Rem");
				}
			}
		}

		private Int32 _NCFolderStatusNr;
        /// <summary>
        /// Gets or sets the NC folder status nr.
        /// </summary>
        /// <value>The NC folder status nr.</value>
		[DBFieldInt]
		public Int32 NCFolderStatusNr
		{
			get { return _NCFolderStatusNr; }
			set
			{
				if (value != _NCFolderStatusNr)
				{
					_NCFolderStatusNr = value;
					OnPropertyChanged("NCFolderStatusNr");
				}
			}
		}

		private Byte[] _Picture;
        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        /// <value>The picture.</value>
		[DBFieldBLOB(DefaultValue = null)]
		public Byte[] Picture
		{
			get { return _Picture; }
			set
			{
				// This compares array references, not contents, so assigning a different array
				// with the same bytes still raises a change event.
				if (value != _Picture)
				{
					_Picture = value;
					OnPropertyChanged("Picture");
				}
			}
		}

		private String _DrawingIdx;
        /// <summary>
        /// Gets or sets the index of the drawing.
        /// </summary>
        /// <value>The index of the drawing.</value>
		[DBFieldString(DefaultValue = null)]
		public String DrawingIdx
		{
			get { return _DrawingIdx; }
			set
			{
				if (value != _DrawingIdx)
				{
					_DrawingIdx = value;
					OnPropertyChanged("DrawingIdx");
				}
			}
		}

		private String _WorkSeq;
        /// <summary>
        /// Gets or sets the work seq.
        /// </summary>
        /// <value>The work seq.</value>
		[DBFieldString(DefaultValue = null)]
		public String WorkSeq
		{
			get { return _WorkSeq; }
			set
			{
				if (value != _WorkSeq)
				{
					_WorkSeq = value;
					OnPropertyChanged("WorkSeq");
				}
			}
		}

		private DateTime? _DateInserted = null;
        /// <summary>
        /// Gets or sets the date inserted.
        /// </summary>
        /// <value>The date inserted.</value>
		[DBFieldDateTime(DefaultValue = null)]
		public DateTime? DateInserted
		{
			get { return _DateInserted; }
			set
			{
				if (value != _DateInserted)
				{
					_DateInserted = value;
					OnPropertyChanged("DateInserted");
				}
			}
		}

        /// <summary>
        /// Gets or sets the date modified.
        /// </summary>
        /// <value>The date modified.</value>
		[DBFieldDateTime(DefaultValue = null)]
		public DateTime? DateModified { get; set; }

		private String _UserIDInserted;
        /// <summary>
        /// Gets or sets the user ID inserted.
        /// </summary>
        /// <value>The user ID inserted.</value>
		[DBFieldString(DefaultValue = null)]
		public String UserIDInserted
		{
			get { return _UserIDInserted; }
			set
			{
				if (value != _UserIDInserted)
				{
					_UserIDInserted = value;
					OnPropertyChanged("UserIDInserted");
				}
			}
		}

        /// <summary>
        /// Gets or sets the user ID modified.
        /// </summary>
        /// <value>The user ID modified.</value>
		[DBFieldString(DefaultValue = null)]
		public String UserIDModified { get; set; }
        

        /// <summary>
        /// Initializes a new instance of the <see cref="NCFolder"/> class.
        /// </summary>
        public NCFolder()
		{
			// The entity name is set in both constructors so revision handling identifies the
			// folder type the same way however the object is built.
			EntityName = "NCFolder";
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="NCFolder"/> class.
        /// </summary>
        /// <param name="wtdp">The wtdp.</param>
        /// <param name="activeNr">The active nr.</param>
        public NCFolder(WTDataProvider wtdp, Int64 activeNr)
			: base(wtdp, activeNr)
		{
			EntityName = "NCFolder";
		}

        #region Revisioned implementation

        /// <summary>
        /// Gets the name of the revision entity field.
        /// </summary>
        /// <returns></returns>
        public override string GetRevisionEntityFieldName()
        {
            // The column in the revisions table that links each revision to its folder.
            return "NCFoldersNr";
        }

        /// <summary>
        /// Gets the name of the revision entity.
        /// </summary>
        /// <returns></returns>
        public override string GetRevisionEntityName()
        {
            return "NCFolder";
        }

        /// <summary>
        /// Gets the revision entity description.
        /// </summary>
        /// <returns></returns>
        public override string GetRevisionEntityDescription()
        {
            // The description joins the name and the first description with three spaces between
            // them.
            return Name + "   " + Descript1;
        }

        /// <summary>
        /// Gets the name of the revisions table.
        /// </summary>
        /// <returns></returns>
        public override String GetRevisionsTableName()
        {
            return new NCFolderRevision().GetTableName();
        }

        /// <summary>
        /// Gets the revision instance.
        /// </summary>
        /// <param name="wtdp">The wtdp.</param>
        /// <param name="nr">The nr.</param>
        /// <returns></returns>
        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr)
        {
            return new NCFolderRevision(wtdp, nr);
        }

        /// <summary>
        /// Determines whether the entity has cascaded records.
        /// </summary>
        /// <returns></returns>
        public override bool HasCascaded()
        {
            // Folders report no cascaded records, so the cascaded command is not expected to be
            // requested.
            return false;
        }

        /// <summary>
        /// Gets the cascaded command.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Datos.ZendaVia.WTEntities.WTEntityException">Error! NCFolder: the method must not be ever called!</exception>
        public override OleDbCommand GetCascadedCommand()
        {
            throw new WTEntityException("Error! NCFolder: the method must not be ever called!");
        }

        #endregion RevisionedEntity inheritance methods

        /// <summary>
        /// last number for NC folder
        /// </summary>
        /// <param name="NCMachineNr"></param>
        /// <returns></returns>
        public int GetMaxNo(int NCMachineNr)
        {
            // Returns the highest folder number for the given machine only; callers typically add
            // one to get the next number.
            using (WTDataSet ds = WTDP.OpenDataset(String.Format("SELECT MAX([No]) AS MaxNo FROM {0} WHERE NCMachineNr = {1};", TableName, NCMachineNr)))
            {
                // An aggregate query still returns one row when no folders match, so a machine
                // without folders yields a null MaxNo rather than an empty set.
                if (ds.IsEmpty())
                    throw new WTRecordNotFoundException(String.Format("No records is found in {0} table.", TableName));
                else
                    return ds.GetFieldValueAsInt("MaxNo");
            }
        }

        /// <summary>
        /// Gets the name of the new folder.
        /// </summary>
        /// <param name="FolderNr">The folder nr.</param>
        /// <returns></returns>
        public String GetNewFolderName(Int64 FolderNr)
        {
            // Probes names in turn until one is free; for folder 42 with "42" and "42-1" taken,
            // the result is "42-2".
            int Idx = 0;
            WTDataSet ds = WTDP.OpenDataset(String.Format("SELECT Name FROM {0} WHERE Name = \"{1}\"", TableName, FolderNr));
            // Each probe runs a separate query, so the number of round-trips grows with the number
            // of existing suffixes.
            while (!ds.IsEmpty())
            {
                Idx += 1;
                ds = WTDP.OpenDataset(String.Format("SELECT Name FROM {0} WHERE Name = \"{1}\"", TableName, FolderNr + "-" + Idx));
            }
            if (Idx != 0)
                return FolderNr + "-" + Idx;
            return FolderNr.ToString();
        }

        /// <summary>
        /// Contains the file.
        /// </summary>
        /// <param name="FullFilePath">The full file path.</param>
        /// <returns></returns>
        public bool ContainsFile(string FullFilePath)
        {
            // Loads all object files of this folder and compares paths exactly, so differences in
            // case or separators count as different files.
            NCObjectFiles list = new NCObjectFiles(this.WTDP, this.Nr);
            list.Load();
            return list.Any(ncof => ncof.FullFilePath == FullFilePath);
        }
    }
}
