using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    /// <summary>
    /// Shows a validation error as the error background colour of the control.
    /// </summary>
    public class BGColorErrorProvider : IErrorProvider
    {
        private readonly Control control;
        private readonly Color normalColor;

        public BGColorErrorProvider(Control control)
        {
            this.control = control;
            normalColor = control.BackColor;
        }

        public bool HasError { get; private set; }

        public void SetResult(object result)
        {
            HasError = result is Exception;
            control.BackColor = HasError ? WTTextBox.ErrorColor : normalColor;
        }

        public void Reset() { SetResult(null); }
    }

    /// <summary>
    /// Lets the text box blink on a validation error.
    /// </summary>
    public class BlinkControlErrorProvider : IErrorProvider
    {
        private readonly WTTextBox control;

        public BlinkControlErrorProvider(WTTextBox control) { this.control = control; }

        public bool HasError { get; private set; }

        public void SetResult(object result)
        {
            HasError = result is Exception;
            if (HasError)
                control.Blink();
        }

        public void Reset() { HasError = false; }
    }

    /// <summary>
    /// Takes back the input that made the text invalid: the text returns to the last valid one.
    /// </summary>
    public class UndoLastEnteredCharErrorProvider : IErrorProvider
    {
        private readonly TextBox control;
        private readonly bool undo;
        private string lastValidText = "";

        public UndoLastEnteredCharErrorProvider(TextBox control, bool undo)
        {
            this.control = control;
            this.undo = undo;
        }

        public bool HasError { get; private set; }

        public void SetResult(object result)
        {
            HasError = result is Exception;
            if (!HasError)
                lastValidText = control.Text;
            else if (undo && control.Text != lastValidText)
            {
                control.Text = lastValidText;
                control.SelectionStart = control.Text.Length;
            }
        }

        public void Reset() { HasError = false; }
    }
}
