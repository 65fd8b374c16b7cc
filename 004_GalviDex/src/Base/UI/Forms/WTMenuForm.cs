/*
 * Adds a user-info box anchored to the bottom-right of the view container. At construction its top
 * label receives the current Windows account name, replacing the designer's placeholder text.
 * lblDBUser2 starts empty and is public so other code can fill it.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Forms {
    [ComVisible(false)]
    public class WTMenuForm : WTMasterDataSettingsForm {
        private System.ComponentModel.IContainer components;
        public Label lblDBUser2;
        protected GroupBox gbxUserInfo;
        protected Label lblWinUser;
        protected Label lblDBUser;

        /// <summary>
        /// Needed for Designer support
        /// </summary>
        protected WTMenuForm() {
            InitializeComponent();

            this.ShowRuntimeInfo();
            WTViewContainer.Visible = true;
        }
        private void ShowRuntimeInfo() {
            this.lblWinUser.Text = WindowsIdentity.GetCurrent().Name;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.gbxUserInfo = new GroupBox();
            this.lblDBUser2 = new Label();
            this.lblWinUser = new Label();
            this.lblDBUser = new Label();
            this.WTViewContainer.SuspendLayout();
            this.gbxUserInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Controls.Add(this.gbxUserInfo);
            this.WTViewContainer.Size = new Size(643, 346);
            // 
            // gbxUserInfo
            // 
            this.gbxUserInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.gbxUserInfo.Controls.Add(this.lblDBUser2);
            this.gbxUserInfo.Controls.Add(this.lblWinUser);
            this.gbxUserInfo.Controls.Add(this.lblDBUser);
            this.gbxUserInfo.Location = new Point(434, 285);
            this.gbxUserInfo.Name = "gbxUserInfo";
            this.gbxUserInfo.Size = new Size(206, 58);
            this.gbxUserInfo.TabIndex = 9;
            this.gbxUserInfo.TabStop = false;
            // 
            // lblDBUser2
            // 
            this.lblDBUser2.AutoSize = true;
            this.lblDBUser2.Location = new Point(112, 35);
            this.lblDBUser2.Name = "lblDBUser2";
            this.lblDBUser2.Size = new Size(0, 13);
            this.lblDBUser2.TabIndex = 3;
            // 
            // lblWinUser
            // 
            this.lblWinUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblWinUser.Location = new Point(9, 16);
            this.lblWinUser.Name = "lblWinUser";
            this.lblWinUser.Size = new Size(191, 13);
            this.lblWinUser.TabIndex = 2;
            this.lblWinUser.Text = "WG";
            this.lblWinUser.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblDBUser
            // 
            this.lblDBUser.Location = new Point(6, 35);
            this.lblDBUser.Name = "lblDBUser";
            this.lblDBUser.Size = new Size(100, 16);
            this.lblDBUser.TabIndex = 1;
            this.lblDBUser.Tag = "/T";
            this.lblDBUser.Text = "DB-User:";
            this.lblDBUser.TextAlign = ContentAlignment.TopRight;
            // 
            // WTMenuForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(647, 465);
            this.Name = "WTMenuForm";
            this.Padding = new Padding(2);
            this.Text = "WTMenuForm";
            this.WTViewContainer.ResumeLayout(false);
            this.gbxUserInfo.ResumeLayout(false);
            this.gbxUserInfo.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
