using System;
using System.Collections.Generic;
using System.Linq;
using AlphaCAMMill;
using MWAddIns;

namespace WTAlphacamInterface.Data
{
    /// <summary>
    /// The tool's and the holder's outlines of a .geo file, each chained end to start from its point
    /// lowest on the axis (then nearest the axis), reversing elements drawn the other way round.
    /// </summary>
    public class ToolProfile
    {
        private const double Tolerance = 1e-6;

        public List<GeoElement> Tool { get; }
        public List<GeoElement> Holder { get; }

        public ToolProfile(Geo geo)
        {
            Tool = Chain(geo.Elements.Where(e => e.Part == ToolPart.Tool));
            Holder = Chain(geo.Elements.Where(e => e.Part == ToolPart.Holder));
        }

        private static List<GeoElement> Chain(IEnumerable<GeoElement> elements)
        {
            List<GeoElement> rest = elements.ToList();
            var chain = new List<GeoElement>();
            if (rest.Count == 0)
            {
                return chain;
            }

            // The first element starts at the lowest point; each next one starts where the chain ends, or
            // nearest to it when the outline has a gap.
            double x = double.MaxValue, y = double.MaxValue;
            foreach (GeoElement e in rest)
            {
                foreach (var p in new[] { (e.X1, e.Y1), (e.X2, e.Y2) })
                {
                    if (p.Item2 < y - Tolerance || (Math.Abs(p.Item2 - y) <= Tolerance && p.Item1 < x))
                    {
                        (x, y) = p;
                    }
                }
            }
            while (rest.Count > 0)
            {
                GeoElement next = rest.OrderBy(e => Math.Min(Distance(e.X1, e.Y1, x, y), Distance(e.X2, e.Y2, x, y))).First();
                rest.Remove(next);
                if (Distance(next.X2, next.Y2, x, y) < Distance(next.X1, next.Y1, x, y))
                {
                    next = next.Reversed();
                }
                chain.Add(next);
                (x, y) = (next.X2, next.Y2);
            }
            return chain;
        }

        private static double Distance(double x1, double y1, double x2, double y2) => Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
    }

    /// <summary>Builds a tool profile's outlines as paths of the active drawing.</summary>
    public class ToolProfilePathBuilder
    {
        private readonly ToolProfile profile;

        public ToolProfilePathBuilder(ToolProfile profile)
        {
            this.profile = profile;
        }

        /// <summary>
        /// The tool outline, or null when there is none. A user-defined tool takes it as drawn, as its
        /// cutting geometry; for the other types it is closed along the axis (X = 0) so it can be turned
        /// into the tool's solid.
        /// </summary>
        public Path CreateToolPath(bool isUserDefined) => Build(profile.Tool, !isUserDefined);

        /// <summary>The holder outline as drawn, or null when there is none.</summary>
        public Path CreateToolHolderPath() => Build(profile.Holder, false);

        private static Path Build(List<GeoElement> elements, bool closeOnAxis)
        {
            if (elements.Count == 0)
            {
                return null;
            }

            GeoElement first = elements[0];
            double x = closeOnAxis ? 0 : first.X1, y = first.Y1;
            Geo2D geometry = AddInsManager.AlphacamApp.ActiveDrawing.Create2DGeometry(x, y);
            foreach (GeoElement e in elements)
            {
                if (e.X1 != x || e.Y1 != y)
                {
                    geometry.AddLine(e.X1, e.Y1);
                }
                if (e.Type == ElementType.Arc)
                {
                    geometry.AddArcPointCentre(e.X2, e.Y2, e.CX, e.CY, e.CounterClockwise);
                }
                else
                {
                    geometry.AddLine(e.X2, e.Y2);
                }
                (x, y) = (e.X2, e.Y2);
            }
            if (closeOnAxis)
            {
                if (x != 0)
                {
                    geometry.AddLine(0, y);
                }
                if (y != first.Y1)
                {
                    geometry.AddLine(0, first.Y1);
                }
            }
            return geometry.Finish();
        }
    }
}
