using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTToolExport;

namespace ToolExport.Tests
{
    /// <summary>
    /// Runs the program's Main path in this process while a WinForms timer plays the steps, one per tick,
    /// each on the form then on top (a step that opens a dialog lets the next ones act in it). A failing step
    /// closes the forms and its exception is thrown after the run.
    /// </summary>
    static class Ui
    {
        public static ApplicationExitCodes Run(string[] args, params Action<Form>[] steps)
        {
            int next = 0, idle = 0;
            bool busy = false;
            Exception failure = null;
            using (var timer = new Timer { Interval = 150 })
            {
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (top == null || busy)
                        return;
                    if (next == steps.Length || failure != null)
                    {
                        if (++idle > 40)  // the steps are done and a form is still open
                        {
                            failure = failure ?? new Exception("still open: " + top.Text);
                            top.Close();
                        }
                        return;
                    }
                    Action<Form> step = steps[next++];
                    busy = true;
                    top.BeginInvoke((Action)(() =>
                    {
                        busy = false;
                        try { step(top); }
                        catch (Exception ex) { failure = ex; top.Close(); }
                    }));
                };
                timer.Start();
                ApplicationExitCodes code = Program.Run(args);
                timer.Stop();
                if (failure != null)
                    throw new Exception("step " + next + " failed", failure);
                Assert(next == steps.Length, "steps left: " + (steps.Length - next));
                return code;
            }
        }

        static void Assert(bool condition, string message)
        {
            if (!condition) throw new Exception(message);
        }

        /// <summary>A control or field of a form by its name, from the form's class or its bases.</summary>
        public static T Get<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void Click(Form form, string button) => Get<Button>(form, button).PerformClick();
    }
}
