/*
 * Declares the event-handler delegate for a progressInfo event of a COM component.
 */
namespace AxWTCOMPLib
{
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(true)]
    public delegate void _IWTCompEvents_progressInfoEventHandler(object sender, _IWTCompEvents_progressInfoEvent e);
}
