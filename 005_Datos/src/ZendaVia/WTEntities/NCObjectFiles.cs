/*
 * Maps a row of NCObjectsFiles to an NC program file on disk and keeps the two in step under a
 * revision scheme. A revisioned file carries a three-digit "-NNN" suffix before its extension. A
 * full path is built from the machine path (found from the folder's machine and the object type),
 * then RelDir, then a file name that ParseFileName completes with the type's default extension.
 * CopyFile, MakeFileRevisioned and MakeFileUnrevisioned copy or move the disk file first and then
 * change FileName, logging each step in FileOperationsTrace. OperationTrace is that log,
 * NCObjectFiles lists one folder's files, and NCOFMultiUse finds every record that resolves to a
 * given full path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using Datos.WTNT.Util;


namespace Datos.ZendaVia.WTEntities
{
	[DBTable("NCObjectsFiles", KeyName = "Nr")]
	public class NCObjectFile : RevisionedEntity
	{
		private static Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Collects one formatted line for each disk or FileName change made by the copy, move and
		/// mode methods; it is created only by the data-provider constructor.
		/// </summary>
		public ITraceble FileOperationsTrace;
        
		private NCFolder _ncFolder;
		[DBFieldInt]
		public int NCFolderNr { get; set; }
		/// <summary>
		/// Resolved through GetForeignRelation from NCFolderNr, with _ncFolder passed by ref as its
		/// backing storage.
		/// </summary>
		public NCFolder ncFolder { 
			get { return WTEntity.GetForeignRelation<NCFolder>(WTDP, NCFolderNr, ref _ncFolder); }
		}
		public string NCFolderDescript { 
			get { return ncFolder == null ? "" : ncFolder.Descript1; }
		}

		private NCObjectTypeBase _ncObjectType;
		[DBFieldInt]
		public int NCObjectTypeNr { get; set; }
		public NCObjectTypeBase ncObjectType { 
			get { return WTEntity.GetForeignRelation<NCObjectTypeBase>(WTDP, NCObjectTypeNr, ref _ncObjectType); }
			// Assigns only the backing field; NCObjectTypeNr stays unchanged, so the two can
			// disagree.
			set { _ncObjectType = value; }
		}
		public string NCObjectTypeCaption
		{
			get { return ncObjectType == null ? "" : ncObjectType.Caption; }
		}


		[DBFieldString]
		public string FileName { get; set; }	// Pure file name, no directory included
		/// <summary>
		/// Splits FileName and lets the object type's default extension win. With default "h",
		/// "part.h" gives "part" and ".h", and "1000030" gives "1000030" and ".h". "a.b" is kept
		/// whole and gets ".h", so FullFileName is "a.b.h". With no default extension, Path's own
		/// split is used.
		/// </summary>
		public void ParseFileName(out string FileNameWOExtension, out string Extension)
		{
			Extension = Path.GetExtension(FileName);

			if (DefFileExt.Length > 0)
			{
				// Both forms are compared because the type's extension may be stored with or
				// without a leading dot.
				if (!DefFileExt.Equals(Extension.TrimStart('.'), StringComparison.OrdinalIgnoreCase)
					&& !DefFileExt.Equals(Extension, StringComparison.OrdinalIgnoreCase))
				{
					Extension = DefFileExt.StartsWith(".")
						? DefFileExt
						: "." + DefFileExt;
					FileNameWOExtension = FileName;
					return;
				}
			}
			
			FileNameWOExtension = Path.GetFileNameWithoutExtension(FileName);
		}
		public string FullFileName
		{
			get
			{
				string fileName, fileExt;
				ParseFileName(out fileName, out fileExt);
				return fileName + fileExt;
			}
		}
		
		private string NCFileExtension(string _NCFileName)
		{
			string extension = Path.GetExtension(_NCFileName);
			if (extension == "" & DefFileExt != "" )
				extension = "." + DefFileExt;
			return extension;
		}

		/// <summary>
		/// Strips a revision suffix: "part-003.h" gives "part.h". For "part-abc.h", int.Parse
		/// fails, the FormatException is swallowed and "part-abc.h" is returned unchanged.
		/// </summary>
		public string FileNameBase
		{
			get
			{
				string fileNameWOExt, fileExt;	// Excludes extension
				ParseFileName(out fileNameWOExt, out fileExt);
				try
				{
					if (fileNameWOExt.Length >= 4
						&& fileNameWOExt[fileNameWOExt.Length - 4] == '-')
					{
						int.Parse(fileNameWOExt.Substring(fileNameWOExt.Length - 3, 3));
						return fileNameWOExt.Substring(0, fileNameWOExt.Length - 4) + fileExt;
					}
				}
				catch (FormatException) {}
				return fileNameWOExt + fileExt;
			}
		}

		/// <summary>
		/// Builds the name for a revision from the suffix-free base: base "part.h" and revision 4
		/// give "part-004.h". A base without an extension takes the type's default.
		/// </summary>
		public string GetRevisionedFileName(int revision)
		{
			string fileName = FileNameBase;
			return string.Format("{0}-{1:000}{2}", Path.GetFileNameWithoutExtension(fileName), revision, NCFileExtension(fileName));
		}

		/// <summary>
		/// True exactly when FileNameBase found and removed a "-NNN" suffix.
		/// </summary>
		public bool IsFileRevisioned
		{
			get { return FullFileName != FileNameBase; }
		}

		private string DefFileExt
		{
			get { return ncObjectType != null ? (ncObjectType.FileExtension ?? "") : ""; }
		}

		[DBFieldString]
		public string RelDir { get; set; }

		private ToolListBase _toolList;
		[DBFieldNullableLong(DefaultValue = null)]
		public int? ToolListNr { get; set; }
		public ToolListBase toolList
		{
			get { return WTEntity.GetForeignRelation(WTDP, ToolListNr, ref _toolList); }
		}

		public INTERNAL_SERVER_TYPE InternalServerType
		{
			get
			{
				return ncObjectType != null ? ncObjectType.InternalServerType : INTERNAL_SERVER_TYPE.UNDEFINED;
			}									
		}

		public bool IsWZL
		{
			get { return InternalServerType == INTERNAL_SERVER_TYPE.WZL; }			
		}

		public string RelDirSlashed
		{
			get
			{
				return RelDir == null || RelDir.Length == 0
						? ""
						: RelDir.EndsWith(Path.DirectorySeparatorChar.ToString())
							? RelDir
							: RelDir + Path.DirectorySeparatorChar;
			}
		}

		[DBFieldString]
		public string Comment { get; set; }

		[DBFieldDateTime(DefaultValue = null)]
		public DateTime? DateInserted { get; set; }

		[DBFieldString]
		public string UserIDInserted { get; set; }

		[DBFieldDateTime(DefaultValue = null)]
		public DateTime? DateModified { get; set; }

		[DBFieldString]
		public string UserIDModified { get; set; }

		[DBFieldDateTime(DefaultValue = null)]
		public DateTime? DateUsed { get; set; }

		[DBFieldString]
		public string UserIDUsed { get; set; }

		// Revision technology
		[DBFieldInt(DefaultValue = 1)]
		public int Revision { get; set; }


		/// <summary>
		/// Lazy cache. A null or empty value is recomputed on each read, and nothing is computed
		/// while WTDP is null.
		/// </summary>
		private string _DefaultFileDir;

		/// <summary>
		/// Returns the full qualified base path for the file. e.g.: \\192.168.0.1\cnc1
		/// </summary>
		public string DefaultFileDir
		{
			get { 
				if (_DefaultFileDir == null || _DefaultFileDir == "")
					if (WTDP != null)
						_DefaultFileDir = GetDefaultFileDir();
				return _DefaultFileDir ?? "";
			}
		}

		public string GetFilePath(string fileName)
		{
			return DefaultFileDir + RelDirSlashed + fileName;
		}
		
		/// <summary>
		/// Returns the full path of the file. e.g.: \\192.168.0.1\cnc1\1000030.h
		/// </summary>
		public string FullFilePath
		{
			get { return GetFilePath(FullFileName); }
		}

		/// <summary>
		/// Looks up the path set for the folder's machine and this object type and makes sure it
		/// ends in a separator. With no such entry it falls back to a bare separator, so paths
		/// become root-relative.
		/// </summary>
		private string GetDefaultFileDir()
		{
			NCMachinePath machpath =
				NCMachinePath.GetMachinePathByMachineAndObjectType(WTDP, ncFolder.NCMachineNr, NCObjectTypeNr);
			if (machpath == null)
				return Path.DirectorySeparatorChar.ToString();
			
			return machpath.FilePath + (machpath.FilePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? "" : Path.DirectorySeparatorChar.ToString());
		}


		public bool OTRevisioned { get { return ncObjectType.EnableRCTool; } }
		public string Status
		{
			// The first letter, upper-cased, of the name of the last revision state; empty when
			// the object type has revision control off.
			get { return OTRevisioned ? GetRevisionStateName(GetLastRevisionState()).Substring(0, 1).ToUpper() : ""; }
		}

		public string Version
		{
			// Zero-padded to three digits, so 7 gives "007". A Revision of zero or less shows as
			// "001".
			get { return OTRevisioned ? (Revision > 0 ? Revision : 1).ToString("000") : ""; }
		}

		public string DisplayName
		{
			get
			{ return IsWZL ? toolList.Ident : FileName; }
		}
		

		public DateTime RealFileDate
		{
			get
			{
				return File.Exists(FullFilePath) ? File.GetLastWriteTime(FullFilePath) : DateTime.MinValue;
			}
		}

		public bool IsWritable(bool UserHasWriteVerb, bool ProLicense)
		{
			// With revision control on, both this file and its folder must be in Edit state; with
			// it off, this check passes. Either way the user also needs the write verb and a pro
			// license.
			bool RevisionedOrNotWritable = ncObjectType.EnableRCTool ? (RCState == RevisionStates.Edit && ncFolder.RCState == RevisionStates.Edit) : true;
			
			if (RevisionedOrNotWritable)
				if (UserHasWriteVerb)
					return ProLicense;

			return false;
		}

		public NCObjectFile()
		{
		}

		public NCObjectFile(WTDataProvider wtdp, long activeNr)
			: base(wtdp, activeNr)
		{
			EntityName = "NCObjectFile";
			FileOperationsTrace = new OperationTrace();
		}

		public override string GetRevisionEntityFieldName()
		{
			return "NCObjectsFilesNr";
		}

		public override string GetRevisionEntityName()
		{
			return "NCObjectFile";
		}

		public override string GetRevisionEntityDescription()
		{
			return ncFolder == null ? "" : ncFolder.Name;
		}

		public override string GetRevisionsTableName()
		{
			return new NCObjectFileRevision().GetTableName();
		}

		public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr)
		{
			return new NCObjectFileRevision(wtdp, nr);
		}

	#region WTEntity
		public override bool HasCascaded()
		{
			return false;
		}

		/// <summary>
		/// Throws unconditionally; it pairs with HasCascaded returning false.
		/// </summary>
		public override OleDbCommand GetCascadedCommand()
		{
			throw new WTEntityException("Error! NCObjectFile: the method must not be ever called!");
		}
	#endregion

		/// <summary>
		/// Creates the next revision: finds the first free revision number above the current one,
		/// copies the current file to that name and points FileName at the copy, leaving the old
		/// file in place. A file part-002.h at Revision 2, with part-003.h already on disk, ends at
		/// part-004.h. WZL entries have no disk file, so only Revision is raised. Nothing is
		/// written to the database here.
		/// </summary>
		public void CopyFile()
		{
			log.Debug(string.Format("Copying the file {0}", FullFileName));
			
			if (IsWZL)
			{
				Revision += 1;
				return;
			}

			if (! File.Exists(GetFilePath(FullFileName)))
				throw new FileNotFoundException("File not found", GetFilePath(FullFileName));

			UpdateRevisionNumber(false);
			string sourceFilePath = GetFilePath(FullFileName);
			string targetFilePath = GetFilePath(GetRevisionedFileName(Revision));
			log.Debug("Performing file copy operation from {0} to {1}", sourceFilePath, targetFilePath);
			File.Copy(sourceFilePath, targetFilePath);
			FileOperationsTrace.Add("File '{0}' copied to '{1}'",
				sourceFilePath, targetFilePath);

			FileName = GetRevisionedFileName(Revision);
			FileOperationsTrace.Add("NCObjectFile: Filename changed to '{0}'", FileName);

			log.Debug("FileName updated, now is {0}", FileName);
			
		}

		/// <summary>
		/// Revision 0 is treated as 1. Unless the current number may be reused, it then steps once,
		/// and it keeps stepping while a file with that revisioned name exists, so the result never
		/// names an existing file.
		/// </summary>
		private void UpdateRevisionNumber(bool tryWithCurrentRevisionToo)
		{
			int oldRevision = Revision;
			if (Revision == 0) Revision += 1;	// Starts from revision 0 !!!. Force value = 1
			if (!tryWithCurrentRevisionToo) Revision += 1;
			while (File.Exists(GetFilePath(GetRevisionedFileName(Revision)))) Revision += 1;
			FileOperationsTrace.Add("NCObjectFile: Revision changed from {0} to {1}", oldRevision, Revision);
			log.Debug(string.Format("Revision raised from {0} to {1}",oldRevision, Revision));
		}

		/// <summary>
		/// Renames an unrevisioned file to its revisioned name, reusing the current revision number
		/// when its name is free, then saves the record. FileName is changed before the move, so
		/// FullFileName gives the target while FileNameBase still gives the original name. A
		/// missing disk file or a WZL entry changes only the record.
		/// </summary>
		public void MakeFileRevisioned()
		{
			log.Debug("Requesting MakeFileRevisioned operation...");
			
			if (!IsFileRevisioned)
			{
				UpdateRevisionNumber(true);
				FileName = GetRevisionedFileName(Revision);

				string sourceFilePath = GetFilePath(FileNameBase);
				if (! IsWZL && File.Exists(sourceFilePath))
				{
					// Rename the file
					string targetFilePath = GetFilePath(FullFileName);
					log.Debug(string.Format("Performing file move operation from {0} to {1}", sourceFilePath, targetFilePath));
					File.Move(sourceFilePath, targetFilePath);
					FileOperationsTrace.Add("File '{0}' moved to '{1}'",
						sourceFilePath, targetFilePath);
				}
				else
				{
					log.Debug(string.Format("   ...skipped as WZL={0} and {1} file {2}",
						IsWZL, sourceFilePath, File.Exists(sourceFilePath) ? "exists" : "doesn't exist"));
				}

				DBUpdate();
			}
			else
			{
				log.Debug("   ...skipped as already revisioned");				
			}
		}

		/// <summary>
		/// Reverses MakeFileRevisioned. It throws WTOperationDeniedException when a file already
		/// holds the suffix-free name, so no file is overwritten; otherwise it moves the file if
		/// present and saves the record.
		/// </summary>
		public void MakeFileUnrevisioned()
		{
			log.Debug("Requesting MakeFileUnrevisioned operation");
			
			if (IsFileRevisioned)
			{
				string targetFilePath = GetFilePath(FileNameBase);
				if (! IsWZL && File.Exists(targetFilePath))
				{
					log.Debug(string.Format("   ...skipped as WZL={0} and {1} file {2}",
						IsWZL, targetFilePath, File.Exists(targetFilePath) ? "exists" : "doesn't exist"));
					throw new WTOperationDeniedException(string.Format("The target file {0} already exists", GetFilePath(FileNameBase)), FileNameBase);
				}

				string sourceFilePath = GetFilePath(FullFileName);
				if (! IsWZL && File.Exists(sourceFilePath))
				{
					// Rename the file
					log.Debug(string.Format("Performing file move operation from {0} to {1}", sourceFilePath, targetFilePath));
					File.Move(sourceFilePath, targetFilePath);
					FileOperationsTrace.Add("File '{0}' moved to '{1}'",
						sourceFilePath, targetFilePath);
				}
				else
				{
					log.Debug(string.Format("   ...skipped as WZL={0} and {1} file {2}",
						IsWZL, sourceFilePath, File.Exists(sourceFilePath) ? "exists" : "doesn't exist"));
				}

				FileName = FileNameBase;
				FileOperationsTrace.Add("NCObjectFile: Filename changed to '{0}'", FileName);
				
				DBUpdate();
			}
			else
			{
				log.Debug("   ...skipped as already unrevisioned");				
			}
		}

		public void ChModFile(bool rw)
		{
			string sFile;
			sFile = GetFilePath(FullFileName);
			// Normal clears the read-only flag; ReadOnly sets it.
			File.SetAttributes(sFile, rw ? FileAttributes.Normal : FileAttributes.ReadOnly);

			FileOperationsTrace.Add("File {0}: file mode changed from Normal to ReadOnly",
				sFile);
		}

		public override long DBInsert(out int affected)
		{
			base.DBInsert(out affected);
			return 0;
		}

		/// <summary>
		/// Stamps the insert and modify times with the same instant before inserting this object as
		/// a new row.
		/// </summary>
		public void SwitchToNewEntity()
		{
			int affected = 0;

			log.Debug("Inserting/switching to a new record...");
			DateInserted = DateModified = DateTime.Now;
			DBInsert(out affected);
			log.Debug(string.Format("Succesfully inserted {0} record(s)", affected));
		}

		/// <summary>
		/// Returns Yes when the disk file is newer than BufferFileDate and there is no message.
		/// With a message, it returns the user's answer, with "&lt;1&gt;" replaced by the full
		/// path. It returns No when the file is not newer or is missing, since RealFileDate is then
		/// DateTime.MinValue.
		/// </summary>
		public DialogResult CheckFileChanged(string Message, DateTime BufferFileDate)
		{
			if (RealFileDate > BufferFileDate)
				if (!string.IsNullOrEmpty(Message)) 
					return MessageBox.Show(Message.Replace("<1>", FullFilePath), Application.ProductName, MessageBoxButtons.YesNo);
				else
					return DialogResult.Yes;
			else
				return DialogResult.No;
		}

		/// <summary>
		/// Marks every record that resolves to withFileName as modified by byUser. It uses the
		/// file's last write time when the file exists and the current time otherwise.
		/// </summary>
		public static void SetAllModified(WTDataProvider wtdp, string withFileName, string byUser)
		{
			string userIDModified = byUser;			
			DateTime dateNow = DateTime.Now;
			if (File.Exists(withFileName))
				dateNow = File.GetLastWriteTime(withFileName);
			
			NCOFMultiUse ncofMulti = new NCOFMultiUse(wtdp, withFileName);
			ncofMulti.Load();
			foreach (NCObjectFile ncof in ncofMulti)
			{
				ncof.DateModified = dateNow;
				ncof.UserIDModified = userIDModified;
				ncof.DBUpdate();
			}
		}

		/// <summary>
		/// Picks the name from the object type's FileNameType: the folder's Name, Nr or No. Any
		/// other value leaves an empty name.
		/// </summary>
		public void SetFileNameDefault()
		{
			switch (ncObjectType.FileNameType)
			{
				case FILENAME_TYPE.NCFName:
					FileName = ncFolder.Name;
					break;
				case FILENAME_TYPE.Autonum:
					FileName = ncFolder.Nr.ToString();
					break;
				case FILENAME_TYPE.NPMachine:
					FileName = ncFolder.No.ToString();
					break;
				default:
					FileName = "";
					break;
			}
		}
	}

	/// <summary>
	/// Formats each entry on Add. Text joins the entries with a newline after each one, the last
	/// included, and Init empties the list.
	/// </summary>
	public class OperationTrace : List<string>, ITraceble
	{
		char separator = '\n';
		public void Init()
		{
			Clear();
		}

		public void Add(string trace, params object [] args)
		{
			base.Add(string.Format(trace, args));
		}

		public string Text {
			get
			{
				string text = "";
				foreach (string trace in this)
					text += trace + separator;
				return text;
			}

		}
		
	}

	
    public class NCObjectFiles : ForeignEntitiesList<NCObjectFile> 
    {
        public NCObjectFiles(WTDataProvider wtdp, long NCFolderNr) : base(wtdp, (int) NCFolderNr) { }

        /// <summary>
        /// Selects all mapped fields plus the key for rows of the parent folder, ordered by key.
        /// </summary>
        protected override string GetQuery()
        {
			WTEntity e = GetItemInstance();
			return string.Format("SELECT {1}, {2} FROM {0} WHERE (NCFolderNr={3}) ORDER BY {4};", e.TableName, e.DBMeta.GetFieldsAsString(), e.GetKeyName(), ParentId, e.KeyName);
        }

		/// <summary>
		/// After the base removal, also deletes every row of the folder directly in NCObjectsFiles.
		/// </summary>
		public override void DBRemoveAll()
		{
			base.DBRemoveAll();
			WTDP.ExecuteNonQuery("DELETE * FROM NCObjectsFiles WHERE NCFolderNr=?;", new string[]{"NCFolderNr"}, ParentId);
		}
    }

	public class NCOFMultiUse : EntitiesList<NCObjectFile>
	{
		string fullFileName;

		public NCOFMultiUse(WTDataProvider wtdp, string FullFileName)
			: base(wtdp)
		{
			fullFileName = FullFileName;
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal; null stays null.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// A row matches when its FileName equals the full file name. It also matches when FileName
		/// equals the name without extension and the type's FileExtension, given a leading dot,
		/// equals the extension; this mirrors ParseFileName appending the default extension. For a
		/// path ending in 1000030.h, both "1000030.h" and "1000030" with type extension "h" match.
		/// The joins keep only rows whose machine has a path for the type.
		/// </summary>
		protected override string GetQuery()
		{
			return string.Format(
				"SELECT NCObjectsFiles.* "
				+ "FROM (((NCObjectsFiles "
				+ "INNER JOIN NCObjectTypes ON NCObjectTypes.Nr = NCObjectsFiles.NCObjectTypeNr) "
				+ "INNER JOIN NCFolders ON NCFolders.Nr = NCObjectsFiles.NCFolderNr) "
				+ "INNER JOIN NCMachinePath ON NCMachinePath.NCObjectTypeNr = NCObjectTypes.Nr AND NCMachinePath.NCMachineNr = NCFolders.NCMachineNr) "
				+ "WHERE FileName = '{0}' OR (FileName = '{1}' AND IIF(Left(FileExtension,1) = '.', FileExtension, '.' & FileExtension) = '{2}')",
				EscapeSqlLiteral(Path.GetFileName(fullFileName)),
				EscapeSqlLiteral(Path.GetFileNameWithoutExtension(fullFileName)),
				EscapeSqlLiteral(Path.GetExtension(fullFileName)));
		}

		/// <summary>
		/// The query compares names only, so entries in other directories are dropped by comparing
		/// each full path case-insensitively.
		/// </summary>
		public override void Load()
		{
			base.Load();
			RemoveAll(f => ! f.FullFilePath.Equals(fullFileName, StringComparison.OrdinalIgnoreCase));
		}
	}
}
