/*
 * Declares the IDispatch event sink interface that COM clients implement.
 */
using System;
using System.Runtime.InteropServices;

namespace TDM2CAMUtil
{
     [Guid("A2E485AD-72B3-4AAD-BFF5-2BE46D7C9E6C"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IManagedEvent
    {
        /// <summary>
        /// Clients bind to this event by dispatch ID 1.
        /// </summary>
        [DispId(1)]
        void MyManagedEvent(
            string sToolId, string sCADId, string XMLFilename, string sSolidDir);
    }
}
