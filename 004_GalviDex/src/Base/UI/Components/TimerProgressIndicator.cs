using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Class to indicate the progress of a runnong taks by using time
    /// </summary>
    [ComVisible(false)]
    public class TimerProgressIndicator : ProgressFormIndicator
    {
        /// <summary>
        /// Durations below this end at once without a timer or dialog.
        /// </summary>
        private const int MIN_DURATION = 200; //ms
        private const int StepDuration = 50; //ms

        private readonly int Duration;
        private readonly int Steps;

        /// <summary>
        /// Timer object to hold time frames
        /// </summary>
        private Timer timer;
        private int currentStep;

        /// <summary>
        /// Constructor to initialize a time progress indicator object
        /// </summary>
        /// <param name="duration">time in ms to indicate the task progress</param>
        public TimerProgressIndicator(int duration) : base(null, false)
        {
            Duration = duration;
            // Integer division, e.g. 1000 ms / 50 ms = 20 steps; a remainder under 50 ms is
            // dropped.
            Steps = Duration/StepDuration;
        }

        /// <summary>
        /// Initialize the progress indicator 
        /// </summary>
        private void Start()
        {
            // Sets the bar range to 0..Steps before the duration check, so a short run also leaves
            // the bar in a known state.
            Init(Steps);

            if (Duration < MIN_DURATION)
            {
                Finish();
                return;
            }
            // Initialize Timer
            timer = new Timer();
            // A Windows Forms Timer raises Tick on the UI thread, so the tick can update the form
            // directly.
            timer.Tick += Timer_Tick;
            timer.Interval = StepDuration;
            timer.Start();
        }

        /// <summary>
        /// Shows the process indicator
        /// </summary>
        public override void Show()
        {
            Start();
            if (Duration >= MIN_DURATION)
            {
                // ShowDialog blocks the caller until Finish hides the form, so Show returns only
                // after the duration.
                progressForm.ShowDialog();
            }
        }

        /// <summary>
        /// Timer tic method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            PerformStep(1);
            // Ends one tick after the bar is full, so the last step is visible for one interval.
            if (++currentStep > Steps)
            {
                Finish();
            }
        }

        /// <summary>
        /// Stops Timer and Windows
        /// </summary>
        private void Finish()
        {
            // The timer is null when Start ended early for a short duration.
            if (timer != null)
            {
                timer.Stop();
            }
            // Hiding the modal form ends ShowDialog and lets Show return.
            Hide();
        }
    }
}
