/*
 * Declares an exception type for typed text box failures and a text box whose text is read as a
 * 32-bit integer. The box starts as "0" aligned right, and its designer defaults are set to match
 * that start.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Datos.WTNT.Controls
{
    public class TypedTextBoxException : Exception
    {
        public TypedTextBoxException()
            : base("TypedTextBox failed")
        { }

        public TypedTextBoxException(string message)
            : base(message)
        { }

        public TypedTextBoxException(string message, Exception innerException)
            : base(message, innerException)
        { }

    }
}

namespace Datos.WTNT.Controls
{
    [ComVisible(false)]
    public class Int32TypeTextBox : TypedTextBox<int>
    {
        public Int32TypeTextBox()
        {
            Text = "0";
            TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        }

        /// <summary>
        /// Redeclared only to carry DefaultValue, so the designer leaves the initial "0" set by the
        /// constructor unserialized.
        /// </summary>
        [DefaultValue(typeof(string), "0")]
        public string Text { get { return base.Text; } set { base.Text = value; } }

        [DefaultValue(typeof(System.Windows.Forms.HorizontalAlignment), "Right")]
        public System.Windows.Forms.HorizontalAlignment TextAlign { get { return base.TextAlign; } set { base.TextAlign = value; } }

        protected override object Parse()
        {
            // Int32.Parse throws on text that is empty, not numeric or outside the int range, e.g.
            // "2147483648".
            return Int32.Parse(this.Text);
        }
    }
}
