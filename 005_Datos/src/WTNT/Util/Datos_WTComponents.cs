/*
 * Declares the enums for component view types, image output formats, ActiveX display modes, DXF
 * view choices and log destinations.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Management;
using System.Drawing;
using System.IO;

using System.Xml.XPath;
using DMSLib;
using Datos.WTNT.Controls;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace Datos.WTNT.Util
{
    public enum WTCompViewType
    {
        /// <summary>
        /// The numbering starts at 1, so default(WTCompViewType), which is 0, matches no named
        /// member.
        /// </summary>
        Bitmap = 0x01,
        DXF1 = 0x02,
        DXF2 = 0x03,
        GroupPic = 0x04
    }

    public enum WTCompOutputFormat
    {
        Jpg = 0x00,
        Png = 0x01
    }

    public enum WTCompActiveXDisplay
    {
        /// <summary>
        /// The values are separate bits, so they can be combined: Zoomed with NoFrame gives 5.
        /// </summary>
        wtcAcitveXDisplay_Zoomed = 0x01,
        wtcActiveXDisplay_Stretched = 0x02,
        wtcActiveXDisplay_NoFrame = 0x04
    }

    public enum DXFViewConfig
    {
        PicDetail,
        PicDraft1,
        PicDraft2
    }

    public enum LogDestination
    {
        Console,
        File,
        RollingFile,
        Stream
    }
}
