using System.Windows.Forms;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Sets a form's texts from its language: the form and each control tagged "/T" take the
    /// caption stored for (form name, control name).
    /// </summary>
    public static class Translator
    {
        /// <param name="useNameAsDefault">without a stored text, show the control's name instead of keeping its text</param>
        public static void Translate(WTForm form, bool translateChildren, bool useNameAsDefault)
        {
            if (form.WTLang == null) return;
            Translate(form, form, translateChildren, useNameAsDefault);
        }

        private static void Translate(WTForm form, Control ctrl, bool translateChildren, bool useNameAsDefault)
        {
            if ("/T".Equals(ctrl.Tag))
            {
                string caption = form.WTLang.GetEntry(form.WTLang.AppId, form.Name, ctrl.Name, useNameAsDefault).Caption;
                if (!string.IsNullOrEmpty(caption)) ctrl.Text = caption;
            }
            if (!translateChildren) return;
            foreach (Control child in ctrl.Controls)
            {
                Translate(form, child, true, useNameAsDefault);
            }
        }
    }
}
