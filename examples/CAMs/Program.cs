using System;
using System.IO;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using GalviDex.Base;
using GalviDex.Base.UI.Components;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Forms;
using GalviDex.Platform.WTEntities;

namespace Examples.CAMs
{
    /// <summary>
    /// An example program of the 004 library (GalviDex, compiled into Datos), doing a suite program's part:
    ///   CAMs.exe /dbpath:"path" /culture:xx-XX /user:name   (without /dbpath WTData.mdb in the current folder)
    /// It logs on as the other starts do, installs 004's global exception handler and opens one window on 004's
    /// WTMasterDataForm over the CAMs. Exit code 0 closed, 1 log-on cancelled, 2 the start failed.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            var handler = new WTAppExceptionHandler("The CAMs program has failed.");
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += handler.OnUIThreadException;
            AppDomain.CurrentDomain.UnhandledException += handler.OnNonUIThreadException;
            try
            {
                var appArgs = new WTAppArguments(args);
                if (appArgs.dbpath.Length == 0)
                    appArgs.dbpath = Path.GetFullPath("WTData.mdb");
                ZendaViaApplication.Initialize(appArgs, "WTT", "WTT");
            }
            catch (WTUserAbortException)
            {
                return 1;
            }
            catch (Exception e)
            {
                handler.ProcessException(e);
                return 2;
            }
            Application.Run(new CAMsForm(WTApplication.WTDP, WTApplication.WTLang));
            return 0;
        }
    }

    /// <summary>
    /// The CAMs on the master-data window: the ribbon's New, Save and Delete change the CAMs table, previous and
    /// next walk the list, the header's double-click takes an ID (INewDataApplicable); the settings menu starts
    /// DB Manager through 004's launcher.
    /// </summary>
    public class CAMsForm : WTMasterDataForm, INewDataApplicable
    {
        private readonly CAMsList cams;
        private readonly BindingSource source = new BindingSource();

        public CAMsForm(WTDataProvider wtdp, WTLanguage wtlang)
        {
            Initialize(wtdp, wtlang);
            Text = "CAMs";
            cams = new CAMsList(wtdp);
            cams.Load();
            source.DataSource = cams;
            source.AddingNew += (s, e) => e.NewObject = new CAM(wtdp);

            var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            foreach (string name in new[] { "ID", "Name", "Tag" })
            {
                var box = new WTTextBox { Width = 200, ReadOnly = name == "ID" };
                box.DataBindings.Add("Text", source, name);
                fields.Controls.AddRange(new Control[] { new Label { Text = name, AutoSize = true }, box });
            }
            var visible = new CheckBox { Text = "Visible" };
            visible.DataBindings.Add("Checked", source, "Visible");
            fields.Controls.Add(visible, 1, 3);
            var menu = new SettingsMenu { Text = "Settings", Dock = DockStyle.Right, Width = 160 };
            menu.AddLabel("DB Manager", "lblDBManager", (s, e) => WTDBManagerAppLauncher.Relink());
            WTViewContainer.Controls.AddRange(new Control[] { fields, new ListBox { Dock = DockStyle.Left, Width = 180, DataSource = source, DisplayMember = "Name" }, menu });

            wtMasterDataHeader.ViewPrevNextControls(true);
            wtMasterDataHeader.NewButtonClick += (s, e) => source.Position = source.IndexOf(source.AddNew());
            wtMasterDataHeader.SaveButtonClick += (s, e) => Save();
            wtMasterDataHeader.DeleteButtonClick += (s, e) => Delete();
            wtMasterDataHeader.PrevButtonClick += (s, e) => source.MovePrevious();
            wtMasterDataHeader.NextButtonClick += (s, e) => source.MoveNext();
            source.CurrentChanged += (s, e) => EnableControls(source.Current != null);
            EnableControls(source.Current != null);
        }

        private void Save()
        {
            source.EndEdit();
            var cam = (CAM)source.Current;
            if (cam.ID == 0) cam.DBInsert();
            else cam.DBUpdate();
            source.ResetBindings(false);
        }

        private void Delete()
        {
            var cam = (CAM)source.Current;
            if (cam.ID != 0) cam.DBDelete();
            source.RemoveCurrent();
        }

        public void ApplyNewData(string newID)
        {
            int i = cams.FindIndex(c => c.ID.ToString() == newID);
            if (i >= 0) source.Position = i;
        }
    }
}
