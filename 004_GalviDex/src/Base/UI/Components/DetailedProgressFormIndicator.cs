using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Base.UI.Forms;


namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Extended version of the class ProgressFormIndicator to indicate
    /// the progress wiht two different progress bars displayed in on form
    /// </summary>
    [ComVisible(false)]
    public class DetailedProgressFormIndicator : ProgressFormIndicator
    {
      private ProgressBarIndicator PBIndicator;

        /// <summary>
        /// Constructor to initialize the DetailedProgressFormIndicator object
        /// </summary>
        /// <param name="progressIndicatorForm">process indication form</param>
        /// <param name="enableCancel">if Cancel button should be displayed</param>
        public DetailedProgressFormIndicator(DetailedProgressIndicatorForm progressIndicatorForm = null, bool enableCancel = false)
            : base(progressIndicatorForm ?? new DetailedProgressIndicatorForm(enableCancel), enableCancel)
        {
         // The detail bar keeps its visibility, since the form shows it permanently; Hide only
         // resets it to its minimum.
         PBIndicator = new ProgressBarIndicator(((DetailedProgressIndicatorForm)progressForm).prb_Details, false);
        }

      /// <summary>
      /// Returns the indicator for the detail bar; the main bar is driven through this object.
      /// </summary>
      public IProgressIndicator GetSecondProgressIndicator()
      {
        return PBIndicator;
      }
    }
}
