/*
 * Account kinds and action states; None is -1, so Done sits at zero.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public enum WTAccountTypes { 
		Lager = 1,
		Fertigung = 2,
		Bestellungen = 3,
		Storno = 4,
		Extra = 4
	}

    public enum WTActionStates {
		None = -1,
		Done = 0,
		Planned = 1,
		Active = 2
	}
}
