/*
 * Base text box that defaults to a FixedSingle border, clears its text when its last data binding
 * is removed, and switches the background between the control and window colours as ReadOnly
 * changes. Blink paints the background in ErrorColor for a given time. The wait runs on a
 * BackgroundWorker, and the colour is restored in RunWorkerCompleted, which the worker raises on
 * the UI thread when Blink is called from that thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class WTTextBox : EnterTextBox
    {
        /// <summary>
        /// Static and writable, so changing it affects the next Blink of every box; Blink also
        /// compares against it to detect a blink already in progress.
        /// </summary>
        public static Color ErrorColor = Color.Pink;
        /// <summary>
        /// Bei der Blink-Methode kann die Blink-Dauer übergeben werden; Default ist dieser Wert (=500).
        /// </summary>
        public const int DEFAULT_BLINK_DURATION = 500;

        public WTTextBox() : base()
        {
            this.BorderStyle = BorderStyle.FixedSingle;
            ClearTextIfDataBindingsEmpty = true;
            DataBindings.CollectionChanged += DataBindingsOnCollectionChanged;
            ReadOnlyChanged += (a, b) => { BackColor = ReadOnly ? SystemColors.Control : SystemColors.Window; };
        }

        /// <summary>
        /// DefaultValue matches the constructor setting, so the designer does not write FixedSingle
        /// into form code.
        /// </summary>
        [DefaultValue(typeof(BorderStyle), "FixedSingle")]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        [DefaultValue(true)]
        public bool ClearTextIfDataBindingsEmpty { get; set; }

        private void DataBindingsOnCollectionChanged(object sender, CollectionChangeEventArgs collectionChangeEventArgs)
        {
            // Only a drop to zero bindings clears the text; adding a binding leaves the text as it
            // is.
            if (ClearTextIfDataBindingsEmpty && DataBindings.Count < 1)
            {
                Text = "";
            }
        }

        /// <summary>
        /// Färbt den Hintergrund für die gegebene Dauer in <see cref="ErrorColor"/> und stellt danach die vorherige Farbe wieder her.
        /// </summary>
        /// <param name="duration">die Dauer des Blinkens in Millisekunden</param>
        /// <param name="suppressKeyPressDuringBlink">wenn true, werden Tastatureingaben während des Blinkens unterdrückt</param>
        public void Blink(int duration = DEFAULT_BLINK_DURATION, bool suppressKeyPressDuringBlink = true)
        {
            // A background already equal to ErrorColor is taken as a running blink, so an
            // overlapping call returns early instead of saving the error colour as the colour to
            // restore; a box whose normal colour is ErrorColor never blinks.
            if (BackColor == ErrorColor)
                return;

            // The handler marks each key as handled, so typing is dropped until the worker
            // completes; it is removed there under the same condition.
            if (suppressKeyPressDuringBlink)
                KeyPress += SuppressKeyPressing;

            var SavedBkColor = BackColor;
            BackColor = ErrorColor;
            // Refresh paints the new colour at once instead of waiting for the next paint message.
            Refresh();
            var backgroundController = new BackgroundWorker();
            // Sleep runs on a thread-pool thread, so the UI stays responsive for the whole
            // duration, 500 ms by default.
            backgroundController.DoWork += (sender, args) => { Thread.Sleep(duration); };
            backgroundController.RunWorkerCompleted += (sender, args) =>
            {
                BackColor = SavedBkColor;
                Refresh();
                if (suppressKeyPressDuringBlink)
                    KeyPress -= SuppressKeyPressing;
            };
            backgroundController.RunWorkerAsync();
        }

        private void SuppressKeyPressing(object sender, KeyPressEventArgs ea)
        {
            ea.Handled = true;
        }
    }
}
