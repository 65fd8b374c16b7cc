// Stand-in for the report designer component's design surface and preview viewer, which no registry serves.
// The design surface is the layout's XML in a text box beside a tool box whose data category lists the data
// set's fields; the viewer shows the filled data set as a grid.
using System;
using System.Linq;
using System.Windows.Forms;

namespace ReportDesigner
{
   public class Designer : UserControl
   {
      private readonly TextBox text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, AcceptsTab = true };
      private readonly GroupBox toolBox = new GroupBox { Dock = DockStyle.Left, Width = 160 };
      private readonly ListBox fields = new ListBox { Dock = DockStyle.Fill };
      private bool loading;

      public event EventHandler LayoutChanged;

      public bool IsDirty { get; set; }

      /// <summary>The layout's file; null for a new one.</summary>
      public string FileName { get; set; }

      /// <summary>Caption of the tool box's data category.</summary>
      public string ToolBoxDataCategory { get => toolBox.Text; set => toolBox.Text = value; }

      public Designer()
      {
         toolBox.Controls.Add(fields);
         Controls.Add(text);
         Controls.Add(toolBox);
         text.TextChanged += (s, e) =>
         {
            if (loading) return;
            IsDirty = true;
            LayoutChanged?.Invoke(this, EventArgs.Empty);
         };
      }

      /// <summary>The layout as edited; setting it shows it and clears the dirty flag.</summary>
      public RdlReport Report
      {
         get => RdlReport.Parse(text.Text, FileName);
         set
         {
            loading = true;
            FileName = value.FileName;
            text.Text = value.Layout.ToString();
            fields.Items.Clear();
            fields.Items.AddRange(value.Layout.Descendants().Where(e => e.Name.LocalName == "Field").Select(e => (object)(string)e.Attribute("Name")).ToArray());
            loading = false;
            IsDirty = false;
         }
      }
   }

   public class Viewer : DataGridView
   {
      public Viewer()
      {
         ReadOnly = true;
         AllowUserToAddRows = false;
      }

      public void LoadDocument(RdlReport report) => DataSource = report.GetData();
   }
}
