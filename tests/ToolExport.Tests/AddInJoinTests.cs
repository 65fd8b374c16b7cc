using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using AlphaCAMMill;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using MWAddIns;
using WTAlphacamInterface;
using WTAlphacamInterface.Commands;
using Xunit;
using Path = System.IO.Path;

namespace ToolExport.Tests
{
    /// <summary>
    /// The Alphacam add-in beside the program, started in the stand-in Alphacam: Get Tools (behind its licence
    /// check) runs OBRETIX-ToolExport.exe, where OK is pressed, and imports what it exported; Put Tools hands the
    /// drawing's tools to WTMakeList, which stores them as a tool list.
    /// </summary>
    public class AddInJoinTests
    {
        [Fact]
        public void GetTools_RunsTheProgramAndImportsItsExport_PutTools_StoresTheListThroughWTMakeList()
        {
            Shop.Clean();
            Application.DoEvents();  // the pickers other tests hid leave the screen (Mono sends their unmapping to X here)
            if (WTApplication.WTDP == null) ZendaViaApplication.Initialize("Admin", Shop.Db, "en-US", "WTT", "WTT");
            // the user's saved choices show every tool in the picker; the program reads them at its start
            var sel = AppUserSelections.GetInstance();
            sel.SelMaterialsAll = sel.SelClassesAll = sel.SelMachinesAllT = true;
            sel.SelPreferred = false;
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Datos\LanriNor\Selections\Admin", true))
                key.Flush();  // Mono writes its registry files later otherwise

            var messages = new List<string>();
            var app = new App("Mill", Path.Combine(Shop.Root, "Tools"));
            app.MessageBoxHandler = (text, caption, buttons, icon) => { messages.Add(text); return buttons == MessageBoxButtons.OK ? DialogResult.OK : DialogResult.No; };
            AddInsManager.Commands.Clear();
            new AlphacamEvents(app);
            app.Frame.StartAddIns();
            messages.Clear();

            Task<bool> ok = Task.Run(() =>
            {
                bool clicked = false;
                for (int i = 0; i < 5 && !clicked; i++)  // until the picker has its first row (and takes OK)
                    clicked = X11.Click("OK") && X11.Gone("OK", 2000);
                if (!clicked)
                    EndChildren();
                return clicked;
            });
            Invoke(AddInsManager.Commands.OfType<GetToolsCommand>().Single(), "GetTools");
            Assert.True(ok.Result);
            string saved = Path.Combine(app.ProjectToolsPath, "Flat end mill", "End mill D10 EM-10.amt");
            Assert.True(File.Exists(saved), string.Join("\n", messages));
            MillTool tool = app.OpenTool(saved);
            Assert.Equal(("1", 10f, 4), (tool.get_Attribute("LanriNorID"), tool.Diameter, tool.NumberOfTeeth));

            app.ActiveDrawing.Name = "Housing 2";
            app.ActiveDrawing.Operations.Add(new Operation(new SubOperation(tool, 3.5)));
            messages.Clear();
            Invoke(AddInsManager.Commands.OfType<PutToolsCommand>().Single(), "PutTools");
            Assert.Equal(AlphacamEvents.GetAddInText(20, 9), messages.Single());
            DataTable list = WTApplication.WTDP.OpenDataTable("SELECT ToolNr, OperatingTime FROM ToolList INNER JOIN ToolLists ON ToolList.ToolListNr=ToolLists.Nr WHERE Ident='Housing 2'");
            Assert.Equal("1 3.5", string.Join(" ", list.Rows[0].ItemArray));
        }

        // ends what this process started (the export program) when it cannot be answered
        static void EndChildren()
        {
            int me = Process.GetCurrentProcess().Id;
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    string stat = File.ReadAllText(Path.Combine(dir, "stat"));
                    if (int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]) == me)
                        Process.GetProcessById(int.Parse(Path.GetFileName(dir))).Kill();
                }
                catch (Exception e) when (e is IOException || e is FormatException || e is ArgumentException || e is UnauthorizedAccessException)
                {
                }
            }
        }

        // the steps behind the licence check (the stand-in Alphacam never grants the licence)
        static void Invoke(object command, string method) =>
            command.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(command, null);
    }
}
