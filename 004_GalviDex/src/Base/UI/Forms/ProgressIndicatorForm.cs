using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Forms
{
    /// <summary>
    /// Small window with a progress bar and, when enabled, a Cancel button; its caption is the step text.
    /// </summary>
    public class ProgressIndicatorForm : Form
    {
        public ProgressBar prb_Process;
        protected Button btn_Cancel;

        public event EventHandler Cancelled;

        public ProgressIndicatorForm(bool enableCancel)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 80);
            prb_Process = new ProgressBar { Location = new Point(12, 12), Size = new Size(336, 20) };
            btn_Cancel = new Button { Text = "Cancel", Location = new Point(273, 45), Visible = enableCancel };
            btn_Cancel.Click += (s, e) => Cancelled?.Invoke(this, EventArgs.Empty);
            Controls.Add(prb_Process);
            Controls.Add(btn_Cancel);
        }
    }

    /// <summary>
    /// The progress window with a second bar for the details of the current step.
    /// </summary>
    public class DetailedProgressIndicatorForm : ProgressIndicatorForm
    {
        public ProgressBar prb_Details;

        public DetailedProgressIndicatorForm(bool enableCancel) : base(enableCancel)
        {
            ClientSize = new Size(360, 106);
            prb_Details = new ProgressBar { Location = new Point(12, 38), Size = new Size(336, 20) };
            btn_Cancel.Top = 71;
            Controls.Add(prb_Details);
        }
    }
}
