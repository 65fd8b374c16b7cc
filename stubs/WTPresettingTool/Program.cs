// Stand-in for WTPresettingTool.exe (not in this repository), started by WTPresettingAppLauncher as
//   WTPresettingTool.exe -l <tool list nr> -PresetFormat "<PresetDefs>WTPS-<def>.xml" -LanriNorAppPath "<folder of the database>"
// It answers with the exit codes the launcher reports: -2 the preset definition is missing, -3 it is no
// readable XML, -5 the folder holds no database WTData.mdb, -4 the output file cannot be written, 0 done.
// Its output is the presetting file WTPS-<tool list nr>.txt in the database folder, naming the tool list and
// the definition's root element. (The real program exports the tool list's tools to a presetting device.)
using System;
using System.IO;
using System.Xml.Linq;

static class Program
{
    static int Main(string[] args)
    {
        string list = Arg(args, "-l"), format = Arg(args, "-PresetFormat"), appPath = Arg(args, "-LanriNorAppPath");
        if (format == null || !File.Exists(format))
            return -2;
        XElement definition;
        try
        {
            definition = XDocument.Load(format).Root;
        }
        catch (Exception)
        {
            return -3;
        }
        if (appPath == null || !File.Exists(Path.Combine(appPath, "WTData.mdb")))
            return -5;
        try
        {
            File.WriteAllText(Path.Combine(appPath, "WTPS-" + list + ".txt"), "ToolList " + list + " " + definition.Name.LocalName + Environment.NewLine);
        }
        catch (Exception)
        {
            return -4;
        }
        return 0;
    }

    static string Arg(string[] args, string name)
    {
        int i = Array.IndexOf(args, name);
        return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
    }
}
