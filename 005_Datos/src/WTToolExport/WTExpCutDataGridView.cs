using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;

namespace Datos.WTToolExport
{
    /// <summary>
    /// The cut data of the current tool per material class (Cut Data tab). The designer gives it no
    /// columns, so it makes its own.
    /// </summary>
    public class WTExpCutDataGridView : WTDataGridView
    {
        private const string CutDataQuery = "SELECT MatClasses.DMC, MatClasses.Description, TypeOfCut.TypeOfCut, CutData.Vc, CutData.fz, CutData.S, " +
            "CutData.F, CutData.ap, CutData.ae, CoolentTypes.CoolentName FROM ((CutData LEFT JOIN MatClasses ON CutData.MatClassNr=MatClasses.Nr) " +
            "LEFT JOIN TypeOfCut ON CutData.TypeOfCut=TypeOfCut.Nr) LEFT JOIN CoolentTypes ON CutData.CoolentType=CoolentTypes.Nr " +
            "WHERE CutData.ToolNr=@Nr ORDER BY CutData.Nr";

        public WTExpCutDataGridView()
        {
            foreach (string[] c in new[]
            {
                new[] { "DMC", "Material class" }, new[] { "Description", "Description" }, new[] { "TypeOfCut", "Type of cut" },
                new[] { "Vc", "Vc" }, new[] { "fz", "fz" }, new[] { "S", "S" }, new[] { "F", "F" }, new[] { "ap", "ap" }, new[] { "ae", "ae" },
                new[] { "CoolentName", "Coolant" }
            })
            {
                Columns.Add(new DataGridViewTextBoxColumn { Name = "dgvCutData_" + c[0], DataPropertyName = c[0], HeaderText = c[1], ReadOnly = true });
            }
        }

        public void LoadData(WTDataProvider wtdp, int toolNr)
        {
            using (WTDataSet ds = wtdp.OpenDataset(CutDataQuery, new QueryParametersDefinition("@Nr", toolNr)))
            {
                DataSource = ds.GetDefaultTable();
            }
            Counter = Rows.Count;
        }
    }
}
