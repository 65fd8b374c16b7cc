using System.Collections.Generic;
using System.IO;
using System.Linq;
using WTAlphacamInterface;
using WTAlphacamInterface.Data;
using Xunit;

public class RuleTests
{
    static string Temp(string text)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, text);
        return file;
    }

    [Fact]
    public void Fields_AreReadInTheInvariantCulture_AndGiveTheDefaultWhenMissingEmptyOrBad()
    {
        var f = new[] { ("d", "1.5"), ("i", "42"), ("bad", "x,5"), ("empty", ""), ("b1", "-1"), ("b2", "False"), ("b3", "0") }
            .ToDictionary(p => p.Item1, p => new DataField(p.Item1, p.Item2));
        Assert.Equal((1.5, 1.5f, 42), (f.GetDoubleValue("d", 0), f.GetSingleValue("d", 0), f.GetInt32Value("i", 0)));
        Assert.Equal((7.0, 7, 7f, "s"), (f.GetDoubleValue("bad", 7), f.GetInt32Value("d", 7), f.GetSingleValue("missing", 7), f.GetStringValue("empty", "s")));
        Assert.Equal((true, false, false, true), (f.GetBooleanValue("b1", false), f.GetBooleanValue("b2", true), f.GetBooleanValue("b3", true), f.GetBooleanValue("bad", true)));
    }

    [Fact]
    public void Reader_ReadsMaterialsAssembliesAndCutData_AndRefusesAnotherRoot()
    {
        string file = Temp("<WTAlphacamInterface><Materials><Material><Field Name='Nr' Value='2'/></Material></Materials><ToolAssemblies><ToolAssembly>" +
            "<Field Name='ID' Value='9'/><PartCutData><Field Name='NeckDia' Value='6'/></PartCutData>" +
            "<CutDataSet><CutData><Field Name='Vc' Value='80'/></CutData><CutData/></CutDataSet></ToolAssembly></ToolAssemblies></WTAlphacamInterface>");
        Assert.True(new WTAlphacamInterfaceReader(file).Load(out WTAlphacamInterfaceFile read));
        ToolAssembly a = read.ToolAssemblies.Single();
        Assert.Equal((2, 9, 6.0, 2, 80.0), (read.Materials.Single().DataFields.GetInt32Value("Nr", 0), a.DataFields.GetInt32Value("ID", 0),
            a.PartCutDataFields.GetDoubleValue("NeckDia", 0), a.CutDataSet.Count, a.CutDataSet[0].DataFields.GetDoubleValue("Vc", 0)));
        Assert.False(new WTAlphacamInterfaceReader(Temp("<Other/>")).Load(out _));
    }

    [Fact]
    public void Config_DefaultsWhenTheFileOrAValueIsMissingOrBad()
    {
        var missing = new WTAlphacamInterfaceConfigFile(Path.Combine(Path.GetTempPath(), "none.xml"));
        Assert.Equal((ImportMode.Standard, false, false), (missing.ImportMode, missing.SelectCutData, missing.AutoBackupImportedAssets));
        var read = new WTAlphacamInterfaceConfigFile(Temp("<c><ImportMode>alternative</ImportMode><SelectCutData>true</SelectCutData></c>"));
        Assert.Equal((ImportMode.Alternative, true, false), (read.ImportMode, read.SelectCutData, read.AutoBackupImportedAssets));
        var bad = new WTAlphacamInterfaceConfigFile(Temp("<c><ImportMode>7</ImportMode><AutoBackupImportedAssets>yes</AutoBackupImportedAssets></c>"));
        Assert.Equal((ImportMode.Standard, false), (bad.ImportMode, bad.AutoBackupImportedAssets));
    }

    [Fact]
    public void GeoReader_ReadsToolAndHolderElements_NullOnABadFile_ProfileChainsFromTheTip()
    {
        Geo geo = new GeoFileReader().Load(Temp("# t\n0 1 5 50 5 5\n1 1 5 50 10 50\n0 2 0 0 5 5 0 5 1\n"));
        var profile = new ToolProfile(geo);
        Assert.Equal(new[] { (0.0, 0.0, 5.0, 5.0), (5.0, 5.0, 5.0, 50.0) }, profile.Tool.Select(e => (e.X1, e.Y1, e.X2, e.Y2)));
        Assert.Equal(ElementType.Arc, profile.Tool[0].Type);
        Assert.True(profile.Tool[0].CounterClockwise);
        Assert.Equal(ToolPart.Holder, profile.Holder.Single().Part);
        Assert.Null(new GeoFileReader().Load(Temp("0 1 5 x 5 5\n")));
        Assert.Null(new GeoFileReader().Load(Temp("")));
        Assert.Null(new GeoFileReader().Load(Path.Combine(Path.GetTempPath(), "none.geo")));
    }
}
