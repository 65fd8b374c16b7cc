/*
 * Builds command lines for external tools that are started through AppLauncher. The parameterless
 * LaunchApp starts the tool only when AppFileExists, passing an empty string and true.
 * DXFGeneratorLauncher passes a connection string. The entity launchers pass an optional
 * "/Name:number" switch followed by a "/Path:" switch, and each subclass supplies that name
 * through EntityName. The CmdLine setters discard what is assigned, so the arguments always come
 * from the state set in the constructor.
 */
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    /// <summary>
    /// Classes to launch customer specific exit tools
    /// </summary>

    [ ComVisible( false ) ]
    public class CustomAppLauncher : AppLauncher
    {
        protected CustomAppLauncher( string appPath ) : base( appPath )
        {
        }
        public void LaunchApp()
        {
            if( AppFileExists )
                LaunchApp( "" , true );
        }
    }

    [ ComVisible( false ) ]
    public class DXFGeneratorLauncher : CustomAppLauncher
    {
        private readonly string ConnString;

        public DXFGeneratorLauncher ( string appPath , string connString ) : base( appPath )
        {
            ConnString = connString;
        }

        public override string CmdLine {
            get
            {
                // The connection string is passed unquoted, right after the switch name.
                return "/ConnString:" + ConnString;
            }
            set
            {
            }
        }
    }

    [ ComVisible( false ) ]
    public class CustomEntityAppLauncher : CustomAppLauncher
    {
        protected virtual string EntityName
        {
            get
            {
                // A subclass that does not override EntityName makes CmdLine throw, but only when
                // EntityNr is non-null, because the getter is read only in that case.
                throw new System.NotImplementedException( "EntityName must be defined explicitly" );
            }
        }

        private readonly int? EntityNr;
        private readonly string Path;

        protected CustomEntityAppLauncher( string appPath , int? entityNr = null , string path = null ) : base( appPath )
        {
            EntityNr = entityNr;
            // Only a null path falls back to WTDataPaths.Temp; an empty string is kept as given.
            Path = path ?? WTDataPaths.Temp;
        }

        public override string CmdLine {
            get
            {
                // Example: CustomToolAppLauncher with toolNr 5 and path C:\T gives " /Tool:5
                // /Path:C:\T"; with toolNr null it gives only " /Path:C:\T". The path is not
                // quoted.
                return ( EntityNr == null ? "" : $" /{EntityName}:{EntityNr}" ) + $" /Path:{Path}";
            }
            set
            {
            }
        }
    }

    [ ComVisible( false ) ]
    public class CustomToolAppLauncher : CustomEntityAppLauncher
    {
        protected override string EntityName
        {
            get
            {
                return "Tool";
            }
        }

        public CustomToolAppLauncher( string appPath , int? toolNr , string path = null ) : base( appPath , toolNr , path )
        {
        }
    }

    [ ComVisible( false ) ]
    public class CustomJobAppLauncher : CustomEntityAppLauncher
    {
        protected override string EntityName
        {
            get
            {
                return "Job";
            }
        }

        public CustomJobAppLauncher( string appPath , int? jobID , string path = null ) : base( appPath , jobID , path )
        {
        }
    }

    [ ComVisible( false ) ]
    public class CustomCutDataAppLauncher : CustomEntityAppLauncher
    {
        protected override string EntityName
        {
            get
            {
                return "CutData";
            }
        }

        public CustomCutDataAppLauncher( string appPath , int? CutDataNr , string path = null ) : base( appPath , CutDataNr , path )
        {
        }
    }
}
