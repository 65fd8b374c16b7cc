using System;
using System.IO;
using System.Xml.Linq;

namespace WTAlphacamInterface.Data
{
    /// <summary>
    /// The add-in's settings, read from WTAlphacamInterface.config.xml in the user data folder; a missing
    /// file, element or unreadable value leaves the default (Standard, false, false):
    ///   &lt;WTAlphacamInterfaceConfig&gt;
    ///     &lt;ImportMode&gt;Standard&lt;/ImportMode&gt;                           Standard or Alternative
    ///     &lt;SelectCutData&gt;false&lt;/SelectCutData&gt;                        true: Standard mode takes the first cut data
    ///     &lt;AutoBackupImportedAssets&gt;false&lt;/AutoBackupImportedAssets&gt;  true: zips each tool's DXF and the exchange file
    ///   &lt;/WTAlphacamInterfaceConfig&gt;
    /// </summary>
    public class WTAlphacamInterfaceConfigFile
    {
        public const string FileName = "WTAlphacamInterface.config.xml";

        public ImportMode ImportMode { get; set; } = ImportMode.Standard;
        public bool SelectCutData { get; set; }
        public bool AutoBackupImportedAssets { get; set; }

        public WTAlphacamInterfaceConfigFile() : this(Path.Combine(Utils.GetUserDataDirectory(), FileName))
        {
        }

        public WTAlphacamInterfaceConfigFile(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }

            XElement root = XDocument.Load(path).Root;
            if (Enum.TryParse((string)root.Element("ImportMode"), true, out ImportMode mode) && Enum.IsDefined(typeof(ImportMode), mode))
            {
                ImportMode = mode;
            }
            if (bool.TryParse((string)root.Element("SelectCutData"), out bool select))
            {
                SelectCutData = select;
            }
            if (bool.TryParse((string)root.Element("AutoBackupImportedAssets"), out bool backup))
            {
                AutoBackupImportedAssets = backup;
            }
        }
    }
}
