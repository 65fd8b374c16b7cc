/*
 * Declares a callback that fills a WTDataBound entity from a DataRow, and a contract for the
 * origin and size of a metafile drawing.
 */
using System.Windows.Forms;
using System.Resources;
using System.Management;
using System.Data;

using System.Xml.XPath;
using DMSLib;
using Datos.WTNT.Controls;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace Datos.WTNT.Util
{
    public delegate void LoadDataRow_Delegate(DataRow dr, WTDataBound entity);
 


    public interface IMetafileGeometry //DXF-Metafile x,y
    {
        float OriginX { get; set; }
        float OriginY { get; set; }
        float Width { get; set; }
        float Height { get; set; }
    }
}
