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

        private System.Collections.IList boundList;     // the list the screen bound
        private System.Collections.ArrayList shownItems; // the items the list box shows

        /// <summary>
        /// Shows the bound list again when the screen reloaded it in place (the screens refresh after
        /// a load), then repaints; an unchanged list keeps its selection.
        /// </summary>
        public override void Refresh()
        {
            if (boundList != null && !SameItems(boundList, shownItems))
            {
                string display = DisplayMember, value = ValueMember;
                System.Collections.IList list = boundList;
                DataSource = new System.Collections.ArrayList(list);
                boundList = list;
                DisplayMember = display;
                ValueMember = value;
            }
            base.Refresh();
        }

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            boundList = DataSource as System.Collections.IList;
            shownItems = boundList == null ? null : new System.Collections.ArrayList(boundList);
            base.OnDataSourceChanged(e);
        }

        private static bool SameItems(System.Collections.IList a, System.Collections.IList b)
        {
            if (b == null || a.Count != b.Count) return false;
            for (int i = 0; i < a.Count; i++)
            {
                if (!ReferenceEquals(a[i], b[i])) return false;
            }
            return true;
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
