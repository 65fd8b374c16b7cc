using System;
using System.Runtime.InteropServices;
using System.IO;

namespace GalviDex.Base.COMInterop
{
    /// <summary>
    /// Diese Klasse dient als COMInterface für die nur mit .NEt erzeugte Assembly GalviDex.Base
    /// Zweck der Anwendung:
    ///     COM_WT.
    /// </summary>
    [Guid("4CAAB9E7-8140-4a87-B837-AE7155F92F91")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public class WTLanguageDotNet : WTLanguage, IComInteropWTLanguage
    {
        /// <summary>
        /// Diese Methode holt die Meegspeachen vom einem mit dem .NET dataset geschriebenne Language objekt
        /// um die informationen dann mit diesem COM INTERFACE dann and COM zurückzugeben
        /// </summary>
        public bool Initialize(string dbpath, string user, string appName)
        {
            // Any failure, including a failed database open, is reported as false instead of an
            // exception.
            try
            {
                // Expects the workgroup file system.mdw in the same folder as the database.
                var dbsys = Path.GetDirectoryName(dbpath) + Path.DirectorySeparatorChar.ToString() + "system.mdw";
                base.Initialize(WTDataProvider.GetInstance(dbpath, dbsys,"","",false), appName);

            }
            catch 
            {
                return false;
            }
            return true;
        }
        string [] IComInteropWTLanguage.GetEntry(string application, string obj, string name)
        {
            WTLanguageEntry LEntry = GetEntry(application, obj, name);
            // Returns caption, tooltip and help context id as three strings in this fixed order.
            return new string[] { LEntry.Caption, LEntry.ToolTip, LEntry.HelpContextId.ToString() };
        }
        public string GetMsg(int msgNo)
        {
            return (base.GetMsg(msgNo));
        }
        
    }
}
