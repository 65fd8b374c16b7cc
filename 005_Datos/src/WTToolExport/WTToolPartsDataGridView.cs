using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;

namespace Datos.WTToolExport
{
    /// <summary>
    /// The parts of the current tool in their assembly order (Tool Data tab); the columns are the
    /// designer's (Nbr, UNr, Descript, Design, MID, L, D).
    /// </summary>
    public class WTToolPartsDataGridView : WTDataGridView
    {
        private const string PartsQuery = "SELECT ToolParts.Nbr, Parts.UNr, Parts.Descript, Parts.Design, Parts.MID, Parts.CLength AS L, Parts.DMC AS D " +
            "FROM ToolParts INNER JOIN Parts ON Parts.ID=ToolParts.PartID WHERE ToolParts.ToolNr=@Nr ORDER BY ToolParts.Pos";

        public void LoadData(WTDataProvider wtdp, int toolNr)
        {
            using (WTDataSet ds = wtdp.OpenDataset(PartsQuery, new QueryParametersDefinition("@Nr", toolNr)))
            {
                DataSource = ds.GetDefaultTable();
            }
            Counter = Rows.Count;
        }
    }
}
