using System.Linq;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// AllOwners class
	/// </summary>
	public class AllOwners : WTDataBoundList<OwnerBase>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="AllOwners"/> class.
        /// </summary>
        /// <param name="wtdp">The wtdp.</param>
		public AllOwners(WTDataProvider wtdp)
			: base(wtdp)
		{
		}

        /// <summary>
        /// Gets the item instance.
        /// </summary>
        /// <returns></returns>
        public override OwnerBase GetItemInstance()
        {
            // Every loaded owner gets the language set, so ReleaseDescription can use localized
            // text.
            OwnerBase item = base.GetItemInstance();
            item.wtl = WTLanguage.GetInstance("WTT");
            return item;
        }

        /// <summary>
        /// Removes Datos from the list.
        /// </summary>
        public void RemoveDatos()
        {
            // Removes every owner with Nr 1 from the loaded list; the database is not changed.
            RemoveAll(OwnerBase.IsDatos);
        }
    }
}
