/*
 * Maps one row of the PartPics table onto an object holding a DXF file path, a modification date,
 * three picture byte arrays and two sets of float reference and size values. Rows come in through
 * FillDataFromWTDataSet, either from a data set's default table or from a single DataRow, and
 * catalog import reuses that path or a narrower copy of it. ExportDXF feeds PicDraft1 and the
 * first metafile geometry to a WTComp writer. OpenDXF chains the default filename lookup, an
 * export when no file is found, and an external launcher. A static helper updates MDate in bulk by
 * owner with a parameterized OleDb command.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// Represents an instance of a table in the PartPics store.
	/// </summary>
	[DBTable("PartPics",KeyName="ID")]
	public class PartPic :PartPicBase , IUpdatableFromCat, IHasBLOBMember
	{
		#region Static Members


		/// <summary>
		/// The logger is named after the declaring type, found through reflection at type
		/// initialization.
		/// </summary>
		private static readonly Logger log =
			LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion


		#region Constructor

		/// <summary>
		/// Trivial constructor which does not retrieve data from table.
		/// </summary>
		/// <param name="wtdp">The <see cref="WTDataProvider"/> instance through which DB communication will happen.</param>
		public PartPic(WTDataProvider wtdp) : base(wtdp)
		{}

		/// <summary>
		/// Explicit constructor for creating instance with a given database ID value.
		/// </summary>
		/// <param name="wtdp">The <see cref="WTDataProvider"/> instance through which DB communication will happen.</param>
		/// <param name="id">The database key value for instance to be retrieved.</param>
		public PartPic(WTDataProvider wtdp, int id) : base(wtdp, id)
		{}
		#endregion

		#region Properties

		[DBFieldString]
		public string DXFFullFileName
		{
			get { return _DXFFullFileName; }
			set
			{
				// OnPropertyChanged fires only when the string really changes, so assigning the
				// same path again raises no notification.
				if (value != this._DXFFullFileName)
				{
					_DXFFullFileName = value;
					OnPropertyChanged("DXFFullFileName");
				}
			}
		}

		private string _DXFFullFileName;
		[DBFieldDateTime(DefaultValue=null)]
		public DateTime MDate
		{
			get { return _MDate; }
			set
			{
				// DateTime equality compares ticks, so setting the same moment again raises no
				// notification.
				if (value != this._MDate)
				{
					_MDate = value;
					OnPropertyChanged("MDate");
				}
			}
		}

		private DateTime _MDate;

		/// <summary>
		/// The three BLOB members are plain auto-properties, so unlike the scalar properties they
		/// raise no change notification when reassigned.
		/// </summary>
		[DBFieldBLOB] public byte[] PicDetail { get; set; }

		[DBFieldBLOB] public byte[] PicDraft1 { get; set; }

		[DBFieldBLOB] public byte[] PicDraft2 { get; set; }

		[DBFieldFloat]
		public float Ref1X
		{
			get { return _Ref1X; }
			set
			{
				// Float equality here is exact; loads round each value to 5 decimals first, so
				// reloading an unchanged row assigns an equal value and stays silent.
				if (value != _Ref1X)
				{
					_Ref1X = value;
					OnPropertyChanged("Ref1X");
				}
			}
		}

		/// <summary>
		/// The backing store is itself a private auto-property rather than a field, but it behaves
		/// like one.
		/// </summary>
		private float _Ref1X { get; set; }

		[DBFieldFloat]
		public float Ref1Z
		{
			get { return _Ref1Z; }
			set
			{
				if (value != _Ref1Z)
				{
					_Ref1Z = value;
					OnPropertyChanged("Ref1Z");
				}
			}
		}

		private float _Ref1Z { get; set; }

		[DBFieldFloat]
		public float Size1X
		{
			get { return _Size1X; }
			set
			{
				if (value != _Size1X)
				{
					_Size1X = value;
					OnPropertyChanged("Size1X");
				}
			}
		}

		private float _Size1X { get; set; }

		[DBFieldFloat]
		public float Size1Z
		{
			get { return _Size1Z; }
			set
			{
				if (value != _Size1Z)
				{
					_Size1Z = value;
					OnPropertyChanged("Size1Z");
				}
			}
		}

		private float _Size1Z { get; set; }

		[DBFieldFloat]
		public float Ref2X
		{
			get { return _Ref2X; }
			set
			{
				if (value != _Ref2X)
				{
					_Ref2X = value;
					OnPropertyChanged("Ref2X");
				}
			}
		}

		private float _Ref2X { get; set; }

		[DBFieldFloat]
		public float Ref2Z
		{
			get { return _Ref2Z; }
			set
			{
				if (value != _Ref2Z)
				{
					_Ref2Z = value;
					OnPropertyChanged("Ref2Z");
				}
			}
		}

		private float _Ref2Z { get; set; }

		[DBFieldFloat]
		public float Size2X
		{
			get { return _Size2X; }
			set
			{
				if (value != _Size2X)
				{
					_Size2X = value;
					OnPropertyChanged("Size2X");
				}
			}
		}

		private float _Size2X { get; set; }

		[DBFieldFloat]
		public float Size2Z
		{
			get { return _Size2Z; }
			set
			{
				if (value != _Size2Z)
				{
					_Size2Z = value;
					OnPropertyChanged("Size2Z");
				}
			}
		}

		private float _Size2Z { get; set; }

		[DBFieldFloat]
		public float RefLength1
		{
			get { return _RefLength1; }
			set
			{
				if (value != _RefLength1)
				{
					_RefLength1 = value;
					OnPropertyChanged("RefLength1");
				}
			}
		}

		private float _RefLength1 { get; set; }

		[DBFieldFloat]
		public float RefLength2
		{
			get { return _RefLength2; }
			set
			{
				if (value != _RefLength2)
				{
					_RefLength2 = value;
					OnPropertyChanged("RefLength2");
				}
			}
		}

		private float _RefLength2 { get; set; }

		public PartPicMetafileGeometry MetafileGeometry1
		{
			get
			{
				// Created lazily on first read and then cached, bound to this entity; if the
				// setter stores null, the next read builds a fresh instance.
				if (_MetafileGeometry1 == null)
					_MetafileGeometry1 = new PartPicMetafileGeometry(this);
				return _MetafileGeometry1;
			}
			set { _MetafileGeometry1 = value; }
		}

		private PartPicMetafileGeometry _MetafileGeometry1;

		public PartPicMetafileGeometry2 MetafileGeometry2
		{
			get
			{
				// Same lazy creation as MetafileGeometry1, using the second geometry type.
				if (_MetafileGeometry2 == null)
					_MetafileGeometry2 = new PartPicMetafileGeometry2(this);
				return _MetafileGeometry2;
			}
			set { _MetafileGeometry2 = value; }
		}

		private PartPicMetafileGeometry2 _MetafileGeometry2;


		#endregion

		#region Protected methods

		protected override int NewNameLangId
		{
			// The base class reads this override; this entity supplies the fixed value 10000.
			get { return 10000; }
		}

		#endregion

		#region Public methods

		public override string ToString()
		{
			// Appends MDate to the base class's text form.
			return string.Format("{0}, MDate={1}'", base.ToString(), MDate);
		}

		public string GetDXFExportDefaultFilename(LocalUserSettings lus)
		{
			string ext = "";
			// A stored path wins outright and skips all lookups below; a null DXFFullFileName also
			// passes this test and is returned unchanged.
			if (this.DXFFullFileName != "")
				return DXFFullFileName;

			// An empty export path is overwritten on the shared settings object with the server's
			// directory plus a trailing separator, so this change persists beyond this call.
			if (lus.ExportPath == "")
				lus.ExportPath =
					Path.GetDirectoryName(WTDP.ServerPath) + Path.DirectorySeparatorChar;

			var iniFile = WTINIFileFactory.GetWTINIFile(Path.Combine(Path.GetDirectoryName(WTDP.ServerPath),"WTCFG.INI"), false);
			try
			{
				// A WTINIFileException from the read is swallowed and ext stays empty, so the name
				// then gets no extension.
				ext = iniFile.ReadValue("DXFOpenWithExt");

			}
			catch (WTINIFileException)
			{
			}

			// With ExportPath "C:\exp\", Name1 "Bracket" and ext "dxf" this yields
			// "C:\exp\Bracket.dxf"; with an empty ext it yields "C:\exp\Bracket".
			return Path.Combine(lus.ExportPath, Name1) + ((ext == "") ? "" : "." + ext);
		}


		public override void SetNewKeys(short? masterOwnerNr)
		{
			base.SetNewKeys(masterOwnerNr);
			// The modification date is stamped with local time after the base key assignment.
			this.MDate = DateTime.Now;
		}


		/// <summary>
		/// Convenience overload that takes the WTComp.xml configuration from the database
		/// directory.
		/// </summary>
		public void ExportDXF(string dxfFile)
		{
			//Comp = PicDraft1
			ExportDXF(dxfFile, Path.Combine(WTApplication.GetDBDirPath(), "WTComp.xml"));
		}
		/// <param name="dxfFile">Output dxf export file</param>
		/// <param name="wtCompXMLCfgLocation">The path and filename of the wtcomp.xml file.</param>
		/// <exception cref="DirectoryNotFoundException">: Output dxf export file can not be created because the requested path is not found</exception>
		public void ExportDXF(string dxfFile, string wtCompXMLCfgLocation)
		{
			// Checked outside the try block so a missing folder reaches the caller as
			// DirectoryNotFoundException instead of being wrapped in WTEntityException.
			if (!Directory.Exists(Path.GetDirectoryName(dxfFile)))
				throw new DirectoryNotFoundException(String.Format("ExportDXF: Directory is not found for {0}", dxfFile));
			//Comp = PicDraft1
			try
			{
				// Configures the component for the DXF1 view from the first geometry, loads the
				// PicDraft1 bytes, then writes the file; any failure in these steps is rethrown as
				// WTEntityException naming the target path.
				var comp = new WTComp();
				comp.set_config_by_view(WTCompViewType.DXF1, this.MetafileGeometry1);
				comp.set_bin_data(this.PicDraft1);
				comp.write_dxf(dxfFile, wtCompXMLCfgLocation, this.MetafileGeometry1);
			}
			catch (Exception e)
			{
				throw new WTEntityException(
					String.Format("An error has happened while exporting WTComp object PicDraft1 to DXF file {0}",
										  dxfFile), e);

			}
		}

		public void OpenDXF()
		{
			LocalUserSettings lus = LocalUserSettings.GetInstance();
			string dxfFileName = GetDXFExportDefaultFilename(lus);
			string dxfExportWith = "";
			// If the default name is empty or missing on disk, the same file name is tried under
			// the export path. For example, a missing "D:\old\p.dxf" becomes ExportPath plus
			// "p.dxf". Export runs only when that file is also absent, so an existing file is
			// opened without being regenerated.
			if (dxfFileName == "" || File.Exists(dxfFileName) == false)
			{
				dxfFileName = Path.Combine(lus.ExportPath, Path.GetFileName(dxfFileName));
				if (File.Exists(dxfFileName) == false)
				{
					try
					{
						ExportDXF(dxfFileName);
					}
					catch (Exception ex)
					{
						throw ex;
					}
				}
			}
			try
			{
				// An optional viewer program comes from the application INI file, and a read
				// failure leaves it empty.
				dxfExportWith = WTApplication.IniFile.ReadValue("DXFOpenWith");
			}
			catch (WTINIFileException )
			{
			}
			// With a configured viewer, the viewer is launched with the DXF path as its argument;
			// otherwise the DXF file itself is passed to the launcher with an empty argument.
			if (dxfExportWith != "")
			{
				GenericAppLauncher gal = new GenericAppLauncher(dxfExportWith);

				gal.LaunchApp(dxfFileName);
			}
			else
			{
				GenericAppLauncher gal = new GenericAppLauncher(dxfFileName);
				gal.LaunchApp(String.Empty);
			}
		}

		protected override void FillDataFromWTDataSet(WTDataSet wtds)
		{
			// Only the first row of the default table is used; an empty table makes Rows[0] throw.
			FillDataFromWTDataSet(wtds.GetDefaultTable().Rows[0]);
		}

		public override void FillDataFromWTDataSet(DataRow dr)
		{
			// Base columns are filled first, then this table's own columns.
			base.FillDataFromWTDataSet(dr);
			DXFFullFileName = WTDataProvider.GetFieldValueAsString(dr, "DXFFullFileName");
			MDate = WTDataProvider.GetFieldValueAsDateTime(dr, "MDate");
			PicDetail = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDetail");
			PicDraft1 = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDraft1");
			PicDraft2 = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDraft2");

			// Each float is widened to double, rounded to 5 decimal places and narrowed back, for
			// example 12.3456789 becomes about 12.34568.
			Ref1X = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Ref1X"), 5));
			Ref1Z = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Ref1Z"), 5));
			RefLength1 = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "RefLength1"), 5));
			RefLength2 = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "RefLength2"), 5));
			Size1X = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Size1X"), 5));
			Size1Z = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Size1Z"), 5));

			Ref2X = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Ref2X"), 5));
			Ref2Z = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Ref2Z"), 5));
			Size2X = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Size2X"), 5));
			Size2Z = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Size2Z"), 5));

		    this.OName = owner.OName;


		}

		public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
		{
			// Factory that builds a new instance through the keyed constructor for the given
			// provider and key.
			return new PartPic(wtdp, keyvalue);
		}

		public void FillDataFromCatalog(DataRow dr)
		{
			// A catalog fill is the full row load, base columns included.
			FillDataFromWTDataSet(dr);
		}

		public void ReplaceDataFromCatalog(DataRow dr)
		{
			// Unlike FillDataFromWTDataSet, this skips the base fill and sets only Name1, Name2
			// and this class's own columns, so any other base values keep their current contents.
			Name1 = WTDataProvider.GetFieldValueAsString(dr, "Name1");
			Name2 = WTDataProvider.GetFieldValueAsString(dr, "Name2");
			DXFFullFileName = WTDataProvider.GetFieldValueAsString(dr, "DXFFullFileName");
			MDate = WTDataProvider.GetFieldValueAsDateTime(dr, "MDate");

			PicDetail = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDetail");
			PicDraft1 = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDraft1");
			PicDraft2 = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDraft2");

			Ref1X = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Ref1X"), 5));
			Ref1Z = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Ref1Z"), 5));
            RefLength1 = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "RefLength1"), 5));
            RefLength2 = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "RefLength2"), 5));
			Size1X = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Size1X"), 5));
			Size1Z = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Size1Z"), 5));

			Ref2X = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Ref2X"), 5));
			Ref2Z = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Ref2Z"), 5));
			Size2X = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Size2X"), 5));
			Size2Z = Convert.ToSingle(Math.Round((double)WTDataProvider.GetFieldValueAsFloat(dr, "Size2Z"), 5));
		}

		/// <summary>
		/// Updates the MDate for all PartPic instances with the specified OwnerNr.
		/// </summary>
		/// <param name="mDate">The specified MDate to be used.</param>
		/// <param name="ownerNr">The specified OwnerNr.</param>
		/// <returns>The number of affected records.</returns>
		public static int UpdateMDateForOwnerPartPics(DateTime? mDate, int ownerNr)
		{
			const string SQL = "UPDATE PartPics SET MDate=@MDate WHERE OwnerNr=@OwnerNr;";
			OleDbCommand cm = new OleDbCommand(SQL, WTDataBound.GetWTDataProvider().WTConnection);
			// A null mDate is sent as DBNull so the column is cleared. OleDb binds parameters by
			// position, so they must be added in the order they appear in the SQL.
			cm.Parameters.AddWithValue("@MDate", (object)mDate ?? DBNull.Value);
			cm.Parameters.AddWithValue("@OwnerNr", ownerNr);
			// Returns the number of rows the update affected, which is zero when no row has that
			// OwnerNr.
			return cm.ExecuteNonQuery();
		}
		#endregion
	}
}
