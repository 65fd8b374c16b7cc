using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using GalviDex.Base;
using GalviDex.Base.COMInterop;
using GalviDex.Base.UI.Components;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Forms;
using TestSupport;
using Xunit;

namespace GalviDex.Tests
{
    public class WindowTests : Install
    {
        class DataForm : WTMasterDataForm, INewDataApplicable
        {
            public string Applied;
            public void ApplyNewData(string newID) { Applied = newID; }
            public void Enable(bool enabled) { EnableControls(enabled); }
            public void DoubleClickHeader() { HeaderDoubleClick(); }
        }

        class MenuForm : WTMenuForm { }

        static Button Button(Control parent, string text) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<Button>().First(b => b.Text == text);

        [Fact]
        public void MasterDataForm_HeaderActionsFollowEnableControlsAndTheHeaderAsksForAnID()
        {
            using (var form = new DataForm { WTLang = new WTLanguage(new WTDataProvider(Db, ""), "OBRETIX") })
            {
                form.Show(Color.SteelBlue);
                Application.DoEvents();
                int saved = 0;
                form.wtMasterDataHeader.SaveButtonClick += (s, e) => saved++;
                form.wtMasterDataHeader.btnSave.PerformClick();
                Assert.Equal(1, saved);
                form.Enable(false);
                Assert.False(form.wtMasterDataHeader.btnSave.Enabled);
                Assert.False(form.wtMasterDataHeader.btnDelete.Enabled);
                Assert.True(form.wtMasterDataHeader.btnNew.Enabled);

                var asked = Modal.Run(form.DoubleClickHeader, f =>
                {
                    f.Controls.OfType<TextBox>().First().Text = "4711";
                    Button(f, "OK").PerformClick();
                    return true;
                });
                Assert.StartsWith("LanriNor: Enter ID", asked.Single());
                Assert.Equal("4711", form.Applied);
            }
        }

        [Fact]
        public void ChildForm_OpensInTheWindows7StyleToo()
        {
            WTChildForm.Style = false;
            try
            {
                using (var form = new DataForm())
                {
                    form.Show();
                    Application.DoEvents();
                    Assert.Empty(form.Controls.OfType<Titlebar>());
                }
            }
            finally
            {
                WTChildForm.Style = true;
            }
        }

        [Fact]
        public void MenuForm_ShowsTheWindowsUser()
        {
            using (var form = new MenuForm())
            {
                form.Show();
                Application.DoEvents();
                var labels = form.WTViewContainer.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Select(c => c.Text);
                Assert.Contains(System.Security.Principal.WindowsIdentity.GetCurrent().Name, labels);
            }
        }

        [Fact]
        public void TextBoxesAndTitlebar_PaintAndDragUnderMono()
        {
            Exception thrown = null;
            ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
            Application.ThreadException += handler;
            try
            {
                using (var form = new DataForm())
                {
                    var box = new BGIntTextBox { Dock = DockStyle.Top };
                    form.WTViewContainer.Controls.Add(box);
                    form.Show();
                    box.Refresh();
                    Application.DoEvents();
                    var caption = form.Controls.OfType<Titlebar>().Single().Controls.Cast<Control>().First(c => c is Label);
                    caption.GetType().GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(caption, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                    Application.DoEvents();
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Null(thrown);
        }

        [Fact]
        public void RibbonMenuDividerAndTabs_LayOutPaintAndReport()
        {
            Exception thrown = null;
            ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
            Application.ThreadException += handler;
            try
            {
                using (var form = new DataForm())
                {
                    var ribbon = new RibbonPanel { Text = "Data", Dock = DockStyle.Left };
                    ribbon.ControlsContainer.AutoSize = true;
                    int clicks = 0;
                    var save = new IconButton { Text = "Save", Image = new Bitmap(24, 24) };
                    save.Click += (s, e) => clicks++;
                    ribbon.ControlsContainer.Controls.Add(save);
                    int oneButton = ribbon.ControlsContainer.Width;
                    ribbon.ControlsContainer.Controls.Add(new IconButton { Text = "Print", Image = new Bitmap(24, 24) });
                    Assert.True(ribbon.ControlsContainer.Width > oneButton);
                    ribbon.ControlsContainer.NumberOfAllowedRows = 2;

                    string opened = null;
                    var menu = new SettingsMenu { Text = "Settings", Dock = DockStyle.Right };
                    Label paths = menu.AddLabel("Paths", "lblPaths", (s, e) => opened = ((Label)s).Name);

                    var divider = new ColoredDivider { Dock = DockStyle.Bottom };
                    int changes = 0;
                    divider.ColorChanged += (s, e) => changes++;
                    divider.Color = Color.Orange;

                    var tabs = new FlatTabControl { Dock = DockStyle.Fill };
                    tabs.TabPages.Add("Tool");
                    tabs.TabPages.Add("Parts");
                    tabs.SetTabHeaderColor(1, Color.Orange);

                    form.WTViewContainer.Controls.AddRange(new Control[] { tabs, ribbon, menu, divider });
                    form.Show();
                    form.Refresh();
                    Application.DoEvents();

                    save.Controls[0].GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(save.Controls[0], new object[] { EventArgs.Empty });
                    paths.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(paths, new object[] { EventArgs.Empty });
                    Assert.Equal(1, clicks);
                    Assert.Equal("lblPaths", opened);
                    Assert.Equal(1, changes);
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Null(thrown);
        }

        [Fact]
        public void ValidatingBoxes_ReadTheirValueAndColourAnError()
        {
            var box = new BGIntTextBox { Text = "12" };
            box.Validate();
            Assert.Equal(12, box.GetValue());
            Color normal = box.BackColor;
            box.Text = "12x";
            Assert.IsAssignableFrom<Exception>(box.Validate());
            Assert.Equal(WTTextBox.ErrorColor, box.BackColor);
            box.Text = "13";
            box.Validate();
            Assert.Equal(normal, box.BackColor);

            var percent = new BGPercentTextBox { Text = "25" };
            Assert.Equal(0.25f, (float)percent.Validate(), 3);
            var time = new BGTimeSpanTextBox { Text = "1:30" };
            Assert.Equal(TimeSpan.FromSeconds(90), time.Validate());
        }

        [Fact]
        public void ProgressForm_StepsAndCancels()
        {
            using (var progress = new DetailedProgressFormIndicator(null, true))
            {
                bool cancelled = false;
                progress.Cancelled += (s, e) => cancelled = true;
                progress.Init(0, 10, 1, 0);
                progress.Show();
                progress.PerformStep(3);
                progress.SetText("Step");
                Form form = Application.OpenForms.OfType<ProgressIndicatorForm>().Single();
                Assert.Equal(3, ((ProgressIndicatorForm)form).prb_Process.Value);
                Assert.Equal("Step", form.Text);
                Button(form, "Cancel").PerformClick();
                Assert.True(cancelled);
                progress.Hide();
            }
            var watch = System.Diagnostics.Stopwatch.StartNew();
            new TimerProgressIndicator(400).Show();  // a modal wait that ends by itself
            Assert.InRange(watch.ElapsedMilliseconds, 300, 5000);
        }

        [Fact]
        public void ExceptionHandler_AsksAndShowsTheDetailsOnYes()
        {
            TempSettings.GetInstance().WTIsReady = true;
            int box = 0;
            var seen = Modal.Run(() => new WTAppExceptionHandler("The program failed.").ProcessException(new InvalidOperationException("boom")),
                f => { if (box++ == 0) Button(f, "Yes").PerformClick(); else Button(f, "OK").PerformClick(); return true; });
            Assert.Equal(2, seen.Count);
            Assert.Contains("The program failed.\n\nboom\n\nDo you want to see further Information?", seen[0]);
            Assert.StartsWith("Detailed Error:", seen[1]);
            Assert.Contains("System.InvalidOperationException: boom", seen[1]);
        }

        [Fact]
        public void RegistryFlags_SetDropAndCarryAValue()
        {
            string key = WTConst.LanriNor_RegistryRoot + "\\Flags";
            var flag = new RegistryFlag(key, "Busy");
            flag.SetFlag();
            Assert.True(new RegistryFlag(key, "Busy").FlagExists());
            flag.DropFlag();
            Assert.False(flag.FlagExists());
            var exchange = new RegistryDataExchangeFlag(key, "ToolNr");
            exchange.SetFlagValue("17");
            Assert.Equal("17", new RegistryDataExchangeFlag(key, "ToolNr").GetFlagValue());
        }

        [Fact]
        public void TranslationService_GivesMessagesAndEntriesThroughItsInterface()
        {
            var service = new WTLanguageDotNet();
            Datos.WTNT.Util.COMInterop.IComInteropWTLanguage com = service;
            Assert.True(com.Initialize(Db, "", "WTT"));
            Assert.Equal("Record not found", com.GetMsg(90));
            Assert.Equal(new[] { "Tool management", "", "0" }, com.GetEntry("WTT", "App", "Name"));
            // it fails to start on no database or on another file
            Assert.False(new WTLanguageDotNet().Initialize(System.IO.Path.Combine(Root, "none.mdb"), "", "WTT"));
            System.IO.File.WriteAllText(System.IO.Path.Combine(Root, "notes.mdb"), "not a database");
            Assert.False(new WTLanguageDotNet().Initialize(System.IO.Path.Combine(Root, "notes.mdb"), "", "WTT"));
        }
    }
}
