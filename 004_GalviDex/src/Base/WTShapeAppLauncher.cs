using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ ComVisible( false ) ]
    public class WTShapeAppLauncher : WTAppLauncher
    {
        private readonly string TypeName;
        private readonly string ShapePath;


        public WTShapeAppLauncher( string expertFileName , string typeName , string shapePath ) : base( expertFileName )
        {
            TypeName = typeName;
            ShapePath = shapePath;
        }


        public override string CmdLine
        {
            get
            {
                // This replaces the base arguments entirely, so no /dbpath, /culture or /user is
                // passed. The path is quoted; the type name is not.
                return $" /Instance:{TypeName} /Path:\"{ShapePath}\"";
            }
        }


        public void LaunchApp()
        {
            // Does nothing when the program file is missing.
            if( AppFileExists )
                LaunchApp( "" , false );
        }
    }
}
