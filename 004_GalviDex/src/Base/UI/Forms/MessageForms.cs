using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Forms
{
    /// <summary>
    /// A message box whose buttons carry the given captions (BUT_OK, BUT_CANCEL, BUT_YES, BUT_NO).
    /// </summary>
    public class CMessageBox
    {
        public string BUT_OK { get; set; } = "OK";
        public string BUT_CANCEL { get; set; } = "Cancel";
        public string BUT_YES { get; set; } = "Yes";
        public string BUT_NO { get; set; } = "No";

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen,
                MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(600, 0), Location = new Point(12, 12) };
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Location = new Point(12, label.PreferredHeight + 24) };
                form.Controls.Add(label);
                form.Controls.Add(panel);
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel:
                        AddButtons(form, panel, BUT_CANCEL, DialogResult.Cancel, BUT_OK, DialogResult.OK);
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        AddButtons(form, panel, BUT_CANCEL, DialogResult.Cancel, BUT_NO, DialogResult.No, BUT_YES, DialogResult.Yes);
                        break;
                    case MessageBoxButtons.YesNo:
                        AddButtons(form, panel, BUT_NO, DialogResult.No, BUT_YES, DialogResult.Yes);
                        break;
                    default:
                        AddButtons(form, panel, BUT_OK, DialogResult.OK);
                        break;
                }
                return form.ShowDialog();
            }
        }

        private static void AddButtons(Form form, Panel panel, params object[] captionsAndResults)
        {
            for (int i = 0; i < captionsAndResults.Length; i += 2)
            {
                var button = new Button { Text = (string)captionsAndResults[i], DialogResult = (DialogResult)captionsAndResults[i + 1], AutoSize = true };
                panel.Controls.Add(button);
                if (button.DialogResult == DialogResult.Cancel)
                    form.CancelButton = button;
                else
                    form.AcceptButton = button;
            }
        }
    }

    /// <summary>
    /// Asks for one line of text; Show returns it, or an empty string when cancelled.
    /// </summary>
    public class WTInputBoxForm : Form
    {
        private readonly TextBox txtInput = new TextBox { Location = new Point(12, 36), Width = 300 };

        private WTInputBoxForm(string prompt, string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(324, 100);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(156, 66) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(237, 66) };
            Controls.AddRange(new Control[] { new Label { Text = prompt, AutoSize = true, Location = new Point(12, 12) }, txtInput, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static string Show(string prompt, string title)
        {
            using (var form = new WTInputBoxForm(prompt, title))
                return form.ShowDialog() == DialogResult.OK ? form.txtInput.Text : "";
        }
    }
}
