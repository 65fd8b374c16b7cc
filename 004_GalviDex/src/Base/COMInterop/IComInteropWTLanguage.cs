/*
 * Declares the language lookup contract: Initialize with a database path, user and application;
 * GetMsg and GetEntry return text.
 */
using System.Runtime.InteropServices;

namespace GalviDex.Base.COMInterop
{
    [Guid("E8230165-59DA-490f-ABEF-CEE5F4D18DDC")]
    [ComVisible(false)]
    public interface IComInteropWTLanguage
    {
        bool Initialize(string dbpath, string user, string appName);
        string GetMsg(int msgNo);
        string[] GetEntry(string application, string obj, string name);
    }
}
