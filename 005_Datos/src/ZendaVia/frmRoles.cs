/*
 * Manages application roles, the users assigned to the selected role, and the other users, through
 * three bound list boxes. Initialize loads the role collection and both user collections from the
 * data provider, then binds each to its list box. Selecting a role reloads both user collections
 * for that role's id. The add and remove handlers move the selected user through UsersToRole, then
 * reload Users. The change handlers open a user dialog and reload both lists while keeping their
 * selected indices. The role named Admins and the user named Admin are guarded against deletion,
 * and Admin cannot be removed from Admins.
 */
using System;
using System.Windows.Forms;

using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;
using Datos.ZendaVia.Controls;
using Datos.WTNT.Controls;

namespace Datos.ZendaVia
{
    public partial class frmRoles : ZendaViaForm
    {
        public frmRoles()
        {
            Initialize();
        }

        public frmRoles(WTDataProvider wtdp)
            : base(wtdp)
        {
            Initialize();

            // Only done when at least one role exists, because setting index 0 on an empty list
            // box would throw.
            if (lstRoles.Items.Count > 0)
            {
                lstRoles.SelectedIndex = 0;
            }
        }

        private void Initialize()
        {
            InitializeComponent();

            // Each collection is loaded before it is bound, so the list boxes show data as soon as
            // BindRolesList and BindUserLists run; the user collections are loaded here without a
            // role id and are reloaded per role later in ReloadLists.
            Roles = new AppRoles(WTDP);
            Roles.Load();

            UsersToRole = new AppUserRoleUsers(WTDP);
            UsersToRole.Load();
            Users = new AppUserRoleNILUsers(WTDP);
            Users.Load();

            // Registers the delete-role question; the "<1>" placeholder is replaced with the role
            // name in btnDelete_Click.
            WTLangHelper.AddMsg(MsgId.QReallyDeleteRole, "Do you really want to delete the role \"<1>\" including all rights for this role?");

            BindRolesList();
            BindUserLists();
        }

        private void BindUserLists()
        {
            lstUsersToRole.DataSource = UsersToRole;
            // The marks shown next to each name are explained by the cmtNameWithStar label on the
            // form.
            lstUsersToRole.DisplayMember = "NameWithSign";
            lstUsersToRole.ValueMember = "AppUserId";

            lstUsers.DataSource = Users;
            lstUsers.DisplayMember = "NameWithSign";
            lstUsers.ValueMember = "AppUserId";
        }

        private void BindRolesList()
        {
            lstRoles.DataSource = Roles;
            lstRoles.DisplayMember = "DisplayName";
            lstRoles.ValueMember = "UserRoleId";
        }

        private void SetEnabled()
        {
            // Delete stays disabled while no role is selected.
            btnDelete.Enabled = lstRoles.SelectedIndex > -1;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            frmRolesAdd dlg = new frmRolesAdd(WTDP);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The role collection is reloaded only when the dialog returns OK; cancelling
                // leaves the list unchanged.
                Roles.Load();
                lstRoles.Refresh();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Needs a selected role, which SetEnabled ensures by enabling Delete only when an
            // index is selected; a role whose name matches "Admins" in any case is refused with a
            // message.
            string rname = ((AppUserRole)lstRoles.SelectedItem).DisplayName;
            if (rname.Equals("Admins", StringComparison.InvariantCultureIgnoreCase) || rname.Equals("Admins", StringComparison.InvariantCultureIgnoreCase))
            {
                MessageBox.Show(WTLangHelper.GetMsg(MsgId.ExMustNotDeleteDefaultRole).Replace("<1>", rname), Application.ProductName, MessageBoxButtons.OK);
            }
            else
            {
                if (lstRoles.SelectedIndex > -1 && MessageBox.Show(WTLangHelper.GetMsg(MsgId.QReallyDeleteRole).Replace("<1>", rname), Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // SelectedValue holds UserRoleId because of the ValueMember set in
                    // BindRolesList.
                    AppUserRole role = new AppUserRole(WTDP, Convert.ToInt32(lstRoles.SelectedValue));
                    role.DBDelete();
                    Roles.Load();
                    lstRoles.Refresh();                 
                }
            }
        }

        private void AddUserToRole(object sender, EventArgs e)
        {
            if (lstUsers.SelectedIndex != -1)
            {
                // After the user is added, Users is reloaded so the available list reflects the
                // change.
                UsersToRole.DBAdd((AppUser)lstUsers.SelectedItem);
                lstUsersToRole.Refresh();
                Users.Load();
                lstUsers.Refresh();
            }
        }

        private void RemoveUserFromRole(object sender, EventArgs e)
        {
            if (lstUsersToRole.SelectedIndex != -1)
            {
                if (((AppUserRole)lstRoles.SelectedItem).UserRole.Equals("Admins", StringComparison.InvariantCultureIgnoreCase)
                        && ((AppUser)lstUsersToRole.SelectedItem).Name.Equals("Admin", StringComparison.InvariantCultureIgnoreCase))
                {
                    // user Admin is not allowed to deleted from role Admins
                    return;
                }
                // Same steps as AddUserToRole in reverse: remove the user from the role, then
                // refresh both lists.
                UsersToRole.DBRemove((AppUser)lstUsersToRole.SelectedItem);
                lstUsersToRole.Refresh();
                Users.Load();
                lstUsers.Refresh();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lstRoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetEnabled();

            // False because indices from the previous role's user lists do not apply to the newly
            // selected role.
            bool keepSelectedIndex = false;
            AppUserRole ur = (AppUserRole)lstRoles.SelectedItem;
            ReloadLists(ur.UserRoleId, keepSelectedIndex);
        }

        private void ReloadLists(int userRoleId, bool keepSelectedIndex = true)
        {
            // The indices, not the users, are saved; if the reloaded lists change order or length,
            // a different entry may end up selected.
            int lIx = lstUsers.SelectedIndex;
            int rIx = lstUsersToRole.SelectedIndex;

            UsersToRole.Load(userRoleId);
            Users.Load(userRoleId);
            lstUsersToRole.Refresh();
            lstUsers.Refresh();

            if (keepSelectedIndex)
            {
                lstUsers.SelectedIndex = lIx;
                lstUsersToRole.SelectedIndex = rIx;
            }
        }

        private void btnUDelete_Click(object sender, EventArgs e)
        {
            if (lstUsers.SelectedIndex > -1)
            {
                AppUser u = (AppUser)lstUsers.SelectedItem;

                // The user named Admin, in any case, is refused with a message and no confirmation
                // is asked.
                if(u.Name.Equals("Admin",StringComparison.InvariantCultureIgnoreCase))
                {
                    MessageBox.Show(WTLangHelper.GetMsg(MsgId.ExMustNotDeleteUserAdmin).Replace("<1>", u.Name), Application.ProductName, MessageBoxButtons.OK);
                    return;
                }

                if (MessageBox.Show(WTLangHelper.GetMsg(MsgId.QReallyDeleteUser).Replace("<1>", u.Name), Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Only the available-user list is reloaded afterwards.
                    u.DBDelete();
                    Users.Load();
                    lstUsers.Refresh();
                }
            }
        }

        private void btnUNew_Click(object sender, EventArgs e)
        {
            frmAddUser dlg = new frmAddUser(WTDP);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Users.Load();
                lstUsers.Refresh();
            }
        }

        private void btnUChange_Click(object sender, EventArgs e)
        {
            if (ChangeUser(lstUsers))
            {
                AppUserRole ur = (AppUserRole)lstRoles.SelectedItem;
                // Uses the default keepSelectedIndex of true, so the edited entry's position stays
                // selected after the reload.
                ReloadLists(ur.UserRoleId);
            }
        }

        private void btnRUChange_Click(object sender, EventArgs e)
        {
            if (ChangeUser(lstUsersToRole))
            {
                AppUserRole ur = (AppUserRole)lstRoles.SelectedItem;
                ReloadLists(ur.UserRoleId);
            }
        }

        private bool ChangeUser(WTListBox lbo)
        {
            // Returns false without opening a dialog when nothing is selected; otherwise it
            // returns true only if the dialog closes with OK.
            if (lbo.SelectedIndex < 0) return false;

            AppUser u = (AppUser)lbo.SelectedItem;
            ChangeUser dlg = new ChangeUser(WTDP, WTLang, u, ZendaViaApplication.appUser);
            bool done = (dlg.ShowDialog() == DialogResult.OK);

            return done;
        }
    }
}
