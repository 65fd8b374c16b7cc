/*
 * Entity whose insert, update and delete queries are all empty strings, with no parameter names.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// This class represents a bizznes entity which cannot be changed, deleted nor inserted
	/// </summary>
	public class WTReadOnlyEntity : WTEntity
	{
		public WTReadOnlyEntity() : base() { }

		public WTReadOnlyEntity(WTDataProvider _wtdp, long activeNr) : base(_wtdp, activeNr) {	}

		[Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected override string GetDeleteQuery() { return ""; }

		[Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected override string[] GetDeleteParamNames()
		{
 			return new string[0];
		}

		[Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected override string GetInsertQuery() { return ""; }

		[Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected override string[] GetInsertParamNames()
		{
 			return new string[0];
		}
		
		[Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected override string GetUpdateQuery()
		{
			// Returns the empty delete query, so the update query is empty too.
			return GetDeleteQuery();
		}

		[Obsolete("Moved to WTDataBoundMetaDescriptor")]
		protected override string[] GetUpdateParamNames()
		{
			// Returns the empty insert parameter array, so updates bind no parameters.
			return GetInsertParamNames();
		}
	}
}
