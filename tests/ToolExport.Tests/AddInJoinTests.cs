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
using Xunit;
using Path = System.IO.Path;

namespace ToolExport.Tests
{
    /// <summary>
    /// The Alphacam add-in as the stand-in Alphacam host loads it, from the host's own output folder: Get Tools (behind
    /// its licence check) runs OBRETIX-ToolExport.exe from beside the add-in, where OK is pressed, and imports what it
    /// exported; Put Tools hands the drawing's tools to WTMakeList, which stores them as a tool list.
    /// </summary>
    public class AddInJoinTests
    {
        static readonly string HostFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "AlphacamHost", "bin", "Debug"));

        [Fact]
        public void GetTools_FromTheHostsFolder_RunsTheProgramAndImportsItsExport_PutTools_StoresTheListThroughWTMakeList()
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

            // the host's folder is its application base, as when AlphacamHost.exe runs
            AppDomain host = AppDomain.CreateDomain("AlphacamHost", null, new AppDomainSetup { ApplicationBase = HostFolder });
            try
            {
                // Mono hands a loaded assembly to a new domain with the references it has bound (here the add-in beside
                // the tests): a copy of this assembly from a folder of its own binds them afresh, from the host's folder
                string copies = Directory.CreateDirectory(Path.Combine(Shop.Root, "driver")).FullName;
                foreach (string file in new[] { "ToolExport.Tests.dll", "xunit.core.dll" })
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(copies, file), true);
                var driver = (HostDriver)host.CreateInstanceFromAndUnwrap(Path.Combine(copies, "ToolExport.Tests.dll"), typeof(HostDriver).FullName);
                Task<bool> ok = Task.Run(() =>
                {
                    bool clicked = false;
                    for (int i = 0; i < 5 && !clicked; i++)  // until the picker has its first row (and takes OK)
                        clicked = X11.Click("OK") && X11.Gone("OK", 2000);
                    if (!clicked)
                        EndChildren();
                    return clicked;
                });
                string result = driver.GetAndPutTools(Path.Combine(Shop.Root, "Tools"));
                Assert.True(ok.Result);
                Assert.Equal("1 10 4 stored", result);
            }
            finally { AppDomain.Unload(host); }
            DataTable list = WTApplication.WTDP.OpenDataTable("SELECT ToolNr, OperatingTime FROM ToolList INNER JOIN ToolLists ON ToolList.ToolListNr=ToolLists.Nr WHERE Ident='Housing 2'");
            Assert.Equal("1 3.5", string.Join(" ", list.Rows[0].ItemArray));
        }

        public class HostDriver : MarshalByRefObject
        {
            /// <summary>
            /// Get Tools, then Put Tools of the tool it saved: the saved tool's ID, diameter and teeth and "stored" when
            /// Put Tools said so; else the messages shown.
            /// </summary>
            public string GetAndPutTools(string toolsPath)
            {
                var messages = new List<string>();
                var app = new App("Mill", toolsPath);
                app.MessageBoxHandler = (text, caption, buttons, icon) => { messages.Add(text); return buttons == MessageBoxButtons.OK ? DialogResult.OK : DialogResult.No; };
                // as the host loads the add-in: the DLL that its descriptor names, beside the host
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                string dll = File.ReadAllLines(Path.Combine(dir, "WTAlphacamInterface.acamaddin")).Single(l => l.StartsWith("DLL=")).Substring(4);
                Type events = Assembly.LoadFrom(Path.Combine(dir, dll)).GetTypes().Single(t => t.Name == "AlphacamEvents");
                Activator.CreateInstance(events, app);
                app.Frame.StartAddIns();
                messages.Clear();
                Invoke("GetTools");
                string saved = Path.Combine(app.ProjectToolsPath, "Flat end mill", "End mill D10 EM-10.amt");
                if (!File.Exists(saved))
                    return string.Join("\n", messages);
                MillTool tool = app.OpenTool(saved);

                app.ActiveDrawing.Name = "Housing 2";
                app.ActiveDrawing.Operations.Add(new Operation(new SubOperation(tool, 3.5)));
                messages.Clear();
                Invoke("PutTools");
                bool stored = messages.SequenceEqual(new[] { (string)events.GetMethod("GetAddInText").Invoke(null, new object[] { 20, 9 }) });
                return $"{tool.get_Attribute("LanriNorID")} {tool.Diameter} {tool.NumberOfTeeth} {(stored ? "stored" : string.Join("\n", messages))}";
            }

            // the steps behind the licence check (the stand-in Alphacam never grants the licence)
            static void Invoke(string name)
            {
                object command = AddInsManager.Commands.Single(c => c.Name == name);
                command.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(command, null);
            }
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
    }
}
