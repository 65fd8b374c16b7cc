/*
 * Edits a stored user's comment, password and NoLogin state in a dialog built on the
 * ChangePassword dialog and its controls. The constructor fills the fields from appUser and sets
 * which boxes start enabled. Two CheckedChanged handlers then keep the password boxes enabled only
 * while chkChangePwd is checked and chkNoLogin is clear. The changeUser override either applies
 * the NoLogin hash or runs the inherited changePassword, then saves the comment through DBUpdate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia.Controls
{
    /// <summary>
    /// A custom dialog to change app user parameters.
    /// It inherits ChangePassword custom dialog.
    /// Editable values are : comment, password, and if the user
    /// can login or not using "NoLogin" special password value.
    /// </summary>
    public class ChangeUser : ChangePassword
    {
        public ChangeUser()
        {
            InitializeComponent();
        }
        public ChangeUser(WTDataProvider wtdp, WTLanguage wtlang, AppUser appUser, AppUser currentUser)

        : base(wtdp, wtlang, appUser, currentUser)
        {
            InitializeComponent();

            txtUserName.Text = appUser.Name;
            txtComment.Text = appUser.Comment;
            chkChangePwd.Checked = false;  //- initial value
            txtNewPwd.Enabled = false;      //- initial value

            txtRepeatPwd.Enabled = false;   //- initial value

            // chkChangePwd was just cleared, so this expression is false here and the old password
            // box starts disabled; the handlers recompute it whenever a box changes.
            txtOldPwd.Enabled =
                au.Name == cu.Name                      //- always editable for the same user
                && !chkNoLogin.Checked                  //- not editable if "NoLogin" special password is applied
                && au.PHash != au.CreateNoLoginHash()
                && chkChangePwd.Checked;

            // Assigning Checked raises chkNoLogin_CheckedChanged when the value changes, so a user
            // already holding the NoLogin hash also gets chkChangePwd disabled. A user named admin
            // in any casing, such as "Admin", never starts with NoLogin checked, even if the hash
            // matches.
            chkNoLogin.Checked =                          //- initial value
                        appUser.PHash == appUser.CreateNoLoginHash()
                                && !appUser.Name.Equals("admin", StringComparison.InvariantCultureIgnoreCase);

            chkNoLogin.Enabled =                          //- initial value   
                         !appUser.Name.Equals("admin", StringComparison.InvariantCultureIgnoreCase);

        }
        /// <summary>
        /// If changePassword reports any issue, that issue is returned and nothing is saved, not
        /// even the comment. With both boxes clear, the stored hash is left as it was, so
        /// unchecking NoLogin alone does not give the user a new password.
        /// </summary>
        protected override PWDIssue changeUser()
        {
            PWDIssue pwdIssue = PWDIssue.None;
            if (!chkNoLogin.Checked)
            {
                if (chkChangePwd.Checked)
                {
                    pwdIssue = changePassword();
                }
                if (pwdIssue != PWDIssue.None)
                {
                    return pwdIssue;
                }
            }
            else
            {
                au.PHash = au.CreateNoLoginHash();
            }
            au.Comment = txtComment.Text;
            au.DBUpdate();
            return pwdIssue;
        }

        /// <summary>
        /// The new and repeat boxes follow chkChangePwd alone here because the user can only toggle
        /// chkChangePwd while chkNoLogin is clear.
        /// </summary>
        private void chkChangePwd_CheckedChanged(object sender, EventArgs e)
        {
            txtOldPwd.Enabled =
                au.Name == cu.Name                                   //- always editable for the same user
                && !chkNoLogin.Checked                               //- not editable if "NoLogin" special password is applied
                && au.PHash != au.CreateNoLoginHash()               //- actual password is not NoLogin hash
                && chkChangePwd.Checked;
            txtNewPwd.Enabled = chkChangePwd.Checked;     //- editable if the user can login and wants to change his/her pwd
            txtRepeatPwd.Enabled = chkChangePwd.Checked;  //- editable if the user can login and wants to change his/her pwd
        }

        private void chkNoLogin_CheckedChanged(object sender, EventArgs e)
        {
            chkChangePwd.Enabled = !chkNoLogin.Checked;

            txtOldPwd.Enabled =
                au.Name == cu.Name                                   //- always editable for the same user
                && !chkNoLogin.Checked                               //- not editable if "NoLogin" special password is applied
                && au.PHash != au.CreateNoLoginHash()               //- actual password is not NoLogin hash
                && chkChangePwd.Checked;
            txtNewPwd.Enabled = !chkNoLogin.Checked && chkChangePwd.Checked;     //- editable if the user can login and wants to change his/her pwd
            txtRepeatPwd.Enabled = !chkNoLogin.Checked && chkChangePwd.Checked;  //- editable if the user can login and wants to change his/her pwd
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label cmtComment;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label cmtUserName;
        private CheckBox chkChangePwd;
        private CheckBox chkNoLogin;

        /// <summary>
        /// Only position and tab order are set for the inherited base controls. Each
        /// SetChildIndex(…, 0) call moves a control to the front, so chkNoLogin, listed last, ends
        /// up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtComment = new System.Windows.Forms.TextBox();
            this.cmtComment = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.cmtUserName = new System.Windows.Forms.Label();
            this.chkChangePwd = new System.Windows.Forms.CheckBox();
            this.chkNoLogin = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtRepeatPwd
            // 
            this.txtRepeatPwd.Location = new System.Drawing.Point(137, 158);
            this.txtRepeatPwd.TabIndex = 11;
            // 
            // txtNewPwd
            // 
            this.txtNewPwd.Location = new System.Drawing.Point(137, 138);
            this.txtNewPwd.TabIndex = 9;
            // 
            // txtOldPwd
            // 
            this.txtOldPwd.Location = new System.Drawing.Point(137, 112);
            this.txtOldPwd.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(187, 208);
            this.btnCancel.TabIndex = 14;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(106, 208);
            this.btnOk.TabIndex = 13;
            // 
            // cmtRepeatPwd
            // 
            this.cmtRepeatPwd.Location = new System.Drawing.Point(4, 163);
            this.cmtRepeatPwd.Size = new System.Drawing.Size(131, 13);
            this.cmtRepeatPwd.TabIndex = 10;
            // 
            // cmtNewPwd
            // 
            this.cmtNewPwd.Location = new System.Drawing.Point(4, 141);
            this.cmtNewPwd.Size = new System.Drawing.Size(131, 13);
            this.cmtNewPwd.TabIndex = 8;
            // 
            // cmtOldPwd
            // 
            this.cmtOldPwd.Location = new System.Drawing.Point(4, 115);
            this.cmtOldPwd.Size = new System.Drawing.Size(131, 13);
            this.cmtOldPwd.TabIndex = 6;
            // 
            // lblPWDNoMatch
            // 
            this.lblPWDNoMatch.Location = new System.Drawing.Point(2, 186);
            this.lblPWDNoMatch.Size = new System.Drawing.Size(260, 13);
            this.lblPWDNoMatch.TabIndex = 12;
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(137, 38);
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(125, 20);
            this.txtComment.TabIndex = 3;
            // 
            // cmtComment
            // 
            this.cmtComment.Location = new System.Drawing.Point(4, 41);
            this.cmtComment.Name = "cmtComment";
            this.cmtComment.Size = new System.Drawing.Size(131, 13);
            this.cmtComment.TabIndex = 2;
            this.cmtComment.Tag = "/T";
            this.cmtComment.Text = "cmtComment";
            this.cmtComment.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(137, 12);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.ReadOnly = true;
            this.txtUserName.Size = new System.Drawing.Size(125, 20);
            this.txtUserName.TabIndex = 1;
            this.txtUserName.Text = "txtUserName";
            // 
            // cmtUserName
            // 
            this.cmtUserName.Location = new System.Drawing.Point(4, 15);
            this.cmtUserName.Name = "cmtUserName";
            this.cmtUserName.Size = new System.Drawing.Size(131, 13);
            this.cmtUserName.TabIndex = 0;
            this.cmtUserName.Tag = "/T";
            this.cmtUserName.Text = "cmtUserName";
            this.cmtUserName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chkChangePwd
            // 
            this.chkChangePwd.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkChangePwd.Location = new System.Drawing.Point(2, 90);
            this.chkChangePwd.Name = "chkChangePwd";
            this.chkChangePwd.Size = new System.Drawing.Size(151, 20);
            this.chkChangePwd.TabIndex = 5;
            this.chkChangePwd.Tag = "/T";
            this.chkChangePwd.Text = "chkChangePwd";
            this.chkChangePwd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkChangePwd.UseVisualStyleBackColor = true;
            this.chkChangePwd.CheckedChanged += new System.EventHandler(this.chkChangePwd_CheckedChanged);
            // 
            // chkNoLogin
            // 
            this.chkNoLogin.Location = new System.Drawing.Point(5, 66);
            this.chkNoLogin.Name = "chkNoLogin";
            this.chkNoLogin.Size = new System.Drawing.Size(257, 18);
            this.chkNoLogin.TabIndex = 4;
            this.chkNoLogin.Tag = "/T";
            this.chkNoLogin.Text = "chkNoLogin";
            this.chkNoLogin.UseVisualStyleBackColor = true;
            this.chkNoLogin.CheckedChanged += new System.EventHandler(this.chkNoLogin_CheckedChanged);
            // 
            // ChangeUser
            // 
            this.ClientSize = new System.Drawing.Size(274, 243);
            this.Controls.Add(this.chkNoLogin);
            this.Controls.Add(this.chkChangePwd);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.cmtUserName);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.cmtComment);
            this.Name = "ChangeUser";
            this.Text = "ChangeUser";
            this.Controls.SetChildIndex(this.cmtComment, 0);
            this.Controls.SetChildIndex(this.txtComment, 0);
            this.Controls.SetChildIndex(this.cmtOldPwd, 0);
            this.Controls.SetChildIndex(this.txtOldPwd, 0);
            this.Controls.SetChildIndex(this.lblPWDNoMatch, 0);
            this.Controls.SetChildIndex(this.txtNewPwd, 0);
            this.Controls.SetChildIndex(this.cmtRepeatPwd, 0);
            this.Controls.SetChildIndex(this.cmtNewPwd, 0);
            this.Controls.SetChildIndex(this.txtRepeatPwd, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.cmtUserName, 0);
            this.Controls.SetChildIndex(this.txtUserName, 0);
            this.Controls.SetChildIndex(this.chkChangePwd, 0);
            this.Controls.SetChildIndex(this.chkNoLogin, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
