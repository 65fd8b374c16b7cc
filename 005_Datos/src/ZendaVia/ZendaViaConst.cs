/*
 * Holds the application code constant, the three-letter string "WTT".
 */
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.ZendaVia	{
	public struct ZendaViaConst {
		public const string ZENDAVIA_APP_CODE = "WTT";
	}
}
