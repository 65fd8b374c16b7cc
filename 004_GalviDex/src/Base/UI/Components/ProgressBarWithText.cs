using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Base.UI.Forms;

namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Class to indicate the progress of a running process
    /// by using a prgress bar and messages (strings).
    /// </summary>
    [ComVisible(false)]
    public class ProgressBarWithText : ProgressBarIndicator
    {
        #region properties
        /// <summary>
        /// Property to visualize the messages (strings)
        /// </summary>
        protected Control TextControl { get; set; }
        #endregion properties

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        protected ProgressBarWithText()
        {
        }

        /// <summary>
        /// Constructor to initialize a progress indicator
        /// </summary>
        /// <param name="pBar">process bar object</param>
        /// <param name="textControl">control for message visualisation</param>
        public ProgressBarWithText(ProgressBar pBar, Control textControl)
            : base(pBar)
        {
            // TextControl must not be null, since Show, Hide and SetText use it without checking.
            TextControl = textControl;
        }
        #endregion constructors

        #region ProgressBarProgress members

        /// <summary>
        /// Shows the process indicator
        /// </summary>
        public override void Show()
        {
            base.Show();
            // The text control is shown and hidden together with the bar.
            TextControl.Visible = true;
        }

        public override void Hide()
        {
            base.Hide();
            TextControl.Visible = false;
        }

        /// <summary>
        /// Sets a text in a progress bar control
        /// </summary>
        /// <param name="text">Text to show</param>
        public override void SetText(string text)
        {
            TextControl.Text = text;

            // DoEvents only handles already posted messages in the queue-----
            TextControl.Refresh();
            // Refresh paints the new text at once, because DoEvents only handles messages that are
            // already queued.
            Application.DoEvents();
        }

        #endregion ProgressBarProgress members
    }
}
