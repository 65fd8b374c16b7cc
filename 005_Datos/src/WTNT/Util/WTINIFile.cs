using System;
using System.Collections.Generic;
using System.IO;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// A plain INI file (WTCFG.INI): "key=value" lines, sections and ';' comments ignored; the
    /// first value of a key wins.
    /// </summary>
    public class WTINIFile
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public WTINIFile(string path)
        {
            FilePath = path;
            if (!File.Exists(path))
                return;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith(";") || line.StartsWith("[") || eq <= 0)
                    continue;
                string key = line.Substring(0, eq).Trim();
                if (!values.ContainsKey(key))
                    values[key] = line.Substring(eq + 1).Trim();
            }
        }

        public string FilePath { get; private set; }

        /// <summary>
        /// The value, "" when the key is absent.
        /// </summary>
        public string ReadValue(string key)
        {
            return ReadValue(key, "");
        }

        public string ReadValue(string key, string defaultValue)
        {
            string v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }
    }

    public static class WTINIFileFactory
    {
        /// <param name="mustExist">throw WTINIFileException when the file is missing</param>
        public static WTINIFile GetWTINIFile(string path, bool mustExist)
        {
            if (mustExist && !File.Exists(path))
                throw new WTINIFileException("INI file not found: " + path);
            return new WTINIFile(path);
        }
    }
}
