// Host driver standing in for TDM (not to be had here). It does TDM's part: creates the plug-in's
// CAMUtility, hands it the CAM object (an InterfaceImplementation) and TDM's configuration (this
// program's App.config, which holds TempDir), prints what the plug-in answers, then runs one command:
//   info | dialog | create <toolId> <cadId> | feeds | toollist
// The CAM system's side is the subscriber to MyManagedEvent, which prints what it receives.
using System;
using System.Configuration;
using System.Windows.Forms;
using TDM2CAMDialog;
using TDM2CAMUtil;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        var cam = new InterfaceImplementation();
        cam.MyManagedEvent += (toolId, cadId, xml, solidDir) =>
            Console.WriteLine($"MyManagedEvent: tool {toolId}, CAD {cadId}, XML {xml}, solids {solidDir}");
        var access = TDM2CAMToolDialog.Connect(cam, new CAMUtility(),
            ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None));
        Console.WriteLine(TDM2CAMToolDialog.Describe(access));
        switch (args.Length > 0 ? args[0] : "info")
        {
            case "dialog": cam.ShowDialog(); break;
            case "create":
                Console.WriteLine("CreateCAMTool: " + TDM2CAMToolDialog.CreateTool(access,
                    args.Length > 1 ? args[1] : "T0001", args.Length > 2 ? args[2] : "CAD-T0001"));
                break;
            case "feeds": Console.WriteLine(TDM2CAMToolDialog.FeedsAndSpeeds(access)); break;
            case "toollist": Console.WriteLine(TDM2CAMToolDialog.ToolList(access)); break;
        }
        return 0;
    }
}
