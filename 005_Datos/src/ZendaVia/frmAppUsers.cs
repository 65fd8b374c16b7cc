/*
 * Small menu form with three buttons. Two of them open frmRoles or frmRoleRights as modal dialogs
 * that share this form's WTDP, and the third closes the menu. Both constructors build the controls
 * through Initialize.
 */
using System;
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.ZendaVia
{
    public class frmAppUsers : ZendaViaForm
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRoleRights;
        private System.Windows.Forms.Button btnUserRoles;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRoleRights = new System.Windows.Forms.Button();
            this.btnUserRoles = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(12, 91);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(150, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Tag = "/T";
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRoleRights
            // 
            this.btnRoleRights.Location = new System.Drawing.Point(12, 32);
            this.btnRoleRights.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnRoleRights.Name = "btnRoleRights";
            this.btnRoleRights.Size = new System.Drawing.Size(150, 23);
            this.btnRoleRights.TabIndex = 1;
            this.btnRoleRights.Tag = "/T";
            this.btnRoleRights.Text = "Role Rights";
            this.btnRoleRights.UseVisualStyleBackColor = true;
            this.btnRoleRights.Click += new System.EventHandler(this.btnRoleRights_Click);
            // 
            // btnUserRoles
            // 
            this.btnUserRoles.Location = new System.Drawing.Point(12, 9);
            this.btnUserRoles.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnUserRoles.Name = "btnUserRoles";
            this.btnUserRoles.Size = new System.Drawing.Size(150, 23);
            this.btnUserRoles.TabIndex = 0;
            this.btnUserRoles.Tag = "/T";
            this.btnUserRoles.Text = "User Roles";
            this.btnUserRoles.UseVisualStyleBackColor = true;
            this.btnUserRoles.Click += new System.EventHandler(this.btnUserRoles_Click);
            // 
            // frmAppUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(172, 126);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRoleRights);
            this.Controls.Add(this.btnUserRoles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmAppUsers";
            this.Tag = "/T";
            this.Text = "Users";
            this.ResumeLayout(false);

        }

        #endregion

        public frmAppUsers()
        {
            Initialize();
        }

        /// <summary>
        /// Passes the provider to the ZendaViaForm base, which supplies the WTDP that the role
        /// dialogs receive.
        /// </summary>
        public frmAppUsers(WTDataProvider wtdp)
            : base(wtdp)
        {
            Initialize();
        }

        private void Initialize()
        {
            this.InitializeComponent();
        }

        private void btnUserRoles_Click(object sender, EventArgs e)
        {
            // A new dialog is created on each click, and ShowDialog blocks this menu until that
            // dialog closes.
            frmRoles frm = new frmRoles(WTDP);
            frm.ShowDialog();
        }

        private void btnRoleRights_Click(object sender, EventArgs e)
        {
            frmRoleRights frm = new frmRoleRights(WTDP);
            frm.ShowDialog();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
