/*
 * Adds a picture blob to the location columns of LocationBase in the same Locations table. Each
 * constructor passes straight to the base.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("Locations", KeyName = "LocationId")]
	public class Location : LocationBase
	{
		//Field: LocationPic
		protected byte[] _LocationPic;
		[DBFieldBLOB]
		public byte[] LocationPic
		{
			get { return _LocationPic; }
			set { _LocationPic = value; }
		}

		public Location()
		{
		}
		public Location(WTDataProvider _wtdp)
			: base(_wtdp)
		{
		}
		public Location(WTDataProvider _wtdp, long _activeNr)
			: base(_wtdp, _activeNr)
		{
		}
	}
}
