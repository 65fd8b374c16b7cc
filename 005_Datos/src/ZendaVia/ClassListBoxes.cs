using Datos.WTNT.Controls;

namespace Datos.ZendaVia
{
    /// <summary>
    /// The list boxes of the class tree (ClassSearchBaseForm): class entities by Name, Nr as value.
    /// </summary>
    public class ClassBaseListBox : WTListBox
    {
        public ClassBaseListBox()
        {
            DisplayMember = "Name";
            ValueMember = "Nr";
        }
    }

    public class ClassGroups1ListBox : ClassBaseListBox { }

    public class ClassGroups2ListBox : ClassBaseListBox { }

    public class ClassesListBox : ClassBaseListBox { }
}
