/*
 * Extends the WTExpertAppLauncher command line by appending a quoted /Path: switch holding the
 * export path after whatever the base class produces.
 */
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ ComVisible( false ) ]
    public class WTExportAppLauncher : WTExpertAppLauncher
    {
        private readonly string ExportPath;


        public WTExportAppLauncher( string appPath , string typeName , string exportPath ) : base( appPath , typeName )
        {
            ExportPath = exportPath;
        }


        public override string CmdLine
        {
            get
            {
                return base.CmdLine + $" /Path:\"{ExportPath}\"";
            }
        }
    }
}
