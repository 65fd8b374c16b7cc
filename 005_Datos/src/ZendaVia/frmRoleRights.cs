namespace Datos.ZendaVia
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Datos.WTNT.Util;
    using Datos.ZendaVia.WTEntities;

    /// <summary>
    /// The rights of each role: the role list, the rights the selected role holds and the rights it
    /// lacks; Add and Remove change the role's links (AppRoleRightLinks) at once.
    /// </summary>
    public class frmRoleRights : ZendaViaForm
    {
        /// <summary>Every right there is.</summary>
        private class AllRights : EntitiesList<AppUserRight>
        {
            public AllRights(WTDataProvider wtdp) : base(wtdp) { }
            protected override string GetQuery() { return "SELECT * FROM AppUserRights ORDER BY Name;"; }
        }

        private ListBox lstRoles;
        private ListBox lstRights;
        private ListBox lstAvailRights;
        private Label lblRoles;
        private Label lblRights;
        private Label lblAvailRights;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnClose;

        private AppRoles Roles;
        private AppUserRights Rights;
        private AllRights Available;

        public frmRoleRights(WTDataProvider wtdp)
            : base(wtdp)
        {
            InitializeComponent();
            Roles = new AppRoles(WTDP);
            Roles.Load();
            Rights = new AppUserRights(WTDP, 0);
            Available = new AllRights(WTDP);
            lstRoles.DisplayMember = "DisplayName";
            lstRoles.ValueMember = "UserRoleId";
            lstRoles.DataSource = Roles;
        }

        private void InitializeComponent()
        {
            this.lblRoles = new Label { Name = "lblRoles", Text = "Roles", Location = new System.Drawing.Point(12, 9), Size = new System.Drawing.Size(160, 13), Tag = "/T" };
            this.lblRights = new Label { Name = "lblRights", Text = "Rights of the role", Location = new System.Drawing.Point(184, 9), Size = new System.Drawing.Size(160, 13), Tag = "/T" };
            this.lblAvailRights = new Label { Name = "lblAvailRights", Text = "Available rights", Location = new System.Drawing.Point(396, 9), Size = new System.Drawing.Size(160, 13), Tag = "/T" };
            this.lstRoles = new ListBox { Name = "lstRoles", Location = new System.Drawing.Point(12, 25), Size = new System.Drawing.Size(160, 212), TabIndex = 0 };
            this.lstRights = new ListBox { Name = "lstRights", Location = new System.Drawing.Point(184, 25), Size = new System.Drawing.Size(160, 212), TabIndex = 1, DisplayMember = "Name" };
            this.lstAvailRights = new ListBox { Name = "lstAvailRights", Location = new System.Drawing.Point(396, 25), Size = new System.Drawing.Size(160, 212), TabIndex = 4, DisplayMember = "Name" };
            this.btnAdd = new Button { Name = "btnAdd", Text = "<", Location = new System.Drawing.Point(352, 90), Size = new System.Drawing.Size(36, 23), TabIndex = 2 };
            this.btnRemove = new Button { Name = "btnRemove", Text = ">", Location = new System.Drawing.Point(352, 119), Size = new System.Drawing.Size(36, 23), TabIndex = 3 };
            this.btnClose = new Button { Name = "btnClose", Text = "Close", Location = new System.Drawing.Point(481, 245), Size = new System.Drawing.Size(75, 23), TabIndex = 5, Tag = "/T", DialogResult = DialogResult.Cancel };
            this.lstRoles.SelectedIndexChanged += new EventHandler(this.lstRoles_SelectedIndexChanged);
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(568, 280);
            this.Controls.AddRange(new Control[] { lblRoles, lblRights, lblAvailRights, lstRoles, lstRights, lstAvailRights, btnAdd, btnRemove, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRoleRights";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Tag = "/T";
            this.Text = "Role Rights";
        }

        private void lstRoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstRoles.SelectedItem != null)
            {
                ReloadRights(((AppUserRole)lstRoles.SelectedItem).UserRoleId);
            }
        }

        private void ReloadRights(int userRoleId)
        {
            Rights.Load(userRoleId);
            Available.Load();
            Available.RemoveAll(r => Rights.GetItemById(r.AppRightId) != null);
            lstRights.DataSource = null;
            lstRights.DataSource = new List<AppUserRight>(Rights);
            lstRights.DisplayMember = "Name";
            lstAvailRights.DataSource = null;
            lstAvailRights.DataSource = new List<AppUserRight>(Available);
            lstAvailRights.DisplayMember = "Name";
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (lstAvailRights.SelectedItem != null)
            {
                Rights.DBAdd((AppUserRight)lstAvailRights.SelectedItem);
                ReloadRights(Rights.ParentId);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstRights.SelectedItem != null)
            {
                Rights.DBRemove((AppUserRight)lstRights.SelectedItem);
                ReloadRights(Rights.ParentId);
            }
        }
    }
}
