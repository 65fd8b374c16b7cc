using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Class to indicate the progress of a running process by using a progress bar
    /// </summary>
    [ComVisible(false)]
    public class ProgressBarIndicator : DummyProgressIndicator
    {
        #region properties
        /// <summary>
        /// Progress bar object
        /// </summary>
        protected ProgressBar progressBar;

      /// <summary>
      /// When false the bar stays visible and is only reset to its minimum on Hide, for bars that
      /// belong to a permanent layout.
      /// </summary>
      private readonly bool ChangeProgressbarVisibility;

        #endregion properties

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        protected ProgressBarIndicator()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pBar">process bar object</param>
        public ProgressBarIndicator(ProgressBar pBar, bool changeProgressbarVisibility = true)
        {
            progressBar = pBar;
           ChangeProgressbarVisibility = changeProgressbarVisibility;
        }
        #endregion constructors

        #region DummyProgressIndicator members
        /// <summary>
        /// Size of each progress step
        /// </summary>
        public override int Step
        {
            // Step reads and writes the bar directly, so the value always matches the control.
            get { return progressBar.Step; }
            set { progressBar.Step = value; }
        }

        /// <summary>
        /// Shows the process indicator
        /// </summary>
        public override void Show()
        {
         if (ChangeProgressbarVisibility)
         {
            progressBar.Visible = true;
         }
        }

        public override void Hide()
        {
         if (ChangeProgressbarVisibility)
         {
            progressBar.Visible = false;
         }
         else
         {
            // Resets the bar that stays visible so the next run starts empty.
            progressBar.Value = progressBar.Minimum;
         }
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
            // Minimum and Maximum are set before Value because ProgressBar throws
            // ArgumentOutOfRangeException when Value is outside the range.
            progressBar.Minimum = minValue;
            progressBar.Maximum = maxValue;
            progressBar.Step = step;

            progressBar.Value = initValue;
        }

        /// <summary>
        ///  Performs one step forward the progress indicator
        ///  Progress increments our defaut=1 step
        /// </summary>
        /// Step size default = 1 step
        public override void PerformStep(int stepSize = DefaultStep)
        {
            // The step size is stored on the bar, so later PerformStep calls on the control use
            // this size too.
            progressBar.Step = stepSize;
            progressBar.PerformStep();
            progressBar.Refresh();
            // Processes pending messages so the bar repaints during long work on the UI thread;
            // this can also run user input handlers in between.
            Application.DoEvents();
        }
        #endregion DummyProgressIndicator members
    }
}
