/*
 * Defines the contracts shared by the data-bound controls: selection save and restore, bound-value
 * access, validity display and new-data application. It also declares draw, measure and drop-down
 * delegates and a text Position enum.
 */
using System;
using System.Windows.Forms;

namespace Datos.WTNT.Controls
{
    public interface IAppUserSelectable
    {
        /// <summary>
        /// When this is false, SaveAppUserSelection and RestoreAppUserSelection are meant to do
        /// nothing, which implementers must honour.
        /// </summary>
        bool AppUserSelectionOperationsEnabled { get; set; }

        string SelPropertyName { get; set; }

        void SaveAppUserSelection();
        void RestoreAppUserSelection();
    }
    public interface IBoundControl
    {
        string DataMember { get; set; } // Zeichenfolge, die Elemente angibt,von denen ein Formularsteuerelement anzeigt

        /// <summary>
        /// This flag and IsForbidden are state that implementers expose for the control's callers
        /// to read and set.
        /// </summary>
        bool TextChangedProcessing { get; set; }
        bool IsForbidden { get; set; }

        object GetBoundValueAsObject();
        object GetValueAsObject();
        void UpdateBoundValue();
        void DisplayAsValid();
        void DisplayAsInvalid();

        /// <summary>
        /// checkFocused lets the caller decide whether the control's focus state is part of the
        /// check.
        /// </summary>
        bool DataOperationsAllowed(bool checkFocused);
 
    }
    public delegate void BNDrawItemEventHandler(object sender, DrawItemEventArgs e);
    public delegate void BNMeasureItemEventHandler(object sender, MeasureItemEventArgs e);
    public delegate void BNDroppedDownEventHandler(object sender, EventArgs e);

    public interface INewDataApplicable
    {
        void ApplyNewData(string newID);
    }




    public interface IStringFiltered
    {
        string filter { get; set; }
    }

    public enum Position
    {
        /// <summary>
        /// Start is fixed at 0, so End, SelectionStart and SelectionEnd follow as 1, 2 and 3.
        /// </summary>
        Start = 0,
        End,
        SelectionStart,
        SelectionEnd
    };
}
