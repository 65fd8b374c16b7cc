// Stand-in for the report designer/renderer component's report object, which no registry serves. It knows
// plain RDL layouts only: the root element Report, one XML data set (its CommandText an XPath over the data
// file, each Field's DataField an XPath relative to a row), and renders that data set as a table to PDF
// through PDFsharp. No layout fidelity: no positions, expressions, grouping or section reports.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace ReportDesigner
{
   public enum ReportKind { Rdl, Page }

   public class RdlReport
   {
      private const string Blank = "<Report><DataSources><DataSource Name=\"XmlData\"><ConnectionProperties><DataProvider>XML</DataProvider>"
         + "<ConnectString>xmldoc=</ConnectString></ConnectionProperties></DataSource></DataSources><DataSets><DataSet Name=\"DataSet1\">"
         + "<Query><DataSourceName>XmlData</DataSourceName><CommandText>/*/*</CommandText></Query><Fields /></DataSet></DataSets><Body /></Report>";

      public XDocument Layout { get; private set; }
      public string FileName { get; set; }
      /// <summary>The XML data file; when not set, the layout's ConnectString "xmldoc=..." names it.</summary>
      public string XmlDataPath { get; set; }

      public bool IsMaster => FileName != null && FileName.EndsWith(".rdlx-master", StringComparison.OrdinalIgnoreCase);
      /// <summary>A layout with ReportSections counts as a page report, any other as an RDL report.</summary>
      public ReportKind Kind => Find(Layout.Root, "ReportSections") != null ? ReportKind.Page : ReportKind.Rdl;

      private RdlReport(XDocument layout, string fileName)
      {
         Layout = layout;
         FileName = fileName;
      }

      public static RdlReport New() => new RdlReport(XDocument.Parse(Blank), null);

      /// <summary>Parses a layout; InvalidDataException when the text is no RDL layout.</summary>
      public static RdlReport Parse(string xml, string fileName)
      {
         XDocument doc;
         try { doc = XDocument.Parse(xml); }
         catch (System.Xml.XmlException e) { throw new InvalidDataException(e.Message, e); }
         if (doc.Root.Name.LocalName != "Report") throw new InvalidDataException("The root element is not Report.");
         return new RdlReport(doc, fileName);
      }

      public static RdlReport Load(string path) => Parse(File.ReadAllText(path), path);

      public void Save(string path)
      {
         Layout.Save(path);
         FileName = path;
      }

      private static XElement Find(XContainer c, string name) => c.Descendants().FirstOrDefault(e => e.Name.LocalName == name);

      /// <summary>The first data set's rows read from the XML data file.</summary>
      public DataTable GetData()
      {
         XElement set = Find(Layout, "DataSet");
         var table = new DataTable(set?.Attribute("Name")?.Value ?? "DataSet1");
         if (set == null) return table;
         var fields = set.Descendants().Where(e => e.Name.LocalName == "Field")
            .Select(f => (name: (string)f.Attribute("Name"), path: Find(f, "DataField")?.Value)).ToList();
         foreach (var f in fields) table.Columns.Add(f.name);
         string file = XmlDataPath;
         if (string.IsNullOrEmpty(file))
         {
            string cs = Find(Layout, "ConnectString")?.Value ?? "";
            file = cs.StartsWith("xmldoc=", StringComparison.OrdinalIgnoreCase) ? cs.Substring(7).Trim() : "";
            if (file.Length > 0 && FileName != null) file = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FileName)), file);
         }
         if (string.IsNullOrEmpty(file)) return table;
         XDocument data = XDocument.Load(file);
         foreach (XElement row in data.XPathSelectElements(Find(set, "CommandText")?.Value ?? "/*/*"))
            table.Rows.Add(fields.Select(f => (object)Value(row, f.path)).ToArray());
         return table;
      }

      private static string Value(XElement row, string path)
      {
         object r = row.XPathEvaluate(string.IsNullOrEmpty(path) ? "." : path);
         object first = r is IEnumerable e && !(r is string) ? e.Cast<object>().FirstOrDefault() : r;
         return first is XAttribute a ? a.Value : first is XElement x ? x.Value : first?.ToString();
      }

      /// <summary>Writes the filled report as a table, one column per field, with page breaks.</summary>
      public void RenderPdf(string path)
      {
         if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new FileFontResolver();
         DataTable table = GetData();
         var pdf = new PdfDocument();
         var font = new XFont("Sans", 9);
         var bold = new XFont("Sans", 9, XFontStyleEx.Bold);
         string title = Path.GetFileNameWithoutExtension(FileName ?? table.TableName);
         pdf.Info.Title = title;
         XGraphics g = null;
         double y = 0, width = 0;
         int n = Math.Max(1, table.Columns.Count);
         foreach (DataRow row in new DataRow[] { null }.Concat(table.Rows.Cast<DataRow>()))
         {
            if (g == null || y > 800)
            {
               g?.Dispose();
               PdfPage page = pdf.AddPage();
               width = page.Width.Point - 80;
               g = XGraphics.FromPdfPage(page);
               g.DrawString(title, new XFont("Sans", 14, XFontStyleEx.Bold), XBrushes.Black, 40, 50);
               y = 80;
               for (int i = 0; i < table.Columns.Count; i++) g.DrawString(table.Columns[i].ColumnName, bold, XBrushes.Black, 40 + i * width / n, y);
               y += 16;
            }
            if (row == null) continue;
            for (int i = 0; i < table.Columns.Count; i++) g.DrawString(row[i].ToString(), font, XBrushes.Black, 40 + i * width / n, y);
            y += 13;
         }
         g.Dispose();
         pdf.Save(path);
      }

      /// <summary>Serves every family from a TrueType file: DejaVu Sans on Linux, Arial on Windows.</summary>
      private class FileFontResolver : IFontResolver
      {
         public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) => new FontResolverInfo(isBold ? "Bold" : "Regular");

         public byte[] GetFont(string faceName)
         {
            bool b = faceName == "Bold";
            string dejavu = "/usr/share/fonts/truetype/dejavu/DejaVuSans" + (b ? "-Bold" : "") + ".ttf";
            string win = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), b ? "arialbd.ttf" : "arial.ttf");
            return File.ReadAllBytes(File.Exists(dejavu) ? dejavu : win);
         }
      }
   }
}
