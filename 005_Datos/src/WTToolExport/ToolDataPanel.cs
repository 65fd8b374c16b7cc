using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.WTToolExport
{
    /// <summary>
    /// The Tool Data tab: the current tool's fields in read-only boxes, each filled from the column
    /// named by its DataPropertyName.
    /// </summary>
    public class ToolDataPanel : UserControl
    {
        private const string ToolQuery = "SELECT Tools.Nr, Tools.Descript, Tools.Design, Tools.Sort, Tools.DMC, Tools.CLength, Tools.CRadius, " +
            "Tools.CArc, Tools.LColl, Tools.CMainArc, Tools.Teeth, Tools.[T-Number] AS TNumber, Tools.ToolLife, Tools.NonMetric, " +
            "Classes.Name AS ClassName, Machines.Name AS MachineName " +
            "FROM (Tools LEFT JOIN Classes ON Tools.ClassNr=Classes.Nr) LEFT JOIN Machines ON Tools.MachineNr=Machines.Nr WHERE Tools.Nr=@Nr";

        // caption and column of each box, four to a row
        private static readonly string[,] Fields =
        {
            { "Nr", "Nr" }, { "Descript", "Descript" }, { "Design", "Design" }, { "Sort", "Sort" },
            { "DMC", "DMC" }, { "CLength", "CLength" }, { "CRadius", "CRadius" }, { "CArc", "CArc" },
            { "LColl", "LColl" }, { "CMainArc", "CMainArc" }, { "Teeth", "Teeth" }, { "T-Number", "TNumber" },
            { "ToolLife", "ToolLife" }, { "NonMetric", "NonMetric" }, { "Class", "ClassName" }, { "Machine", "MachineName" }
        };

        public ToolDataPanel()
        {
            InitializeComponent();
        }

        public void LoadData(WTDataProvider wtdp, int toolNr)
        {
            DataTable dt;
            using (WTDataSet ds = wtdp.OpenDataset(ToolQuery, new QueryParametersDefinition("@Nr", toolNr)))
            {
                dt = ds.GetDefaultTable();
            }
            DRDRV row = dt.Rows.Count > 0 ? new DRDRV(dt.Rows[0]) : null;
            foreach (Control c in Controls)
            {
                if (c is RODataBoundTextBox box)
                    box.Text = row == null ? "" : Convert.ToString(row[box.DataPropertyName], CultureInfo.CurrentCulture);
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            for (int i = 0; i < Fields.GetLength(0); i++)
            {
                int x = 8 + (i % 4) * 168, y = 6 + (i / 4) * 32;
                Controls.Add(new Label { Text = Fields[i, 0], Location = new System.Drawing.Point(x, y + 3), Size = new System.Drawing.Size(62, 16), Tag = "/T" });
                Controls.Add(new RODataBoundTextBox
                {
                    Name = "txt" + Fields[i, 1], DataPropertyName = Fields[i, 1], ReadOnly = true, TabStop = false,
                    Location = new System.Drawing.Point(x + 64, y), Size = new System.Drawing.Size(96, 20)
                });
            }
            Name = "ToolDataPanel";
            Size = new System.Drawing.Size(681, 137);
            ResumeLayout(false);
        }
    }
}
