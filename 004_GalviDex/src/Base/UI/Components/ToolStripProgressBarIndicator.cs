using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Class to indicate the progress of a running process by using a toolstrip progress bar
    /// </summary>
    [ComVisible(false)]
    public class ToolStripProgressBarIndicator : DummyProgressIndicator
    {
       private ToolStripProgressBar progressBar;

        #region constructors

      /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pBar">process bar object</param>
        public ToolStripProgressBarIndicator(ToolStripProgressBar pBar)
        {
            progressBar = pBar;
        }
        #endregion constructors

        #region DummyProgressIndicator members
        /// <summary>
        /// Size of each progress step
        /// </summary>
        public override int Step
        {
            // Step reads and writes the tool strip bar, so the value always matches it.
            get { return progressBar.Step; }
            set { progressBar.Step = value; }
        }

        /// <summary>
        /// Shows the process indicator
        /// </summary>
        public override void Show()
        {
            progressBar.Visible = true;
        }

        public override void Hide()
        {
            progressBar.Visible = false;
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
            // Minimum and Maximum are set before Value so the start value lies inside the new
            // range.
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
            progressBar.Step = stepSize;
            progressBar.PerformStep();
            // Processes pending messages so the status strip repaints while work continues on the
            // UI thread.
            Application.DoEvents();
        }
        #endregion DummyProgressIndicator members
    }
}
