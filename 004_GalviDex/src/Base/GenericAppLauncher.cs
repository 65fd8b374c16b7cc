/*
 * Launches whatever file path it is given, passing that path unchanged to AppLauncher.
 */
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ ComVisible( false ) ]
    public class GenericAppLauncher : AppLauncher
    {
        public GenericAppLauncher( string associatedFile ) : base( associatedFile )
        {
        }
    }
}
