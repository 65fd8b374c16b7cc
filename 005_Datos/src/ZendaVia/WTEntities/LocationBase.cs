/*
 * Adds address, parent, storage, crib, account, machine, capacity and job columns to the basic
 * location fields. Most are plain stored values. Setting JobMasterId also loads or clears the
 * matching JobMaster object. A static helper finds the lowest LocationId of a given location type.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("Locations", KeyName = "LocationId")]
	public class LocationBase : SimplestLocation
	{
		//Field: Address
		protected string _Address;
		[DBFieldString]
		public string Address
		{
			get { return _Address; }
			set { _Address = value; }
		}

		//Field: UpLocationId
		protected int? _UpLocationId;
		[DBFieldNullableLong]
		public int? UpLocationId
		{
			get { return _UpLocationId; }
			set { _UpLocationId = value; }
		}

		//Field: StorageLocationId
		protected int? _StorageLocationId;
		[DBFieldNullableLong]
		public int? StorageLocationId
		{
			get { return _StorageLocationId; }
			set { _StorageLocationId = value; }
		}

		//Field: ToolCribId
		protected int? _ToolCribId;
		[DBFieldNullableLong]
		public int? ToolCribId
		{
			get { return _ToolCribId; }
			set { _ToolCribId = value; }
		}

		//Field: AccountNr
		protected int? _AccountNr;
		[DBFieldNullableLong]
		public int? AccountNr
		{
			get { return _AccountNr; }
			set { _AccountNr = value; }
		}

		//Field: NCMachineNr
		protected int? _NCMachineNr;
		[DBFieldNullableLong]
		public int? NCMachineNr
		{
			get { return _NCMachineNr; }
			set { _NCMachineNr = value; }
		}

		//Field: IsRevolverNr
		protected long _IsRevolverNr;
		[DBFieldLong]
		public long IsRevolverNr
		{
			get { return _IsRevolverNr; }
			set { _IsRevolverNr = value; }
		}

		//Field: Dimensions
		protected long _Dimensions;
		[DBFieldLong]
		public long Dimensions
		{
			get { return _Dimensions; }
			set { _Dimensions = value; }
		}

		//Field: RealPlaces
		protected long _RealPlaces;
		[DBFieldLong]
		public long RealPlaces
		{
			get { return _RealPlaces; }
			set { _RealPlaces = value; }
		}

		//Field: Overload
		protected long _Overload;
		[DBFieldLong]
		public long Overload
		{
			get { return _Overload; }
			set { _Overload = value; }
		}

		//Field: JobMasterId
		protected int? _JobMasterId;
		[DBFieldNullableLong]
		public int? JobMasterId
		{
			get { return _JobMasterId; }
			// Every assignment, including one done while the row is being filled, queries the
			// JobMaster again when the value is not null.
			set {
				_JobMasterId = value;
				// A null id clears the loaded object, so jobMaster never points at a stale master.
				if (!_JobMasterId.HasValue) { jobMaster = null; }
				else { jobMaster = new JobMaster(WTDP, _JobMasterId.Value); jobMaster.FillData(true); }
			}
		}
		/// <summary>
		/// Filled only through the JobMasterId setter, with FillData(true) called on it.
		/// </summary>
		public JobMaster jobMaster;

		//Field: MeasuredTools
		protected bool _MeasuredTools;
		[DBFieldBool]
		public bool MeasuredTools
		{
			get { return _MeasuredTools; }
			set { _MeasuredTools = value; }
		}

		//Field: JustParts
		protected bool _JustParts;
		[DBFieldBool]
		public bool JustParts
		{
			get { return _JustParts; }
			set { _JustParts = value; }
		}

		//---
		public LocationBase()
		{
		}
		public LocationBase(WTDataProvider _wtdp)
			: base(_wtdp)
		{
		}
		public LocationBase(WTDataProvider _wtdp, long _activeNr)
			: base(_wtdp, _activeNr)
		{
		}

		public override string ToString()
		{
			// Only the id, job master and type are shown; the trailing dots mark that the other
			// fields are left out.
			return string.Format(
				"{0} instance: LocationId={1}, JobMasterID='{2}', LocationTypeId=( {3} )...",
				GetType().Name, this.LocationId, this.JobMasterId, this.LocationTypeId);
		}

		public static int GetMinLocationIdOfLocationType(WTDataProvider wtdp, LocationType ofLocationType)
		{
			// The enum is cast to its integer value for the WHERE clause, and MIN returns the
			// smallest matching LocationId.
			using (WTDataSet minDS = wtdp.OpenDataset(
				string.Format(
					"SELECT MIN(LocationId) AS MinLocationId FROM Locations WHERE LocationTypeId = {0};",
					(int)ofLocationType))
				   )
			{
				return minDS.GetFieldValueAsInt("MinLocationId");
			}
		}
	}
}
