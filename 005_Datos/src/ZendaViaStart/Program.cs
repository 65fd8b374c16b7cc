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
    ///   ZendaViaStart.exe /dbpath:"path" /culture:xx-XX /user:name [/password:pwd] screen [/file:path] [/owner:nr] [/view:function:name] [/set:name=value]
    /// The application starts as the tool-export program starts it (WTAppArguments, ZendaViaApplication.Initialize;
    /// without /dbpath WTData.mdb in the current folder); the user logs on with /password: (empty when not given) and
    /// the application settings are read from the database. Screens: catalog-import, catalog-export, catalog-delete,
    /// prices-import, prices-export (/file: the .CAT or .PRI file, else a file dialog; /owner: the catalog owner),
    /// users, password, licence-server, revision-settings, revision-settings-winnc (OK writes the settings to the
    /// database), experts, drawing-options
    /// (prints the options of /view:import|export:view from WTComp.xml beside the database; /set: changes one and saves).
    /// Exit code 0: done, 1: cancelled, 2: error (the message lists the inner causes too).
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
                AppUser user = ZendaViaApplication.appUser;
                if (!user.IsPasswordValid(Option(args, "password")))
                    throw new WTException("The password of user '" + user.Name + "' is wrong, or the user may not log on.");
                AppSettings.GetInstance().ReRead(WTApplication.WTDP, user.AppUserId);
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
                string text = e.Message;
                for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
                    text += "\n" + inner.Message;
                log.Error(text, e);
                Console.Error.WriteLine(text);
                MessageBox.Show(text, "ZendaVia", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            if (owner == "" && (screen == "catalog-export" || screen == "catalog-delete" || screen == "prices-export"))
                throw new WTWrongArgumentsException("The " + screen + " needs the catalog owner: /owner:nr");
            int ownerNr = owner == "" ? -1 : int.Parse(owner);
            using (var progress = new GalviDex.Base.UI.Components.ProgressFormIndicator(null, false))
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
                        ShowOrCancel(new ChangePassword(wtdp, WTApplication.WTLang, ZendaViaApplication.appUser, ZendaViaApplication.appUser));
                        break;
                    case "licence-server": new SetSentinelServer(wtdp).ShowDialog(); break;
                    case "revision-settings":
                        ShowOrCancel(RCSettingsForm.GetInstance(new DummyCaller(), wtdp, WTApplication.WTLang, new RevisionControlSettings(wtdp)));
                        AppSettings.GetInstance().WriteToDB(wtdp, ZendaViaApplication.appUser.AppUserId);
                        break;
                    case "revision-settings-winnc":
                        ShowOrCancel(RCWinNCSettingsForm.GetInstance(new DummyCaller(), wtdp, WTApplication.WTLang, new RevisionControlSettingsBase(wtdp)));
                        AppSettings.GetInstance().WriteToDB(wtdp, ZendaViaApplication.appUser.AppUserId);
                        break;
                    case "experts": new ExpertHandlingForm(wtdp, WTApplication.WTLang, new Form()).ShowDialog(); break;
                    case "drawing-options": DrawingOptions(view, set); break;
                    default: throw new WTWrongArgumentsException("Unknown screen '" + screen + "'");
                }
            }
        }

        /// <summary>Shows the screen; anything but OK cancels.</summary>
        private static void ShowOrCancel(Form screen)
        {
            if (screen.ShowDialog() != DialogResult.OK) throw new WTUserAbortException();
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
}
