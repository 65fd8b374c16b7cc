namespace GalviDex.Base
{
    partial class WTChildForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.WTViewContainer = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WTViewContainer.Location = new System.Drawing.Point(1, 1);
            this.WTViewContainer.Name = "WTViewContainer";
            this.WTViewContainer.Size = new System.Drawing.Size(282, 260);
            this.WTViewContainer.TabIndex = 0;
            // 
            // WTChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.WTViewContainer);
            this.Name = "WTChildForm";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Text = "WTChildForm";
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Panel WTViewContainer;
    }
}
