// The exchange file OBRETIX-Alphacam-Interface.xml, written by OBRETIX-ToolExport.exe into the exchange
// folder (see Utils), one Field per database column, values in the invariant culture (decimal point;
// booleans true/false or a number, non-zero meaning true):
//
//   <WTAlphacamInterface>
//     <Materials>
//       <Material>                              one per material class: Nr, MatClassDesc
//         <Field Name="Nr" Value="3" />
//       </Material>
//     </Materials>
//     <ToolAssemblies>
//       <ToolAssembly>                          one per tool: ToolTypeID, ID (the DXF's name), Nr, Descript,
//         <Field Name="ID" Value="4711" />      ConfiguredDescription, ClassesName, DMC, CLength, LColl, CArc, Da,
//         <PartCutData>                         CMainArc, CRadius, Teeth, Sense, TNumber, NonMetric
//           <Field Name="NeckDia" Value="6" />  the cutting part's fields
//         </PartCutData>
//         <CutDataSet>
//           <CutData>                           one per cut data row: MatNr, Vc, fz, S, F
//             <Field Name="MatNr" Value="3" />
//           </CutData>
//         </CutDataSet>
//       </ToolAssembly>
//     </ToolAssemblies>
//   </WTAlphacamInterface>
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace WTAlphacamInterface.Data
{
    public class WTAlphacamInterfaceReader
    {
        public const string RootName = "WTAlphacamInterface";

        private readonly string filePath;

        public WTAlphacamInterfaceReader(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>Returns false when the file is not an exchange file; throws when it is no XML.</summary>
        public bool Load(out WTAlphacamInterfaceFile file)
        {
            file = null;
            XElement root = XDocument.Load(filePath).Root;
            if (root == null || root.Name.LocalName != RootName)
            {
                return false;
            }

            file = new WTAlphacamInterfaceFile();
            file.Materials.AddRange(root.Elements("Materials").Elements("Material")
                .Select(m => new WTMaterial { DataFields = ReadFields(m) }));
            file.ToolAssemblies.AddRange(root.Elements("ToolAssemblies").Elements("ToolAssembly").Select(a =>
            {
                var assembly = new ToolAssembly { DataFields = ReadFields(a), PartCutDataFields = ReadFields(a.Element("PartCutData")) };
                assembly.CutDataSet.AddRange(a.Elements("CutDataSet").Elements("CutData").Select(c => new CutData { DataFields = ReadFields(c) }));
                return assembly;
            }));
            return true;
        }

        private static Dictionary<string, DataField> ReadFields(XElement parent)
        {
            var fields = new Dictionary<string, DataField>();
            foreach (XElement f in parent?.Elements("Field") ?? Enumerable.Empty<XElement>())
            {
                var field = new DataField((string)f.Attribute("Name") ?? "", (string)f.Attribute("Value"));
                fields[field.Name] = field;
            }
            return fields;
        }
    }

    public class WTAlphacamInterfaceFile
    {
        public List<ToolAssembly> ToolAssemblies { get; } = new List<ToolAssembly>();
        public WTMaterials Materials { get; } = new WTMaterials();
    }

    public class ToolAssembly
    {
        public Dictionary<string, DataField> DataFields { get; set; } = new Dictionary<string, DataField>();
        public Dictionary<string, DataField> PartCutDataFields { get; set; } = new Dictionary<string, DataField>();
        public CutDataSet CutDataSet { get; } = new CutDataSet();
    }

    public class CutDataSet : List<CutData> { }

    public class CutData
    {
        public Dictionary<string, DataField> DataFields { get; set; } = new Dictionary<string, DataField>();
    }

    public class WTMaterials : List<WTMaterial> { }

    public class WTMaterial
    {
        public Dictionary<string, DataField> DataFields { get; set; } = new Dictionary<string, DataField>();
    }
}
