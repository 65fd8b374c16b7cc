// Host driver standing in for Alphacam (not to be had here). It does Alphacam's part: reads the add-in
// descriptor (*.acamaddin) beside it, loads the add-in DLL it names, creates its class AlphacamEvents
// with the app, raises the add-in start, lists the menu items and buttons, then fires one command by
// its name through its menu item, as a user's click does:
//   AlphacamHost <GetTools|PutTools> [--module Mill|Router|Stone] [--answer Yes|No]
// The drawing "Drawing1" holds one toolpath made with a plain tool. Each message box is printed and
// answered: OK for a notice, --answer (default No) for a question. Exit code 0 when the command was fired.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlphaCAMMill;
using MWAddIns;
using Path = System.IO.Path;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string Option(string name, string fallback) => Array.IndexOf(args, name) is int i && i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        string module = Option("--module", "Mill"), answer = Option("--answer", null);

        var app = new App(module, Path.Combine(Path.GetTempPath(), "AlphacamHost", "Tools"));
        app.MessageBoxHandler = (text, caption, buttons, icon) =>
        {
            var result = buttons == MessageBoxButtons.OK ? DialogResult.OK
                : answer != null ? (DialogResult)Enum.Parse(typeof(DialogResult), answer, true) : DialogResult.No;
            Console.WriteLine($"[{icon}] {caption}: {text} -> {result}");
            return result;
        };
        app.ActiveDrawing.Operations.Add(new Operation(new SubOperation(app.CreateTool(), 1.0)));

        foreach (string descriptor in Directory.GetFiles(dir, "*.acamaddin"))
        {
            var keys = File.ReadAllLines(descriptor).Where(l => l.Contains("=") && !l.StartsWith(";"))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
            if (!keys["Modules"].Split(',').Any(m => m.Trim().Equals(module, StringComparison.OrdinalIgnoreCase)))
            {
                continue;
            }
            Type events = Assembly.LoadFrom(Path.Combine(dir, keys["DLL"])).GetTypes().Single(t => t.Name == "AlphacamEvents");
            Activator.CreateInstance(events, app);
            Console.WriteLine($"Loaded add-in {keys["Name"]} ({keys["DLL"]})");
        }
        Console.WriteLine("Start return codes: " + string.Join(", ", app.Frame.StartAddIns()));
        foreach (var item in app.Frame.MenuItems)
        {
            Console.WriteLine($"Menu {item.Menu} > {item.Caption} (ID {item.ID}, {(item.Command.IsEnabled ? "enabled" : "disabled")})");
        }
        foreach (var button in app.Frame.Buttons)
        {
            Console.WriteLine($"Button {button.Menu} > {button.Caption} ({Path.GetFileName(button.ImageFile)})");
        }

        string name = args.FirstOrDefault() ?? "";
        var command = AddInsManager.Commands.FirstOrDefault(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        var menuItem = app.Frame.MenuItems.FirstOrDefault(m => command != null && m.ID == command.MenuCommandID);
        if (menuItem == null || !menuItem.Command.IsEnabled)
        {
            Console.Error.WriteLine($"No enabled command '{name}'; commands: " + string.Join(", ", AddInsManager.Commands.Select(c => c.Name)));
            return 1;
        }
        Console.WriteLine($"Firing {command.Name}");
        menuItem.Command.Fire();
        return 0;
    }
}
