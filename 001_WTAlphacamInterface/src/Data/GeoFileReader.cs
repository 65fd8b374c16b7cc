// The .geo file that OBRETIX-DXF2GEOApp.exe writes from a tool's DXF: one element per line,
//   <part> <type> <x1> <y1> <x2> <y2> [<cx> <cy> <dir>]
// part: 0 tool, 1 holder (ToolPart); type: 1 line, 2 arc (ElementType); an arc adds its centre and its
// direction (1 counter-clockwise, -1 clockwise). X is the radius, Y runs along the tool's axis. Numbers
// use a decimal point; empty lines and lines starting with # are skipped.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace WTAlphacamInterface.Data
{
    public class GeoElement
    {
        public ToolPart Part { get; set; }
        public ElementType Type { get; set; }
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
        public double CX { get; set; }
        public double CY { get; set; }
        public bool CounterClockwise { get; set; }

        /// <summary>The same element run from its end to its start.</summary>
        public GeoElement Reversed() => new GeoElement
        {
            Part = Part, Type = Type, X1 = X2, Y1 = Y2, X2 = X1, Y2 = Y1, CX = CX, CY = CY, CounterClockwise = !CounterClockwise
        };
    }

    public class Geo
    {
        public List<GeoElement> Elements { get; } = new List<GeoElement>();
    }

    public class GeoFileReader
    {
        /// <summary>Returns null when the file cannot be read, holds a bad line or no element.</summary>
        public Geo Load(string path)
        {
            var geo = new Geo();
            try
            {
                foreach (string line in File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
                {
                    double[] v = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    var element = new GeoElement { Part = (ToolPart)(int)v[0], Type = (ElementType)(int)v[1], X1 = v[2], Y1 = v[3], X2 = v[4], Y2 = v[5] };
                    if (element.Type == ElementType.Arc)
                    {
                        element.CX = v[6];
                        element.CY = v[7];
                        element.CounterClockwise = v[8] > 0;
                    }
                    geo.Elements.Add(element);
                }
            }
            catch (System.Exception e) when (e is IOException || e is System.FormatException || e is System.IndexOutOfRangeException)
            {
                return null;
            }
            return geo.Elements.Count > 0 ? geo : null;
        }
    }
}
