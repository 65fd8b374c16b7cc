/*
 * Loads material classes through a WTDataProvider query, wraps each row in a DMCView, and binds
 * that list to the combo box with Text shown and Nr as the value. A blank entry with Nr 0 comes
 * first in the list, and GetSelectedValue also returns 0 when nothing is selected, so both cases
 * read the same to callers. InitializeDataSource has to run before SetSelectedValue can match any
 * item.
 */
using System.Data;
using System.Collections;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
    /// <summary>
    /// Combobox control for selecting from Material Classes entity set
    /// </summary>
    public partial class MatClassesComboBox : System.Windows.Forms.ComboBox
    {
        public MatClassesComboBox()
        {
            InitializeComponent();
        }

        public void InitializeDataSource(WTDataProvider wtdp)
        {
            ArrayList arrl = this.FillDMCList(wtdp.OpenDataset(@"SELECT Nr, DMC, Description, Quality FROM MatClasses ORDER BY MatClasses.DMC; ").GetDefaultTable());
            // DataSource is cleared before the member names are set, so the new list binds once
            // with both names already in place.
            this.DataSource = null;
            this.DisplayMember = "Text";   //The object's property to display in the control. 
            this.ValueMember = "Nr";   //The underlying value of the selected item. 
            this.DataSource = arrl;    //The collection used to populate the control.
        }

        private ArrayList FillDMCList(DataTable dtMatClasses)
        {
            ArrayList arrl = new ArrayList();

            // Columns are looked up by name once so each row's ItemArray can be indexed directly;
            // the casts below expect Nr to be an int and the other three columns to hold strings,
            // so a DBNull in any of them throws InvalidCastException.
            int nrIX = dtMatClasses.Columns.IndexOf("Nr");
            int dmcIX = dtMatClasses.Columns.IndexOf("DMC");
            int descriptionIX = dtMatClasses.Columns.IndexOf("Description");
            int qualityIX = dtMatClasses.Columns.IndexOf("Quality");

            // The leading blank item has Nr 0 and empty text, so the list offers an empty choice
            // even when the table has no rows.
            arrl.Add(new DMCView(0, "", "", ""));
            foreach (DataRow currentRow in dtMatClasses.Rows)
            {
                arrl.Add(new DMCView((int)currentRow.ItemArray[nrIX], (string)currentRow.ItemArray[dmcIX], (string)currentRow.ItemArray[descriptionIX], (string)currentRow.ItemArray[qualityIX]));
            }

            return arrl;
        }

        /// <summary>
        /// Returns the Nr of the selection: SelectedValue is read through DMCView.Nr when it holds
        /// the item itself and unboxed as int when the ValueMember binding yields the number; with
        /// no selection the result is 0.
        /// </summary>
        public int GetSelectedValue()
        {
            if (this.SelectedValue != null)
            {
                if (this.SelectedValue is DMCView)
                {
                    return ((DMCView)this.SelectedValue).Nr;
                }
                else
                {
                    return (int)this.SelectedValue;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Matches the item whose Nr equals matClassNr through the ValueMember binding; for example
        /// 0 selects the leading blank entry.
        /// </summary>
        public void SetSelectedValue(int matClassNr)
        {
            this.SelectedValue = matClassNr;
        }
    }

    internal class DMCView
    {
        private int _Nr;
        public int Nr
        {
            get { return _Nr; }
        }
        private string _DMC;
        public string DMC
        {
            get { return _DMC; }
        }
        private string _Text;
        public string Text
        {
            get { return _Text; }
        }

        /// <summary>
        /// Joins the non-empty parts with " | ": DMC "A1", an empty description and quality "Q"
        /// give "A1 | Q", while three empty strings give the empty text of the blank entry.
        /// </summary>
        public void SetText(string dmc, string description, string quality)
        {
            this._Text = (dmc == "" ? "" : dmc + " | ");
            this._Text += (description == "" ? "" : description + " | ");
            this._Text += quality;
        }

        public DMCView(int nr, string dmc, string description, string quality)
        {
            this._Nr = nr;
            this._DMC = dmc;
            this.SetText(dmc, description, quality);
        }
    }
}
