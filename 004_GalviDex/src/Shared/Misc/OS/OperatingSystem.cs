/*
 * Reads the operating system version from WMI's Win32_OperatingSystem class and splits its dotted
 * Version string into three unsigned numbers, which ToString joins back with dots.
 * CreateSystemInfo returns null instead of throwing when the query fails or the string is not
 * exactly three numeric parts.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;

namespace GalviDex.Shared.Misc.OS
{
    [ComVisible(false)]
    public class OperatingSystem
    {
        public uint Version { get; set; }

        public uint SubVersion { get; set; }

        public uint BuildNumber { get; set; }

        public static OperatingSystem CreateSystemInfo()
        {
            try
            {
                var searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_OperatingSystem");

                uint version = 0;
                uint subVer = 0;
                uint build = 0;

                // Exactly one result row is expected. Zero or several rows are treated as a format
                // error, which the catch below turns into null.
                if (searcher.Get().Count != 1) 
                    throw new FormatException();

                foreach (var queryObj in searcher.Get())
                {
                    // For example "6.1.7601" becomes 6, 1 and 7601. A value with two or four
                    // parts, or with a non-numeric part, throws and so yields null.
                    var split = queryObj["Version"].ToString().Split('.');

                    if (split.Length != 3)
                        throw new FormatException();

                    if (!uint.TryParse(split[0], out version))
                        throw new FormatException();

                    if(!uint.TryParse(split[1], out subVer))
                        throw new FormatException();

                    if (!uint.TryParse(split[2], out build))
                        throw new FormatException();
                }

                return new OperatingSystem
                           {
                               Version = version,
                               SubVersion = subVer,
                               BuildNumber = build
                           };
            }
            catch(Exception)
            {
                return null;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", Version, SubVersion, BuildNumber);
        }
    }
}
