/*
 * Hosts a WTComp ActiveX control that fills this user control and passes value, change-flag and
 * enabled state through to it, sending the latter as a general-config action run on the control.
 * Paint keeps the hosted control's size matched to this control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Datos.WTNT.Util.Controls
{
    public class AxWTComp : System.Windows.Forms.UserControl
    {
        protected AxWTCOMPLib.AxWTComp axWTCompObject;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxWTComp));
            this.axWTCompObject = new AxWTCOMPLib.AxWTComp();
            ((System.ComponentModel.ISupportInitialize)(this.axWTCompObject)).BeginInit();
            this.SuspendLayout();
            // 
            // axWTCompObject
            // 
            this.axWTCompObject.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.axWTCompObject.Location = new System.Drawing.Point(0, 0);
            this.axWTCompObject.Name = "axWTCompObject";
            this.axWTCompObject.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWTCompObject.OcxState")));
            this.axWTCompObject.Size = new System.Drawing.Size(148, 148);
            this.axWTCompObject.TabIndex = 0;
            // 
            // AxWTComp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.axWTCompObject);
            this.Name = "AxWTComp";
            this.Size = new System.Drawing.Size(148, 148);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AxWTComp_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.axWTCompObject)).EndInit();
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Holds the state the Enabled getter returns; the getter does not read it back from the
        /// ActiveX control.
        /// </summary>
        protected Boolean _Enabled = true;

        public AxWTComp()
            : base()
        {
            if (this.Site != null && this.Site.DesignMode)
            {
            }
            else
            {
                InitializeComponent();
                // Goes through the hiding Enabled setter below, so the ActiveX control gets an
                // initial Interaction_Flags action matching the base control's state.
                this.Enabled = base.Enabled;
            }
        }

        #region  AxWTComp Object Related Members

        public virtual object Value
        {
            get
            {
                return this.axWTCompObject.value;
            }
            set
            {
                this.axWTCompObject.value = value;
                // Clears the change flag after a programmatic load, so only later edits make
                // isDirty true.
                this.isDirty = false;
            }
        }

        public void SetBackgroundColor()
        {
            WTCOMPLib.WTComp_Action camAction = new WTCOMPLib.WTComp_ActionClass();
            camAction.type(WTCOMPLib.tagWTCompActionType.wtaGeneralConfig);
            camAction.set("ActiveXDisplay_BackgroundColor", 0xD4D0C8);
            camAction.set("ActiveXDisplay_BackgroundColor", 0xC8D0D4);
            this.axWTCompObject.run(camAction);
        }

        public void showMainWindow()
        {
            axWTCompObject.showMainWindow();
        }

        public bool isDirty
        {
            get { return this.axWTCompObject.isDirty(); }
            set { this.axWTCompObject.markAsChanged(value); }
        }

        #endregion

        /// <summary>
        /// Declared with new, so only calls made through an AxWTComp reference reach this setter,
        /// and base.Enabled is left unchanged.
        /// </summary>
        public new Boolean Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
                WTCOMPLib.WTComp_Action camAction = new WTCOMPLib.WTComp_ActionClass();
                camAction.type(WTCOMPLib.tagWTCompActionType.wtaGeneralConfig);

                // True sends Interaction_Flags 0; false sends the wtcActiveXDisplay_Stretched
                // value under the same key.
                if (_Enabled == true)
                {
                    camAction.set("Interaction_Flags", 0);

                }
                else
                {
                    camAction.set("Interaction_Flags",
                                  (WTCOMPLib.tagWTCompConfig_DisplayFlags.wtcActiveXDisplay_Stretched));
                }
                this.axWTCompObject.run(camAction);
            }
        }

        private void AxWTComp_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The hosted ActiveX control does not resize automatically, so match it to this control
            this.axWTCompObject.Width = this.Width;
            this.axWTCompObject.Height = this.Height;
        }
    }
}
