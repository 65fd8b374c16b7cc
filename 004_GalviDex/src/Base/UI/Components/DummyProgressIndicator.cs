using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

//http://support.microsoft.com/kb/831748
namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Class to indicate the progress of a running task
    /// </summary>
    [ComVisible(false)]
    public class DummyProgressIndicator : IProgressIndicator, IDisposable
    {
        /// <summary>
        /// Default Step size for progress step
        /// </summary>
        public const int DefaultStep = 1;

        #region implementation of IDisposable

        /// <summary>
        /// Disposes the object
        /// </summary>
        public virtual void Dispose()
        {
          // Disposing hides the indicator, so subclasses release their visible state through their
          // own Hide override.
          Hide();
        }

        #endregion implementation of IDisposable

        #region IProgressIndicator Members

        /// <summary>
        /// Size of each progress step
        /// </summary>
        public virtual int Step { get; set; }

        /// <summary>
        /// Shows the progress indicator
        /// </summary>
        public virtual void Show()
        {
        }

        /// <summary>
        /// Hides the progress indicator
        /// </summary>
        public virtual void Hide()
        {
        }

        /// <summary>
        /// Initialize the progress indicator 
        /// </summary>
        /// <param name="minValue">minimum value for a progress</param>
        /// <param name="maxValue">maximum value for a progress</param>
        /// <param name="step">progress step size</param>
        /// <param name="initValue">initial progress step</param>
        public virtual void Init(int minValue, int maxValue, int step, int initValue)
        {
            // The base keeps only the step size; minimum, maximum and start value are used by
            // subclasses that own a real control.
            Step = step;
        }

        /// <summary>
        /// Initialize the progress indicator with maxValue range
        /// </summary>
        /// <param name="maxValue">maximum value of the progress</param>
        public virtual void Init(int maxValue = 100)
        {
            // Uses a range of 0 to maxValue, starting at 0 and advancing by one, e.g. Init(20)
            // needs 20 single steps to reach the end.
            Init(0, maxValue, DefaultStep, 0);
        }

        /// <summary>
        ///  Performs one step forward the progress indicator
        ///  Progress increments our defaut=1 step
        /// </summary>
        /// Step size default = 1 step
        public virtual void PerformStep(int stepSize = DefaultStep)
        {
        }

      /// <summary>
      /// No-op here and not overridden by the shown subclasses, so the description is dropped
      /// unless a subclass handles it.
      /// </summary>
      public virtual void PerformStep(string stepDescription)
      {
      }

        /// <summary>
        /// Sets a text in a progress indicator
        /// </summary>
        /// <param name="text">Text to show</param>
        public virtual void SetText(string text)
        {
        }

        /// <summary>
        /// Cancel event of the progress indicator if the cancel button
        /// of the progress indicator was pressed by the user
        /// </summary>
        public event EventHandler Cancelled;
        /// <summary>
        /// Should be called when the button Cancel of the progress indicator
        /// was pressed by the user to initiate the cancel event
        /// </summary>
        /// <param name="ea">EventArgs</param>
        protected virtual void OnCancelled(EventArgs ea)
        {
            // The null check avoids a NullReferenceException when no handler is subscribed.
            if (Cancelled != null)
            {
                Cancelled(this, ea);
            }
        }

        #endregion IProgressIndicator Members
    }
}
