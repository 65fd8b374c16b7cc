using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Datos.WTNT.Util.Controls
{
    /// <summary>
    /// A user control for holding a clickable link to a file.
    /// </summary>
    public class FileLinkControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The label for the control and link.
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkLink;

        /// <summary>
        /// The text box that displays the file name
        /// when a link is not being shown.
        /// </summary>
        private Datos.WTNT.Controls.StringTypeTextBox txtLink;

        /// <summary>
        /// True when the link text box is displayed, but not when the label is.
        /// </summary>
        private bool EditMode;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Set up the UI graphical aspects of the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.lnkLink = new System.Windows.Forms.LinkLabel();
            this.txtLink = new Datos.WTNT.Controls.StringTypeTextBox();
            this.SuspendLayout();
            //
            // lnkLink
            //
            this.lnkLink.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.lnkLink.AutoEllipsis = true;
            this.lnkLink.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lnkLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lnkLink.Location = new System.Drawing.Point(1, 2);
            this.lnkLink.Margin = new System.Windows.Forms.Padding(3);
            this.lnkLink.Name = "lnkLink";
            this.lnkLink.Size = new System.Drawing.Size(84, 15);
            this.lnkLink.TabIndex = 21;
            this.lnkLink.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lnkLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLink_LinkClicked);
            //
            // txtLink
            //
            this.txtLink.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.txtLink.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtLink.DataMember = null;
            this.txtLink.IsForbidden = false;
            this.txtLink.Location = new System.Drawing.Point(0, 0);
            this.txtLink.Name = "txtLink";
            this.txtLink.Size = new System.Drawing.Size(86, 20);
            this.txtLink.TabIndex = 22;
            this.txtLink.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLink.TextChangedProcessing = false;
            //
            // FileLinkControl
            //
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(txtLink);
            this.Controls.Add(this.lnkLink);
            this.Name = "FileLinkControl";
            this.Size = new System.Drawing.Size(86, 20);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FileLinkControl_Paint);
            this.Validated += new System.EventHandler(this.FileLinkControl_Validated);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Create a new file link control.
        /// </summary>
        public FileLinkControl()
        {
            InitializeComponent();
            this.EditMode = false;
            UpdateControlVisibility();
            // Any change to the label's text goes through SetLink, so the text box and link area
            // follow it. The second assignment stores the same trimmed text, which ends the loop.
            DataBoundControl.TextChanged += FileLinkControl_TextChanged;
        }

        private void FileLinkControl_TextChanged(object sender, EventArgs e)
        {
            FileLink = (sender as Control).Text;
        }

        /// <summary>
        /// Shows and hides the appropriate parts of the control based
        /// on the value of EditMode, assuming it's change.
        /// </summary>
        private void UpdateControlVisibility()
        {
            txtLink.Enabled = EditMode;
            // The two controls overlap, so the text box copies the label's colour to keep both
            // modes looking the same.
            txtLink.BackColor = lnkLink.BackColor;
            lnkLink.Visible = !EditMode;
            if (EditMode)
            {
                txtLink.BringToFront();
                lnkLink.SendToBack();
            }
            else
            {
                txtLink.SendToBack();
                lnkLink.BringToFront();
                ShowLine();
            }
        }

        private void ShowLine()
        {
        }

        public Control DataBoundControl
        {
            get
            {
                return lnkLink;
            }
        }

        /// <summary>
        /// Sets the value of the link.
        /// </summary>
        private void SetLink(string Link)
        {
            if (string.IsNullOrEmpty(Link))
            {
                // Null and empty both clear the text and remove every link area.
                txtLink.Text = lnkLink.Text = "";
                lnkLink.Links.Clear();
            }
            else
            {
                // The trimmed text is what both controls show and what a click opens; " a.txt "
                // becomes "a.txt" with a link over characters 0 to 5.
                Link = Link.Trim();
                txtLink.Text = Link;
                lnkLink.Text = Link;
                lnkLink.Links.Clear();
                lnkLink.Links.Add(0, Link.Length, Link);
            }
        }

        /// <summary>
        /// The file path that this link points to.
        /// </summary>
        public string FileLink
        {
            get
            {
                // In edit mode this returns the typed text, which has not been trimmed yet.
                if (!EditMode)
                {
                    return lnkLink.Text;
                }
                else
                {
                    return txtLink.Text;
                }
            }
            set
            {
                SetLink(value);
            }
        }

        public bool IsInEditMode
        {
            get
            {
                return EditMode;
            }
        }

        /// <summary>
        /// Toggles the control between editable and non-editable modes.
        /// </summary>
        /// <returns>Whether the control is currently in edit mode.</returns>
        public bool ToggleEditMode()
        {
            if (EditMode)
            {
                // Leaving editmode, copy updates to the top part and save it
                EditMode = !EditMode;
                // The typed path must be copied and the link rebuilt before the label is shown
                // again.
                SetLink(txtLink.Text);
                UpdateControlVisibility();

            }
            else
            {
                // Entering editmode, redisplay the brief path version
                EditMode = !EditMode;
                txtLink.Enabled = EditMode;
                UpdateControlVisibility();
                // If the texts differ, this raises the label's TextChanged, so SetLink runs and
                // rewrites both controls.
                lnkLink.Text = txtLink.Text;
                txtLink.Focus();
            }
            return EditMode;
        }

        /// <summary>
        /// Handles a click on the link.
        /// </summary>
        private void lnkLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The click only starts a process when the path exists; otherwise it shows an error
            // and nothing is opened.
            if (File.Exists(e.Link.LinkData.ToString()))
            {
                Process.Start(e.Link.LinkData.ToString());
            }
            else
            {
                WTForms.ShowErrorMessageBox(string.Format("File '{0}' does not exist.", e.Link.LinkData.ToString()), "LanriNor");
            }
        }

        /// <summary>
        /// When the control is exited and in edit mode,
        /// toggle it back to brief mode so that it looks nicer.
        /// </summary>
        private void FileLinkControl_Validated(object sender, EventArgs e)
        {
            // Validated fires when focus leaves, so the control only switches back if it is still
            // in edit mode.
            if (EditMode)
            {
                ToggleEditMode();
            }
        }

        /// <summary>
        /// This method handles the paint event of the control and adjust the width of text box and link label
        /// </summary>
        private void FileLinkControl_Paint(object sender, PaintEventArgs e)
        {
            // The label sits at x=1, so being 2 pixels narrower gives it a 1-pixel margin on each
            // side; at width 86 the label is 84.
            lnkLink.Width = this.Width - 2;
            txtLink.Width = this.Width;
        }
    }
}
