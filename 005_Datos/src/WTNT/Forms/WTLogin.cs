using System;
using System.Drawing;
using System.Windows.Forms;

namespace Datos.WTNT.Forms
{
    /// <summary>
    /// The database logon dialog: user and password; OK hands them to the caller as
    /// UserLoginData.
    /// </summary>
    public class WTLogin : Form
    {
        private readonly ICaller caller;
        private readonly TextBox txtUser = new TextBox { Name = "txtUser", Location = new Point(90, 12), Width = 160 };
        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", Location = new Point(90, 40), Width = 160, UseSystemPasswordChar = true };
        private readonly Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(94, 74), DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(175, 74), DialogResult = DialogResult.Cancel };

        public WTLogin(ICaller caller, string user)
        {
            this.caller = caller;
            Text = "Log on";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(265, 110);
            Controls.Add(new Label { Text = "User", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Password", Location = new Point(12, 43), AutoSize = true });
            Controls.AddRange(new Control[] { txtUser, txtPassword, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            txtUser.Text = user;
            btnOK.Click += btnOK_Click;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            caller.Update(new UserLoginData { UserId = txtUser.Text, Password = txtPassword.Text });
        }
    }
}
