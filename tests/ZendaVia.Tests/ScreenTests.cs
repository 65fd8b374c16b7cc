using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using Datos.ZendaVia.WTEntities;
using TestSupport;
using Xunit;

namespace ZendaVia.Tests
{
    /// <summary>Users, roles and rights, passwords, experts and the drawing options file.</summary>
    public class ScreenTests : IClassFixture<FreshDb>
    {
        readonly WTDataProvider wtdp;
        public ScreenTests(FreshDb db) { wtdp = db.WTDP; }

        [Fact]
        public void UsersAndRolesListAddMoveChangeBlockAndDelete()
        {
            int menu = 0, roles = 0, added = 0, rightsShown = 0;
            Func<Form, bool> handle = f =>
            {
                if (f is frmAppUsers)
                {
                    Modal.Click(f, new[] { "btnUserRoles", "btnRoleRights", "btnClose" }[Math.Min(menu++, 2)]);
                    return true;
                }
                if (f is frmRoleRights)
                {
                    if (rightsShown++ > 0) return true;   // the close is on its way
                    var lstRights = Modal.Find<CheckedListBox>(f, "lstRights");
                    Modal.Find<ListBox>(f, "lstRoles").SelectedIndex = 1;   // Users: may edit tools
                    Assert.Equal(new[] { true, false }, new[] { lstRights.GetItemChecked(0), lstRights.GetItemChecked(1) });
                    lstRights.SetItemChecked(0, false);
                    lstRights.SetItemChecked(1, true);
                    Modal.Click(f, "btnClose");
                    return true;
                }
                if (f is frmRolesAdd)
                {
                    Modal.Find<TextBox>(f, "txtRoleName").Text = added++ == 0 ? "Admins" : "Setters";   // the first one exists
                    Modal.Click(f, "btnOK");
                    return true;
                }
                if (f is Datos.ZendaVia.Controls.ChangeUser)
                {
                    Modal.Find<CheckBox>(f, "chkNoLogin").Checked = true;
                    Modal.Click(f, "btnOk");
                    return true;
                }
                if (f is frmAddUser)
                {
                    Modal.Find<TextBox>(f, "txtName").Text = "Ann";
                    Modal.Click(f, "btnOK");
                    return true;
                }
                if (!(f is frmRoles)) return false;   // messages: the given answers
                var lstRoles = Modal.Find<ListBox>(f, "lstRoles");
                var inRole = Modal.Find<ListBox>(f, "lstUsersToRole");
                var others = Modal.Find<ListBox>(f, "lstUsers");
                Func<ListBox, string[]> names = l => l.Items.Cast<AppUser>().Select(u => u.NameWithSign).ToArray();
                switch (roles++)
                {
                    case 0:
                        Assert.Equal(new[] { "Admins", "Users" }, lstRoles.Items.Cast<AppUserRole>().Select(r => r.DisplayName));
                        lstRoles.SelectedIndex = 1;
                        Assert.Equal(new[] { "User" }, names(inRole));
                        others.SelectedIndex = Array.IndexOf(names(others), "* Admin");
                        Modal.Click(f, "btnAdd");
                        break;
                    case 1:
                        Assert.Equal(1, Links(1, 2));
                        inRole.SelectedIndex = Array.IndexOf(names(inRole), "* Admin");
                        Modal.Click(f, "btnRemove");
                        break;
                    case 2:
                        Assert.Equal(0, Links(1, 2));
                        Modal.Click(f, "btnNew");
                        break;
                    case 3:
                        Assert.Equal("setters", AppUserRole.GetRoleByName(wtdp, "setters").UserRole);
                        Assert.Contains("Setters", lstRoles.Items.Cast<AppUserRole>().Select(r => r.DisplayName));
                        lstRoles.SelectedIndex = lstRoles.Items.Cast<AppUserRole>().ToList().FindIndex(r => r.DisplayName == "Setters");
                        Modal.Click(f, "btnDelete");
                        break;
                    case 4:
                        Assert.Null(AppUserRole.GetRoleByName(wtdp, "setters"));
                        lstRoles.SelectedIndex = lstRoles.Items.Cast<AppUserRole>().ToList().FindIndex(r => r.DisplayName == "Users");
                        inRole.SelectedIndex = 0;
                        Modal.Click(f, "btnRUChange");
                        break;
                    case 5:
                        Assert.Equal(new[] { "! User" }, names(inRole));
                        Modal.Click(f, "btnUNew");
                        break;
                    case 6:
                        others.SelectedIndex = Array.IndexOf(names(others), "* Ann");
                        Modal.Click(f, "btnUDelete");
                        break;
                    default:
                        Modal.Click(f, "btnClose");
                        break;
                }
                return true;
            };
            var seen = Modal.Run(() => new frmAppUsers(wtdp).ShowDialog(), handle, "OK", "Yes", "Yes");
            Assert.Contains(seen, s => s.Contains("already exists"));
            Assert.Contains(seen, s => s.Contains("Do you really want to delete the user \"Ann\"?"));   // the message's text, not its key
            AppUser user = AppUser.GetUserByName(wtdp, "User");
            Assert.Equal(user.CreateNoLoginHash(), user.PHash);   // blocked: no password opens it
            Assert.False(user.IsPasswordValid("user"));
            Assert.Null(AppUser.GetUserByName(wtdp, "Ann"));
            var rights = new AppUserRights(wtdp, 2);
            rights.Load();
            Assert.Equal(new[] { "EditUsers" }, rights.Select(r => r.Name));
        }

        int Links(int user, int role) => Convert.ToInt32(wtdp.OpenDataTable("SELECT COUNT(*) FROM AppUserRoleLinks WHERE AppUserId=" + user + " AND UserRoleId=" + role).Rows[0][0]);

        [Fact]
        public void ChangePasswordChecksTheOldPasswordAndTheRepeatedNewOne()
        {
            AppUser user = AppUser.GetUserByName(wtdp, "User");
            user.PHash = user.CreatePasswordHash("user");   // another test blocks this user
            user.DBUpdate();
            string[][] tries = { new[] { "wrong", "new", "new" }, new[] { "user", "new", "neu" }, new[] { "user", "new", "new" } };
            int i = 0;
            var noMatch = new bool[3];
            DialogResult result = Show(new ChangePassword(wtdp, new WTLanguage(wtdp, "WTT"), user, user), f =>
            {
                if (i > 0) noMatch[i - 1] = Modal.Find<Label>(f, "lblPWDNoMatch").Visible;
                if (i == 3) { f.Close(); return true; }
                Modal.Find<TextBox>(f, "txtOldPwd").Text = tries[i][0];
                Modal.Find<TextBox>(f, "txtNewPwd").Text = tries[i][1];
                Modal.Find<TextBox>(f, "txtRepeatPwd").Text = tries[i][2];
                i++;
                Modal.Click(f, "btnOk");
                return true;
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { true, true }, noMatch.Take(2));
            Assert.True(AppUser.GetUserByName(wtdp, "User").IsPasswordValid("new"));

            // another user's password: no old password asked
            var admin = AppUser.GetUserByName(wtdp, "Admin");
            Show(new ChangePassword(wtdp, new WTLanguage(wtdp, "WTT"), user, admin), f =>
            {
                Assert.False(Modal.Find<TextBox>(f, "txtOldPwd").Enabled);
                Modal.Find<TextBox>(f, "txtNewPwd").Text = Modal.Find<TextBox>(f, "txtRepeatPwd").Text = "user";
                Modal.Click(f, "btnOk");
                return true;
            });
            Assert.True(AppUser.GetUserByName(wtdp, "User").IsPasswordValid("user"));
        }

        [Fact]
        public void PasswordScreenShowsItsCaptionsFromTheLanguageTable()
        {
            var admin = AppUser.GetUserByName(wtdp, "Admin");
            string[] texts = null;
            Show(new ChangePassword(wtdp, new WTLanguage(wtdp, "WTT"), admin, admin), f =>
            {
                texts = new[] { f.Text, Modal.Find<Label>(f, "cmtOldPwd").Text, Modal.Find<Button>(f, "btnOk").Text };
                f.Close();
                return true;
            });
            Assert.Equal(new[] { "Change Password", "Old password", "OK" }, texts);
        }

        [Fact]
        public void ExpertHandlingListsInstalledAndMissingExperts()
        {
            wtdp.ExecuteNonQuery("INSERT INTO Owner (Nr, Description, OName, Expert) VALUES (?, ?, ?, 1), (?, ?, ?, 1)",
                new[] { "a", "b", "c", "d", "e", "f" }, 2, "Expert thread milling", "EXP2", 4, "Expert drilling", "EXP4");
            File.WriteAllText(Path.Combine(FreshDb.Dir, "WTE2.exe"), "");
            var parent = new Form();
            string[] installed = null, missing = null;
            Show(new ExpertHandlingForm(wtdp, new WTLanguage(wtdp, "WTT"), parent), f =>
            {
                installed = Modal.Find<ListBox>(f, "lboInstalled").Items.Cast<ExpertView>().Select(x => x.OName).ToArray();
                missing = Modal.Find<ListBox>(f, "lboMissing").Items.Cast<ExpertView>().Select(x => x.OName).ToArray();
                Modal.Click(f, "btnOk");
                return true;
            });
            Assert.Equal(new[] { "EXP2" }, installed);
            Assert.Equal(new[] { "EXP4" }, missing);
            Assert.True(parent.IsDisposed);   // closed with the expert screen
        }

        [Fact]
        public void LicenceServerIsStoredByTheHelperAndReadBack()
        {
            // the start runs as its own program, which finds the helper beside itself
            WTDataExchange.RemoveRegistryValue(@"HKEY_LOCAL_MACHINE\Software\DATOS\", "LicenseServer");
            Assert.Equal(0, Start.Run(out string[] seen, f =>
            {
                if (!(f is SetSentinelServer)) return false;
                if (licenceScreenShown++ > 0) { f.Close(); return true; }   // still open after OK
                Modal.Find<RadioButton>(f, "rbtServer").Checked = true;
                Modal.Find<TextBox>(f, "txtServer").Text = "licence.example";
                Modal.Click(f, "btnOK");
                return true;
            }, new[] { "OK" }, "/user:Admin", "licence-server"));
            Assert.Single(seen);   // the screen closed on OK: no message that the server was not stored
            Assert.Equal("licence.example", WTDataExchange.GetRegistry(@"HKEY_LOCAL_MACHINE\Software\DATOS\", "LicenseServer"));
        }

        static int licenceScreenShown;   // in the start's domain

        [Fact]
        public void RevisionSettingsShowAndStoreTheModeAndWhatIsTracked()
        {
            var rcs = new RevisionControlSettings(wtdp) { TrackMode = TrackModes.FDA, TrackParts = true, TrackTools = false, TrackToolLists = false };
            bool shownFDA = false, shownParts = false;
            Show(RCSettingsForm.GetInstance(new DummyCaller(), wtdp, new WTLanguage(wtdp, "WTT"), rcs), f =>
            {
                shownFDA = Modal.Find<RadioButton>(f, "rbt_FDAMode").Checked;
                shownParts = Modal.Find<CheckBox>(f, "chk_Parts").Checked;
                Modal.Find<RadioButton>(f, "rbt_ISOMode").Checked = true;
                Modal.Find<CheckBox>(f, "chk_Parts").Checked = false;
                Modal.Find<CheckBox>(f, "chk_Tools").Checked = true;
                Modal.Click(f, "btn_OK");
                return true;
            });
            Assert.True(shownFDA && shownParts);
            var stored = new RevisionControlSettings(wtdp);
            Assert.Equal(TrackModes.ISO, stored.TrackMode);
            Assert.False(stored.TrackParts);
            Assert.True(stored.TrackTools);
            Assert.False(stored.TrackToolLists);

            Show(RCWinNCSettingsForm.GetInstance(new DummyCaller(), wtdp, new WTLanguage(wtdp, "WTT"), new RevisionControlSettingsBase(wtdp)), f =>
            {
                Modal.Find<RadioButton>(f, "rbt_NoMode").Checked = true;
                Modal.Click(f, "btn_OK");
                return true;
            });
            Assert.Equal(TrackModes.None, new RevisionControlSettingsBase(wtdp).TrackMode);
        }

        [Fact]
        public void DrawingOptionsAreReadAndSavedBack()
        {
            var config = new DrawingXMLConfig(FreshDb.Dir);
            config.Load(DrawingXMLConfig.ConfigFileName);
            Assert.True(config.CuttingMeasurement);
            DrawingXMLConfigOptions options = config.GetOptions("import", "PicDetail");
            Assert.Equal("1", options.GetOptionByName("value").Value);
            Assert.Equal("true", options.GetOptionByName("arcs").Value);
            Assert.Equal("MEASURE", options.GetOptionByName("DIM").Value);

            options.GetOptionByName("value").Value = "2";
            options.GetOptionByName("DIM").Value = "TEXT";
            config.CuttingMeasurement = false;
            config.Save(options);

            var reread = new DrawingXMLConfig(FreshDb.Dir);
            reread.Load(DrawingXMLConfig.ConfigFileName);
            Assert.False(reread.CuttingMeasurement);
            DrawingXMLConfigOptions again = reread.GetOptions("import", "PicDetail");
            Assert.Equal("2", again.GetOptionByName("value").Value);
            Assert.Equal("TEXT", again.GetOptionByName("DIM").Value);
            Assert.Equal("true", again.GetOptionByName("lines").Value);
            Assert.Equal("1", reread.GetOptions("import", "Drawing").GetOptionByName("value").Value);
        }

        /// <summary>Shows the dialog; the handler works it on each timer tick until it closes.</summary>
        static DialogResult Show(Form dialog, Func<Form, bool> handle)
        {
            DialogResult result = DialogResult.None;
            Modal.Run(() => result = dialog.ShowDialog(), f => f == dialog && handle(f), "OK");
            return result;
        }
    }
}
