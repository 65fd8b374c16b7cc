using System;
using System.IO;
using System.IO.Compression;
using MWAddIns;

namespace WTAlphacamInterface
{
    /// <summary>
    /// Folders and helpers of the add-in.
    ///   add-in        the DLL's folder; OBRETIX-ToolExport.exe, OBRETIX-DXF2GEOApp.exe and WTMakeList.exe sit there
    ///   user data     &lt;ApplicationData&gt;/OBRETIX/WTAlphacamInterface (%APPDATA% on Windows, ~/.config under Mono):
    ///                 the config file WTAlphacamInterface.config.xml and the log
    ///   exchange      &lt;user data&gt;/Exchange: OBRETIX-Alphacam-Interface.xml from the export program, OBRETIX-Alphacam-List.tls
    ///   user models   &lt;user data&gt;/UserModels: &lt;ID&gt;.dxf per tool assembly from the export program
    ///   backup        &lt;user data&gt;/Backup: the zip backups of imported assets
    ///   project tools the host's tool folder of the current project
    /// </summary>
    internal static class Utils
    {
        /// <summary>Asks the host whether the add-in's licence option is licensed.</summary>
        internal static bool IsLicenseValid() =>
            AddInsManager.AlphacamApp.IsOptionLicensed(Constants.ACCustomAccessCode, Constants.NamedOptionName);

        internal static bool IsDebugMode() => Constants.DebugKeepToolGeos;

        internal static string GetAssemblyDirectory() => Path.GetDirectoryName(typeof(Utils).Assembly.Location);

        internal static string GetUserDataDirectory() =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OBRETIX", "WTAlphacamInterface");

        internal static string GetExchangeDirectory() => Path.Combine(GetUserDataDirectory(), "Exchange");
        internal static string GetUserModelsDirectory() => Path.Combine(GetUserDataDirectory(), "UserModels");
        internal static string GetImportedToolFilesBackupDirectory() => Path.Combine(GetUserDataDirectory(), "Backup");
        internal static string GetProjectToolDirectory() => AddInsManager.AlphacamApp.ProjectToolsPath;

        /// <summary>Makes the user data folder and the exchange folders the programs write to.</summary>
        internal static void EnsureUserDataDirectoryExists()
        {
            EnsureDirectoryExists(GetExchangeDirectory());
            EnsureDirectoryExists(GetUserModelsDirectory());
        }

        internal static void EnsureDirectoryExists(string path) => Directory.CreateDirectory(path);

        /// <summary>Writes the files, by their names alone, into a new zip file.</summary>
        internal static void CompressFiles(string zipPath, string[] files)
        {
            using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                foreach (string file in files)
                {
                    zip.CreateEntryFromFile(file, Path.GetFileName(file));
                }
            }
        }
    }
}
