// Stand-in for WTMakeList.exe (not in this repository), which the Alphacam add-in starts as
//   WTMakeList.exe "<exchange>/OBRETIX-Alphacam-List.tls"
// It reads the tool list (format in the add-in's TLSFile.cs) and prints it. Exit code 0 only when the
// file is well formed: root ToolList with an Ident, at least one Tool, each with an ID and an
// OperatingTime that is a number of minutes >= 0. (The real program adds the list to the tool database.)
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

static class Program
{
    static int Main(string[] args)
    {
        try
        {
            XElement root = XDocument.Load(args[0]).Root;
            string ident = (string)root.Attribute("Ident");
            var tools = root.Elements("Tool").Select(t => (id: (string)t.Attribute("ID"),
                time: double.Parse((string)t.Attribute("OperatingTime"), NumberStyles.Float, CultureInfo.InvariantCulture))).ToList();
            if (root.Name != "ToolList" || string.IsNullOrEmpty(ident) || tools.Count == 0 || tools.Any(t => string.IsNullOrEmpty(t.id) || t.time < 0))
            {
                throw new FormatException("not a well-formed tool list");
            }
            Console.WriteLine($"Tool list {ident}: " + string.Join(", ", tools.Select(t => $"{t.id} ({t.time.ToString(CultureInfo.InvariantCulture)} min)")));
            return 0;
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            Console.Error.WriteLine($"WTMakeList: {(args.Length > 0 ? args[0] : "no file given")}: {e.Message}");
            return 1;
        }
    }
}
