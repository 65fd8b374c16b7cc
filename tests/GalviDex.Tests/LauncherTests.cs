using System.IO;
using Datos.WTNT.Util;
using GalviDex.Base;
using TestSupport;
using Xunit;

namespace GalviDex.Tests
{
    public class LauncherTests : Install
    {
        [Fact]
        public void Experts_StartWithTheSuiteArgumentsAndAreWaitedFor()
        {
            string app = Program("WTE3.exe");
            var expert = new Datos.ZendaVia.WTEntities.Expert(null, 3, "Tool");
            Assert.True(expert.FindFile(Db));
            expert.Run();
            Assert.Equal("/entity:Tool /dbpath:" + Db + " /culture: /user:", Calls(app)[0]);

            int exitCode = new WTExpertAppLauncher(app, "WTExperts.NET").LaunchWTApp("/entity:Part", "Admin", null);
            Assert.Equal(0, exitCode);
            Assert.Equal("/entity:Part /dbpath:" + Path.Combine(Root, "LanriNor.mde") + " /culture:en-US /user:Admin /Instance:WTExperts.NET", Calls(app)[1]);
        }

        [Fact]
        public void DBManager_RelinkUpgradeAndClear()
        {
            string app = Program(Path.Combine("DBManager", "DBManager.exe"));
            string mde = Path.Combine(Root, "LanriNor.mde");
            WTDBManagerAppLauncher.Relink(Db, true, "X.exe");
            Assert.Equal("--source " + Db + " --exec X.exe --log --wt " + mde + " --action relink -q", Calls(app)[0]);
            File.Delete(app + ".args");
            WTDBManagerAppLauncher.Upgrade(false);
            Assert.Equal("--debuglog --wt " + mde + " --action upgrade", Calls(app)[0]);
            File.Delete(app + ".args");
            WTDBManagerAppLauncher.Clear();
            Assert.Equal("--log --wt " + mde + " --action clear -q", Calls(app)[0]);
            Assert.Throws<System.ArgumentException>(() => new WTDBManagerAppLauncher("drop", true));
        }

        [Fact]
        public void Presetting_ReportsTheToolsExitCodeAsItsMessage()
        {
            Program("WTPresettingTool.exe", "WTPresettingTool");
            var boxes = Modal.Run(() => new WTPresettingAppLauncher(7, "Std").LaunchWithErrorRep(), null);
            Assert.Contains(boxes, b => b.Contains("Preset definition\n" + WTDataPaths.PresetDefs + "WTPS-Std.xml\n not found!"));

            Directory.CreateDirectory(WTDataPaths.PresetDefs);
            File.WriteAllText(WTDataPaths.PresetDefs + "WTPS-Std.xml", "<Preset");
            boxes = Modal.Run(() => new WTPresettingAppLauncher(7, "Std").LaunchWithErrorRep(), null);
            Assert.Contains(boxes, b => b.Contains("Preset definition reading error!"));

            File.WriteAllText(WTDataPaths.PresetDefs + "WTPS-Std.xml", "<Preset/>");
            boxes = Modal.Run(() => new WTPresettingAppLauncher(7, "Std").LaunchWithErrorRep(), null);
            Assert.Empty(boxes);
            Assert.Equal("ToolList 7 Preset", File.ReadAllText(Path.Combine(Root, "WTPS-7.txt")).Trim());
        }

        [Fact]
        public void PresettingControls_StayOffWhileTheLicenceRefuses()
        {
            Program("WTPresettingTool.exe", "WTPresettingTool");
            var button = new System.Windows.Forms.Button();
            Assert.False(WTForms.AdjustPresettingControls(Db, new System.Windows.Forms.Control[] { button }));
            Assert.False(button.Enabled);
        }

        [Fact]
        public void ExportShapeAndCustomerTools_GetTheirArguments()
        {
            string export = Program("WTX1.exe");
            new WTExportAppLauncher(export, "Zoller", "/tmp/out").LaunchWTApp("", "", "de-DE");
            Assert.EndsWith("/culture:de-DE /user: /Instance:Zoller /Path:/tmp/out", Calls(export)[0]);

            string shape = Program("WTS1.exe");
            new WTShapeAppLauncher(shape, "Insert", "/tmp/shape").LaunchApp();
            Assert.Equal("/Instance:Insert /Path:/tmp/shape", Calls(shape)[0].Trim());

            string tool = Program("Exit.exe");
            new CustomToolAppLauncher(tool, 12, "/tmp/t").LaunchApp();
            new CustomJobAppLauncher(tool, null, "/tmp/j").LaunchApp();
            new DXFGeneratorLauncher(tool, "Data Source=x").LaunchApp();
            Assert.Equal(new[] { "/Tool:12 /Path:/tmp/t", "/Path:/tmp/j", "/ConnString:Data Source=x" }, Calls(tool).ConvertAll(c => c.Trim()));

            // a missing program is not started
            new WTShapeAppLauncher(Path.Combine(Root, "None.exe"), "Insert", "").LaunchApp();
            Assert.False(File.Exists(Path.Combine(Root, "None.exe.args")));
        }

        [Fact]
        public void GenericLauncher_OpensTheFile()
        {
            string app = Program("Viewer.exe");
            Assert.Equal(0, new GenericAppLauncher(app).LaunchApp("a.dxf"));
            Assert.Equal("a.dxf", Calls(app)[0].Trim());
        }
    }
}
