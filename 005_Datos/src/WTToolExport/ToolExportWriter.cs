using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Datos.ZendaVia.WTEntities;
using WTAlphacamInterface;

namespace Datos.WTToolExport
{
    /// <summary>
    /// Writes the chosen tool assemblies for the Alphacam add-in: the exchange file
    /// OBRETIX-Alphacam-Interface.xml (layout in the add-in's WTAlphacamInterfaceReader, values in the
    /// invariant culture) and one &lt;ID&gt;.dxf per assembly with a drawing, in the add-in's folders.
    /// </summary>
    public class ToolExportWriter
    {
        public const string ExchangeFileName = "OBRETIX-Alphacam-Interface.xml";

        private const string ToolQuery = "SELECT Tools.Nr, Tools.DMC, Tools.CLength, Tools.CRadius, Tools.CArc, Tools.LColl, Tools.CMainArc, " +
            "Tools.Descript, Tools.Design, Tools.MaskNr, Tools.Teeth, Tools.NonMetric, Tools.[T-Number] AS TNumber, Tools.Drawing, " +
            "Classes.Name AS ClassesName FROM Tools LEFT JOIN Classes ON Tools.ClassNr=Classes.Nr WHERE Tools.Nr=@Nr";

        private const string NameGivingPartQuery = "SELECT Parts.NeckDia, Parts.SpinDir FROM ToolParts INNER JOIN Parts ON Parts.ID=ToolParts.PartID " +
            "WHERE ToolParts.ToolNr=@Nr AND Parts.NameGiving ORDER BY ToolParts.Pos";

        private readonly WTDataProvider WTDP;

        public ToolExportWriter(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        /// <summary>The add-in's user data folder: &lt;ApplicationData&gt;/OBRETIX/WTAlphacamInterface.</summary>
        public static string UserDataDirectory =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OBRETIX", "WTAlphacamInterface");

        public static string ExchangeDirectory => Path.Combine(UserDataDirectory, "Exchange");

        public static string UserModelsDirectory => Path.Combine(UserDataDirectory, "UserModels");

        /// <summary>
        /// The tools of a choice: "T" one tool assembly, "L" the tools of a tool list, "M" the tools of a machine.
        /// </summary>
        public List<int> GetToolNrs(string mode, int nr)
        {
            string query;
            switch (mode)
            {
                case "T": query = "SELECT Nr AS ToolNr FROM Tools WHERE Nr=@Nr"; break;
                case "L": query = "SELECT ToolNr FROM ToolList WHERE ToolListNr=@Nr ORDER BY Pos"; break;
                case "M": query = "SELECT Nr AS ToolNr FROM Tools WHERE MachineNr=@Nr ORDER BY Nr"; break;
                default: throw new ArgumentException("Unknown export mode " + mode);
            }
            return Open(query, nr).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ToolNr"])).Distinct().ToList();
        }

        /// <summary>Writes the exchange file and the DXF files of the tools; returns the exchange file's path.</summary>
        public string Write(IEnumerable<int> toolNrs)
        {
            Directory.CreateDirectory(ExchangeDirectory);
            Directory.CreateDirectory(UserModelsDirectory);
            var materials = new XElement("Materials",
                WTDP.OpenDataTable("SELECT Nr, Description FROM MatClasses ORDER BY Nr").Rows.Cast<DataRow>().Select(r =>
                    Fields("Material", ("Nr", r["Nr"]), ("MatClassDesc", r["Description"]))));
            var assemblies = new XElement("ToolAssemblies");
            foreach (int toolNr in toolNrs)
            {
                DataTable tool = Open(ToolQuery, toolNr);
                if (tool.Rows.Count == 0)
                    continue;
                assemblies.Add(Assembly(tool.Rows[0]));
            }
            string file = Path.Combine(ExchangeDirectory, ExchangeFileName);
            new XDocument(new XElement("WTAlphacamInterface", materials, assemblies)).Save(file);
            return file;
        }

        private XElement Assembly(DataRow tool)
        {
            int nr = Convert.ToInt32(tool["Nr"]);
            DataTable parts = Open(NameGivingPartQuery, nr);
            DataRow part = parts.Rows.Count > 0 ? parts.Rows[0] : null;
            double dmc = Number(tool["DMC"]), cLength = Number(tool["CLength"]), cMainArc = Number(tool["CMainArc"]);
            ToolType type = ToolTypeOf(tool, part);
            XElement assembly = Fields("ToolAssembly",
                ("ToolTypeID", (int)type), ("ID", nr), ("Nr", nr), ("Descript", tool["Descript"]),
                ("ConfiguredDescription", ConfiguredDescription(tool)), ("ClassesName", tool["ClassesName"]),
                ("DMC", dmc), ("CLength", cLength), ("LColl", tool["LColl"]), ("CArc", tool["CArc"]),
                ("Da", type == ToolType.TaperFlatEnd ? dmc + 2 * cLength * Math.Tan(cMainArc * Math.PI / 180) : dmc),
                ("CMainArc", cMainArc), ("CRadius", tool["CRadius"]), ("Teeth", tool["Teeth"]),
                ("Sense", part?["SpinDir"]), ("TNumber", tool["TNumber"]), ("NonMetric", tool["NonMetric"]));
            assembly.Add(Fields("PartCutData", ("NeckDia", part?["NeckDia"])));
            var cutData = new ToolCutDataList10(WTDP, nr);
            cutData.Load();
            assembly.Add(new XElement("CutDataSet", cutData.Select(c =>
                Fields("CutData", ("MatNr", c.MatClassNr), ("Vc", c.Vc), ("fz", c.fz), ("S", c.S), ("F", c.F)))));

            byte[] drawing = tool["Drawing"] as byte[];
            if (drawing != null && drawing.Length > 0)
            {
                // The drawing component draws the tool's side view: radius by length, from the axis.
                var comp = new WTComp();
                var view = new ToolViewGeometry { Width = (float)(dmc / 2), Height = (float)cLength };
                comp.set_config_by_view(WTCompViewType.DXF1, view);
                comp.set_bin_data(drawing);
                comp.write_dxf(Path.Combine(UserModelsDirectory, nr + ".dxf"), Path.Combine(Path.GetDirectoryName(WTDP.ServerPath), "WTComp.xml"), view);
            }
            return assembly;
        }

        /// <summary>
        /// The add-in's tool type from the mask's operation type and the cutting geometry: drills (cutting
        /// without teeth), milling tools by their shape (taper angle below 90°, ball radius, corner radius),
        /// other rotating tools as user defined (their profile); the rest is not exported to the CAM (0).
        /// </summary>
        public static ToolType ToolTypeOf(DataRow tool, DataRow namingPart)
        {
            var ops = new Tool { MaskNr = Convert.ToInt16(tool["MaskNr"] is DBNull ? 0 : tool["MaskNr"]) }.GetOperationType();
            double dmc = Number(tool["DMC"]), radius = Number(tool["CRadius"]), taper = Number(tool["CMainArc"]);
            double neck = namingPart == null ? 0 : Number(namingPart["NeckDia"]);
            if ((ops & OperationTypes.CuttingMillingWithTeeth) != 0)
            {
                if (taper > 0 && taper < 90) return ToolType.TaperFlatEnd;
                if (radius > 0 && 2 * radius >= dmc) return neck > 0 && neck < dmc ? ToolType.LollipopBallEnd : ToolType.BallEnd;
                return radius > 0 ? ToolType.BullEnd : ToolType.FlatEnd;
            }
            if ((ops & OperationTypes.Cutting) != 0) return ToolType.Drill;
            return (ops & (OperationTypes.CuttingRotating | OperationTypes.RollMilling)) != 0 ? ToolType.UserDefined : ToolType.Ignore;
        }

        private static string ConfiguredDescription(DataRow tool)
        {
            string descript = tool["Descript"] as string ?? "", design = tool["Design"] as string ?? "";
            return design.Length == 0 ? descript : descript + " " + design;
        }

        private DataTable Open(string query, int nr)
        {
            using (WTDataSet ds = WTDP.OpenDataset(query, new QueryParametersDefinition("@Nr", nr)))
            {
                return ds.GetDefaultTable();
            }
        }

        private static double Number(object value) => value is DBNull || value == null ? 0 : Convert.ToDouble(value);

        /// <summary>One element with a Field per value; null and DBNull give an empty value.</summary>
        public static XElement Fields(string name, params (string name, object value)[] fields) =>
            new XElement(name, fields.Select(f => new XElement("Field", new XAttribute("Name", f.name),
                new XAttribute("Value", f.value is bool b ? (b ? "true" : "false") : Convert.ToString(f.value, CultureInfo.InvariantCulture) ?? ""))));

        private class ToolViewGeometry : IMetafileGeometry
        {
            public float OriginX { get; set; }
            public float OriginY { get; set; }
            public float Width { get; set; }
            public float Height { get; set; }
        }
    }
}
