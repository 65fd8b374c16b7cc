/*
 * Binds static methods to exports of the native DATOSLib library through P/Invoke. Each returns a
 * bool and passes further results through ref int parameters, which carry a value in and back out,
 * so callers must pass initialized variables and read them after the call.
 */
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ComVisible(false)]
    public static class DATOSLib
    {
        [DllImport("DATOSLib", EntryPoint = "CheckApp")]
        public static extern bool CheckApp(int ClientIdentification, int AppCode, int PortType, int PortNr, ref int Rnd1, ref int Rnd2, ref int Check);

        [DllImport("DATOSLib", EntryPoint = "ReleaseApp")]
        public static extern bool ReleaseApp(int ClientIdentification, int AppCode);

        [DllImport("DATOSLib", EntryPoint = "GetSerialNo")]
        public static extern bool GetSerialNo(int ClientIdentification, ref int SerialNo);

        [DllImport("DATOSLib", EntryPoint = "GetVersionInfo")]
        public static extern bool GetVersionInfo(int ClientIdentification, ref int major, ref int minor, ref int rev, ref int driver);

        [DllImport("DATOSLib", EntryPoint = "QueryAppLicenses")]
        public static extern bool QueryAppLicenses(int ClientIdentification, int AppCode, ref int Total, ref int Used);
    }
}
