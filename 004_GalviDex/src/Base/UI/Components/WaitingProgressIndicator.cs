/*
 * Shows progress only as a wait cursor, set through Cursor.Current, instead of a bar. GetInstance
 * creates the indicator and shows it in one call. Hide, and Dispose through the base class,
 * restore the default cursor. Init, PerformStep and SetText are emptied, so values and text passed
 * to them are ignored.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    [ComVisible(false)]
    public class WaitingProgressIndicator : DummyProgressIndicator
    {
        /// <summary>
        /// Factory method to show a WaitingProgreeIndicator
        /// </summary>
        /// <returns>WaitingProgressIndicator object</returns>
        public static WaitingProgressIndicator GetInstance()
        {
            var wpi = new WaitingProgressIndicator();
            wpi.Show();
            return wpi;
        }

        public override void Show()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public override void Hide()
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Overriding with an empty body keeps the base Init from storing the step size.
        /// </summary>
        public override void Init(int minValue, int maxValue, int step, int initValue)
        {
        }

        public override void Init(int maxValue)
        {
        }

        public override void PerformStep(int stepSize = DefaultStep)
        {
        }

        public override void SetText(string text)
        {
        }
    }
}
