using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    /// <summary>
    /// Adds a user: a new name and its password (twice). OK stores the user and closes with OK.
    /// </summary>
    public class frmAddUser : ZendaViaForm
    {
        private TextBox txtName = new TextBox { Name = "txtName", Location = new Point(110, 12), Width = 170 };
        private TextBox txtPassword = new TextBox { Name = "txtPassword", Location = new Point(110, 40), Width = 170, UseSystemPasswordChar = true };
        private TextBox txtConfirm = new TextBox { Name = "txtConfirm", Location = new Point(110, 68), Width = 170, UseSystemPasswordChar = true };
        private Label lblMessage = new Label { Name = "lblMessage", Location = new Point(12, 98), Size = new Size(270, 26), ForeColor = Color.Red };
        private Button btnOK = new Button { Name = "btnOK", Text = "OK", Tag = "/T", Location = new Point(124, 130) };
        private Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Tag = "/T", Location = new Point(205, 130), DialogResult = DialogResult.Cancel };

        public frmAddUser(WTDataProvider wtdp)
            : base(wtdp)
        {
            Controls.Add(new Label { Name = "lblName", Text = "User", Tag = "/T", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Name = "lblPassword", Text = "Password", Tag = "/T", Location = new Point(12, 43), AutoSize = true });
            Controls.Add(new Label { Name = "lblConfirm", Text = "Confirm", Tag = "/T", Location = new Point(12, 71), AutoSize = true });
            Controls.AddRange(new Control[] { txtName, txtPassword, txtConfirm, lblMessage, btnOK, btnCancel });
            btnOK.Click += btnOK_Click;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(294, 165);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Name = "frmAddUser";
            Text = "New user";
            WTLangHelper.AddMsg(MsgId.ExUserAlreadyExists, "There already exists a user stored as \"<1>\"");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (name.Length == 0 || AppUser.GetUserByName(WTDP, name) != null)
                lblMessage.Text = name.Length == 0 ? WTLang.GetMsgSafe(454, "Enter the user's name.") : WTLangHelper.GetMsg(MsgId.ExUserAlreadyExists).Replace("<1>", name);
            else if (txtPassword.Text != txtConfirm.Text)
                lblMessage.Text = WTLang.GetMsgSafe(455, "The passwords differ.");
            else
            {
                // the hash takes the user's number, which the insert gives
                var user = new AppUser(WTDP, 0) { Name = name, Comment = "", PHash = "" };
                user.DBInsert();
                user.PHash = user.CreatePasswordHash(txtPassword.Text);
                user.DBUpdate();
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }

    /// <summary>
    /// The rights of each role: pick a role, tick the rights it has. Each tick is stored at once.
    /// </summary>
    public class frmRoleRights : ZendaViaForm
    {
        private ListBox lstRoles = new ListBox { Name = "lstRoles", Location = new Point(12, 12), Size = new Size(200, 290), DisplayMember = "DisplayName" };
        private CheckedListBox lstRights = new CheckedListBox { Name = "lstRights", Location = new Point(220, 12), Size = new Size(260, 290), CheckOnClick = true, DisplayMember = "Name" };
        private Button btnClose = new Button { Name = "btnClose", Text = "Close", Tag = "/T", Location = new Point(405, 310), DialogResult = DialogResult.OK };
        private AppUserRights roleRights;
        private bool filling;

        public frmRoleRights(WTDataProvider wtdp)
            : base(wtdp)
        {
            Controls.AddRange(new Control[] { lstRoles, lstRights, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(492, 345);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Name = "frmRoleRights";
            Text = "Rights of the roles";
            lstRoles.SelectedIndexChanged += (s, e) => ShowRights();
            lstRights.ItemCheck += lstRights_ItemCheck;
        }

        protected override void OnLoad(EventArgs e)
        {
            var rights = new EntitiesList<AppUserRight>(WTDP);
            rights.Load();
            lstRights.Items.AddRange(rights.ToArray());
            var roles = new AppRoles(WTDP);
            roles.Load();
            lstRoles.DataSource = roles;
            ShowRights();
            base.OnLoad(e);
        }

        private void ShowRights()
        {
            var role = lstRoles.SelectedItem as AppUserRole;
            filling = true;
            roleRights = role == null ? null : new AppUserRights(WTDP, role.NrAsInt);
            roleRights?.Load();
            for (int i = 0; i < lstRights.Items.Count; i++)
                lstRights.SetItemChecked(i, roleRights != null && roleRights.Any(r => r.Nr == ((AppUserRight)lstRights.Items[i]).Nr));
            lstRights.Enabled = roleRights != null;
            filling = false;
        }

        private void lstRights_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (filling || roleRights == null)
                return;
            var right = (AppUserRight)lstRights.Items[e.Index];
            if (e.NewValue == CheckState.Checked)
                roleRights.DBAdd(right);
            else
                roleRights.DBRemove(roleRights.First(r => r.Nr == right.Nr));
        }
    }
}
