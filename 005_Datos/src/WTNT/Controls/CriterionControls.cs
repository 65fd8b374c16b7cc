using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.WTNT.Controls
{
    /// <summary>
    /// Saves and restores a control's value in the AppUserSelections property its SelPropertyName
    /// names.
    /// </summary>
    internal static class AppUserSelection
    {
        private static PropertyInfo Property(string name)
        {
            return string.IsNullOrEmpty(name) ? null : typeof(AppUserSelections).GetProperty(name);
        }

        public static object Read(string name)
        {
            PropertyInfo p = Property(name);
            return p == null ? null : p.GetValue(AppUserSelections.GetInstance(), null);
        }

        public static void Write(string name, object value)
        {
            PropertyInfo p = Property(name);
            if (p == null || value == null || value == DBNull.Value)
                return;
            Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            p.SetValue(AppUserSelections.GetInstance(), Convert.ChangeType(value, t), null);
        }
    }

    /// <summary>
    /// A text box that hands its text to its criterion; Enter applies the text and raises
    /// EnterPressed. Text the criterion refuses is shown red and leaves the criterion empty.
    /// </summary>
    public class CriterionTextBox : TextBox
    {
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Criterion Criterion { get; set; }

        public event EventHandler EnterPressed;

        public void ApplyTextChanges()
        {
            if (Criterion == null)
                return;
            try
            {
                Criterion.Set(Text);
                BackColor = SystemColors.Window;
            }
            catch (ArgumentException)
            {
                BackColor = Color.MistyRose;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            ApplyTextChanges();
            base.OnTextChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                ApplyTextChanges();
                EnterPressed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A check box whose state is a user selection (SelPropertyName) and optionally a criterion
    /// (set with the checked state, reversed by ReverseLogic).
    /// </summary>
    public class AppUserSelectableCheckBox : CheckBox, IAppUserSelectable
    {
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Criterion Criterion { get; set; }

        public bool ReverseLogic { get; set; }

        public bool AppUserSelectionOperationsEnabled { get; set; }

        public string SelPropertyName { get; set; }

        public void SaveAppUserSelection()
        {
            if (AppUserSelectionOperationsEnabled)
                AppUserSelection.Write(SelPropertyName, Checked);
        }

        public void RestoreAppUserSelection()
        {
            if (AppUserSelectionOperationsEnabled && AppUserSelection.Read(SelPropertyName) is bool b)
                Checked = b;
        }

        public void SetCheckedAndSave(bool value)
        {
            Checked = value;
            SaveAppUserSelection();
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Criterion != null)
                Criterion.Set(ReverseLogic ? !Checked : Checked);
            base.OnCheckedChanged(e);
        }
    }

    /// <summary>
    /// A combo box over a table whose selected value is its criterion's value and a user selection.
    /// Subclasses load the table in LoadData. A MasterCheckBox, when given, disables the combo while
    /// checked.
    /// </summary>
    public class CriterionComboBox : MultiColumnComboBox, IAppUserSelectable
    {
        private CheckBox _MasterCheckBox;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Criterion Criterion { get; set; }

        public bool AppUserSelectionOperationsEnabled { get; set; }

        public string SelPropertyName { get; set; }

        /// <summary>
        /// Whether an empty selection is a value of its own (the criterion is then reset).
        /// </summary>
        public bool NullValueEnabled { get; set; }

        public CheckBox MasterCheckBox
        {
            get { return _MasterCheckBox; }
            set
            {
                if (_MasterCheckBox != null)
                    _MasterCheckBox.CheckedChanged -= MasterCheckBox_CheckedChanged;
                _MasterCheckBox = value;
                if (value != null)
                    value.CheckedChanged += MasterCheckBox_CheckedChanged;
            }
        }

        private void MasterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Enabled = !_MasterCheckBox.Checked;
        }

        public bool IsItemSelected
        {
            get { return SelectedIndex >= 0 && SelectedValue != null; }
        }

        public virtual void LoadData(WTDataProvider wtdp)
        {
        }

        /// <summary>
        /// No selection and an empty criterion.
        /// </summary>
        public virtual void Reset()
        {
            SelectedIndex = -1;
            if (Criterion != null)
                Criterion.Reset();
        }

        public void SaveAppUserSelection()
        {
            if (AppUserSelectionOperationsEnabled && IsItemSelected)
                AppUserSelection.Write(SelPropertyName, SelectedValue);
        }

        public void RestoreAppUserSelection()
        {
            if (!AppUserSelectionOperationsEnabled)
                return;
            object value = AppUserSelection.Read(SelPropertyName);
            if (value != null && DataSource != null)
                SelectedValue = value;
        }

        /// <summary>
        /// A freshly bound list starts without a selection: the user or the saved selection picks
        /// the value.
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            if (DataSource != null)
            {
                SelectedIndex = -1;
                if (Criterion != null)
                    Criterion.Reset();
            }
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (Criterion != null)
            {
                if (IsItemSelected)
                    Criterion.Set(SelectedValue);
                else if (NullValueEnabled)
                    Criterion.Reset();
            }
            base.OnSelectedValueChanged(e);
        }
    }

    /// <summary>
    /// The wildcard hint tool tip under the controls namespace the forms also name.
    /// </summary>
    public class SupportedValuesToolTip : Datos.WTToolExport.SupportedValuesToolTip
    {
        public SupportedValuesToolTip() { }

        public SupportedValuesToolTip(IContainer cont) : base(cont) { }
    }
}
