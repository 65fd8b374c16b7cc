using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTNT.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaViaStart
{
    /// <summary>
    /// Does the host program's main-window part for one ZendaVia screen:
    ///   ZendaViaStart.exe /dbpath:"path" /culture:xx-XX /user:name screen [/file:path] [/owner:nr] [/view:function:name] [/set:name=value]
    /// The application starts as the tool-export program starts it (WTAppArguments, ZendaViaApplication.Initialize;
    /// without /dbpath WTData.mdb in the current folder). Screens: catalog-import, catalog-export, catalog-delete,
    /// prices-import, prices-export (/file: the .CAT or .PRI file, else a file dialog; /owner: the catalog owner),
    /// users, password, licence-server, revision-settings, revision-settings-winnc, experts, drawing-options
    /// (prints the options of /view:import|export:view from WTComp.xml beside the database; /set: changes one and saves).
    /// Exit code 0: done, 1: cancelled, 2: error.
    /// </summary>
    public static class Program
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            try
            {
                var appArgs = new WTAppArguments(args);
                if (appArgs.dbpath.Length == 0)
                    appArgs.dbpath = Path.GetFullPath("WTData.mdb");
                ZendaViaApplication.Initialize(appArgs, "ZV", "WTT");
                string screen = args.FirstOrDefault(a => !a.StartsWith("/")) ?? "";
                Open(screen.ToLowerInvariant(), Option(args, "file"), Option(args, "owner"), Option(args, "view"), Option(args, "set"));
                return 0;
            }
            catch (WTUserAbortException)
            {
                return 1;
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                MessageBox.Show(e.Message, "ZendaVia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 2;
            }
        }

        private static string Option(string[] args, string name)
        {
            string arg = args.FirstOrDefault(a => a.StartsWith("/" + name + ":", StringComparison.OrdinalIgnoreCase));
            return arg == null ? "" : arg.Substring(name.Length + 2).Trim('"');
        }

        private static void Open(string screen, string file, string owner, string view, string set)
        {
            WTDataProvider wtdp = WTApplication.WTDP;
            int ownerNr = owner == "" ? -1 : int.Parse(owner);
            using (var progress = new ProgressForm())
            {
                switch (screen)
                {
                    case "catalog-import": new Catalog(wtdp, progress) { FilePath = file }.ImportCat(); break;
                    case "catalog-export": new Catalog(wtdp, progress, ownerNr) { FilePath = file }.ExportCat(); break;
                    case "catalog-delete": new Catalog(wtdp, progress, ownerNr).DeleteCat(); break;
                    case "prices-import": new Catalog(wtdp, progress, ownerNr) { FilePath = file }.ImportPrices(); break;
                    case "prices-export": new Catalog(wtdp, progress, ownerNr) { FilePath = file }.ExportPrices(); break;
                    case "users": new frmAppUsers(wtdp).ShowDialog(); break;
                    case "password":
                        new ChangePassword(wtdp, WTApplication.WTLang, ZendaViaApplication.appUser, ZendaViaApplication.appUser).ShowDialog();
                        break;
                    case "licence-server": new SetSentinelServer(wtdp).ShowDialog(); break;
                    case "revision-settings":
                        RCSettingsForm.GetInstance(new DummyCaller(), wtdp, WTApplication.WTLang, new RevisionControlSettings(wtdp)).ShowDialog();
                        break;
                    case "revision-settings-winnc":
                        RCWinNCSettingsForm.GetInstance(new DummyCaller(), wtdp, WTApplication.WTLang, new RevisionControlSettingsBase(wtdp)).ShowDialog();
                        break;
                    case "experts": new ExpertHandlingForm(wtdp, WTApplication.WTLang, new Form()).ShowDialog(); break;
                    case "drawing-options": DrawingOptions(view, set); break;
                    default: throw new WTWrongArgumentsException("Unknown screen '" + screen + "'");
                }
            }
        }

        private static void DrawingOptions(string view, string set)
        {
            string[] fv = view.Split(':');
            var config = new DrawingXMLConfig(WTApplication.GetDBDirPath());
            config.Load(DrawingXMLConfig.ConfigFileName);
            DrawingXMLConfigOptions options = config.GetOptions(fv[0], fv.Length > 1 ? fv[1] : "");
            if (set != "")
            {
                string[] nv = set.Split('=');
                DrawingXMLConfigOption option = options.GetOptionByName(nv[0]);
                if (option == null) throw new WTWrongArgumentsException("No option '" + nv[0] + "' in view '" + view + "'");
                option.Value = nv[1];
                config.Save(options);
            }
            Console.WriteLine("clength_measurement={0}{1}", config.CuttingMeasurement, options);
        }
    }

    /// <summary>The main window's progress display for the catalog jobs.</summary>
    internal class ProgressForm : Form, IProgressIndicator
    {
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Bottom };
        private readonly Label text = new Label { Dock = DockStyle.Fill };

        public ProgressForm()
        {
            Text = "ZendaVia";
            ClientSize = new System.Drawing.Size(360, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(text);
            Controls.Add(bar);
        }

        public void Init(int minValue, int maxValue, int step, int initValue)
        {
            bar.Minimum = minValue;
            bar.Maximum = maxValue;
            bar.Step = step;
            bar.Value = initValue;
        }

        public void Init(int maxValue) { Init(0, maxValue, 1, 0); }

        public void PerformStep(int stepSize = 1)
        {
            bar.Value = Math.Min(bar.Maximum, bar.Value + stepSize * bar.Step);
            Application.DoEvents();
        }

        public void SetText(string value)
        {
            text.Text = value;
            Application.DoEvents();
        }

        void IProgressIndicator.Show() { Show(); }
        void IProgressIndicator.Hide() { Hide(); }
    }
}
