/*
 * Reads the LocationTypes table as a read-only entity. The key is exposed as the LocationType
 * enum, stored in the base Nr, and a Name column comes with it. ToString renders the type name,
 * the key and the name.
 */
#region Using
using System;



using Datos.WTNT.Util;
#endregion

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// Basic entity class to get the (fix) content of our Table "LocationTypes".
	/// </summary>
	[DBTable("LocationTypes", KeyName="LocationTypeId")]
	public class LocationTypeEntity : WTReadOnlyEntity
	{
		#region Other Fields

		private String _Name;
		#endregion


		#region Props

		[DBFieldLong(Selectable = false)]
		public LocationType LocationTypeId
		{
			// A direct cast, so an Nr that matches no enum member still produces a LocationType
			// value.
			get { return (LocationType)Nr; }
			set { Nr = Convert.ToInt64(value); }
		}

		[DBFieldString]
		public String Name 
		{
			get { return _Name; }
			set { _Name = value; }
		}


		#endregion


		#region Constructors

		public LocationTypeEntity()
		{ }

		/// <summary>
		/// The enum key is converted to long for the base constructor.
		/// </summary>
		public LocationTypeEntity(WTDataProvider _wtdp, LocationType _activeNr) : base(_wtdp, System.Convert.ToInt64(_activeNr))
		{ }


		#endregion


		#region Other methods

		public override string ToString()
		{
			return String.Format("{0}({1})='{2}'",GetType().Name, LocationTypeId, Name);
		}
	
		#endregion

	}



}
