/*
 * Maps NC object types: display text, server application settings, file naming rules, file format
 * and an icon blob. Each setter raises OnPropertyChanged only when the value really changes. Enum
 * properties read and write through int backing fields. A static method turns every stored icon
 * into a 16x16 image in a shared ImageList keyed by type number. The list class sorts types by
 * caption.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Datos.WTNT.Util;
using System.IO;
using System.Drawing;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("NCObjectTypes", KeyName = "Nr")]
	public class NCObjectTypeBase : WTEntity
	{
		//Field: Nr
		[DBFieldLong("Nr", Selectable = true, Copyable = false, Autonumber = true)]
		public override long Nr
		{
			// Overridden only to give Nr its mapping attribute: autonumber, selectable and not
			// copied.
			get { return base.Nr; }
			set { base.Nr = value; }
		}

		//Field: Caption
		private string _Caption;
		[DBFieldString]
		public string Caption
		{
			get { return _Caption; }
			set { if (value != _Caption) { this._Caption = value; this.OnPropertyChanged("Caption"); } }
		}

		//Field: Descript
		private string _Descript;
		[DBFieldString]
		public string Descript
		{
			get { return _Descript; }
			set { if (value != _Descript) { this._Descript = value; this.OnPropertyChanged("Descript"); } }
		}

		//Field: ServerAppType
		private int _ServerAppTypeAsInt;
		[DBFieldInt(DBFieldName = "ServerAppType", DefaultValue = SERVER_APP_TYPE.Internal)]
		public int ServerAppTypeAsInt
		{
			get { return _ServerAppTypeAsInt; }
			set { if (value != _ServerAppTypeAsInt)	{ this._ServerAppTypeAsInt = value; this.OnPropertyChanged("ServerAppTypeAsInt");} } 
		}
		public SERVER_APP_TYPE ServerAppType
		{
			// A plain cast, so an int with no matching enum member still comes back as an enum
			// value.
			get { return (SERVER_APP_TYPE)ServerAppTypeAsInt; }
			set { ServerAppTypeAsInt = (int)value; }
		}

		//Field: ServerAppName
		private string _ServerAppName;
		[DBFieldString]
		public string ServerAppName
		{
			get { return _ServerAppName; }
			set {if (value != _ServerAppName) { this._ServerAppName = value; this.OnPropertyChanged("ServerAppName"); } } 
		}

		//Field: InternalServerType
		private int _InternalServerTypeAsInt;
		[DBFieldInt(DBFieldName = "InternalServerType", DefaultValue = INTERNAL_SERVER_TYPE.NC_CODE)]
		public int InternalServerTypeAsInt
		{
			get { return _InternalServerTypeAsInt; }
			set { if (value != _InternalServerTypeAsInt) { this._InternalServerTypeAsInt = value; this.OnPropertyChanged("InternalServerTypeAsInt"); } } 
		}
		public INTERNAL_SERVER_TYPE InternalServerType
		{
			get { return (INTERNAL_SERVER_TYPE)InternalServerTypeAsInt; }
			set { InternalServerTypeAsInt = (int)value; }
		}

		//Field: FileExtension
		private string _FileExtension;
		[DBFieldString]
		public string FileExtension
		{
			get { return _FileExtension; }
			set { if (value != _FileExtension) { this._FileExtension = value; this.OnPropertyChanged("FileExtension"); } } 
		}

		//Field: FileNameType
		private int _FileNameTypeAsInt;
		[DBFieldInt(DBFieldName = "FileNameType", DefaultValue = FILENAME_TYPE.None)]
		public int FileNameTypeAsInt
		{
			get { return _FileNameTypeAsInt; }
			set { if (value != _FileNameTypeAsInt) { this._FileNameTypeAsInt = value; this.OnPropertyChanged("FileNameTypeAsInt"); } } 
		}
		public FILENAME_TYPE FileNameType
		{
			get { return (FILENAME_TYPE)FileNameTypeAsInt; }
			set { FileNameTypeAsInt = (int)value; }
		}

		//Field: FileNameTypeFixed
		private bool _FileNameTypeFixed;
		[DBFieldBool]
		public bool FileNameTypeFixed
		{
			get { return _FileNameTypeFixed; }
			set { if (value != _FileNameTypeFixed) { this._FileNameTypeFixed = value; this.OnPropertyChanged("FileNameTypeFixed"); } } 
		}

		//Field: FileNameLengthMax
		private int _FileNameLengthMax;
		[DBFieldInt]
		public int FileNameLengthMax
		{
			get { return _FileNameLengthMax; }
			set { if (value != _FileNameLengthMax) { this._FileNameLengthMax = value; this.OnPropertyChanged("FileNameLengthMax"); } } 
		}

		//Field: FileNameLengthFixed
		private bool _FileNameLengthFixed;
		[DBFieldBool]
		public bool FileNameLengthFixed
		{
			get { return _FileNameLengthFixed; }
			set { if (value != _FileNameLengthFixed) { this._FileNameLengthFixed = value; this.OnPropertyChanged("FileNameLengthFixed"); } } 
		}

		//Field: FileFormat
		private int _FileFormatAsInt;
		[DBFieldInt(DBFieldName = "FileFormat", DefaultValue = FILE_FORMAT.Windows)]
		public int FileFormatAsInt
		{
			get { return _FileFormatAsInt; }
			set { if (value != _FileFormatAsInt) { this._FileFormatAsInt = value; this.OnPropertyChanged("FileFormatAsInt"); } } 
		}
		public FILE_FORMAT FileFormat
		{
			get { return (FILE_FORMAT)FileFormatAsInt; }
			set { FileFormatAsInt = (int)value; }
		}

		//Field: EnableRCTool
		private bool _EnableRCTool;
		[DBFieldBool]
		public bool EnableRCTool
		{
			get { return _EnableRCTool; }
			set { if (value != _EnableRCTool) { this._EnableRCTool = value; this.OnPropertyChanged("EnableRCTool"); } } 
		}

		//Field: FileIcon
		private byte[] _FileIcon;
		[DBFieldBLOB]
		public byte[] FileIcon
		{
			get { return _FileIcon; }
			// Arrays compare by reference here, so assigning a new array with the same bytes still
			// raises the event.
			set { if (value != _FileIcon) { this._FileIcon = value; this.OnPropertyChanged("FileIcon"); } } 
		}

		//---------------------------------
		//images for <ObjectTypes> Tree: (idx values == NCObjectType.Nr)
		public static ImageList NCOTIcons { get; set; }

		public static void LoadOTIcons(WTDataProvider wtdp)
		{
			//1. prepare ImgConverter for Bmp
			var comp = new WTComp();
			// The converter must be set up for bitmaps before any icon bytes are passed to it.
			comp.setConfigForBitmaps();

			//2. fill NCOTIcons --
			NCOTIcons = new ImageList();

			// Every call builds a new ImageList, so icons from an earlier call are dropped.
			DataTable iconsDT = wtdp.OpenDataTable(
				"SELECT Nr, FileIcon FROM NCObjectTypes ORDER BY Nr"
			);
			foreach (DataRow r in iconsDT.Rows)
			{
				var bytes = WTDataProvider.GetFieldValueAsByteArray(r, "FileIcon");
				comp.set_bin_data(bytes);
				using (MemoryStream ms = new System.IO.MemoryStream(comp.get_png(16, 16, 100)))
				{
					Image img;
					// Image.FromStream expects the stream to remain open for the image's lifetime,
					// so the decoded image is copied into a Bitmap before the stream is disposed.
					using (var src = Image.FromStream(ms))
						img = new Bitmap(src);
					// The key is NCOT plus the type number, so type 7 is stored as NCOT7.
					NCOTIcons.Images.Add("NCOT"+WTDataProvider.GetFieldValueAsInt(r, "Nr").ToString(), img);
				}
			}
		}//:LoadOTIcons()//


		//-------------
		public NCObjectTypeBase()
		{
		}
		public NCObjectTypeBase(WTDataProvider wtdp, long nr)
			: base(wtdp, nr)
		{
		}

		public long DBInsert(bool generateCaptionIfEmpty = false)
		{
			// The row is inserted first so the autonumber Nr is known before the caption is built
			// from it.
			base.DBInsert();

			if (generateCaptionIfEmpty)
			{
				// Null and empty captions are treated alike.
				if ((Caption??"").Length == 0)
				{
					// Message 33 of the NC language set is joined to the number; for Nr 12 the
					// caption ends in 12. A second DBUpdate call stores it.
					Caption = WTLanguage.GetInstance("NC").GetMsg(33) + Nr;
					DBUpdate();
				}
			}
			return Nr;
		}

		public bool HasNCObjectFilesAttached
		{
			// TOP 1 stops at the first match, so the row count is 0 or 1.
			get { return WTDP.OpenDataTable("SELECT TOP 1 * FROM NCObjectsFiles WHERE NCObjectTypeNr = {0}", Nr).Rows.Count > 0; }
		}
		public void RemoveAttachedNCObjectFiles()
		{
			// Deletes the file link rows for this type by its Nr.
			WTDP.ExecuteNonQuery("DELETE FROM NCObjectsFiles WHERE NCObjectTypeNr=?;", new string[] { "ObjectTypeNr" }, Nr);
		}
	}//:NCObjectType//


	/// <summary>
	/// Data-bound list of NC object types whose default order is by caption.
	/// </summary>
	public class NCObjectTypesList : WTDataBoundList<NCObjectTypeBase>
	{
		public NCObjectTypesList(WTDataProvider wtdp) : base(wtdp) { }

		public override void DefaultSort()
		{
			SortByCaption();
		}

		public void SortByCaption()
		{
			// Null captions count as empty strings, so they sort first, and the string comparison
			// depends on the culture.
			this.Sort((e1, e2) => ((e1.Caption ?? "").CompareTo(e2.Caption ?? "")));
		}
	}//:NCObjectTypeList//
}
