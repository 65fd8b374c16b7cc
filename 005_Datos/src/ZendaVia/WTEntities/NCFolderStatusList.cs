using System;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// The NCFolderStatus list class
	/// </summary>
	public class NCFolderStatusList : Datos.WTNT.Util.WTDataBoundList<NCFolderStatus>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="NCFolderStatusList"/> class.
        /// </summary>
        /// <param name="wtdp">The wtdp.</param>
		public NCFolderStatusList(Datos.WTNT.Util.WTDataProvider wtdp)
			: base(wtdp)
		{
		}

        /// <summary>
        /// Defaults the sort.
        /// </summary>
        public override void DefaultSort()
        {
            SortByPos();
        }

        /// <summary>
        /// Sorts the by pos.
        /// </summary>
        public void SortByPos()
        {
            // Sorts ascending by position, matching the order used when choosing a user's default
            // status.
            this.Sort((e1, e2) => (e1.Pos).CompareTo(e2.Pos));

        }
	}
}
