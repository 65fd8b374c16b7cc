using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// OwnersForCatalogs class
    /// </summary>
    public class OwnersForCatalogs : AllOwners
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OwnersForCatalogs"/> class.
		/// </summary>
		/// <param name="wtdp">The wtdp.</param>
        public OwnersForCatalogs(WTDataProvider wtdp)
			: base(wtdp)
		{
		}

		/// <summary>
		/// Gets the query.
		/// </summary>
		/// <returns></returns>
		protected override String GetQuery()
		{
			// The inner join and HAVING clause keep only owners that have at least one group, and
			// GroupsCount is filled from the count.
			return
				"SELECT Owner.Nr, Owner.Description, OName, ODate, COUNT(Groups.ID) AS GroupsCount " +
                "FROM Owner INNER JOIN Groups ON Owner.Nr=Groups.OwnerNr " +
                "GROUP BY Owner.Nr, Owner.Description, ODate, OName " +
                "HAVING COUNT(Groups.ID) > 0 " +
                "ORDER BY Owner.Description;";
		}
	}
}
