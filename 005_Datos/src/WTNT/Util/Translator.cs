using System.Windows.Forms;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Puts the language texts on a form: each control tagged "/T" gets the caption stored for
    /// (form name, control name) in the language of its WTForm.
    /// </summary>
    public static class Translator
    {
        /// <summary>
        /// useNameAsDefault: a control without a stored text shows its name; otherwise it keeps
        /// its text.
        /// </summary>
        public static void Translate(Control ctrl, bool translateChildren, bool useNameAsDefault)
        {
            Form form = ctrl as Form ?? ctrl.FindForm();
            WTLanguage wtlang = (form as WTForm)?.WTLang;
            if (wtlang == null)
                return;
            Translate(wtlang, form.Name, ctrl, translateChildren, useNameAsDefault);
        }

        private static void Translate(WTLanguage wtlang, string formName, Control ctrl, bool translateChildren, bool useNameAsDefault)
        {
            if ((ctrl.Tag as string) == "/T")
            {
                string caption = wtlang.GetEntry(wtlang.AppId, formName, ctrl.Name, useNameAsDefault).Caption;
                if (!string.IsNullOrEmpty(caption))
                    ctrl.Text = caption;
            }
            if (translateChildren)
                foreach (Control child in ctrl.Controls)
                    Translate(wtlang, formName, child, true, useNameAsDefault);
        }
    }
}
