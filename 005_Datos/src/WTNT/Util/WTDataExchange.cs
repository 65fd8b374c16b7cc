using Microsoft.Win32;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Reads and writes values in the registry; keyPath is a full key name
    /// ("HKEY_CURRENT_USER\Software\..."). Each key is closed after use, so a later read sees what
    /// another process (such as WT-SetSentinelServer.exe) has written since.
    /// </summary>
    public static class WTDataExchange
    {
        public static object GetRegistry(string keyPath, string name)
        {
            return GetRegistry(keyPath, name, null);
        }

        public static object GetRegistry(string keyPath, string name, object defaultValue)
        {
            using (RegistryKey key = OpenKey(keyPath, false))
                return (key == null ? null : key.GetValue(name, defaultValue)) ?? defaultValue;
        }

        public static void SetRegistry(string keyPath, string name, object value)
        {
            Registry.SetValue(keyPath.TrimEnd('\\'), name, value);
        }

        public static void RemoveRegistryValue(string keyPath, string name)
        {
            using (RegistryKey key = OpenKey(keyPath, true))
            {
                if (key != null)
                    key.DeleteValue(name, false);
            }
        }

        private static RegistryKey OpenKey(string keyPath, bool writable)
        {
            keyPath = keyPath.TrimEnd('\\');
            int sep = keyPath.IndexOf('\\');
            RegistryKey root = RootKey(sep < 0 ? keyPath : keyPath.Substring(0, sep));
            return root.OpenSubKey(sep < 0 ? "" : keyPath.Substring(sep + 1), writable);
        }

        private static RegistryKey RootKey(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "HKEY_LOCAL_MACHINE": return Registry.LocalMachine;
                case "HKEY_CLASSES_ROOT": return Registry.ClassesRoot;
                case "HKEY_USERS": return Registry.Users;
                default: return Registry.CurrentUser;
            }
        }
    }
}
