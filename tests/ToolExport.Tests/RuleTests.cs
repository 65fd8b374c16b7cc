using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Datos.WTNT.Forms;
using Datos.WTToolExport;
using Datos.ZendaVia;
using WTAlphacamInterface;
using Xunit;

namespace ToolExport.Tests
{
    public class RuleTests
    {
        public RuleTests()
        {
            Shop.Clean();
            if (WTApplication.WTDP == null) ZendaViaApplication.Initialize("Admin", Shop.Db, "en-US", "WTT", "WTT");
        }

        static string Field(XElement e, string name) => e.Elements("Field").Single(f => (string)f.Attribute("Name") == name).Attribute("Value").Value;

        [Fact]
        public void Export_WritesEveryFieldTheAddInReads_FromToolPartsCutDataAndMaterialClasses()
        {
            var writer = new ToolExportWriter(WTApplication.WTDP);
            Assert.Equal(new[] { 1, 3 }, writer.GetToolNrs("L", 1));
            Assert.Equal(new[] { 1, 2, 3 }, writer.GetToolNrs("M", 1));
            writer.Write(writer.GetToolNrs("L", 1));

            XElement root = XElement.Load(Shop.ExchangeFile);
            Assert.Equal(new[] { "1 Steel up to 500 N/mm2", "2 Aluminium alloys" },
                root.Element("Materials").Elements("Material").Select(m => Field(m, "Nr") + " " + Field(m, "MatClassDesc")));
            XElement mill = root.Element("ToolAssemblies").Elements("ToolAssembly").First();
            Assert.Equal("121|1|1|End mill D10|End mill D10 EM-10|Flat end mill|10|75|30|0|10|90|0|4||1|false",
                string.Join("|", new[] { "ToolTypeID", "ID", "Nr", "Descript", "ConfiguredDescription", "ClassesName", "DMC", "CLength",
                    "LColl", "CArc", "Da", "CMainArc", "CRadius", "Teeth", "Sense", "TNumber", "NonMetric" }.Select(n => Field(mill, n))));
            Assert.Equal("9.5", Field(mill.Element("PartCutData"), "NeckDia"));
            Assert.Equal(new[] { "1 120 0.05 3820 764", "2 400 0.08 12732 4074" }, mill.Element("CutDataSet").Elements("CutData")
                .Select(c => string.Join(" ", new[] { "MatNr", "Vc", "fz", "S", "F" }.Select(n => Field(c, n)))));
            Assert.Equal(new[] { "ID=1 ToolTypeID=121", "ID=3 ToolTypeID=111" }, Shop.Assemblies("ID", "ToolTypeID"));
            // a DXF only from a drawing: tool 1 has one, tool 3 none
            Assert.Equal(new[] { "1.dxf" }, Directory.GetFiles(Shop.UserModels).Select(Path.GetFileName));
            Assert.Contains("LINE", File.ReadAllText(Path.Combine(Shop.UserModels, "1.dxf")));
        }

        [Theory]
        [InlineData(1, 10, 0, 90, 0, ToolType.FlatEnd)]
        [InlineData(1, 10, 0, 5, 0, ToolType.TaperFlatEnd)]
        [InlineData(1, 10, 5, 90, 0, ToolType.BallEnd)]
        [InlineData(1, 10, 5, 90, 6, ToolType.LollipopBallEnd)]
        [InlineData(1, 10, 1, 90, 0, ToolType.BullEnd)]
        [InlineData(5, 8, 0, 118, 0, ToolType.Drill)]
        [InlineData(15, 8, 0, 0, 0, ToolType.Ignore)]
        public void ToolType_FromTheMasksOperationAndTheCuttingGeometry(short mask, double dmc, double radius, double mainArc, double neck, ToolType expected)
        {
            var t = new DataTable();
            foreach (string c in new[] { "MaskNr", "DMC", "CRadius", "CMainArc", "NeckDia" }) t.Columns.Add(c, typeof(double));
            DataRow tool = t.Rows.Add(mask, dmc, radius, mainArc, neck);
            Assert.Equal(expected, ToolExportWriter.ToolTypeOf(tool, neck > 0 ? tool : null));
        }
    }
}
