/*
 * This dialog adds a user role. The user types a name and a description, and OK stores a new
 * AppUserRole and closes with DialogResult.OK, while Cancel or Escape closes without saving. Both
 * constructors run Initialize, which builds the controls and registers the default text for the
 * duplicate-role message shown by the OK handler.
 */
namespace Datos.ZendaVia
{
    using System;
    using System.Windows.Forms;

    public class frmRolesAdd : ZendaViaForm
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;

        private System.Windows.Forms.TextBox txtRoleName;

        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblDescription;

        #endregion
        #region Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release
        /// only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Method for Desinger Support
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtRoleName = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(283, 59);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Tag = "/T";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnOK.Location = new System.Drawing.Point(202, 59);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Tag = "/T";
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtRoleName
            // 
            this.txtRoleName.Location = new System.Drawing.Point(105, 12);
            this.txtRoleName.Margin = new System.Windows.Forms.Padding(0);
            this.txtRoleName.Name = "txtRoleName";
            this.txtRoleName.Size = new System.Drawing.Size(125, 20);
            this.txtRoleName.TabIndex = 1;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(105, 31);
            this.txtDescription.Margin = new System.Windows.Forms.Padding(0);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(250, 20);
            this.txtDescription.TabIndex = 3;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(90, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Tag = "/T";
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(12, 34);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(90, 13);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Tag = "/T";
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmRolesAdd
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(370, 94);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtRoleName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmRolesAdd";
            this.Tag = "/T";
            this.Text = "frmRolesAdd";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    
    
        public frmRolesAdd()
        {
            Initialize();
        }

        public frmRolesAdd(Datos.WTNT.Util.WTDataProvider wtdp) : base(wtdp)
        {
            Initialize();
        }

        private void Initialize()
        {
            InitializeComponent();

            // Add Language Labels to be overwritten by Language file:
            WTLangHelper.AddMsg(MsgId.ExRoleAlreadyExists, "There already exists a User Role stored as \"<1>\"");
           
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If the name is empty, nothing happens and the dialog stays open.
            if (this.txtRoleName.Text != "")
            {
                // Spaces become underscores and letters become lower case, so "Sales Team" is
                // stored as sales_team, while DisplayName keeps the typed text.
                string roleName = this.txtRoleName.Text.Replace(" ", "_").ToLower();

                // The lookup uses the normalized name, so "Sales Team" and "sales team" count as
                // the same role.
                if (Datos.ZendaVia.WTEntities.AppUserRole.GetRoleByName(WTDP, roleName) == null)
                {
                    Datos.ZendaVia.WTEntities.AppUserRole aur = new Datos.ZendaVia.WTEntities.AppUserRole()
                    {
                        WTDP = this.WTDP,
                        UserRole = roleName,
                        DisplayName = this.txtRoleName.Text,
                        Description = this.txtDescription.Text,
                    };

                    aur.DBInsert();

                    // Setting DialogResult closes the dialog. On the duplicate branch it stays
                    // open so the user can change the name.
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else
                {
                    // The <1> in the message is replaced by the normalized name, not the name as
                    // typed.
                    MessageBox.Show(WTLangHelper.GetMsg(MsgId.ExRoleAlreadyExists).Replace("<1>", roleName));
                }



            }

        }

    }
}
