using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ReportDesigner;
using ValriDex;
using ValriDex.Properties;
using Xunit;

public class ReportsFormTests
{
    static readonly string Sample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../002_ValriDex/sample"));

    // A fresh folder holding copies of the sample layout and data.
    static string Dir()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        foreach (string f in Directory.GetFiles(Sample)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        return dir;
    }

    // Runs Program.Main as the program starts; returns what it printed.
    static string Main(params string[] args)
    {
        var output = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(output);
        try { typeof(ReportsForm).Assembly.EntryPoint.Invoke(null, new object[] { args }); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    // Runs the action while a timer answers every dialog it opens: a file dialog with the next path, a
    // message box with the next button text. Returns the message boxes' texts.
    static List<string> Answer(Action action, params string[] answers)
    {
        var queue = new Queue<string>(answers);
        var messages = new List<string>();
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is ReportsForm)).ToList())
                {
                    var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) messages.Add((string)text.GetValue(f));
                    string answer = queue.Dequeue();
                    var buttons = f.Controls.OfType<Button>().ToList();
                    if (text == null)
                    {
                        f.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = answer;
                        buttons.First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                    }
                    else buttons.First(b => b.Text == answer).PerformClick();
                }
            };
            timer.Start();
            action();
        }
        return messages;
    }

    static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));
    static TextBox Layout(Form f) => All(f).OfType<Designer>().Single().Controls.OfType<TextBox>().Single();
    static void Click(Form f, string command) => ((ToolStripMenuItem)f.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == command).PerformClick();

    static ReportsForm Window(string rdl, string xml = "")
    {
        var form = new ReportsForm(false, xml, rdl, "", "", false);
        form.Show();
        return form;
    }

    [Fact]
    public void Batch_ThroughMain_WritesThePdfToTheDestinationAndEnds_TracingTheArguments()
    {
        string dir = Dir(), cwd = Environment.CurrentDirectory;
        Environment.CurrentDirectory = dir;
        try
        {
            string log = Main("/pdfreport", "-xml=tools.xml", "/rdl=tools.rdlx", "/verbose", "out.pdf", "extra.pdf", "/XML=x");
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(dir, "out.pdf")));
            Assert.Contains("ValriDex arguments: exp xml=tools.xml rdl=tools.rdlx verbose dst=out.pdf\n", log.Replace("\r", ""));
            Assert.Contains("ValriDex: PDF written", log);
            Assert.EndsWith("ValriDex Exited" + Environment.NewLine, log);
            Assert.False(File.Exists(Path.Combine(dir, "extra.pdf")));
        }
        finally { Environment.CurrentDirectory = cwd; }
    }

    [Fact]
    public void Batch_DestinationRules_AndAnInvalidLayoutFails()
    {
        string dir = Dir(), cwd = Environment.CurrentDirectory, sub = Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName;
        Environment.CurrentDirectory = dir;
        try
        {
            Assert.True(new ReportsForm(true, "", "tools.rdlx", "", "", false).IsDisposed);
            Assert.True(File.Exists(Path.Combine(dir, Resources.PDFFileName)));
            new ReportsForm(true, "", "tools.rdlx", sub, "", false);
            Assert.True(File.Exists(Path.Combine(sub, Resources.PDFFileName)));
            Assert.Equal(0, Environment.ExitCode);
            Assert.True(new ReportsForm(true, "", "tools.xml", "bad.pdf", "", false).IsDisposed);
            Assert.Equal(1, Environment.ExitCode);
            Assert.False(File.Exists("bad.pdf"));
        }
        finally { Environment.CurrentDirectory = cwd; Environment.ExitCode = 0; }
    }

    [Fact]
    public void Window_ThroughMain_OpensTheLayoutAndExitCloses()
    {
        string dir = Dir(), text = null;
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) => { timer.Stop(); var f = Application.OpenForms.OfType<ReportsForm>().Single(); text = Layout(f).Text; Click(f, Resources.ExitText); };
            timer.Start();
            Main("/rdl=" + Path.Combine(dir, "tools.rdlx"));
        }
        Assert.Contains("<CommandText>/ToolList/Tool</CommandText>", text);
    }

    [Fact]
    public void Design_EditSaveSaveAsNewOpen()
    {
        string dir = Dir(), rdl = Path.Combine(dir, "tools.rdlx"), copy = Path.Combine(dir, "copy.rdlx");
        using (var form = Window(rdl))
        {
            Layout(form).Text = Layout(form).Text.Replace("<Body />", "<Body><!--edited--></Body>");
            Assert.StartsWith("ValriDex - *tools.rdlx", form.Text);
            Click(form, Resources.SaveText);
            Assert.Contains("<!--edited-->", File.ReadAllText(rdl));
            Assert.Equal("ValriDex - tools.rdlx", form.Text);
            Assert.Empty(Answer(() => Click(form, Resources.SaveAsText), copy));
            Assert.Contains("<!--edited-->", File.ReadAllText(copy));
            Assert.Equal("ValriDex - copy.rdlx", form.Text);
            Click(form, Resources.NewText);
            Assert.DoesNotContain("ToolList", Layout(form).Text);
            Assert.Equal("ValriDex - ", form.Text);
            Answer(() => Click(form, Resources.OpenText), copy);
            Assert.Contains("<!--edited-->", Layout(form).Text);
            Assert.Equal("ValriDex - copy.rdlx", form.Text);
        }
    }

    [Fact]
    public void DirtyPrompt_CancelKeeps_NoDiscards_YesSavesBeforeClosing()
    {
        string dir = Dir(), saved = Path.Combine(dir, "new.rdlx");
        var form = Window(Path.Combine(dir, "tools.rdlx"));
        Layout(form).Text = Layout(form).Text.Replace("<Body />", "<Body><!--a--></Body>");
        Assert.Equal(new[] { Resources.ReportDirtyMessage }, Answer(() => Click(form, Resources.NewText), "Cancel"));
        Assert.Contains("<!--a-->", Layout(form).Text);
        Answer(() => Click(form, Resources.NewText), "No");
        Assert.DoesNotContain("<!--a-->", Layout(form).Text);
        Layout(form).Text = Layout(form).Text.Replace("<Body />", "<Body><!--b--></Body>");
        Answer(() => Click(form, Resources.ExitText), "Yes", saved);
        Assert.True(form.IsDisposed);
        Assert.Contains("<!--b-->", File.ReadAllText(saved));
    }

    [Fact]
    public void Preview_ShowsTheRowsOfTheXmlData()
    {
        string dir = Dir(), xml = Path.Combine(dir, "other.xml");
        File.WriteAllText(xml, "<ToolList><Tool Nr=\"7\"><Name>Tap</Name><Diameter>8</Diameter></Tool></ToolList>");
        using (var form = Window(Path.Combine(dir, "tools.rdlx"), xml))
        {
            All(form).OfType<TabControl>().Single().SelectedIndex = 1;
            var rows = ((DataTable)All(form).OfType<Viewer>().Single().DataSource).Rows;
            Assert.Equal(new object[] { "7", "Tap", "8" }, rows.Cast<DataRow>().Single().ItemArray);
        }
    }

    [Fact]
    public void Export_FromThePreview_WritesThePdfAndTellsSo()
    {
        string dir = Dir(), pdf = Path.Combine(dir, "x.pdf");
        using (var form = Window(Path.Combine(dir, "tools.rdlx")))
        {
            var export = ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Resources.ExportText);
            Assert.False(export.Enabled);
            All(form).OfType<TabControl>().Single().SelectedIndex = 1;
            Assert.Equal(new[] { Resources.ExportCompleteString }, Answer(() => Click(form, Resources.ExportText), pdf, "OK"));
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
        }
    }

    [Fact]
    public void InvalidFile_GivesInvalidFileText_AndTheWindowStaysUsable()
    {
        string dir = Dir(), rdl = Path.Combine(dir, "tools.rdlx");
        using (var form = Window(rdl))
        {
            string before = Layout(form).Text;
            Assert.Equal(new[] { Resources.InvalidFileText }, Answer(() => Click(form, Resources.OpenText), Path.Combine(dir, "tools.xml"), "OK"));
            Assert.Equal(before, Layout(form).Text);
            Assert.Equal("ValriDex - tools.rdlx", form.Text);
            Layout(form).Text = "<Report";
            Assert.Equal(new[] { Resources.InvalidFileText }, Answer(() => Click(form, Resources.SaveText), "OK"));
            Assert.False(form.IsDisposed);
        }
        ReportsForm started = null;
        Assert.Equal(new[] { Resources.InvalidFileText }, Answer(() => started = new ReportsForm(false, "", Path.Combine(dir, "tools.xml"), "", "", false), "OK"));
        Assert.StartsWith("<Report>", Layout(started).Text);
        started.Dispose();
    }

    [Fact]
    public void SaveFailure_ShowsTheMessage_AndKeepsTheWindowWithItsEdits()
    {
        string dir = Dir(), rdl = Path.Combine(dir, "tools.rdlx"), missing = Path.Combine(dir, "missing", "copy.rdlx");
        using (var form = Window(rdl))
        {
            Layout(form).Text = Layout(form).Text.Replace("<Body />", "<Body><!--edited--></Body>");
            Assert.Contains("missing", Assert.Single(Answer(() => Click(form, Resources.SaveAsText), missing, "OK")));
            Assert.False(form.IsDisposed);
            Assert.Contains("<!--edited-->", Layout(form).Text);
            Assert.Equal("ValriDex - *tools.rdlx", form.Text);
        }
    }

    [Fact]
    public void ExportWithInvalidXmlData_GivesInvalidFileText_AndKeepsTheWindow()
    {
        string dir = Dir(), pdf = Path.Combine(dir, "x.pdf");
        using (var form = Window(Path.Combine(dir, "tools.rdlx")))
        {
            All(form).OfType<TabControl>().Single().SelectedIndex = 1;
            File.WriteAllText(Path.Combine(dir, "tools.xml"), "<ToolList>");
            Assert.Equal(new[] { Resources.InvalidFileText }, Answer(() => Click(form, Resources.ExportText), pdf, "OK"));
            Assert.False(form.IsDisposed);
            Assert.False(File.Exists(pdf));
        }
    }

    [Fact]
    public void Lang_SetsTheUiCulture()
    {
        CultureInfo ui = Thread.CurrentThread.CurrentUICulture, culture = Thread.CurrentThread.CurrentCulture;
        try
        {
            new ReportsForm(false, "", "", "", "de-DE", false).Dispose();
            Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
            Assert.Equal("de-DE", Resources.Culture.Name);
        }
        finally { Thread.CurrentThread.CurrentUICulture = ui; Thread.CurrentThread.CurrentCulture = culture; Resources.Culture = null; }
    }
}
