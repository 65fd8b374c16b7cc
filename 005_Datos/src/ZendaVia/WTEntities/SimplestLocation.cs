/*
 * Maps the smallest set of Locations columns: id, name, type and machine type. The location lists
 * use it to build their SELECTs. Setting the type also loads its LocationTypeEntity when a data
 * provider is present.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("Locations", KeyName = "LocationId")]
	public class SimplestLocation : WTEntity
	{
		//Field: LocationId
		[DBFieldLong(Autonumber = true)]
		public long LocationId { get { return Nr; } set { Nr = value; } }

		//Field: Name
		protected string _Name;
		/// <summary>
		/// The default is a single space, not an empty string.
		/// </summary>
		[DBFieldString(DefaultValue = " ")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		//Field: LocationType
		protected LocationType _LocationTypeId;
		[DBFieldLong(DefaultValue = LocationType.Group)]
		public LocationType LocationTypeId {
			get { return _LocationTypeId; }
			set {
				_LocationTypeId = value;
				// An instance without a provider keeps the type id but skips the lookup. One with
				// a provider runs a query on every assignment.
				if (WTDP != null) { locationType = new LocationTypeEntity(WTDP, _LocationTypeId); locationType.FillData(true); }
			}
		}
		/// <summary>
		/// Filled only through the LocationTypeId setter.
		/// </summary>
		public LocationTypeEntity locationType;

		//Field: MachineType
		protected int? _MachineType;
		[DBFieldNullableLong]
		public int? MachineType
		{
			get { return _MachineType; }
			set { _MachineType = value; }
		}

		//------------------------------------------
		public SimplestLocation()
		{
		}
		public SimplestLocation(WTDataProvider _wtdp)
			: base(_wtdp)
		{
		}
		public SimplestLocation(WTDataProvider _wtdp, long _activeNr)
			: base(_wtdp, _activeNr)
		{
		}

		public override string ToString()
		{
			// Shows id, name and machine type; the location type is left out.
			return string.Format(
				"{0} instance: LocationId={1}, Name={2}, MachineType='{3}'",
				GetType().Name, this.LocationId, this.Name, this.MachineType);
		}
	}
}
