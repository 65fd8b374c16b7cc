// Stand-in for the WT reporting component's print entry (WT-Reporting), which is not part of this repository:
// it prints the reports filed under a report-tree location for a list of entries. Compiled as source into Datos.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Datos.WTNT.Util
{
    public static class WTPrint
    {
        private static readonly Logger log = LogManager.GetLogger(typeof(WTPrint));

        /// <summary>
        /// Tells that no report can be printed here, with the location and the number of entries.
        /// </summary>
        public static void Print(WTDataProvider wtdp, List<object> ids, string reportTreeLocation)
        {
            string msg = string.Format("The reporting component is not installed: the {0} entries cannot be printed with the reports of '{1}'.",
                ids.Count, reportTreeLocation);
            log.Warn(msg);
            MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
