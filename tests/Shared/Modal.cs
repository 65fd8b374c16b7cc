using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TestSupport
{
    /// <summary>Drives modal windows, for every test project: a timer hands the modal window on top to the handler
    /// (or answers it with the next of the given buttons, else closes it) and records the captions and message texts.</summary>
    public static class Modal
    {
        public static List<string> Run(Action action, Func<Form, bool> handle, params string[] buttons)
        {
            var seen = new List<string>();
            var answers = new Queue<string>(buttons);
            Exception failure = null;
            var busy = new HashSet<Form>();   // windows whose handling opened another modal window
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // the window on top: the last modal one opened that is still shown
                    Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
                    if (f == null || busy.Contains(f)) return;
                    busy.Add(f);
                    try
                    {
                        seen.Add(f.Text + ": " + ((MessageText.DeclaringType.IsInstanceOfType(f) ? MessageText.GetValue(f) : null) ?? string.Join(" ", Controls(f).OfType<Label>().Select(l => l.Text))));
                        if (handle != null && handle(f)) return;
                        string answer = answers.Count > 0 ? answers.Dequeue() : "Cancel";
                        Button b = Controls(f).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == answer);
                        if (b != null) Click(b); else f.Close();
                    }
                    catch (Exception ex)
                    {
                        // a failed check ends the run: every window closes and the check's exception goes to the test
                        failure = failure ?? ex;
                        foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToList()) open.Close();
                    }
                    finally { busy.Remove(f); }
                };
                timer.Start();
                try { action(); }
                catch (Exception) when (failure != null) { }
            }
            if (failure != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
            return seen;
        }

        // Mono's message box draws its text itself
        static readonly FieldInfo MessageText = typeof(MessageBox).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm")
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        public static T Find<T>(Control c, string name) where T : Control => (T)Controls(c).First(x => x.Name == name);

        /// <summary>Clicks the button as the user does, once the timer's tick is over (a window the click opens
        /// must see the next ticks; PerformClick skips a button that cannot take the focus yet).</summary>
        public static void Click(Control c, string name) => Click(Find<Button>(c, name));

        static void Click(Button b) => b.BeginInvoke((Action)(() =>
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty })));

        public static IEnumerable<Control> Controls(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in Controls(x)) yield return y;
            }
        }
    }
}
