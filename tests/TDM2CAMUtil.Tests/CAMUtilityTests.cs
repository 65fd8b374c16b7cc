using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TDM2CAMDialog;
using TDM2CAMDialogInterface;
using TDM2CAMUtil;
using TestSupport;
using Xunit;

public class CAMUtilityTests
{
    // TDM's configuration, as the host hands it over, with TempDir set to the given value (null: no key).
    static Configuration Config(string tempDir)
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
        File.WriteAllText(file, "<configuration><appSettings>" +
            (tempDir == null ? "" : $"<add key=\"TempDir\" value=\"{tempDir}\" />") + "</appSettings></configuration>");
        return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
    }

    static (InterfaceImplementation cam, ITDM2CAMAccess access) Host(string tempDir = "")
    {
        var cam = new InterfaceImplementation();
        return (cam, TDM2CAMToolDialog.Connect(cam, new CAMUtility(), Config(tempDir)));
    }

    [Fact]
    public void ShowDialog_OpensTheHostDialogJoinedToTheCamObject()
    {
        var cam = new InterfaceImplementation();
        ITDM2CAMAccess found = null;
        var captions = Modal.Run(cam.ShowDialog, f => { found = (f as TDM2CAMToolDialog)?.Access ?? found; return false; });
        Assert.Contains(captions, c => c.StartsWith("TDM tool dialog: "));
        Assert.IsType<CAMUtility>(found);
        Assert.Same(cam, found.GetCAMObject());
    }

    [Fact]
    public void CreateCAMTool_RaisesMyManagedEventWithTheToolFiles_AndNothingWithoutCamObject()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        var (cam, access) = Host(dir);
        var got = new List<string[]>();
        cam.MyManagedEvent += (t, c, x, s) => got.Add(new[] { t, c, x, s });
        Assert.Equal(0, TDM2CAMToolDialog.CreateTool(access, "T7", "CAD7"));
        Assert.Equal(new[] { "T7", "CAD7", Path.Combine(dir, "T7.xml"), Path.Combine(dir, "T7_solids") }, got.Single());

        Assert.Equal(0, new CAMUtility().CreateCAMTool("T8", "CAD8", "x.xml", dir));
        Assert.Single(got);
    }

    [Theory]
    [InlineData("/some/dir", "/some/dir")]
    [InlineData(null, null)]
    public void GetTempDirectory_ReadsTempDir_ElseSystemTempPath(string setting, string expected)
    {
        string temp = null;
        Host(setting).access.GetTempDirectory(ref temp);
        Assert.Equal(expected ?? Path.GetTempPath(), temp);
    }

    [Fact]
    public void ModuleNamesClassesColumnsAndIcons()
    {
        var access = Host().access;
        string cam = null, cad = null;
        access.GetModuleName(ref cam, ref cad);
        Assert.Equal(("iMEUR", "iCEUR"), (cam, cad));
        var classes = TDM2CAMToolDialog.Classes(access);
        Assert.Equal(new[] { "Mill", "Drill", "Tap" }, classes["Mill/Drill"]);
        Assert.Equal(new[] { "Turning" }, classes["Turning"]);
        string described = TDM2CAMToolDialog.Describe(access);
        Assert.Contains("Mill/Drill columns: Comment, Diameter, ToolNumber, TotalLength", described);
        Assert.Contains("Turning columns: Comment, ToolNumber, TotalLength", described);
        var ui = (ITDM2CAMUserInterface)access;
        Assert.All(classes.SelectMany(c => c.Value).Append("Unknown"), c => Assert.NotNull(ui.GetClassIcon(c)));
    }

    [Fact]
    public void FeedsAndSpeeds_AnswersWithTheFixedValues()
    {
        string text = null;
        var captions = Modal.Run(() => text = TDM2CAMToolDialog.FeedsAndSpeeds(Host().access), null);
        Assert.Contains("Columns: TechIndex, TechStep, Material, SpindleSpeed, FeedRate, CutDepth", text);
        Assert.Contains("Tool: CLGR-D0006-HOLECENTERDRILL", text);
        Assert.Contains("Material: Material not defined; PartMat Info 1; PartMat Info 2", text);
        Assert.Contains("Friend classes: \n", text);
        Assert.Contains(captions, c => c.StartsWith("ITDM2CAMFeedsAndSpeedsHandler::ApplyFeedsAndSpeedsToCAMOperation(): "));
        var friends = new List<string>();
        ((ITDM2CAMFeedsAndSpeedsHandler)new CAMUtility()).GetFriendClasses("xxxxx", ref friends);
        Assert.Equal(new[] { "yyyyy" }, friends);
    }

    [Fact]
    public void ToolList_AnswersWithTheFixedTools()
    {
        string text = null;
        var captions = Modal.Run(() => text = TDM2CAMToolDialog.ToolList(Host().access), null);
        Assert.Contains("Import columns: LISTLISTPOS, TOOLNUMBER, TechIndex", text);
        Assert.Contains("Columns: Comment, ToolNB, ToolCutTime, Diameter, xxx, FluteLength", text);
        Assert.Contains("NC program: My CAM NC Programname", text);
        Assert.Contains("CLGR-D0001-HOLEDRILL 4177 4.177\nMyToolId2 815 4.711\nMyToolId3 4711 0.815", text);
        Assert.Contains(captions, c => c.StartsWith("ITDM2CAMToolListHandler::GetToolsUsedInProgram(): "));
    }
}
