using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia;
using TestSupport;
using Xunit;

namespace ZendaVia.Tests
{
    /// <summary>The start program as the README starts it: log-on, settings from and to the database, exit codes.</summary>
    public class StartTests : IClassFixture<FreshDb>
    {
        readonly WTDataProvider wtdp;
        public StartTests(FreshDb db) { wtdp = db.WTDP; }

        [Fact]
        public void LogOnTakesTheUsersPassword()
        {
            Assert.Equal(2, Start.Run(out string[] seen, null, new[] { "OK" }, "/user:User", "/password:wrong", "password"));
            Assert.Contains(seen, s => s.Contains("The password of user 'User' is wrong"));
            // logged on, the password screen opens; its Cancel ends the start with 1
            Assert.Equal(1, Start.Run(out seen, f =>
            {
                if (!(f is ChangePassword)) return false;
                Modal.Click(f, "btnCancel");
                return true;
            }, null, "/user:User", "/password:user", "password"));
        }

        [Fact]
        public void RevisionSettingsComeFromTheTableAndGoBackOnOK()
        {
            wtdp.ExecuteNonQuery("UPDATE AppSettings SET ValL=2 WHERE Setting='TrackMode'");   // FDA; TrackParts=1
            Assert.Equal(1, Start.Run(out string[] seen, null, new[] { "Cancel" }, "/user:Admin", "revision-settings"));
            Assert.Empty(wtdp.OpenDataTable("SELECT ValB FROM AppSettings WHERE Setting='TrackTools'").Rows);
            Assert.Equal(0, Start.Run(out seen, f =>
            {
                if (!(f is RCSettingsForm)) return false;
                Assert.True(Modal.Find<RadioButton>(f, "rbt_FDAMode").Checked && Modal.Find<CheckBox>(f, "chk_Parts").Checked);
                Modal.Find<CheckBox>(f, "chk_Tools").Checked = true;
                Modal.Click(f, "btn_OK");
                return true;
            }, null, "/user:Admin", "revision-settings"));
            Assert.True(Convert.ToBoolean(wtdp.OpenDataTable("SELECT ValB FROM AppSettings WHERE Setting='TrackTools'").Rows[0][0]));
        }

        [Fact]
        public void CatalogExportsWithoutOwnerOrRefusedEndWithTheErrorAndItsCauses()
        {
            Assert.Equal(2, Start.Run(out string[] seen, null, new[] { "OK" }, "/user:Admin", "catalog-export", "/file:" + Path.Combine(FreshDb.Dir, "NO.CAT")));
            Assert.Contains(seen, s => s.Contains("needs the catalog owner: /owner:nr"));
            Assert.Equal(2, Start.Run(out seen, null, new[] { "OK", "OK" }, "/user:Admin", "prices-export", "/owner:1", "/file:" + Path.Combine(FreshDb.Dir, "OUT.TXT")));
            Assert.Contains(seen, s => s.Contains("File name is not valid"));
            Assert.Contains(seen, s => s.Contains("See inner exception for details.\nThe export was refused"));
        }
    }

    /// <summary>ZendaViaStart.exe run as its own program (in its own domain, which finds the helpers beside it) on the
    /// test database; its windows are worked as Modal.Run works them (the handler must capture nothing).</summary>
    public class Start : MarshalByRefObject
    {
        public static int Run(out string[] seen, Func<Form, bool> handle, string[] buttons, params string[] args)
        {
            AppDomain domain = AppDomain.CreateDomain("ZendaViaStart", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var start = (Start)domain.CreateInstanceAndUnwrap(typeof(Start).Assembly.FullName, typeof(Start).FullName);
                return start.Main(out seen, handle, buttons ?? new string[0], new[] { "/dbpath:" + FreshDb.DbPath, "/culture:en-US" }.Concat(args).ToArray());
            }
            finally { AppDomain.Unload(domain); }
        }

        public int Main(out string[] seen, Func<Form, bool> handle, string[] buttons, string[] args)
        {
            int code = -1;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZendaViaStart.exe");
            seen = Modal.Run(() => code = AppDomain.CurrentDomain.ExecuteAssembly(exe, args), handle, buttons).ToArray();
            return code;
        }
    }
}
