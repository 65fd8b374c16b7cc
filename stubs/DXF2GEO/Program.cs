// Stand-in for OBRETIX-DXF2GEOApp.exe (not in this repository), which the Alphacam add-in starts as
//   OBRETIX-DXF2GEOApp.exe /dxf "<tool>.dxf" /geo "<tool>.geo"
// It reads the LINE and ARC entities of an ASCII DXF and writes them as the .geo file the add-in's
// GeoFileReader reads (format there). Entities on a layer whose name holds "HOLDER" are the holder's,
// all others the tool's. Exit code 0 when the .geo file was written, 1 otherwise.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

static class Program
{
    static int Main(string[] args)
    {
        int dxf = Array.IndexOf(args, "/dxf"), geo = Array.IndexOf(args, "/geo");
        if (dxf < 0 || geo < 0 || dxf + 1 >= args.Length || geo + 1 >= args.Length || !File.Exists(args[dxf + 1]))
        {
            Console.Error.WriteLine("usage: OBRETIX-DXF2GEOApp /dxf <file.dxf> /geo <file.geo> (the DXF must exist)");
            return 1;
        }

        // A DXF is a list of (group code, value) line pairs; code 0 starts an entity.
        string[] lines = File.ReadAllLines(args[dxf + 1]);
        var entities = new List<(string type, Dictionary<int, string> values)>();
        for (int i = 0; i + 1 < lines.Length; i += 2)
        {
            if (!int.TryParse(lines[i].Trim(), out int code))
            {
                Console.Error.WriteLine($"line {i + 1}: group code expected");
                return 1;
            }
            if (code == 0)
            {
                entities.Add((lines[i + 1].Trim(), new Dictionary<int, string>()));
            }
            else if (entities.Count > 0)
            {
                entities[entities.Count - 1].values[code] = lines[i + 1].Trim();
            }
        }

        var output = new List<string>();
        foreach (var (type, v) in entities.Where(e => e.type == "LINE" || e.type == "ARC"))
        {
            double D(int code) => double.Parse(v[code], CultureInfo.InvariantCulture);
            string F(params double[] n) => string.Join(" ", n.Select(d => Math.Round(d, 9).ToString("R", CultureInfo.InvariantCulture)));
            int part = v.TryGetValue(8, out string layer) && layer.ToUpperInvariant().Contains("HOLDER") ? 1 : 0;
            if (type == "LINE")
            {
                output.Add($"{part} 1 {F(D(10), D(20), D(11), D(21))}");
            }
            else
            {
                // DXF arcs run counter-clockwise from the start to the end angle (degrees).
                double cx = D(10), cy = D(20), r = D(40), a0 = D(50) * Math.PI / 180, a1 = D(51) * Math.PI / 180;
                output.Add($"{part} 2 {F(cx + r * Math.Cos(a0), cy + r * Math.Sin(a0), cx + r * Math.Cos(a1), cy + r * Math.Sin(a1), cx, cy)} 1");
            }
        }
        if (output.Count == 0)
        {
            Console.Error.WriteLine("no LINE or ARC entity in " + args[dxf + 1]);
            return 1;
        }
        File.WriteAllLines(args[geo + 1], new[] { "# " + Path.GetFileName(args[dxf + 1]) }.Concat(output));
        return 0;
    }
}
