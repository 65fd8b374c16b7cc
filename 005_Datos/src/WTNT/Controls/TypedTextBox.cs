using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.WTNT.Controls
{
    /// <summary>
    /// A text box for values of one type: Parse (the subclass) reads the text as that type. Text
    /// that does not parse is shown invalid when the box is left, and Value then throws
    /// TypedTextBoxException.
    /// </summary>
    public abstract class TypedTextBox<T> : TextBox, IBoundControl
    {
        [Browsable(false)]
        public string DataMember { get; set; }

        [Browsable(false)]
        public bool TextChangedProcessing { get; set; }

        public virtual bool IsForbidden { get; set; }

        protected abstract object Parse();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public T Value
        {
            get { return (T)GetValueAsObject(); }
            set { Text = Convert.ToString(value); }
        }

        public object GetValueAsObject()
        {
            try
            {
                return Parse();
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                throw new TypedTextBoxException(string.Format("'{0}' is not a valid {1}", Text, typeof(T).Name), e);
            }
        }

        /// <summary>
        /// The value of the bound member in the data source (null when the box is not bound).
        /// </summary>
        public object GetBoundValueAsObject()
        {
            Binding b = DataBindings["Text"];
            if (b == null || b.BindingManagerBase == null)
                return null;
            return WTDataBound.GetFieldOrPropertyValueByName(b.BindingManagerBase.Current, b.BindingMemberInfo.BindingField);
        }

        public void UpdateBoundValue()
        {
            Binding b = DataBindings["Text"];
            if (b != null)
                b.WriteValue();
        }

        public void DisplayAsValid()
        {
            BackColor = SystemColors.Window;
        }

        public void DisplayAsInvalid()
        {
            BackColor = ControlExtensions.ErrorColor;
        }

        public bool DataOperationsAllowed(bool checkFocused)
        {
            return Enabled && !ReadOnly && (!checkFocused || Focused);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            try
            {
                GetValueAsObject();
                DisplayAsValid();
            }
            catch (TypedTextBoxException)
            {
                DisplayAsInvalid();
            }
            base.OnValidating(e);
        }
    }

    /// <summary>
    /// A typed text box for plain text: every text is valid.
    /// </summary>
    public class StringTypeTextBox : TypedTextBox<string>
    {
        protected override object Parse()
        {
            return Text;
        }
    }
}
