// Stand-in for WT-SetSentinelServer.exe, the elevated helper that the Set Sentinel Server screen
// (Datos.ZendaVia.SetSentinelServer) starts with the new licence server name. It writes the name to
// HKLM\Software\DATOS\LicenseServer, where the screen reads it back; a server name that is replaced
// is kept in #LicenseServer, which the screen shows when the local key or the backup server is chosen.
using System;
using Microsoft.Win32;

static class Program
{
    const string Key = @"HKEY_LOCAL_MACHINE\Software\DATOS";
    const string BackupServerName = "sentinel.example";
    const string NoSentinelServer = "nosentinelserver";

    static int Main(string[] args)
    {
        if (args.Length != 1 || args[0].Trim() == "")
        {
            Console.Error.WriteLine("usage: WT-SetSentinelServer <server name>|" + BackupServerName + "|" + NoSentinelServer);
            return 1;
        }
        string old = Convert.ToString(Registry.GetValue(Key, "LicenseServer", NoSentinelServer) ?? NoSentinelServer);
        if (old != NoSentinelServer && old != BackupServerName)
            Registry.SetValue(Key, "#LicenseServer", old);
        Registry.SetValue(Key, "LicenseServer", args[0].Trim());
        return 0;
    }
}
