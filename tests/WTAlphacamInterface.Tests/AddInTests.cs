using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AlphaCAMMill;
using MWAddIns;
using WTAlphacamInterface;
using WTAlphacamInterface.Commands;
using WTAlphacamInterface.Data;
using Xunit;
using Path = System.IO.Path;

public class AddInTests : IDisposable
{
    readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "wtacam-" + Guid.NewGuid())).FullName;
    readonly App app;
    readonly List<(string text, MessageBoxButtons buttons)> messages = new List<(string, MessageBoxButtons)>();
    DialogResult answer = DialogResult.No;

    // The add-in started as the host starts it, with its user data under a fresh folder (Mono reads
    // the application data folder from XDG_CONFIG_HOME) and message boxes answered here.
    public AddInTests()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
        app = new App("Mill", Path.Combine(root, "Tools"));
        app.MessageBoxHandler = (text, caption, buttons, icon) => { messages.Add((text, buttons)); return buttons == MessageBoxButtons.OK ? DialogResult.OK : answer; };
        AddInsManager.Commands.Clear();
        new AlphacamEvents(app);
        Assert.Equal(new[] { 0 }, app.Frame.StartAddIns());
    }

    public void Dispose() => Directory.Delete(root, true);

    static string Text(int section, int line) => AlphacamEvents.GetAddInText(section, line);
    string UserData => Path.Combine(root, "OBRETIX", "WTAlphacamInterface");
    T Command<T>() => AddInsManager.Commands.OfType<T>().Single();

    static XElement Fields(string name, params (string name, object value)[] fields) =>
        new XElement(name, fields.Select(f => new XElement("Field", new XAttribute("Name", f.name),
            new XAttribute("Value", Convert.ToString(f.value, CultureInfo.InvariantCulture)))));

    static XElement Assembly(int id, ToolType type, params XElement[] cutData)
    {
        XElement a = Fields("ToolAssembly", ("ToolTypeID", (int)type), ("ID", id), ("Nr", "T" + id), ("Descript", type),
            ("ConfiguredDescription", $"{type} D10/50"), ("ClassesName", "Class  " + type), ("DMC", 10.5), ("CLength", 35),
            ("Da", 12), ("CMainArc", 3.5), ("CRadius", 1.5), ("CArc", 118), ("Teeth", 4), ("TNumber", 7), ("NonMetric", "-1"));
        a.Add(Fields("PartCutData", ("NeckDia", 6)), new XElement("CutDataSet", cutData));
        return a;
    }

    static XElement Cut(int matNr, double vc, double fz, double s, double f) =>
        Fields("CutData", ("MatNr", matNr), ("Vc", vc), ("fz", fz), ("S", s), ("F", f));

    // What the export program leaves: the exchange file and a DXF per assembly (tool on layer 0, holder
    // on layer HOLDER); the export program itself is a script that exits 0.
    void Export(params XElement[] assemblies)
    {
        Utils.EnsureUserDataDirectoryExists();
        new XElement("WTAlphacamInterface",
            new XElement("Materials", Fields("Material", ("Nr", 1), ("MatClassDesc", "Wood")), Fields("Material", ("Nr", 2), ("MatClassDesc", "STEEL"))),
            new XElement("ToolAssemblies", assemblies)).Save(Path.Combine(Utils.GetExchangeDirectory(), "OBRETIX-Alphacam-Interface.xml"));
        foreach (XElement a in assemblies)
        {
            File.WriteAllText(Path.Combine(Utils.GetUserModelsDirectory(), a.Elements("Field").First(f => (string)f.Attribute("Name") == "ID").Attribute("Value").Value + ".dxf"),
                "0\nSECTION\n2\nENTITIES\n" +
                "0\nARC\n8\n0\n10\n0\n20\n5\n40\n5\n50\n270\n51\n360\n" +
                "0\nLINE\n8\n0\n10\n5\n20\n50\n11\n5\n21\n5\n" +
                "0\nLINE\n8\nHOLDER\n10\n5\n20\n50\n11\n10\n21\n50\n" +
                "0\nLINE\n8\nHOLDER\n10\n10\n20\n50\n11\n10\n21\n80\n0\nENDSEC\n0\nEOF\n");
        }
        string exe = Path.Combine(Utils.GetAssemblyDirectory(), "OBRETIX-ToolExport.exe");
        File.WriteAllText(exe, "#!/bin/sh\nexit 0\n");
        Process.Start("chmod", $"+x \"{exe}\"").WaitForExit();
    }

    void Config(string mode, bool selectCutData = false, bool backup = false)
    {
        Utils.EnsureUserDataDirectoryExists();
        new XElement("WTAlphacamInterfaceConfig", new XElement("ImportMode", mode), new XElement("SelectCutData", selectCutData),
            new XElement("AutoBackupImportedAssets", backup)).Save(Path.Combine(UserData, WTAlphacamInterfaceConfigFile.FileName));
    }

    string[] SavedTools() => Directory.GetFiles(app.ProjectToolsPath, "*.amt", SearchOption.AllDirectories)
        .Select(f => f.Substring(app.ProjectToolsPath.Length + 1)).OrderBy(f => f).ToArray();

    MillTool Saved(string relative) => app.OpenTool(Path.Combine(app.ProjectToolsPath, relative));

    [Fact]
    public void Start_RegistersMenuItemsAndButtonsNamedFromTheTextFile_PutToolsOnlyWithToolpaths()
    {
        Assert.Equal(new[] { "Get Tools", "Put Tools" }, app.Frame.MenuItems.Select(m => m.Caption));
        Assert.All(app.Frame.MenuItems, m => Assert.Equal("Tool Management", m.Menu));
        Assert.Equal(new[] { Command<GetToolsCommand>().MenuCommandID, Command<PutToolsCommand>().MenuCommandID }, app.Frame.MenuItems.Select(m => m.ID));
        Assert.Equal(new[] { "GetTools.png", "PutTools.png" }, app.Frame.Buttons.Select(b => Path.GetFileName(b.ImageFile)));
        Assert.Equal(app.Frame.MenuItems.Select(m => m.Command), app.Frame.Buttons.Select(b => b.Command));

        Assert.Equal(new[] { true, false }, app.Frame.MenuItems.Select(m => m.Command.IsEnabled));
        app.ActiveDrawing.Operations.Add(new Operation(new SubOperation(app.CreateTool(), 1)));
        Assert.True(app.Frame.MenuItems[1].Command.IsEnabled);
    }

    [Fact]
    public void BothCommandsFromTheMenu_EndWithTheLicenceMessage()
    {
        Export(Assembly(1, ToolType.FlatEnd));
        app.ActiveDrawing.Operations.Add(new Operation(new SubOperation(app.CreateTool(), 1)));
        foreach (var item in app.Frame.MenuItems) item.Command.Fire();
        Assert.Equal(new[] { Text(20, 7), Text(20, 7) }, messages.Select(m => m.text));
        Assert.False(Directory.Exists(app.ProjectToolsPath));
        Assert.False(File.Exists(Path.Combine(Utils.GetExchangeDirectory(), "OBRETIX-Alphacam-List.tls")));
    }

    [Fact]
    public void GetTools_Standard_SavesEveryToolTypeUnderItsClass_SkipsTypeZero_FeedFromTheDrawingsMaterial()
    {
        ToolType[] types = Enum.GetValues(typeof(ToolType)).Cast<ToolType>().ToArray();
        Export(types.Select((t, i) => Assembly(100 + i, t, Cut(1, 100, 0.1, 9000, 600), Cut(2, 80, 0.05, 7000, 400))).ToArray());
        app.ActiveDrawing.Material = new Material("steel");
        Command<GetToolsCommand>().GetTools();

        var expected = types.Where(t => t != ToolType.Ignore).Select(t => $"Class {t}/{t} D1050.amt").OrderBy(f => f).ToArray();
        Assert.Equal(expected, SavedTools());
        Assert.Equal(string.Format(Text(20, 3), 7), messages.Single().text.Split('\n')[0].TrimEnd('\r'));

        var acamTypes = new Dictionary<ToolType, AcamToolType> { [ToolType.UserDefined] = AcamToolType.acamToolUser, [ToolType.Drill] = AcamToolType.acamToolDrill,
            [ToolType.FlatEnd] = AcamToolType.acamToolFlat, [ToolType.TaperFlatEnd] = AcamToolType.acamToolFlat, [ToolType.BallEnd] = AcamToolType.acamToolBallNose,
            [ToolType.LollipopBallEnd] = AcamToolType.acamToolLollipop, [ToolType.BullEnd] = AcamToolType.acamToolCornerRadius };
        foreach (var pair in acamTypes)
        {
            MillTool tool = Saved($"Class {pair.Key}/{pair.Key} D1050.amt");
            Assert.Equal(pair.Value, tool.Type);
            Assert.Equal(0.05f, tool.FeedPerTooth);
            Assert.False(tool.FixedFeedAndSpeed);
            Assert.Equal((7, (short)1, (short)-1, 4, 35f), (tool.Number, tool.Units, tool.Rotation, tool.NumberOfTeeth, tool.MaximumDepth));
            Assert.Equal(2, tool.HolderGeometry.Single().Count);
            Assert.Equal(pair.Key == ToolType.UserDefined ? 2 : 0, tool.Geometry.Count);
            Assert.Equal(pair.Key == ToolType.UserDefined ? 0 : 1, tool.SolidGeometry.Count);
            Assert.Equal((100 + Array.IndexOf(types, pair.Key)).ToString(), tool.get_Attribute("LanriNorID"));
            if (pair.Key != ToolType.UserDefined) Assert.Equal(50f, tool.Length);
        }
        MillTool taper = Saved("Class TaperFlatEnd/TaperFlatEnd D1050.amt");
        Assert.Equal((12f, 10.5f, 3.5f, true), (taper.Diameter, taper.TaperEndDia, taper.TaperAngle, taper.Taper));
        Assert.Equal(6f, Saved("Class LollipopBallEnd/LollipopBallEnd D1050.amt").ShankDiameter);
        Assert.Equal(1.5f, Saved("Class BullEnd/BullEnd D1050.amt").CornerRadius);
        Assert.Equal(118f, Saved("Class Drill/Drill D1050.amt").ConeAngle);
        // the solid's outline is turned up about X and closed along the axis
        var solid = Saved("Class FlatEnd/FlatEnd D1050.amt").SolidGeometry.Single();
        Assert.Equal((4, 50.0, 0.0), (solid.Count, solid.Max(e => Math.Round(e.End[2], 9)), solid.Max(e => Math.Round(e.End[1], 9))));
    }

    [Fact]
    public void GetTools_Alternative_SavesOneToolPerCutDataInVcFolders_WithFixedFeedsAndSpeeds()
    {
        Config("Alternative");
        Export(Assembly(7, ToolType.FlatEnd, Cut(1, 100.12345, 0.1, 9000, 600), Cut(2, 80, 0.05, 7000, 400)),
            Assembly(8, ToolType.Drill, Cut(1, 50, 0.1, 3000, 300)), Assembly(9, ToolType.BallEnd),
            Assembly(10, ToolType.TaperFlatEnd, Cut(1, 90, 0.1, 9000, 600), Cut(2, 60, 0.05, 7000, 400)));
        Command<GetToolsCommand>().GetTools();

        Assert.Equal(new[] { "Class BallEnd/T9 - BallEnd.amt", "Class Drill/Vc=50/T8 - Drill.amt",
            "Class FlatEnd/Vc=100.123/T7 - FlatEnd.amt", "Class FlatEnd/Vc=80/T7 - FlatEnd.amt",
            "Class TaperFlatEnd/Vc=60/T10 - TaperFlatEnd.amt", "Class TaperFlatEnd/Vc=90/T10 - TaperFlatEnd.amt" }, SavedTools());
        // every cut data set gives the taper tool the same diameters: Da main, DMC taper end
        foreach (string vc in new[] { "90", "60" })
        {
            MillTool taper = Saved($"Class TaperFlatEnd/Vc={vc}/T10 - TaperFlatEnd.amt");
            Assert.Equal((12f, 10.5f), (taper.Diameter, taper.TaperEndDia));
        }
        MillTool flat = Saved("Class FlatEnd/Vc=80/T7 - FlatEnd.amt");
        Assert.Equal((true, 400f, 100f, 7000f), (flat.FixedFeedAndSpeed, flat.FixedFeed, flat.FixedDownFeed, flat.FixedSpeed));
        MillTool drill = Saved("Class Drill/Vc=50/T8 - Drill.amt");
        Assert.Equal((0f, 300f, 3000f), (drill.FixedFeed, drill.FixedDownFeed, drill.FixedSpeed));
        MillTool ball = Saved("Class BallEnd/T9 - BallEnd.amt");
        Assert.Equal((false, 0.01f), (ball.FixedFeedAndSpeed, ball.FeedPerTooth));
    }

    [Fact]
    public void GetTools_OneTool_OffersToOpenIt_NoneWarns_AndBackupZipsDxfAndExchangeFile()
    {
        Config("Standard", selectCutData: true, backup: true);
        Export(Assembly(5, ToolType.BullEnd, Cut(2, 80, 0.07, 7000, 400), Cut(1, 100, 0.1, 9000, 600)), Assembly(6, ToolType.Ignore));
        answer = DialogResult.Yes;
        Command<GetToolsCommand>().GetTools();

        Assert.Equal(MessageBoxButtons.YesNo, messages[0].buttons);
        Assert.Contains(Path.Combine("Class BullEnd", "BullEnd D1050"), messages[0].text);
        Assert.EndsWith(Text(20, 5), messages[0].text);
        Assert.Equal(0.07f, app.SelectedTool.FeedPerTooth); // SelectCutData: the first cut data, whatever the material
        string zip = Directory.GetFiles(Path.Combine(UserData, "Backup")).Single();
        Assert.Matches(@"Tool_T5_backup_\d{14}\.zip$", zip);
        using (var archive = ZipFile.OpenRead(zip))
            Assert.Equal(new[] { "5.dxf", "OBRETIX-Alphacam-Interface.xml" }, archive.Entries.Select(e => e.FullName));

        messages.Clear();
        Config("Standard");
        File.Delete(Path.Combine(Utils.GetUserModelsDirectory(), "5.dxf")); // no profile: nothing imported
        Command<GetToolsCommand>().GetTools();
        Assert.Equal(Text(20, 4), messages.Single().text);

        Config("Standard", selectCutData: true);
        Export(Assembly(4, ToolType.FlatEnd)); // no cut data: the tool comes without them
        Command<GetToolsCommand>().GetTools();
        Assert.Equal("4", Saved(Path.Combine("Class FlatEnd", "FlatEnd D1050.amt")).get_Attribute("LanriNorID"));
    }

    [Fact]
    public void PutTools_WritesTheDrawingsToolList_StartsWTMakeList_OrSaysThereAreNoSuchTools()
    {
        var command = Command<PutToolsCommand>();
        MillTool plain = app.CreateTool(), t1 = app.CreateTool(), t2 = app.CreateTool();
        t1.set_Attribute("LanriNorID", "4711");
        t2.set_Attribute("LanriNorID", "42");
        app.ActiveDrawing.Name = "Part 12";
        app.ActiveDrawing.Operations.Add(new Operation(new SubOperation(plain, 3)));
        command.PutTools();
        Assert.Equal(Text(20, 8), messages.Single().text);
        string tls = Path.Combine(Utils.GetExchangeDirectory(), "OBRETIX-Alphacam-List.tls");
        Assert.False(File.Exists(tls));

        app.ActiveDrawing.Operations.Add(new Operation(new SubOperation(t1, 12.346), new SubOperation(plain, 1)));
        app.ActiveDrawing.Operations.Add(new Operation(new SubOperation(t2, 2), new SubOperation(t1, 0.5)));
        command.PutTools();
        XElement list = XElement.Load(tls);
        Assert.Equal("Part 12", (string)list.Attribute("Ident"));
        Assert.Equal(new[] { "4711 12.35", "42 2", "4711 0.5" }, list.Elements("Tool").Select(t => $"{t.Attribute("ID").Value} {t.Attribute("OperatingTime").Value}"));
        Assert.Equal(Text(20, 9), messages.Last().text);
    }

    [Fact]
    public void PutTools_NoSuccessMessageWhenWTMakeListRefusesTheList()
    {
        var tool = app.CreateTool();
        tool.set_Attribute("LanriNorID", "");  // an empty ID makes the list ill-formed
        app.ActiveDrawing.Operations.Add(new Operation(new SubOperation(tool, 1)));
        Command<PutToolsCommand>().PutTools();
        Assert.Empty(messages);
    }
}
