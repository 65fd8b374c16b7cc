using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.WTNT.Controls
{
    /// <summary>
    /// A list box over a list of entities: ApplyData binds the list (DisplayMember and ValueMember
    /// as the subclass sets them), SetSelectedItemByNr selects the item with that key.
    /// </summary>
    public class WTListBox : ListBox
    {
        protected WTDataProvider WTDP { get; private set; }

        public virtual void Initialize(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        /// <summary>
        /// Loads the list from the database and shows it.
        /// </summary>
        public virtual void ApplyData<T>(WTDataBoundList<T> data) where T : WTDataBound, new()
        {
            data.Load();
            string display = DisplayMember, value = ValueMember;
            DataSource = null;
            DataSource = data;
            DisplayMember = display;
            ValueMember = value;
        }

        public bool IsItemSelected()
        {
            return SelectedIndex >= 0 && SelectedItem != null;
        }

        /// <summary>
        /// Selects the item whose value (ValueMember) equals nr; none when no item has it.
        /// </summary>
        public void SetSelectedItemByNr(long nr)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                object value = FilterItemOnProperty(Items[i], ValueMember);
                if (value != null && System.Convert.ToInt64(value) == nr)
                {
                    SelectedIndex = i;
                    return;
                }
            }
            SelectedIndex = -1;
        }
    }
}
