// Stand-in for Alphacam's mill tool (AlphaCAMMill interop). SaveAs writes the tool's properties,
// attributes and geometry to a small XML file, which OpenTool reads back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AlphaCAMMill
{
    public enum AcamToolType { acamToolFlat, acamToolBallNose, acamToolCornerRadius, acamToolDrill, acamToolLollipop, acamToolUser }

    public class MillTool
    {
        private readonly App app;
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        internal MillTool(App app) { this.app = app; }

        public string FileName { get; private set; }
        public AcamToolType Type { get; set; }
        public int Number { get; set; }
        public short Units { get; set; }
        public short Rotation { get; set; }
        public bool FixedFeedAndSpeed { get; set; }
        public float FixedFeed { get; set; }
        public float FixedDownFeed { get; set; }
        public float FixedSpeed { get; set; }
        public float FeedPerTooth { get; set; }
        public float Diameter { get; set; }
        public float Length { get; set; }
        public float MaximumDepth { get; set; }
        public float ConeAngle { get; set; }
        public bool Taper { get; set; }
        public float TaperAngle { get; set; }
        public float TaperEndDia { get; set; }
        public float ShankDiameter { get; set; }
        public float CornerRadius { get; set; }
        public int NumberOfTeeth { get; set; }

        /// <summary>The user-defined cutting outline.</summary>
        public List<PathElement> Geometry { get; private set; } = new List<PathElement>();
        /// <summary>The outlines of the solid (paths of the drawing given to SetSolidGeometry).</summary>
        public List<List<PathElement>> SolidGeometry { get; private set; } = new List<List<PathElement>>();
        public List<List<PathElement>> HolderGeometry { get; private set; } = new List<List<PathElement>>();

        public void set_Attribute(string name, object value) => attributes[name] = value;
        public object get_Attribute(string name) => attributes.TryGetValue(name, out object v) ? v : null;

        public void SetGeometry(Path path) => Geometry = path == null ? new List<PathElement>() : path.Elements.ToList();
        public void SetSolidGeometry(Drawing drawing) => SolidGeometry = drawing.Paths.Select(p => p.Elements.ToList()).ToList();
        public void SetHolderGeometry(Paths paths) => HolderGeometry = paths.Select(p => p.Elements.ToList()).ToList();

        /// <summary>Asks the user to confirm the tool, as Alphacam's tool box does.</summary>
        public bool UserConfirm() =>
            app.ShowMessage($"Use tool {FileName}?", "Select Tool", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

        public void Select() => app.SelectedTool = this;

        private static IEnumerable<System.Reflection.PropertyInfo> Values =>
            typeof(MillTool).GetProperties().Where(p => p.CanWrite && p.GetSetMethod() != null && p.Name != nameof(FileName));

        private static XElement Outline(string name, IEnumerable<PathElement> elements) =>
            new XElement(name, elements.Select(e => new XElement("Element", e.ToString())));

        public void SaveAs(string fileName)
        {
            var root = new XElement("Tool",
                Values.Select(p => new XAttribute(p.Name, Convert.ToString(p.GetValue(this), CultureInfo.InvariantCulture))),
                attributes.Select(a => new XElement("Attribute", new XAttribute("Name", a.Key), new XAttribute("Type", a.Value.GetType().FullName),
                    new XAttribute("Value", Convert.ToString(a.Value, CultureInfo.InvariantCulture)))),
                Outline("Geometry", Geometry),
                SolidGeometry.Select(p => Outline("Solid", p)),
                HolderGeometry.Select(p => Outline("Holder", p)));
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName)));
            root.Save(fileName);
            FileName = fileName;
        }

        internal static MillTool Load(App app, string fileName)
        {
            XElement root = XElement.Load(fileName);
            var tool = new MillTool(app) { FileName = fileName };
            foreach (var p in Values)
            {
                string v = (string)root.Attribute(p.Name);
                p.SetValue(tool, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, v) : Convert.ChangeType(v, p.PropertyType, CultureInfo.InvariantCulture));
            }
            foreach (XElement a in root.Elements("Attribute"))
            {
                tool.attributes[(string)a.Attribute("Name")] = Convert.ChangeType((string)a.Attribute("Value"), System.Type.GetType((string)a.Attribute("Type")), CultureInfo.InvariantCulture);
            }
            List<PathElement> Read(XElement outline) => outline.Elements("Element").Select(e => PathElement.Parse(e.Value)).ToList();
            tool.Geometry = Read(root.Element("Geometry"));
            tool.SolidGeometry = root.Elements("Solid").Select(Read).ToList();
            tool.HolderGeometry = root.Elements("Holder").Select(Read).ToList();
            return tool;
        }
    }
}
