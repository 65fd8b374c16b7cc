namespace Datos.ZendaVia
{
    using System;
    using System.Windows.Forms;
    using Datos.WTNT.Util;
    using Datos.ZendaVia.WTEntities;

    /// <summary>
    /// Adds a user (name, comment, first password) from the roles dialog; refuses a name that
    /// exists. The password hash takes the new user's number, so it is stored after the insert.
    /// </summary>
    public class frmAddUser : ZendaViaForm
    {
        private Button btnCancel;
        private Button btnOK;
        private TextBox txtName;
        private TextBox txtComment;
        private TextBox txtPassword;
        private Label lblName;
        private Label lblComment;
        private Label lblPassword;

        public frmAddUser(WTDataProvider wtdp)
            : base(wtdp)
        {
            InitializeComponent();
            WTLangHelper.AddMsg(MsgId.ExUserAlreadyExists, "The user \"<1>\" already exists.");
        }

        private void InitializeComponent()
        {
            this.lblName = new Label { Name = "lblName", Text = "Name", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(80, 13), Tag = "/T" };
            this.lblComment = new Label { Name = "lblComment", Text = "Comment", Location = new System.Drawing.Point(12, 41), Size = new System.Drawing.Size(80, 13), Tag = "/T" };
            this.lblPassword = new Label { Name = "lblPassword", Text = "Password", Location = new System.Drawing.Point(12, 67), Size = new System.Drawing.Size(80, 13), Tag = "/T" };
            this.txtName = new TextBox { Name = "txtName", Location = new System.Drawing.Point(98, 12), Size = new System.Drawing.Size(260, 20), TabIndex = 0 };
            this.txtComment = new TextBox { Name = "txtComment", Location = new System.Drawing.Point(98, 38), Size = new System.Drawing.Size(260, 20), TabIndex = 1 };
            this.txtPassword = new TextBox { Name = "txtPassword", Location = new System.Drawing.Point(98, 64), Size = new System.Drawing.Size(260, 20), TabIndex = 2, UseSystemPasswordChar = true };
            this.btnOK = new Button { Name = "btnOK", Text = "OK", Location = new System.Drawing.Point(202, 96), Size = new System.Drawing.Size(75, 23), TabIndex = 3, Tag = "/T" };
            this.btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new System.Drawing.Point(283, 96), Size = new System.Drawing.Size(75, 23), TabIndex = 4, Tag = "/T", DialogResult = DialogResult.Cancel };
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(370, 131);
            this.Controls.AddRange(new Control[] { lblName, lblComment, lblPassword, txtName, txtComment, txtPassword, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddUser";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Tag = "/T";
            this.Text = "New User";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = this.txtName.Text.Trim();
            if (name == "")
            {
                return;
            }
            if (AppUser.GetUserByName(WTDP, name) != null)
            {
                MessageBox.Show(WTLangHelper.GetMsg(MsgId.ExUserAlreadyExists).Replace("<1>", name));
                return;
            }
            AppUser user = new AppUser() { WTDP = this.WTDP, Name = name, Comment = this.txtComment.Text, PHash = "" };
            user.DBInsert();
            user.PHash = user.CreatePasswordHash(this.txtPassword.Text);
            user.DBUpdate();
            this.DialogResult = DialogResult.OK;
        }
    }
}
