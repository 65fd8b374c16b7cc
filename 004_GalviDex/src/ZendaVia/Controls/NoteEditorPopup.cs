/*
 * Puts a note editor in a popup: the base editor receives the initial text, then a Popup is built
 * around this control and the parent.
 */
using System.Drawing.Design;
using System.Windows.Forms;

using GalviDex.DllImport;
using GalviDex.Base;
using GalviDex.ZendaVia;


namespace GalviDex.ZendaVia.Controls
{
    public class NoteEditorPopup : NoteEditorControl
    {
        public Popup Popup;
        public NoteEditorPopup(string InitNoteText, Control parent)
            : base(InitNoteText)
        {
            Popup = new Popup(this, parent);
        }
    }
}
