/*
 * Stores an on/off flag as a DWORD value under a full registry key name, writing 1 to set the flag
 * and 0 to drop it. RegistryDataExchangeFlag uses the same key and value name to store and read
 * values of any type.
 */
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ ComVisible( false ) ]
    public class RegistryFlag
    {
        protected string KeyName;
        protected string ValueName;


        public RegistryFlag( string keyname , string valuename )
        {
            KeyName = keyname;
            ValueName = valuename;
        }


        public virtual void SetFlag()
        {
            Registry.SetValue( KeyName , ValueName , 0x1 , RegistryValueKind.DWord );
        }


        public virtual void DropFlag()
        {
            Registry.SetValue( KeyName , ValueName , 0x0 , RegistryValueKind.DWord );
        }


        public virtual bool FlagExists()
        {
            // A missing value, or a value that is not an int such as a string, reads as 0 and so
            // counts as not set. Any DWORD other than 1 also counts as not set.
            return 0x1 == ( Registry.GetValue( KeyName , ValueName , 0x0 ) as int? ?? 0x0 );
        }
    }


    [ ComVisible( false ) ]
    public class RegistryDataExchangeFlag : RegistryFlag
    {

        public RegistryDataExchangeFlag( string keyname , string valuename ) : base( keyname , valuename )
        {
        }


        public virtual void SetFlagValue( object value )
        {
            // With no kind given, Registry.SetValue infers the registry type from the value's
            // runtime type.
            Registry.SetValue( KeyName , ValueName , value );
        }


        public virtual object GetFlagValue()
        {
            // Returns null when the value is missing; Registry.GetValue also returns null when the
            // key does not exist.
            return Registry.GetValue( KeyName , ValueName , null );
        }
    }
}
