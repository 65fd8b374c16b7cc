/*
 * A list of ToolDuplo entities whose constructor only passes the data provider on to
 * WTDataBoundList.
 */
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// List of ToolDuplo
    /// </summary>
    [ComVisible(false)]
    public class ToolDuploList : WTDataBoundList<ToolDuplo>
    {
        public ToolDuploList(WTDataProvider wtdp)
            : base(wtdp)
        {
        }
    }
}
