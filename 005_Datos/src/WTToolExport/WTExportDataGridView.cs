/*
 * A grid subclass of the multi-query view that adds only a parameterless constructor and a static
 * logger.
 */
using Datos.WTNT.Util;
using Datos.ZendaVia.Controls;

namespace Datos.WTToolExport
{
    public class WTExportDataGridView : WTDGVMultiQueryDataGridView
    {
        public WTExportDataGridView()
        {
        }

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
