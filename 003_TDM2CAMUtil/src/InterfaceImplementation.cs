/*
 * Implements the COM class that opens the tool dialog and raises the tool event to subscribers.
 * ComSourceInterfaces exposes MyManagedEvent to COM clients through IManagedEvent, and
 * CAMUtility.CreateCAMTool triggers it through FireEvents.
 */
using System;
using TDM2CAMUtil;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using TDM2CAMDialog;

namespace TDM2CAMUtil
{
    [Guid("82B7974A-7958-4C37-AC86-4202C362D590"),
   ComSourceInterfaces(typeof(IManagedEvent))]
    public class InterfaceImplementation : IManagedInterface
    {
        public void ShowDialog()
        {

            TDM2CAMToolDialog toolEditor = new TDM2CAMToolDialog(this);

            toolEditor.ShowDialog();
        }


        [System.Runtime.InteropServices.ComVisible(false)]
        public delegate void MyEventDelegate(
            string sToolId, string sCADId, string XMLFilename, string sSolidDir);
        public event MyEventDelegate MyManagedEvent;

        public void FireEvents(string sToolId, string sCADId, string XMLFilename, string sSolidDir)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (MyManagedEvent != null)
            {
                MyManagedEvent(sToolId, sCADId, XMLFilename, sSolidDir);
            }
        }
    }
}
