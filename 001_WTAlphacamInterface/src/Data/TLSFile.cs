// The tool list OBRETIX-Alphacam-List.tls that PutTools writes and WTMakeList.exe reads:
//   <ToolList Ident="<drawing name>">
//     <Tool ID="4711" OperatingTime="12.35" />   one per sub-operation; time in minutes, decimal point
//   </ToolList>
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace WTAlphacamInterface.Data
{
    public class TLSFile
    {
        public string ToolListsIdent { get; set; }
        public TLSTools Tools { get; set; } = new TLSTools();
    }

    public class TLSTools : List<TLSTool> { }

    public class TLSTool
    {
        public string ID { get; set; }
        public string OperatingTime { get; set; }
    }

    public class TLSFileWriter
    {
        public void Write(TLSFile file, string path)
        {
            new XElement("ToolList", new XAttribute("Ident", file.ToolListsIdent ?? ""),
                file.Tools.Select(t => new XElement("Tool", new XAttribute("ID", t.ID), new XAttribute("OperatingTime", t.OperatingTime))))
                .Save(path);
        }
    }
}
