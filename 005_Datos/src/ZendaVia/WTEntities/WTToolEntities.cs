/*
 * Data entities from the tool database: TypeOfCut rows with their list ordered by Nr, and
 * MatchCodes joined with their owners. Expert reads a picture column named after its Nr from
 * LanriNor and can launch a helper program found next to the database.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("TypeOfCut", KeyName="Nr")]
	public class TypeOfCut : WTEntity
	{
		private string _Name;
		[DBFieldString(DBFieldName = "TypeOfCut")]
		public string Name {
			get { return _Name; }
			set { _Name = value; }
		}

		#region methods
		public TypeOfCut() : base() { }
		public TypeOfCut(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) {	}

		public override string ToString()
		{
			return string.Format("TypeOfCut instance: Nr={0}, Name='{1}'", Nr, Name);
		}

		/// <summary>
		/// Reads the column named TypeOfCut, the same column the attribute on Name maps.
		/// </summary>
		public override void FillDataFromWTDataSet(DataRow dr)
		{
			_Name = WTDataProvider.GetFieldValueAsString(dr, "TypeOfCut");
		}
		#endregion
	}

	public class TypeOfCuts : EntitiesList<TypeOfCut>
	{
		public TypeOfCuts(WTDataProvider wtdp)
			: base(wtdp)
		{
		}

		protected override string GetQuery()
		{
			return @"SELECT * FROM TypeOfCut ORDER BY Nr;";
		}
	}

	/// <summary>
	/// Class for advanced visualization facilities, as tool or part bmp and dxf.
	/// </summary>
	public class Expert : WTReadOnlyEntity
	{
		public string FullFilePath;
		private string DBPath;
		public byte[] Bitmap;
		public string ToolOrPartEntityName;

		private OleDbCommand _SelectCommand;
		/// <summary>
		/// Built on first read and reused after that.
		/// </summary>
		public override OleDbCommand SelectCommand
		{
			get
			{
				if(_SelectCommand == null)
				{
					_SelectCommand = InitializeSelectCommand();
				}
				return this._SelectCommand;
			}
		}

		#region methods
		// forbidden default constructor
		private Expert() : base() { }
		public Expert(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr) 
		{
			FullFilePath = "";
		}
		public Expert(WTDataProvider wtdp, long activeNr, string entity) : this(wtdp, activeNr) 
		{
			ToolOrPartEntityName = entity;
		}
		
		[Obsolete("Moved to WTDataBoundMetaDescriptor")]
		public override string GetSelectQuery()
		{
			// Each Expert number selects its own picture column in LanriNor, such as pic3 for Nr 3.
			return @"SELECT DISTINCTROW pic" + Nr + @" FROM LanriNor";
		}

		protected override void AssignValuesToSelectParameters()
		{
		}

		[Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected override string[] GetSelectParamNames()
		{
			return new string[] { };
		}

		/// <summary>
		/// Reads the same Nr-based picture column that the select query names.
		/// </summary>
		protected override void FillDataFromWTDataSet(WTDataSet wtds)
		{
			Bitmap = wtds.GetFieldValueAsByteArray("pic" + Nr.ToString());
		}

		public override string GetTableName()
		{
			return "LanriNor";
		}


		/// <summary>
		/// Clears the path and sets Bitmap to an empty array rather than null.
		/// </summary>
		public override void ClearContent()
		{
			FullFilePath = "";
			Bitmap = new byte[] { };
		}

		/// <summary>
		/// Does nothing until FindFile has set a path. The database path and the entity name are
		/// passed to the launched program.
		/// </summary>
		public void Run()
		{
			if (FullFilePath != "")
			{
				WTExpertAppLauncher wtal = new WTExpertAppLauncher(FullFilePath, null, DBPath);
				wtal.LaunchWTApp(string.Format("/entity:{0}", ToolOrPartEntityName), "", "");
			}
		}

		/// <summary>
		/// Looks in the database's directory for "WTE" plus Nr, trying .exe, .mde and .mdb in that
		/// order, so Nr 5 first checks WTE5.exe. The first hit sets both paths; a miss clears
		/// FullFilePath.
		/// </summary>
		public bool FindFile(string dbpath)
		{
			string[] extensions = { ".exe", ".mde", ".mdb" };
			foreach (string ext in extensions)
			{
				string candidatePath = Path.GetDirectoryName(dbpath) + Path.DirectorySeparatorChar + "WTE" + Nr + ext;
				if (File.Exists(candidatePath))
				{
					FullFilePath = candidatePath;
					DBPath = dbpath;
					return true;
				}
			}
			FullFilePath = "";
			return false;
		}
		#endregion
	}

	public class MatchCodes : WTDataBoundList<MatchCode>
	{
		public MatchCodes(WTDataProvider wtdp)
			: base(wtdp)
		{
		}

		protected override string GetQuery()
		{
			return @"SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, Owner.Description AS OwnerDescription, Owner.OName AS OName FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr ORDER BY MatchCodes.Code;";
		}

		/// <summary>
		/// Linear search that returns the first item with that ID, or null.
		/// </summary>
		public MatchCode GetItemByID(int id)
		{
			foreach (MatchCode mc in this)
				if (mc.ID == id)
					return mc;
			return null;
		}
	}
}
