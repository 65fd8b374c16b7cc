/*
 * Exports the tools used by the active drawing's operations as a tool list for an external
 * program. Run checks the licence and then calls PutTools. PutTools collects entries through
 * GetCurrentTLSTools, one per sub-operation whose tool carries a string LanriNorID attribute, as
 * GetToolsCommand sets on import. It writes them with CreateTLS into a .tls file in the exchange
 * directory, then passes that file to an external list program, reporting success only when that
 * program exits with code 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using AlphaCAMMill;
using MWAddIns;
using MWAddIns.Extensions;
using WTAlphacamInterface.Data;
using Path = System.IO.Path;

namespace WTAlphacamInterface.Commands
{
    public partial class PutToolsCommand : MWAddIns.Interfaces.ICommand
    {
        public const string ImageName = "PutTools.png";
        internal static readonly Version CommandVersion = new Version(1, 0);
        private readonly App acam;

        private const string name = "PutTools";
        private static readonly Guid guid = Guid.Parse("60D9DAA6-7BFD-4758-8484-B7E834C82BC3");

        private CommandItem commandItem;
        private string commandName;
        private readonly MWAddIns.Common.AcamModuleType module;

        public int MenuCommandID { get; private set; }
        public string Name => name;
        public Guid Guid => guid;
        public Version Version => CommandVersion;

        public PutToolsCommand()
        {
            acam = AddInsManager.AlphacamApp;
            module = AlphacamEvents.Module;

            // Localized title from text entry (3,2), used as the caption of the error box.
            commandName = AlphacamEvents.GetAddInText(3, 2);

            CreateMenuItems();
        }

        private void commandItem_OnCommand()
        {
            try
            {
                Run();
            }
            catch (Exception e)
            {
                if (AlphacamEvents.Logger != null) {AlphacamEvents.Logger.Log(e);}
                acam.ShowMessageBox(AlphacamEvents.GetAddInText(20, 1),
                    commandName,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The command is enabled only when the active drawing has at least one tool path.
        /// </summary>
        private AcamOnUpdateReturn commandItem_OnUpdate()
        {
            if (acam.ActiveDrawing.GetToolPathCount() > 0)
            {
                return AcamOnUpdateReturn.acamOnUpdateEnable;
            }

            return AcamOnUpdateReturn.acamOnUpdateDisable;
        }

        public object Run()
        {
            if (!Utils.IsLicenseValid())
            {
                if (AlphacamEvents.Logger != null) {AlphacamEvents.Logger.Error(this.GetType().Name, "The operation can not be performed because the license is invalid.");}
                acam.ShowMessageBox(AlphacamEvents.GetAddInText(20, 7),
                                                AlphacamEvents.GetAddInText(1, 1),
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }

            return PutTools();
        }

        /// <summary>
        /// The steps behind the licence check.
        /// </summary>
        internal object PutTools()
        {
            Utils.EnsureUserDataDirectoryExists();

            // An empty list shows text (20,8) and writes no file.
            TLSTools tools = GetCurrentTLSTools();
            if (tools.Count > 0)
            {
                string tlsFilePath = Path.Combine(Utils.GetExchangeDirectory(), "OBRETIX-Alphacam-List.tls");
                CreateTLS(tlsFilePath, tools);

                if (File.Exists(tlsFilePath))
                {
                    // The path is quoted so that spaces survive as one argument; a null process or
                    // a non-zero exit code ends silently.
                    Process prc = Process.Start(Path.Combine(Utils.GetAssemblyDirectory(), "WTMakeList.exe"), "\"" + tlsFilePath + "\"");
                    if (prc != null)
                    {
                        prc.WaitForExit();
                        if (prc.ExitCode == 0)
                        {
                            acam.ShowMessageBox(AlphacamEvents.GetAddInText(20, 9),
                                AlphacamEvents.GetAddInText(1, 1),
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Information);
                        }
                    }
                }
            }
            else
            {
                acam.ShowMessageBox(AlphacamEvents.GetAddInText(20, 8),
                    AlphacamEvents.GetAddInText(1, 1),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            
            return null;
        }

        private void CreateTLS(string path, TLSTools tools)
        {
            Drawing drawing = acam.ActiveDrawing;
            TLSFile file = new TLSFile();
            // The list is identified by the active drawing's name.
            file.ToolListsIdent = drawing.Name;
            file.Tools = tools;

            TLSFileWriter writer = new TLSFileWriter();
            writer.Write(file, path);
        }

        /// <summary>
        /// Alphacam collections here are 1-based, so both loops run from 1 to Count. A tool used by
        /// two sub-operations yields two entries, each with its own time rounded to 2 decimals in
        /// invariant culture, for example 12.3456 becomes "12.35". Tools whose attribute is missing
        /// or not a string are skipped.
        /// </summary>
        private TLSTools GetCurrentTLSTools()
        {
            Drawing drawing = acam.ActiveDrawing;
            TLSTools ret = new TLSTools();
            Operations operations = drawing.Operations;
            for (int i = 1; i <= operations.Count; i++)
            {
                SubOperations subOperations = operations.Item(i).SubOperations;
                for (int j = 1; j <= subOperations.Count; j++)
                {
                    SubOperation subOp = subOperations.Item(j);
                    MillTool tool = subOp.Tool;
                    if (tool != null && tool.get_Attribute(Attributes.LanriNorID) is string nr)
                    {
                        TLSTool tlsTool = new TLSTool();
                        tlsTool.ID = nr;
                        tlsTool.OperatingTime = Convert.ToString(Math.Round(subOp.Time, 2), System.Globalization.CultureInfo.InvariantCulture);
                        ret.Add(tlsTool);
                    }
                }
            }

            return ret;
        }
    }
}
