/*
 * Flags marking a catalog entry for update, add, or both (3).
 */
using System;
using System.Windows.Forms;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia {
	#region CatEntryOp enum
	[Flags]
	internal enum CatEntryOp : short {
		None = 0 ,
		Update = 1,
		Add = 2
	}
	#endregion
}
