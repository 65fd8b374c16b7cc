/*
 * Represents one ToolDuplos row: a numbered duplo of a tool with its current and previous location
 * and place, measured D and H values, tool life, lock flag and audit columns. Most setters set
 * Changed only when the new value differs. The ToolNr, PrevLoc, PrevPlace and CurPlace setters
 * also load the related Tool, Location or LocationPlace at once, so read-only properties such as
 * ToolText, PrevLocName and the place dimension getters answer from those loaded objects without a
 * query. New records go through GetNewInstance or PrepareThisForCopy, and both call
 * ReadyNewInstance. ReadyNewInstance sets the tool first, then Replace fills tool life and audit
 * fields from it, and then the next duplo number, T and current location are assigned.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("ToolDuplos")]
	public class ToolDuplo : WTEntity
	{
		[DBFieldLong(Autonumber = true)]
		public long ID
		{
			get { return this.Nr; }
			set { this.Nr = value; }
		}

        public int IDAsInt
        {
            // Convert.ToInt32 throws OverflowException once Nr exceeds the int range; the setter
            // widens the int back into Nr.
            get { return Convert.ToInt32(this.Nr); }
            set { this.Nr = value; }
        }


		[DBFieldInt]
		public int ToolNr
		{
			get { return _ToolNr; }
			// Changed is OR-ed, so setting a value back to its old one never clears it. A positive
			// number loads the Tool right away with FillData(true). Zero or a negative number
			// drops it, which leaves ToolText empty and ToolsToolLife at 0.
			set { this.Changed |= _ToolNr != value; _ToolNr = value; 
					if (_ToolNr > 0) 
					{
						tool = new Tool(this.WTDP, value);
						tool.FillData(true);
					}
					else
						tool = null;
			}
		}
		private int _ToolNr;

		public string ToolText
		{
			get
			{
				if (tool!=null)
					return tool.Descript + ", " + tool.Design;
				else
					return "";
			}
		}

		public float ToolsToolLife
		{
			get
			{
				// Falls back to 0 both when no tool is loaded and when the loaded tool has no tool
				// life.
				if (tool != null && tool.ToolLife.HasValue)
					return tool.ToolLife.Value;
				else return 0.0f;
			}
		}

		private Tool tool;

		[DBFieldInt(Copyable = false)]
		public int DuploNr
		{
			get { return _DuploNr; }
			set { this.Changed |= _DuploNr != value; _DuploNr = value; }
		}
		private int _DuploNr;

		[DBFieldInt(DefaultValue = null, Copyable = false)]
		public int? PrevLoc
		{
			get { return _PrevLoc; }
			set
			{
				// The nullable comparison counts null to 5 as a change and null to null as none.
				// Every non-null set creates and fills a Location, so each assignment costs a
				// database read.
				this.Changed |= _PrevLoc != value;
				_PrevLoc = value;
				if (value == null)
					PrevLocation = null;
				else
				{
					PrevLocation = new Location(this.WTDP, Convert.ToInt64(value));
					PrevLocation.FillData(false);
				}
			}
		}
		private int? _PrevLoc;

		public string PrevLocName
		{
			get
			{
				if (PrevLocation != null)
					return PrevLocation.Name;
				else
					return "";
			}
		}

		private Location PrevLocation;

		[DBFieldInt(DefaultValue = null, Copyable = false)]
		public int? PrevPlace
		{
			get { return _PrevPlace; }
			set
			{
				this.Changed |= _PrevPlace != value;
				_PrevPlace = value;
				if (value == null)
					PrevLocationPlace = null;
				else
				{
					// Same pattern as PrevLoc. The loaded LocationPlace feeds PPlaceD1 to PPlaceD3
					// and PPlaceName, which return 0 or an empty string when no place is set.
					PrevLocationPlace = new LocationPlace(this.WTDP, Convert.ToInt64(value));
					PrevLocationPlace.FillData(false);
				}
			}
		}
		private int? _PrevPlace;

		public int PPlaceD1
		{
			get { return PrevLocationPlace != null ? PrevLocationPlace.Dim1 : 0; }
		}

		public int PPlaceD2
		{
			get { return PrevLocationPlace != null ? PrevLocationPlace.Dim2 : 0; }
		}

		public int PPlaceD3
		{
			get { return PrevLocationPlace != null ? PrevLocationPlace.Dim3 : 0; }
		}

		public string PPlaceName
		{
			get
			{
				if (PrevLocationPlace != null)
					return PrevLocationPlace.Name;
				else
					return "";
			}
		}

		private LocationPlace PrevLocationPlace;


		/// <summary>
		/// Stored as a long. ReadyNewInstance converts the registry value to long before assigning
		/// it.
		/// </summary>
		[DBFieldLong]
		public long CurLoc
		{
			get { return _CurLoc; }
			set { this.Changed |= _CurLoc != value; _CurLoc = value; }
		}
		private long _CurLoc;


		[DBFieldInt(DefaultValue = null)]
		public int? CurPlace
		{
			get { return _CurPlace; }
			set
			{
				this.Changed |= _CurPlace != value;
				_CurPlace = value;
				if (value == null)
					CurLocationPlace = null;
				else
				{
					// Loads the current place for CPlaceD1 to CPlaceD3 and CPlaceName; unlike
					// PrevPlace, this column does not carry Copyable = false.
					CurLocationPlace = new LocationPlace(this.WTDP, Convert.ToInt64(value));
					CurLocationPlace.FillData(false);
				}
			}
		}
		private int? _CurPlace;

		public int CPlaceD1
		{
			get { return CurLocationPlace != null ? CurLocationPlace.Dim1 : 0; }
		}

		public int CPlaceD2
		{
			get { return CurLocationPlace != null ? CurLocationPlace.Dim2 : 0; }
		}

		public int CPlaceD3
		{
			get { return CurLocationPlace != null ? CurLocationPlace.Dim3 : 0; }
		}

		public string CPlaceName
		{
			get
			{
				if (CurLocationPlace != null)
					return CurLocationPlace.Name;
				else
					return "";
			}
		}

		private LocationPlace CurLocationPlace;


		[DBFieldInt(DefaultValue = null)]
		public int? DefPlace
		{
			get { return _DefPlace; }
			// DefPlace keeps only the number and loads no LocationPlace.
			set { this.Changed |= _DefPlace != value; _DefPlace = value; }
		}
		private int? _DefPlace;

		[DBFieldInt]
		public int Station
		{
			get { return _Station; }
			set { this.Changed |= _Station != value; _Station = value; }
		}
		private int _Station;


		[DBFieldInt]
		public int T
		{
			get { return _T; }
			set { this.Changed |= _T != value; _T = value; }
		}
		private int _T;


		[DBFieldLong(Copyable = false)]
		public long ToolLife
		{
			get { return _ToolLife; }
			set { this.Changed |= _ToolLife != value; _ToolLife = value; }
		}
		private long _ToolLife;

		[DBFieldInt]
		public int D1
		{
			get { return _D1; }
			set { this.Changed |= _D1 != value; _D1 = value; }
		}
		private int _D1;

		[DBFieldFloat]
		public double D1val
		{
			get { return _D1val; }
			set { this.Changed |= _D1val != value; _D1val = value; }
		}
		private double _D1val;


		[DBFieldInt]
		public int H1
		{
			get { return _H1; }
			set { this.Changed |= _H1 != value; _H1 = value; }
		}
		private int _H1;

		[DBFieldFloat]
		public double H1val
		{
			get { return _H1val; }
			set { this.Changed |= _H1val != value; _H1val = value; }
		}
		private double _H1val;


		[DBFieldInt]
		public int D2
		{
			get { return _D2; }
			set { this.Changed |= _D2 != value; _D2 = value; }
		}
		private int _D2;

		[DBFieldFloat]
		public double D2val
		{
			get { return _D2val; }
			set { this.Changed |= _D2val != value; _D2val = value; }
		}
		private double _D2val;


		[DBFieldInt]
		public int H2
		{
			get { return _H2; }
			set { this.Changed |= _H2 != value; _H2 = value; }
		}
		private int _H2;

		[DBFieldFloat]
		public double H2val
		{
			get { return _H2val; }
			set { this.Changed |= _H2val != value; _H2val = value; }
		}
		private double _H2val;


		[DBFieldInt]
		public int D3
		{
			get { return _D3; }
			set { this.Changed |= _D3 != value; _D3 = value; }
		}
		private int _D3;

		[DBFieldFloat]
		public double D3val
		{
			get { return _D3val; }
			set { this.Changed |= _D3val != value; _D3val = value; }
		}
		private double _D3val;


		[DBFieldInt]
		public int H3
		{
			get { return _H3; }
			set { this.Changed |= _H3 != value; _H3 = value; }
		}
		private int _H3;

		[DBFieldFloat]
		public double H3val
		{
			get { return _H3val; }
			set { this.Changed |= _H3val != value; _H3val = value; }
		}
		private double _H3val;


		[DBFieldDateTime(DefaultValue = null)]
		public DateTime? Measured
		{
			get { return _Measured; }
			set { this.Changed |= _Measured != value; _Measured = value; }
		}
		private DateTime? _Measured;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? LastUsed
		{
			get { return _LastUsed; }
			set { this.Changed |= _LastUsed != value; _LastUsed = value; }
		}
		private DateTime? _LastUsed;


		[DBFieldBool(Copyable = false)]
		public bool Locked
		{
			get { return _Locked; }
			set { this.Changed |= _Locked != value; _Locked = value; }
		}
		private bool _Locked;

		[DBFieldDateTime(Copyable = false)]
		public DateTime GDate
		{
			get { return _GDate; }
			// GDate, GUser, MDate and MUser do not touch Changed; Replace and UpdateModified write
			// them.
			set { _GDate = value; }
		}
		private DateTime _GDate;

		[DBFieldString(Copyable = false)]
		public string GUser
		{
			get { return _GUser; }
			set { _GUser = value; }
		}
		private string _GUser;

		
		[DBFieldDateTime(Copyable = false)]
		public DateTime MDate
		{
			get { return _MDate; }
			set { _MDate = value; }
		}
		private DateTime _MDate;


		[DBFieldString(Copyable = false)]
		public string MUser
		{
			get { return _MUser; }
			set { _MUser = value; }
		}
		private string _MUser;

		public string LUser
		{
			// Shows the last modifying user only while the duplo is locked; the setter discards
			// any value.
			get { return Locked ? MUser : ""; }
			set {}
		}


		public ToolDuplo()
			: base()
		{

		}

		public ToolDuplo(WTDataProvider _wtdp, Int64 _activeNr)
			: base(_wtdp, _activeNr)
		{
		}

		public override string ToString()
		{
			return string.Format("{0} instance: Id={1}, ToolNr='{2}', DuploNr={3}, MDate={4} ...",
				this.GetType().Name, this.ID, this.ToolNr, this.DuploNr, this.MDate);
		}

		public override void PrepareThisForCopy()
		{
			// Runs the base copy preparation first, then ReadyNewInstance with the same tool, so
			// the copy gets a fresh duplo number, tool life, audit stamp and current location.
			base.PrepareThisForCopy();
            this.ReadyNewInstance(this.ToolNr);
		}

        public static ToolDuplo GetNewInstance(WTDataProvider wtdp, int toolNr)
        {
            // Nr 0 is passed as the active number before ReadyNewInstance fills in the record.
            ToolDuplo td = new ToolDuplo(wtdp, 0);
            td.ReadyNewInstance(toolNr);
            return td;
        }

        public void ReadyNewInstance(int toolNr)
        {
            // Order matters here. The ToolNr setter loads tool, and Replace and the T line then
            // read it, so toolNr must be above zero.
            this.ToolNr = toolNr;
            this.Replace();
            // Example: with duplos 1 to 3 stored for the tool, the maximum is 3 and the new record
            // gets 4.
            this.DuploNr = GetMaxDuploNr(this.WTDP, toolNr) + 1;
            this.T = tool.TNumber;
            // Takes the tool crib from the current user's registry. If that value is missing, it
            // uses the lowest ToolCrib location id, and it does the same if the registry key itself
            // is absent (null).
            object minToolCrib = LocationBase.GetMinLocationIdOfLocationType(this.WTDP, LocationType.ToolCrib);
            // Convert.ToInt64 turns a null into 0, so CurLoc becomes 0 when neither the registry
            // nor a ToolCrib location supplies a value.
            this.CurLoc = Convert.ToInt64(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Datos\\WT-Process", "ToolCrib", minToolCrib) ?? minToolCrib);
        }

		public void Replace()
		{
			// Convert.ToInt64 turns a missing tool life into 0. The same user and time then go
			// into both the G and M pairs.
			this.ToolLife = Convert.ToInt64(tool.ToolLife);
			this.MUser = this.GUser = ZendaViaApplication.appUser.Name;
			this.MDate = this.GDate = DateTime.Now;
		}
		
		/// <summary>
		/// Gets the max duplo nr. of a toolnr in the database.
		/// </summary>
		/// <param name="toolNr">The tool nr.</param>
		private static int GetMaxDuploNr(WTDataProvider wtdp, int toolNr)
		{
			// Stays 1 when the query returns no row, so ReadyNewInstance would then assign duplo
			// number 2.
			int result = 1;
			using (WTDataSet ds = wtdp.OpenDataset(
				string.Format("SELECT Max(ToolDuplos.DuploNr) AS MaxOfDuploNr FROM ToolDuplos WHERE ToolNr = {0};", toolNr)))
			{
				if (!ds.IsEmpty())
					result = ds.GetFieldValueAsInt("MaxOfDuploNr");
			}
			return result;
		}

        public void UpdateModified()
        {
            // Refreshes only the M pair; GDate and GUser keep the values Replace gave them, and
            // Changed is not set.
            this.MDate = DateTime.Now;
            this.MUser = ZendaViaApplication.appUser.Name;
        }
	}
}
