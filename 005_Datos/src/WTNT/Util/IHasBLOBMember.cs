/*
 * Declares a contract for entities that carry BLOB data: two description names, a size check
 * against a filter, and decisions on which BLOB rows to display.
 */
using System.Windows.Forms;
using System.Resources;
using System.Management;
using System.Data;
using System.Xml.XPath;
using Datos.WTNT.Controls;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace Datos.WTNT.Util
{
    public interface IHasBLOBMember
    {
        string BLOBDescriptionName1 { get; }
        string BLOBDescriptionName2 { get; }

        bool IsBLOBSizeAcceptable(string BLOBName, string filter);
        bool DisplayingOfAllBLOBEntriesRequested();
        bool DisplayOneBLOBEntry(DataRow drow);
    }
}
