// Stand-in for the Alphacam add-in framework MWAddIns, which cannot be had here: the app shared with
// the add-in's commands, the command interface, the module types and the message box extension.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlphaCAMMill;

namespace MWAddIns
{
    public static class AddInsManager
    {
        public static App AlphacamApp { get; set; }
        /// <summary>The commands the add-ins have registered.</summary>
        public static List<Interfaces.ICommand> Commands { get; } = new List<Interfaces.ICommand>();
    }
}

namespace MWAddIns.Interfaces
{
    public interface ICommand
    {
        int MenuCommandID { get; }
        string Name { get; }
        Guid Guid { get; }
        Version Version { get; }
        object Run();
    }
}

namespace MWAddIns.Common
{
    public enum AcamModuleType { Mill, Router, Stone }
}

namespace MWAddIns.Extensions
{
    public static class AppExtensions
    {
        public static DialogResult ShowMessageBox(this App app, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            app.ShowMessage(text, caption, buttons, icon);
    }
}
