/*
 * Declares control-level contracts: delegates with the same signatures as the WinForms draw,
 * measure and dropdown handlers, a bound-control interface for data member and validity display,
 * spanned grid cells, string filters, text positions and validation triggers.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public delegate void BNDrawItemEventHandler(object sender, DrawItemEventArgs e);

    [ComVisible(false)]
    public delegate void BNDroppedDownEventHandler(object sender, EventArgs e);

    [ComVisible(false)]
    public delegate void BNMeasureItemEventHandler(object sender, MeasureItemEventArgs e);

    [ComVisible(false)]
    public interface IBoundControl
    {
        string DataMember { get; set; }
        bool TextChangedProcessing { get; set; }
        bool IsForbidden { get; set; }
        void DisplayAsValid();
        void DisplayAsInvalid();
        bool DataOperationsAllowed { get; }
    }

    internal interface ISpannedCell
    {
        int ColumnSpan { get; }
        int RowSpan { get; }
        DataGridViewCell OwnerCell { get; }
    }

    [ComVisible(false)]
    public interface IStringFiltered
    {
        string filter { get; set; }
    }

    [ComVisible(false)]
    public enum Position
    {
        Start = 0,
        End = 1,
        SelectionStart = 2,
        SelectionEnd = 3
    }

    [Flags]
    [ComVisible(false)]
    public enum VALIDATE_ON
    {
        /// <summary>
        /// EXPLICIT_CALL is 0, so it is what remains when no trigger bit is set, and
        /// HasFlag(EXPLICIT_CALL) is true for any value; combine triggers with |, e.g. TEXT_CHANGED
        /// | LEAVE = 3.
        /// </summary>
        EXPLICIT_CALL = 0,
        TEXT_CHANGED = 1,
        LEAVE = 2,
        VALIDATING = 4
    }
}
