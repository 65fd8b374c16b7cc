/*
 * Lets the user point the license server setting at no server, the fixed backup name or a typed
 * name. The constructor reads the current registry value and selects the matching option. OK turns
 * the choice into a name, passes it to an external program when it differs, then rereads the
 * registry to check the change. The dialog result is OK if changed, Abort if the choice matched,
 * Cancel if dismissed.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTNT.Util;
using Microsoft.Win32;

namespace Datos.ZendaVia {
  public partial class SetSentinelServer : ZendaViaForm {

    private const string BackupServerName = "sentinel.example";
    private const string NoSentinelServer = "nosentinelserver";

    string ServerName;
    string OldServerName;

    public SetSentinelServer(WTDataProvider wtdp)
      : base (wtdp) {
      InitializeComponent();

      ServerName = WTDataExchange.GetRegistry(@"HKEY_LOCAL_MACHINE\Software\DATOS\", "LicenseServer", NoSentinelServer).ToString();
      OldServerName = WTDataExchange.GetRegistry(@"HKEY_LOCAL_MACHINE\Software\DATOS\", "#LicenseServer", "").ToString();

      txtServer.ReadOnly = true;
      // When a fixed option is active, the box shows the name stored under "#LicenseServer", so
      // switching to a typed server starts from it.
      if(ServerName == NoSentinelServer) {
        txtServer.Text = OldServerName;
        rbtLocal.Checked = true;
        }
      else if(ServerName == BackupServerName) {
        txtServer.Text = OldServerName;
        rbtBackup.Checked = true;
        }
      else {
        rbtServer.Checked = true;
        txtServer.Text = ServerName;
        txtServer.ReadOnly = false;
        }

      }

    private void rbtServer_CheckedChanged(object sender, EventArgs e) {
      txtServer.ReadOnly = !rbtServer.Checked;
      }

    private void btnOK_Click(object sender, EventArgs e) {
      string NewServerName;

      if(rbtBackup.Checked) NewServerName = BackupServerName;
      else if(rbtServer.Checked) NewServerName = txtServer.Text;
      else NewServerName = NoSentinelServer;

      // Case-sensitive comparison: a typed name equal to the stored one ends with Abort, and
      // nothing is launched.
      if(NewServerName != ServerName) {
        string Dir = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        AppLauncher.Launch(Dir + "\\WT-SetSentinelServer.exe", NewServerName, true, false);
        // The reread confirms the external program wrote the value. A missing key gives null,
        // which falls back to the no-server marker.
        NewServerName = (Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\DATOS\", "LicenseServer", NoSentinelServer) ?? NoSentinelServer).ToString();
        if(NewServerName != ServerName) {
          DialogResult = DialogResult.OK;
          Close();
          }
        else
          MessageBox.Show(WTApplication.WTLang.GetBoxMsg(36));
        }
      else {
        DialogResult = DialogResult.Abort;
        Close();
        }
      }

    private void btnCancel_Click(object sender, EventArgs e) {
      DialogResult = DialogResult.Cancel;
      Close();
      }

    }
}
