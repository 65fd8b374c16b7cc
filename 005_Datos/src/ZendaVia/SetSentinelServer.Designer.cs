namespace Datos.ZendaVia {
    partial class SetSentinelServer {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.txtServer = new System.Windows.Forms.TextBox();
            this.rbtServer = new System.Windows.Forms.RadioButton();
            this.rbtBackup = new System.Windows.Forms.RadioButton();
            this.rbtLocal = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(29, 78);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(274, 20);
            this.txtServer.TabIndex = 3;
            // 
            // rbtServer
            // 
            this.rbtServer.AutoSize = true;
            this.rbtServer.Location = new System.Drawing.Point(12, 58);
            this.rbtServer.Name = "rbtServer";
            this.rbtServer.Size = new System.Drawing.Size(68, 17);
            this.rbtServer.TabIndex = 2;
            this.rbtServer.TabStop = true;
            this.rbtServer.Tag = "/T";
            this.rbtServer.Text = "rbtServer";
            this.rbtServer.UseVisualStyleBackColor = true;
            this.rbtServer.CheckedChanged += new System.EventHandler(this.rbtServer_CheckedChanged);
            // 
            // rbtBackup
            // 
            this.rbtBackup.AutoSize = true;
            this.rbtBackup.Location = new System.Drawing.Point(12, 35);
            this.rbtBackup.Name = "rbtBackup";
            this.rbtBackup.Size = new System.Drawing.Size(74, 17);
            this.rbtBackup.TabIndex = 1;
            this.rbtBackup.TabStop = true;
            this.rbtBackup.Tag = "/T";
            this.rbtBackup.Text = "rbtBackup";
            this.rbtBackup.UseVisualStyleBackColor = true;
            // 
            // rbtLocal
            // 
            this.rbtLocal.AutoSize = true;
            this.rbtLocal.Location = new System.Drawing.Point(12, 12);
            this.rbtLocal.Name = "rbtLocal";
            this.rbtLocal.Size = new System.Drawing.Size(63, 17);
            this.rbtLocal.TabIndex = 0;
            this.rbtLocal.TabStop = true;
            this.rbtLocal.Tag = "/T";
            this.rbtLocal.Text = "rbtLocal";
            this.rbtLocal.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(147, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Tag = "/T";
            this.btnOK.Text = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(228, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Tag = "/T";
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SetSentinelServer
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(313, 136);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.rbtServer);
            this.Controls.Add(this.rbtBackup);
            this.Controls.Add(this.rbtLocal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SetSentinelServer";
            this.Tag = "/T";
            this.Text = "SetSentinelServer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.RadioButton rbtServer;
        private System.Windows.Forms.RadioButton rbtBackup;
        private System.Windows.Forms.RadioButton rbtLocal;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
