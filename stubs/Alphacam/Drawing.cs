// Stand-in for Alphacam's drawing (AlphaCAMMill interop): paths, material and machining operations,
// all in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AlphaCAMMill
{
    public class Drawing
    {
        public Drawing(string name) { Name = name; }

        public string Name { get; set; }
        public bool ScreenUpdating { get; set; } = true;
        public int RedrawCount { get; private set; }
        public List<Path> Paths { get; } = new List<Path>();
        public Material Material { get; set; } = new Material("");
        public Operations Operations { get; } = new Operations();

        public void Redraw() => RedrawCount++;
        public Paths CreatePathCollection() => new Paths();
        public Material GetMaterial() => Material;
        /// <summary>Every sub-operation of the drawing makes one toolpath.</summary>
        public int GetToolPathCount() => Operations.All.Sum(o => o.SubOperations.Count);
        /// <summary>Starts a 2-D geometry at (x, y) in this drawing.</summary>
        public Geo2D Create2DGeometry(double x, double y) => new Geo2D(this, x, y);
    }

    public class Material
    {
        public Material(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>One line or arc of a path; an arc goes from its start to its end about its centre.</summary>
    public class PathElement
    {
        public bool IsArc;
        public bool CCW;
        public double[] Start, End, Centre;

        public override string ToString() => string.Join(" ",
            new[] { IsArc ? (CCW ? "A+" : "A-") : "L" }.Concat(Start.Concat(End).Concat(Centre ?? new double[0])
                .Select(v => v.ToString("R", CultureInfo.InvariantCulture))));

        public static PathElement Parse(string text)
        {
            string[] p = text.Split(' ');
            double[] v = p.Skip(1).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new PathElement
            {
                IsArc = p[0] != "L", CCW = p[0] == "A+",
                Start = v.Take(3).ToArray(), End = v.Skip(3).Take(3).ToArray(),
                Centre = p[0] == "L" ? null : v.Skip(6).Take(3).ToArray()
            };
        }
    }

    public class Path
    {
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        internal Path(Drawing drawing, List<PathElement> elements)
        {
            Elements = elements;
            Drawing = drawing;
            drawing?.Paths.Add(this);
        }

        public Drawing Drawing { get; private set; }
        public List<PathElement> Elements { get; }

        public double MinYL => Extremes().Min(p => p[1]);
        public double MaxYL => Extremes().Max(p => p[1]);

        // End points, plus each arc's points at 0, 90, 180 and 270 degrees that lie on the arc.
        private IEnumerable<double[]> Extremes()
        {
            foreach (PathElement e in Elements)
            {
                yield return e.Start;
                yield return e.End;
                if (!e.IsArc) continue;
                double r = Math.Sqrt(Math.Pow(e.Start[0] - e.Centre[0], 2) + Math.Pow(e.Start[1] - e.Centre[1], 2));
                double a0 = Angle(e.Start, e.Centre), a1 = Angle(e.End, e.Centre);
                for (int q = 0; q < 4; q++)
                {
                    double a = q * Math.PI / 2;
                    double sweep = e.CCW ? Norm(a1 - a0) : Norm(a0 - a1), at = e.CCW ? Norm(a - a0) : Norm(a0 - a);
                    if (at <= sweep)
                    {
                        yield return new[] { e.Centre[0] + r * Math.Cos(a), e.Centre[1] + r * Math.Sin(a), e.Centre[2] };
                    }
                }
            }
        }

        private static double Angle(double[] p, double[] c) => Math.Atan2(p[1] - c[1], p[0] - c[0]);
        private static double Norm(double a) => ((a % (2 * Math.PI)) + 2 * Math.PI) % (2 * Math.PI);

        /// <summary>Turns the path by angle degrees about the axis through (x, y, z) along (ax, ay, az).</summary>
        public void RotateG(double angle, double x, double y, double z, double ax, double ay, double az)
        {
            double len = Math.Sqrt(ax * ax + ay * ay + az * az), t = angle * Math.PI / 180, c = Math.Cos(t), s = Math.Sin(t);
            double[] k = { ax / len, ay / len, az / len };
            double[] Turn(double[] p)
            {
                if (p == null) return null;
                double[] v = { p[0] - x, p[1] - y, p[2] - z };
                double dot = k[0] * v[0] + k[1] * v[1] + k[2] * v[2];
                double[] cross = { k[1] * v[2] - k[2] * v[1], k[2] * v[0] - k[0] * v[2], k[0] * v[1] - k[1] * v[0] };
                return Enumerable.Range(0, 3).Select(i => v[i] * c + cross[i] * s + k[i] * dot * (1 - c) + new[] { x, y, z }[i]).ToArray();
            }
            foreach (PathElement e in Elements)
            {
                e.Start = Turn(e.Start); e.End = Turn(e.End); e.Centre = Turn(e.Centre);
            }
        }

        public void set_Attribute(string name, object value) => attributes[name] = value;
        public object get_Attribute(string name) => attributes.TryGetValue(name, out object v) ? v : null;

        public void MoveToDrawing(Drawing drawing)
        {
            Drawing?.Paths.Remove(this);
            Drawing = drawing;
            drawing.Paths.Add(this);
        }

        public void Delete()
        {
            Drawing?.Paths.Remove(this);
            Drawing = null;
        }

        public Path Copy() => new Path(Drawing, Elements.Select(e => PathElement.Parse(e.ToString())).ToList());
    }

    /// <summary>A 2-D geometry being drawn from its start point; Finish makes it a path of the drawing.</summary>
    public class Geo2D
    {
        private readonly Drawing drawing;
        private readonly List<PathElement> elements = new List<PathElement>();
        private double[] current;

        internal Geo2D(Drawing drawing, double x, double y)
        {
            this.drawing = drawing;
            current = new[] { x, y, 0.0 };
        }

        public void AddLine(double x, double y) => Add(new PathElement { Start = current, End = new[] { x, y, 0.0 } });

        public void AddArcPointCentre(double x, double y, double cx, double cy, bool ccw) =>
            Add(new PathElement { IsArc = true, CCW = ccw, Start = current, End = new[] { x, y, 0.0 }, Centre = new[] { cx, cy, 0.0 } });

        private void Add(PathElement e)
        {
            elements.Add(e);
            current = e.End;
        }

        public Path Finish() => elements.Count == 0 ? null : new Path(drawing, elements);
    }

    public class Paths : IEnumerable<Path>
    {
        private readonly List<Path> items = new List<Path>();
        public int Count => items.Count;
        public void Add(Path path) => items.Add(path);
        public IEnumerator<Path> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The drawing's machining operations; Item is 1-based.</summary>
    public class Operations
    {
        internal List<Operation> All { get; } = new List<Operation>();
        public int Count => All.Count;
        public Operation Item(int index) => All[index - 1];
        public void Add(Operation operation) => All.Add(operation);
    }

    public class Operation
    {
        public Operation(params SubOperation[] subOperations)
        {
            foreach (SubOperation s in subOperations) SubOperations.Add(s);
        }
        public SubOperations SubOperations { get; } = new SubOperations();
    }

    /// <summary>Item is 1-based.</summary>
    public class SubOperations
    {
        private readonly List<SubOperation> items = new List<SubOperation>();
        public int Count => items.Count;
        public SubOperation Item(int index) => items[index - 1];
        public void Add(SubOperation subOperation) => items.Add(subOperation);
    }

    public class SubOperation
    {
        public SubOperation(MillTool tool, double time) { Tool = tool; Time = time; }
        public MillTool Tool { get; }
        /// <summary>Machining time in minutes.</summary>
        public double Time { get; }
    }
}
