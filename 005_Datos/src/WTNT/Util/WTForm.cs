using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Base of the WT screens: the database connection, the language and the calling object. A
    /// form with a StorablePosAndSizeID keeps its position, size and state in the registry
    /// (HKCU\Software\Datos\&lt;app&gt;\WindowPos\&lt;id&gt;).
    /// </summary>
    public class WTForm : Form
    {
        private WTLanguage _WTLang;

        public WTForm()
        {
            ChildForms = new List<Form>();
        }

        public WTForm(WTDataProvider wtdp, WTLanguage wtlang)
            : this()
        {
            Initialize(wtdp, wtlang);
        }

        public WTForm(ICaller caller, WTDataProvider wtdp, WTLanguage wtlang)
            : this(wtdp, wtlang)
        {
            CallerObject = caller;
        }

        public virtual void Initialize(WTDataProvider wtdp, WTLanguage wtlang)
        {
            WTDP = wtdp;
            WTLang = wtlang;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WTDataProvider WTDP { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual WTLanguage WTLang
        {
            get { return _WTLang; }
            set { _WTLang = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICaller CallerObject { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Form> ChildForms { get; private set; }

        public static bool IsDesignMode
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }

        /// <summary>
        /// The registry name of the form's position and size; empty: not kept.
        /// </summary>
        public string StorablePosAndSizeID { get; set; } = "";

        /// <summary>
        /// The application the position is kept under.
        /// </summary>
        protected virtual string WindowPosApp
        {
            get { return Application.ProductName; }
        }

        /// <summary>
        /// Sets the texts of the form's "/T" controls from the language; a control without a
        /// stored text keeps its own. Called when the form loads.
        /// </summary>
        public virtual void Translate()
        {
            Translator.Translate(this, true, false);
        }

        /// <summary>
        /// Enables or disables the data controls; derived forms say which they are.
        /// </summary>
        protected virtual void EnableControls(bool enabled) { }

        /// <summary>
        /// Shows the help of the form: raises HelpRequested, as F1 does.
        /// </summary>
        public void ShowHelp()
        {
            OnHelpRequested(new HelpEventArgs(MousePosition));
        }

        protected override void OnLoad(System.EventArgs e)
        {
            if (!IsDesignMode && StorablePosAndSizeID != "")
            {
                try
                {
                    StartPosition = FormStartPosition.Manual;
                    Location = WTForms.GetSavedWindowPos(WindowPosApp, this);
                    Size = WTForms.GetSavedWindowSize(WindowPosApp, this);
                    WindowState = WTForms.GetSavedMaxWindowState(WindowPosApp, this);
                }
                catch (WTItemNotFoundException)
                {
                    // never saved: keep the designer's place
                }
            }
            Translate();
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && !IsDesignMode && StorablePosAndSizeID != "")
            {
                WTForms.SaveMaxWindowState(WindowPosApp, this);
                if (WindowState == FormWindowState.Normal)
                {
                    WTForms.SaveWindowPos(WindowPosApp, this);
                    WTForms.SaveWindowSize(WindowPosApp, this);
                }
            }
        }
    }
}
