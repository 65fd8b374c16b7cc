using System;
using System.IO;
using AlphaCAMMill;
using MWAddIns;
using MWAddIns.Common;
using WTAlphacamInterface.Commands;
using Path = System.IO.Path;

namespace WTAlphacamInterface
{
    /// <summary>
    /// The class the host creates when it loads the add-in. When the host starts the add-in it sets up
    /// the shared app, the module, the logger and the texts, and creates both commands.
    /// </summary>
    public class AlphacamEvents
    {
        public const string TextFileName = "WTAlphacamInterface.txt";

        private readonly App app;

        public static AcamModuleType Module { get; private set; }
        public static Logger Logger { get; private set; }

        public AlphacamEvents(App app)
        {
            this.app = app;
            app.Frame.CreateAddInInterface().InitAlphacamAddIn += InitAlphacamAddIn;
        }

        private void InitAlphacamAddIn(EventData data)
        {
            AddInsManager.AlphacamApp = app;
            Module = Enum.TryParse(app.ModuleName, true, out AcamModuleType module) ? module : AcamModuleType.Mill;
            Logger = new Logger(Path.Combine(Utils.GetUserDataDirectory(), "WTAlphacamInterface.log"));

            AddInsManager.Commands.Add(new GetToolsCommand());
            AddInsManager.Commands.Add(new PutToolsCommand());
            data.ReturnCode = 0;
        }

        public static string GetAddInText(int section, int line) =>
            AddInsManager.AlphacamApp.Frame.ReadTextFile(Path.Combine(Utils.GetAssemblyDirectory(), TextFileName), section, line);

        /// <summary>
        /// Adds a command's item to the add-in's menu and its button to the add-in's button bar, both
        /// named from the text file; returns the menu command ID.
        /// </summary>
        internal static int AddMenuItemAndButton(CommandItem commandItem, string commandName, string imageName)
        {
            Frame frame = AddInsManager.AlphacamApp.Frame;
            frame.AddMenuItem(commandName, commandItem, GetAddInText(1, 1));
            frame.AddButton(GetAddInText(1, 1), Path.Combine(Utils.GetAssemblyDirectory(), imageName), commandItem, commandName);
            return frame.LastMenuCommandID;
        }
    }
}
