using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;

namespace Datos.WTToolExport
{
    /// <summary>
    /// OBRETIX-ToolExport.exe, started by the Alphacam add-in's Get Tools (with no arguments):
    ///   /dbpath:"path" /culture:xx-XX /user:name   as WTAppLauncher passes them; defaults: WTData.mdb in the
    ///                                              current folder, the user Admin, the system's culture
    ///   /T, /L or /M[:value]                       the picker: tool assemblies (default), tool lists or
    ///                                              machines, with an initial value (a Nr or a search text)
    /// On OK the choice is exported (ToolExportWriter) and the exit code is ApplicationExitCodes.OK; cancel gives
    /// UserCancel, a failed start AppError, a failed export CAMInterfaceAppError.
    /// </summary>
    public static class Program
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            return (int)Run(args);
        }

        public static ApplicationExitCodes Run(string[] args)
        {
            object choice = null;
            try
            {
                var appArgs = new WTAppArguments(args);
                if (appArgs.dbpath.Length == 0)
                    appArgs.dbpath = Path.GetFullPath("WTData.mdb");
                ZendaViaApplication.Initialize(appArgs, "WTT", "WTT");
                // the pickers are single instances: the handler goes again with the dialog
                SelectionForm picker = OpenPicker(args);
                EventHandler<SearchValueEventArgs<object>> take = (s, e) => choice = e.Value;
                picker.DataChanged += take;
                try
                {
                    if (picker.ShowDialog() != DialogResult.OK || choice == null)
                        return ApplicationExitCodes.UserCancel;
                }
                finally
                {
                    picker.DataChanged -= take;
                }
            }
            catch (Exception e)
            {
                log.Error("The tool export could not start", e);
                MessageBox.Show(e.Message, "OBRETIX-ToolExport", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ApplicationExitCodes.AppError;
            }
            try
            {
                // The choice is "<StartMode>:<StartValue>", e.g. "T:12"
                string[] parts = choice.ToString().Split(':');
                var writer = new ToolExportWriter(WTApplication.WTDP);
                writer.Write(writer.GetToolNrs(parts[0], int.Parse(parts[1])));
                return ApplicationExitCodes.OK;
            }
            catch (Exception e)
            {
                log.Error("The export to the CAM failed", e);
                return ApplicationExitCodes.CAMInterfaceAppError;
            }
        }

        private static SelectionForm OpenPicker(string[] args)
        {
            string mode = "T", initialValue = "";
            foreach (string arg in args)
            {
                string a = arg.ToUpperInvariant();
                if (a == "/T" || a == "/L" || a == "/M" || a.StartsWith("/T:") || a.StartsWith("/L:") || a.StartsWith("/M:"))
                {
                    mode = a.Substring(1, 1);
                    initialValue = arg.Length > 3 ? arg.Substring(3) : "";
                }
            }
            switch (mode)
            {
                case "L": return ToolListSelectionForm.GetInstance(WTApplication.WTDP, WTApplication.WTLang, initialValue);
                case "M": return MachineSelectionForm.GetInstance(WTApplication.WTDP, WTApplication.WTLang, initialValue);
                default: return ToolSelectionForm.GetInstance(WTApplication.WTDP, WTApplication.WTLang, initialValue);
            }
        }
    }
}
