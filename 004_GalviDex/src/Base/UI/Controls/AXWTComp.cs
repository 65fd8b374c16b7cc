/*
 * Wraps an ActiveX display control in Windows Forms controls and drives it with WTCOMPLib action
 * objects. Each configuration change builds a WTComp_Action of type wtaGeneralConfig, sets named
 * keys on it and passes it to the ActiveX object's run method. AxWTComp hosts the ActiveX object
 * docked to fill the control and exposes its value, its dirty flag and an Enabled state.
 * AxBitmapWTComp and AxGroupBitmapWTComp send their own display configuration before each value
 * assignment. PictureBoxWTComp uses no ActiveX: it turns a byte array, through a WTComp object,
 * into an image sized from the box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AxWTComp : UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Read once into a static field. When it is true the constructor skips
        /// InitializeComponent, so axWTCompObject stays null, and the members below that check this
        /// flag return defaults instead of using the object.
        /// </summary>
        protected readonly static bool IsDesignMode = WTForms.IsDesignMode;

        // Reference to the instance of the native ActiveX control. It is protected so that 
        // subclasses can use this reference to expose some of the added members.
        protected AxWTCOMPLib.AxWTComp axWTCompObject;

        // It is best to have internal bookkeeping for the externally available properties
        // avoid COM problems. Set up the internal bookkeeping here
        protected bool _Enabled = true;

        public AxWTComp()
        {
            if (IsDesignMode) return;
            InitializeComponent();

            // Propagate initial settings
            Enabled                                         = base.Enabled;
        }

        public virtual object Value
        {
            get
            {
                return IsDesignMode ? null : axWTCompObject.value;
            }
            set
            {

                if (IsDesignMode) return;
                axWTCompObject.value = value;
                // Calls markAsChanged(false) after the write, so isDirty reads false right after
                // any assignment.
                isDirty = false;
            }
        }

        public void SetBackgroundColor()
        {
            WTCOMPLib.WTComp_Action action = new WTCOMPLib.WTComp_ActionClass();
            action.type(WTCOMPLib.tagWTCompActionType.wtaGeneralConfig);

            action.set("ActiveXDisplay_BackgroundColor", 13947080);
            action.set("ActiveXDisplay_BackgroundColor", 13160660);

            axWTCompObject.run(action);
        }

        public void showMainWindow()
        {
            axWTCompObject.showMainWindow();
        }

        public bool isDirty
        {
            get
            {
                return IsDesignMode ? false : axWTCompObject.isDirty();
            }
            set
            {
                if (!IsDesignMode)
                    axWTCompObject.markAsChanged(value);
            }
        }

        /// <summary>
        /// Hides UserControl.Enabled, so setting it through an AxWTComp reference leaves the
        /// hosting control enabled and changes only _Enabled and the ActiveX Interaction_Flags
        /// setting. True sends 0; false sends the wtcActiveXDisplay_Stretched value.
        /// </summary>
        public new bool Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
                // _Enabled is stored before the design-mode check, so the getter reports the last
                // assigned state in the designer too.
                if (IsDesignMode) return;
                WTCOMPLib.WTComp_Action action = new WTCOMPLib.WTComp_ActionClass();
                action.type(WTCOMPLib.tagWTCompActionType.wtaGeneralConfig);

                if (_Enabled)
                    action.set("Interaction_Flags", 0);
                else
                    action.set("Interaction_Flags", WTCOMPLib.tagWTCompConfig_DisplayFlags.wtcActiveXDisplay_Stretched);

                axWTCompObject.run(action);
            }
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxWTComp));
            this.axWTCompObject = new AxWTCOMPLib.AxWTComp();
            ((System.ComponentModel.ISupportInitialize)(this.axWTCompObject)).BeginInit();
            this.SuspendLayout();

            // axWTCompObject
            this.axWTCompObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWTCompObject.Location = new System.Drawing.Point(0, 0);
            this.axWTCompObject.Name = "axWTCompObject";
            this.axWTCompObject.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWTCompObject.OcxState")));
            this.axWTCompObject.Size = new System.Drawing.Size(148, 148);
            this.axWTCompObject.TabIndex = 0;

            // AxWTComp
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.None;

            this.Controls.Add(this.axWTCompObject);
            this.Name = "AxWTComp";
            this.Size = new System.Drawing.Size(148, 148);
            ((System.ComponentModel.ISupportInitialize)(this.axWTCompObject)).EndInit();
            this.ResumeLayout(false);

        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class AxBitmapWTComp : AxWTComp
    {
        public override object Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                if (IsDesignMode)
                {
                    return;
                }
                else
                {
                    // SetConfig runs before the value is passed on, so every assignment sends this
                    // class's display configuration to the ActiveX object ahead of the data.
                    SetConfig();
                    base.Value = value;
                }
            }
        }

        /// <summary>
        /// Virtual so that subclasses can send a different ActiveXDisplay_Flags value. Any
        /// exception from building or running the action is swallowed, so the Value assignment goes
        /// on after a failure. The finally block releases the action's COM wrapper.
        /// </summary>
        public virtual void SetConfig()
        {
            if (IsDesignMode) return;
            WTCOMPLib.WTComp_Action action = null;

            try
            {
                action = new WTCOMPLib.WTComp_ActionClass();
                new WTCOMPLib.WTCompClass();
                action.type(WTCOMPLib.tagWTCompActionType.wtaGeneralConfig);
                action.set("ActiveXDisplay_Flags", 5);
                action.set("BLOB_ForceConvertMetafile", false);
                axWTCompObject.run(action);


                return;
            }

            catch
            {
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(action);
            }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class AxGroupBitmapWTComp : AxBitmapWTComp
    {       
        /// <summary>
        /// Same sequence as AxBitmapWTComp.SetConfig, except that ActiveXDisplay_Flags is 6 instead
        /// of 5.
        /// </summary>
        public override void SetConfig()
        {
            if (IsDesignMode) return;
            WTCOMPLib.WTComp_Action action = null;

            try
            {
                action = new WTCOMPLib.WTComp_ActionClass();
                new WTCOMPLib.WTCompClass();
                action.type(WTCOMPLib.tagWTCompActionType.wtaGeneralConfig);
                action.set("ActiveXDisplay_Flags", 6);
                action.set("BLOB_ForceConvertMetafile", false);
                axWTCompObject.run(action);
                return;
            }

            catch
            {
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(action);
            }

        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class PictureBoxWTComp : PictureBox
    {
        WTComp wtc;
        public const double DefaultStretchFactor = 1.07;
        double stretchFactor = DefaultStretchFactor;

        public PictureBoxWTComp()
        {
            wtc = new WTComp();
            SizeMode = PictureBoxSizeMode.CenterImage;
        }

        public double StretchFactor
        {
            get
            { return stretchFactor; }
            set
            {
                stretchFactor = value;
            }
        }

        public byte[] WTCPicture
        {
            set
            {
                // Null clears the shown image and returns before wtc is used.
                if (value == null)
                {
                    Image = null;
                    return;
                }

                wtc.set_bin_data(value);

                // Set border size, if displayed
                int border = (BorderStyle == System.Windows.Forms.BorderStyle.None)
                    ? 0 : 2;

                // The requested size is the box size times StretchFactor, truncated, minus the
                // border. A 200x100 box with a border and the default 1.07 asks for 214 - 2 = 212
                // by 107 - 2 = 105. CenterImage then centres it and crops it at the box edges.
                using (System.IO.MemoryStream ms
                    = new System.IO.MemoryStream(wtc.get_png((int)(Width * StretchFactor) - border,
                                                            (int)(Height * StretchFactor) - border, 100)))
                {
                    using (System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
                    {
                        // Copying into a new Bitmap lets the stream and the decoded image be
                        // disposed here; an image from Image.FromStream needs its stream to stay
                        // open.
                        Image = new System.Drawing.Bitmap(img);
                    }
                }
            }

            get
            {
                return (byte[])wtc.value;
            }

        }
    }
}
