using System;
using System.Windows.Forms;

namespace Datos.WTNT.Controls
{
    /// <summary>
    /// A combo box that can be made read-only: it then keeps its value and ignores the user.
    /// </summary>
    public class WTComboBox : ComboBox
    {
        private bool _ReadOnly;

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; TabStop = !value; }
        }

        protected override void OnDropDown(EventArgs e)
        {
            if (_ReadOnly)
                DroppedDown = false;
            base.OnDropDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (_ReadOnly)
                e.SuppressKeyPress = true;
            base.OnKeyDown(e);
        }
    }

    /// <summary>
    /// A combo box over a table of several columns; shows DisplayMember and returns ValueMember.
    /// Its ReadOnly keeps the text from being typed in; the list stays open to the user.
    /// </summary>
    public class MultiColumnComboBox : WTComboBox
    {
        public new bool ReadOnly { get; set; }

        public System.Drawing.StringFormat ItemStringFormat { get; set; }

        public int RowPadding { get; set; }

        public int ColumnPadding { get; set; }

        public ButtonBorderStyle TextAreaBorderStyle { get; set; }

        [System.ComponentModel.Browsable(false)]
        public bool IsDroppedDown
        {
            get { return DroppedDown; }
            set { if (IsHandleCreated) DroppedDown = value; }
        }
    }

    /// <summary>
    /// One radio button of a group bound to an enum value: it is checked when the bound value is
    /// its Value, and sets the bound value to Value when checked.
    /// </summary>
    public class EnumRadioButton<T> : RadioButton where T : struct
    {
        private T _CheckedValue;

        public T Value { get; set; }

        public event EventHandler CheckedValueChanged;

        public T CheckedValue
        {
            get { return Checked ? Value : _CheckedValue; }
            set { _CheckedValue = value; Checked = value.Equals(Value); }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (Checked)
            {
                _CheckedValue = Value;
                CheckedValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class IntEnumRadioButton : EnumRadioButton<int> { }

    public class ShortEnumRadioButton : EnumRadioButton<short> { }
}
