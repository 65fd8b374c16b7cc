/*
 * Defines lists of basic locations filtered by one or two location types, or by type plus machine
 * type or NC machine. All of them sort by Name. Each query takes its column list and table name
 * from a temporary SimplestLocation, so the SELECT follows that entity's mapping. The filter
 * values come from ParentId and ParentId2.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	public class LocationsByLocationType : ForeignEntitiesList<SimplestLocation>
	{
		public LocationsByLocationType(WTDataProvider wtdp, LocationType locType) : base(wtdp, (int)locType) {}

		protected override string GetQuery()
		{
			// The instance is used only for its column list and table name, not for any row data.
			var e1 = new SimplestLocation();	//or use static funcs 
			return string.Format(
				"SELECT {0} FROM {1} WHERE LocationTypeId={2} ORDER BY Name;",
				e1.GetFieldsAsString(), e1.GetTableName(), ParentId);
		}
	}

	public class LocationsByLocationTypeX2 : Foreign2XEntitiesList<SimplestLocation>
	{
		public LocationsByLocationTypeX2(WTDataProvider wtdp, LocationType locType1, LocationType locType2)
			: base(wtdp, (int)locType1, (int)locType2) { }

		//for internal use by descendants:
		protected override string GetQuery()
		{
			var e1 = new SimplestLocation();	//or use static funcs 
			// Two location types are combined with OR, so rows of either type are returned in one
			// Name-sorted list.
			return string.Format(
				"SELECT {0} FROM {1} WHERE LocationTypeId = {2} OR LocationTypeId = {3} ORDER BY Name;",
				e1.GetFieldsAsString(), e1.GetTableName(), ParentId, ParentId2);
		}
	}


	public class LocationsByLocationTypeAndMachineType : Foreign2XEntitiesList<SimplestLocation>
	{
		/// <summary>
		/// Convert.ToInt32 throws OverflowException when machineType is outside the int range.
		/// </summary>
		public LocationsByLocationTypeAndMachineType(WTDataProvider wtdp, LocationType locType, long machineType) :
			base(wtdp, (int)locType, Convert.ToInt32(machineType))
		{}

		protected override string GetQuery()
		{
			var e1 = new SimplestLocation();	//or use static funcs
			// Both conditions must hold: type from ParentId and MachineType from ParentId2.
			return string.Format(
				"SELECT {0} FROM {1} WHERE LocationTypeId={2} AND MachineType = {3} ORDER BY Name;",
				e1.GetFieldsAsString(), e1.GetTableName(), ParentId, ParentId2);
		}
	}

	public class LocationsByLocationTypeAndNCMachine : Foreign2XEntitiesList<SimplestLocation>
	{
		public LocationsByLocationTypeAndNCMachine(WTDataProvider wtdp, LocationType locType, int NCMachine) :
			base(wtdp, (int)locType, NCMachine)
		{ }

		protected override string GetQuery()
		{
			var e1 = new SimplestLocation();	//or use static funcs
			// ParentId2 holds the NC machine number here, not a location type.
			return string.Format(
				"SELECT {0} FROM {1} WHERE LocationTypeId={2} AND NCMachineNr = {3} ORDER BY Name;",
				e1.GetFieldsAsString(), e1.GetTableName(), ParentId, ParentId2);
		}
	}
}
