using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Base.UI.Forms;

namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Class to indicate the progress of a runnong process by using a progress form.
    /// </summary>
    [ComVisible(false)]
    public class ProgressFormIndicator : ProgressBarWithText
    {
        #region properties
        /// <summary>
        /// Form to visualise the progrss
        /// </summary>
        protected ProgressIndicatorForm progressForm;

        #endregion properties

        #region constructors

        /// <summary>
        /// Constructor to initialize a progress indicator
        /// </summary>
        /// <param name="progressIndicatorForm">form to visualise the progress</param>
        public ProgressFormIndicator(ProgressIndicatorForm progressIndicatorForm = null, bool enableCancel = true)
        {
            // Creates its own form when none is passed; the enableCancel value is then also handed
            // to the new form.
            progressForm = progressIndicatorForm ?? new ProgressIndicatorForm(enableCancel);

            if (enableCancel)
            {
                // Passes the form's cancel on to this indicator's Cancelled event; nothing is
                // subscribed when cancel is disabled.
                progressForm.Cancelled += ProgressForm_Cancelled;
            }

            // The form itself serves as the text control, so SetText writes into the form's Text.
            TextControl = progressForm;
        }

        private void ProgressForm_Cancelled(object sender, EventArgs e)
        {
            OnCancelled(e);
        }

        #endregion constructors

        #region ProgressBarWithText members

        /// <summary>
        /// Size of each progress step
        /// </summary>
        public override int Step
        {
            // Step uses the form's bar and not the inherited progressBar field, which is never set
            // through this constructor.
            get { return progressForm.prb_Process.Step; }
            set { progressForm.prb_Process.Step = value; }
        }

        /// <summary>
        /// Shows the process indicator
        /// </summary>
        public override void Show()
        {
            progressForm.Show();
            // Activate brings an already open form to the front when Show is called again.
            progressForm.Activate();
        }

        public override void Hide()
        {
            progressForm.Hide();
        }

        /// <summary>
        /// Initialize the progress indicator 
        /// </summary>
        /// <param name="minValue">minimum value for a progress</param>
        /// <param name="maxValue">maximum value for a progress</param>
        /// <param name="step">progress step size</param>
        /// <param name="initValue">initial progress step</param>
        public override void Init(int minValue, int maxValue, int step, int initValue)
        {
            // Minimum and Maximum are set before Value so the start value is checked against the
            // new range.
            progressForm.prb_Process.Minimum = minValue;
            progressForm.prb_Process.Maximum = maxValue;
            progressForm.prb_Process.Step = step;
            progressForm.prb_Process.Value = initValue;
        }


        /// <summary>
        ///  Performs one step forward the progress indicator
        ///  Progress increments our defaut=1 step
        /// </summary>
        /// Step size default = 1 step
        public override void PerformStep(int stepSize = DefaultStep)
        {
            progressForm.prb_Process.Step = stepSize;
            progressForm.prb_Process.PerformStep();
            // The form's bar is not refreshed as in ProgressBarIndicator; DoEvents alone lets it
            // repaint.
            Application.DoEvents();
        }
        #endregion ProgressBarWithText members
    }

}
