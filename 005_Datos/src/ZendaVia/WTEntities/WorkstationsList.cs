using System;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// Workstations list
	/// </summary>
	public class WorkstationsList : Datos.WTNT.Util.WTDataBoundList<Workstation>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkstationsList"/> class.
        /// </summary>
        /// <param name="wtdp">The wtdp.</param>
		public WorkstationsList(Datos.WTNT.Util.WTDataProvider wtdp)
			: base(wtdp)
		{
		}
        /// <summary>
        /// Defaults the sort.
        /// </summary>
        public override void DefaultSort()
        {
            // Name order is the default sort for workstation lists.
            SortByName();
        }
        /// <summary>
        /// Sorts by name
        /// </summary>
        public void SortByName()
        {
            // Null names compare as empty strings, so they sort first instead of throwing.
            this.Sort((e1, e2) => (e1.Name ?? "").CompareTo(e2.Name ?? ""));
        }

	}
}
