// Stand-in for the TDM host's tool dialog (TDM2CAMDialog.TDM2CAMToolDialog). TDM itself is not to be had
// here: this plain form does the host's part. It finds the CAM handler object in the assembly of the CAM
// object it is given, hands it that object and the program's configuration, shows the class tree with
// icons and the column lists, and calls the plug-in for its commands.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TDM2CAMDialogInterface;

namespace TDM2CAMDialog
{
    public class TDM2CAMToolDialog : Form
    {
        public readonly ITDM2CAMAccess Access;
        private readonly TextBox _log = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
        private readonly TextBox _toolId = new TextBox { Text = "T0001", Width = 120 };

        public TDM2CAMToolDialog(object camObject)
        {
            Access = Connect(camObject, (ITDM2CAMAccess)Activator.CreateInstance(camObject.GetType().Assembly.GetTypes()
                .First(t => typeof(ITDM2CAMAccess).IsAssignableFrom(t) && !t.IsAbstract)),
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None));
            Text = "TDM tool dialog";
            Width = 640; Height = 480;
            var tree = new TreeView { Dock = DockStyle.Left, Width = 200, ImageList = new ImageList() };
            foreach (var group in Classes(Access))
            {
                var node = tree.Nodes.Add(group.Key);
                foreach (string cls in group.Value)
                {
                    tree.ImageList.Images.Add(cls, ((ITDM2CAMUserInterface)Access).GetClassIcon(cls));
                    node.Nodes.Add(cls, cls, cls, cls);
                }
            }
            tree.ExpandAll();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.Add(_toolId);
            AddButton(buttons, "Create tool", () => Log("CreateCAMTool: " + CreateTool(Access, _toolId.Text, "CAD-" + _toolId.Text)));
            AddButton(buttons, "Feeds && speeds", () => Log(FeedsAndSpeeds(Access)));
            AddButton(buttons, "Tool list", () => Log(ToolList(Access)));
            AddButton(buttons, "Close", Close);
            Controls.Add(_log);
            Controls.Add(tree);
            Controls.Add(buttons);
            Log(Describe(Access));
        }

        private static void AddButton(Control parent, string text, Action action)
        {
            var b = new Button { Text = text, AutoSize = true };
            b.Click += (s, e) => action();
            parent.Controls.Add(b);
        }

        private void Log(string text) => _log.AppendText(text.Replace("\n", Environment.NewLine) + Environment.NewLine);

        /// <summary>What TDM does first: hands the plug-in the CAM object and TDM's configuration.</summary>
        public static ITDM2CAMAccess Connect(object camObject, ITDM2CAMAccess access, Configuration config)
        {
            access.SetCAMObject(ref camObject);
            access.SetConfiguration(ref config);
            return access;
        }

        public static Dictionary<string, List<string>> Classes(ITDM2CAMAccess access)
        {
            var millDrill = new List<string>();
            var turn = new List<string>();
            (access as ITDM2CAMRotationalToolHandler)?.GetListOfMillDrillClasses(ref millDrill);
            (access as ITDM2CAMTurnToolHandler)?.GetListOfTurnClasses(ref turn);
            return new Dictionary<string, List<string>> { { "Mill/Drill", millDrill }, { "Turning", turn } };
        }

        /// <summary>Module names, temp directory, classes with their icon sizes, and the column lists.</summary>
        public static string Describe(ITDM2CAMAccess access)
        {
            string cam = null, cad = null, temp = null;
            access.GetModuleName(ref cam, ref cad);
            access.GetTempDirectory(ref temp);
            var sb = new StringBuilder($"Modules: {cam}, {cad}\nTempDir: {temp}\n");
            foreach (var group in Classes(access))
                foreach (string cls in group.Value)
                {
                    var icon = (access as ITDM2CAMUserInterface)?.GetClassIcon(cls);
                    sb.Append($"Class {group.Key}/{cls}: icon {icon?.Width}x{icon?.Height}\n");
                }
            var millCols = new List<string>();
            var turnCols = new List<string>();
            (access as ITDM2CAMRotationalToolHandler)?.GetMillDrillToolColumns(ref millCols);
            (access as ITDM2CAMTurnToolHandler)?.GetTurnToolColumns(ref turnCols);
            sb.Append("Mill/Drill columns: " + string.Join(", ", millCols) + "\n");
            sb.Append("Turning columns: " + string.Join(", ", turnCols));
            return sb.ToString();
        }

        /// <summary>TDM writes the tool's XML file and solid folder into the temp directory, then hands them over.</summary>
        public static int CreateTool(ITDM2CAMAccess access, string toolId, string cadId)
        {
            string temp = null;
            access.GetTempDirectory(ref temp);
            string xml = Path.Combine(temp, toolId + ".xml");
            string solidDir = Path.Combine(temp, toolId + "_solids");
            Directory.CreateDirectory(solidDir);
            File.WriteAllText(xml, $"<Tool id=\"{toolId}\" cadId=\"{cadId}\" />");
            return access.CreateCAMTool(toolId, cadId, xml, solidDir);
        }

        public static string FeedsAndSpeeds(ITDM2CAMAccess access)
        {
            var fs = (ITDM2CAMFeedsAndSpeedsHandler)access;
            var friends = new List<string>();
            var columns = new List<string>();
            string toolId = null, mat = null, mat2 = null, mat3 = null;
            fs.GetFriendClasses("Mill", ref friends);
            bool inCreation = fs.showFeedsAndSpeedsDialogInToolCreationDialog();
            fs.GetFeedAndSpeedColumns("Mill", "", ref columns);
            fs.GetToolFromOperation(ref toolId);
            fs.GetPartMaterial(ref mat, ref mat2, ref mat3);
            fs.ApplyFeedsAndSpeedsToCAMOperation(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("VC", "120"), new KeyValuePair<string, string>("VF", "800")
            });
            return $"Friend classes: {string.Join(", ", friends)}\nIn tool creation dialog: {inCreation}\n" +
                   $"Columns: {string.Join(", ", columns)}\nTool: {toolId}\nMaterial: {mat}; {mat2}; {mat3}";
        }

        public static string ToolList(ITDM2CAMAccess access)
        {
            var importColumns = new List<string>();
            var columns = new List<string>();
            var ids = new List<string>();
            var numbers = new List<int>();
            var times = new List<double>();
            var program = new StringBuilder();
            ((ITDM2CAMToolListImportHandler)access).GetToolListImportColumns(ref importColumns);
            var list = (ITDM2CAMToolListHandler)access;
            list.GetToolListColumns(ref columns);
            list.GetNCProgramName(ref program);
            list.GetToolsUsedInProgram(ref ids, ref numbers, ref times);
            var sb = new StringBuilder($"Import columns: {string.Join(", ", importColumns)}\nColumns: {string.Join(", ", columns)}\nNC program: {program}\n");
            for (int i = 0; i < ids.Count; i++)
                sb.Append($"{ids[i]} {numbers[i]} {times[i].ToString(System.Globalization.CultureInfo.InvariantCulture)}\n");
            return sb.ToString().TrimEnd();
        }
    }
}
