/*
 * A dialog that checks the entered passwords, replaces the edited user's password hash and saves
 * that user. OK runs changeUser, which calls changePassword and saves only when it reports no
 * issue. On an issue the red label is shown and focus moves to the box at fault, and the form
 * stays open. au and cu are set only by the four-argument constructor, and changePassword reads
 * au.
 */
using System;
using System.Windows.Forms;

using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    public partial class ChangePassword : WTNT.Util.WTForm
    {
        protected enum PWDIssue { None, NewPwd, OldPwd }

        protected AppUser au, cu;

        public ChangePassword()
        {
            this.InitializeComponent();
        }

        public ChangePassword(WTDataProvider wtdp, WTNT.Util.WTLanguage wtlang, AppUser appUser, AppUser currentUser) : base(wtdp, wtlang)
        {
            InitializeComponent();

            Initialize(wtdp, wtlang);

            au = appUser;
            cu = currentUser;

            // The old password is asked for and checked only when the edited user has the same
            // Name as the current user.
            txtOldPwd.Enabled = au.Name == cu.Name;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            PWDIssue pwdIssue = changeUser();

            // Each failed attempt shows the label again, and a successful attempt hides it.
            lblPWDNoMatch.Visible = pwdIssue != PWDIssue.None;

            switch (pwdIssue)
            {
                case PWDIssue.OldPwd: txtOldPwd.Focus(); break;
                case PWDIssue.NewPwd: txtNewPwd.Focus(); break;
                case PWDIssue.None:
                    DialogResult = DialogResult.OK;
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Overridable. DBUpdate runs only after changePassword returns None, so a rejected entry
        /// is never saved.
        /// </summary>
        protected virtual PWDIssue changeUser()
        {
            PWDIssue pwdIssue = changePassword();

            if (pwdIssue != PWDIssue.None)
                return pwdIssue;

            au.DBUpdate();

            return pwdIssue;
        }

        protected PWDIssue changePassword()
        {
            // The typed old password is hashed with the user's own hash routine and compared with
            // the stored PHash.
            if ((txtOldPwd.Enabled) && (au.CreatePasswordHash(txtOldPwd.Text) != au.PHash))
                return PWDIssue.OldPwd;

            if (txtNewPwd.Text != txtRepeatPwd.Text)
                return PWDIssue.NewPwd;

            // PHash is changed in memory only here, after both checks pass.
            au.PHash = au.CreatePasswordHash(txtNewPwd.Text);

            return PWDIssue.None;
        }
    }
}
