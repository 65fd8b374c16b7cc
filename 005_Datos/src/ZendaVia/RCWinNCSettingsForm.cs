/*
 * Edits the revision tracking mode of a RevisionControlSettingsBase object through three radio
 * buttons. On Load, Refresh copies the current mode into the buttons. OK runs UpdateDataSource,
 * which by default only calls UpdateRCSettings to write the selection back, then sets DialogResult
 * to OK and closes. Cancel closes without writing anything. GetInstance keeps one static form, and
 * subclasses can extend the virtual update steps through the protected fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Datos.WTNT.Util;

namespace Datos.ZendaVia
{
    /// <summary>
    /// Basisklasse für verschiedene Revison Controle Settings Typen
    /// </summary>
    public class RCWinNCSettingsForm : WTForm
    {
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.GroupBox gbx_RTMode;
        protected System.Windows.Forms.RadioButton rbt_NoMode;
        protected System.Windows.Forms.RadioButton rbt_FDAMode;
        protected System.Windows.Forms.RadioButton rbt_ISOMode;
        protected System.Windows.Forms.Button btn_UserRights;
        protected System.Windows.Forms.Button btn_Cancel;
        protected System.Windows.Forms.Button btn_OK;

        /// <summary>
        /// Settings object shown by Refresh and written only by UpdateRCSettings when OK is
        /// pressed.
        /// </summary>
        protected Datos.ZendaVia.WTEntities.RevisionControlSettingsBase RCSettings;

        /// <summary>
        /// Shared by all GetInstance calls and replaced only after the previous form has been
        /// disposed.
        /// </summary>
        private static RCWinNCSettingsForm instance = null;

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
            this.gbx_RTMode = new System.Windows.Forms.GroupBox();
            this.rbt_NoMode = new System.Windows.Forms.RadioButton();
            this.rbt_FDAMode = new System.Windows.Forms.RadioButton();
            this.rbt_ISOMode = new System.Windows.Forms.RadioButton();
            this.btn_UserRights = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.gbx_RTMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbx_RTMode
            // 
            this.gbx_RTMode.Controls.Add(this.rbt_NoMode);
            this.gbx_RTMode.Controls.Add(this.rbt_FDAMode);
            this.gbx_RTMode.Controls.Add(this.rbt_ISOMode);
            this.gbx_RTMode.Location = new System.Drawing.Point(11, 9);
            this.gbx_RTMode.Name = "gbx_RTMode";
            this.gbx_RTMode.Size = new System.Drawing.Size(248, 97);
            this.gbx_RTMode.TabIndex = 0;
            this.gbx_RTMode.TabStop = false;
            this.gbx_RTMode.Text = "Revision Tracking Mode";
            // 
            // rbt_NoMode
            // 
            this.rbt_NoMode.AutoSize = true;
            this.rbt_NoMode.Location = new System.Drawing.Point(12, 68);
            this.rbt_NoMode.Name = "rbt_NoMode";
            this.rbt_NoMode.Size = new System.Drawing.Size(49, 17);
            this.rbt_NoMode.TabIndex = 2;
            this.rbt_NoMode.TabStop = true;
            this.rbt_NoMode.Text = "none";
            this.rbt_NoMode.UseVisualStyleBackColor = true;
            // 
            // rbt_FDAMode
            // 
            this.rbt_FDAMode.AutoSize = true;
            this.rbt_FDAMode.Location = new System.Drawing.Point(12, 44);
            this.rbt_FDAMode.Name = "rbt_FDAMode";
            this.rbt_FDAMode.Size = new System.Drawing.Size(76, 17);
            this.rbt_FDAMode.TabIndex = 1;
            this.rbt_FDAMode.TabStop = true;
            this.rbt_FDAMode.Text = "FDA Mode";
            this.rbt_FDAMode.UseVisualStyleBackColor = true;
            // 
            // rbt_ISOMode
            // 
            this.rbt_ISOMode.AutoSize = true;
            this.rbt_ISOMode.Location = new System.Drawing.Point(12, 20);
            this.rbt_ISOMode.Name = "rbt_ISOMode";
            this.rbt_ISOMode.Size = new System.Drawing.Size(73, 17);
            this.rbt_ISOMode.TabIndex = 0;
            this.rbt_ISOMode.TabStop = true;
            this.rbt_ISOMode.Text = "ISO Mode";
            this.rbt_ISOMode.UseVisualStyleBackColor = true;
            // 
            // btn_UserRights
            // 
            this.btn_UserRights.Location = new System.Drawing.Point(64, 112);
            this.btn_UserRights.Name = "btn_UserRights";
            this.btn_UserRights.Size = new System.Drawing.Size(150, 23);
            this.btn_UserRights.TabIndex = 1;
            this.btn_UserRights.Text = "User Rights";
            this.btn_UserRights.UseVisualStyleBackColor = true;
            this.btn_UserRights.Visible = false;
            this.btn_UserRights.Click += new System.EventHandler(this.btn_UserRights_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(184, 141);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(12, 141);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // RCWinNCSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(281, 177);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_UserRights);
            this.Controls.Add(this.gbx_RTMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximumSize = new System.Drawing.Size(287, 205);
            this.MinimumSize = new System.Drawing.Size(287, 205);
            this.Name = "RCWinNCSettingsForm";
            this.Text = "Revision Tracking - Settings";
            this.Load += new System.EventHandler(this.RCWinNCSettingsForm_Load);
            this.gbx_RTMode.ResumeLayout(false);
            this.gbx_RTMode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public RCWinNCSettingsForm()
        {
            InitializeComponent();
        }

        public RCWinNCSettingsForm(WTDataProvider wtdp, WTLanguage wtlang, WTEntities.RevisionControlSettingsBase rcs)
            : this()
        {
            WTDP = wtdp;
            WTLang = wtlang;
            RCSettings = rcs;
        }

        public RCWinNCSettingsForm(Caller caller, WTDataProvider wtdp, WTLanguage wtlang, WTEntities.RevisionControlSettingsBase rcs)
            : this(wtdp, wtlang, rcs)
        {
            this.CallerObject = new DummyCaller();
        }

        /// <summary>
        /// An existing form that is not yet disposed is returned unchanged, and the new arguments
        /// are ignored. For example, a second call with a different rcs still edits the first rcs
        /// until that form is disposed.
        /// </summary>
        public static RCWinNCSettingsForm GetInstance(Caller caller, WTDataProvider wtdp, WTLanguage wtlang, WTEntities.RevisionControlSettingsBase rcs)
        {
            if (RCWinNCSettingsForm.instance == null || RCWinNCSettingsForm.instance.IsDisposed)
            {
                RCWinNCSettingsForm.instance = new RCWinNCSettingsForm(caller, wtdp, wtlang, rcs);
            }
            return RCWinNCSettingsForm.instance;
        }

        private void RCWinNCSettingsForm_Load(object sender, EventArgs e)
        {
            if (this.Site != null && this.Site.DesignMode == true)
                return;
            // Calls the overridden Refresh so the radio buttons reflect RCSettings before the form
            // is shown.
            this.Refresh();
        }

        public override void Translate()
        {
            Translator.Translate(this, true, false);
        }

        public override void Refresh()
        {
            // For None, ISO or FDA, exactly one of the three buttons ends up checked.
            rbt_FDAMode.Checked = RCSettings.TrackMode == WTEntities.TrackModes.FDA;
            rbt_ISOMode.Checked = RCSettings.TrackMode == WTEntities.TrackModes.ISO;
            rbt_NoMode.Checked = RCSettings.TrackMode == WTEntities.TrackModes.None;
            base.Refresh();
        }

        protected virtual void UpdateRCSettings()
        {
            // None wins if checked, then ISO. Anything else, including no button checked at all,
            // is stored as FDA.
            this.RCSettings.TrackMode = rbt_NoMode.Checked ? WTEntities.TrackModes.None : (rbt_ISOMode.Checked ? WTEntities.TrackModes.ISO : WTEntities.TrackModes.FDA);
        }
        
        /// <summary>
        /// Virtual hook for subclasses that save more than the track mode. The base version only
        /// updates RCSettings.
        /// </summary>
        protected virtual void UpdateDataSource()
        {
            UpdateRCSettings();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Applies first, so the settings are updated before DialogResult OK reaches the caller
            // of ShowDialog.
            this.btn_Apply_Click(sender, e);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_Apply_Click(object sender, EventArgs e)
        {
            this.UpdateDataSource();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Leaves RCSettings untouched because UpdateDataSource is never called.
            this.Close();
        }

        private void btn_UserRights_Click(object sender, EventArgs e)
        {
            // The designer setup starts this button hidden. When it is shown, it opens the user
            // dialog modally with the same provider.
            frmAppUsers frm = new frmAppUsers(WTDP);
            frm.ShowDialog();
        }
    }

}
