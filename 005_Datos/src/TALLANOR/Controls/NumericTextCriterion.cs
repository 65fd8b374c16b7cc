using System;
using System.Text.RegularExpressions;

namespace Datos.TALLANOR.Controls
{
    /// <summary>
    /// Criterio de filtrado de texto que establece una basse para la validación de expresiones
    /// numéricas con texto que contiene '0-9', '.' y ','.
    /// </summary>
    public class NumericTextCriterion : TextCriterion
    {
        /// <summary>
        /// Comprueba que tras un operador opcional sólo existen números, puntos y comas.
        /// </summary>
        protected override String MatchingRegExp
        {
            // Lenient pattern for text still being typed. Digits and a trailing separator are
            // optional, so ">" or "12," pass here while SQLMatchingRegExp rejects them.
            get { return @"^(=|==|>|<|>=|<=|<>)?[0-9]*(\.|\,)?[0-9]*$"; }
        }//MatchingRegExp
        /// <summary>
        /// Comprueba que tras un operador opcional existe un número que termina en dígito.
        /// </summary>
        protected override String SQLMatchingRegExp
        {
            // Requires at least one final digit. "12," fails, so SQLFilterString yields "" until
            // the number is complete.
            get { return @"^(=|==|>|<|>=|<=|<>)?[0-9]*(\.|\,)?[0-9]+$"; }
        }//SQLMatchingRegExp
        /// <summary>
        /// Indica al SQLFilterString si se debe añadir = después de NameColumn.
        /// </summary>
        protected virtual Boolean HasSign
        {
            get
            {
                // Only the leading characters are checked; text starting with an operator is
                // appended to the name as it is.
                return (Regex.IsMatch(this.FilterString, @"^(>|<|=)+"));
            }
        }//HasSign
        public NumericTextCriterion(String name)
            : base(name)
        {
        }
        public override String SQLFilterString
        {
            get
            {
                String filterString;
                if (!this.IsEmpty && this.TryParseAsSQL(this.FilterString, out filterString))
                {
                    // With Name "Precio", "5" gives "Precio=5" and ">=5" gives "Precio>=5". Empty
                    // or non-matching text gives no filter.
                    return (this.Name + (this.HasSign ? "" : "=") + filterString);
                }//if
                else return "";
            }//get
        }//SQLFilterString
    }//class NumericTextCriterion
    /// <summary>
    /// Criterio de filtrado de texto de cadena para integers.
    /// </summary>
    public class IntTextCriterion : NumericTextCriterion
    {
        public IntTextCriterion(String name) : base(name) { }
        /// <summary>
        /// Comprueba que tras un operador opcional solo existen números.
        /// </summary>
        protected override string MatchingRegExp
        {
            get { return "^(=|==|>|<|>=|<=|<>)?[0-9]*$"; }
        }//MatchingRegExp
        /// <summary>
        /// Comprueba que tras un operador opcional solo existen números.
        /// </summary>
        protected override String SQLMatchingRegExp
        {
            // No decimal separator is allowed, so "1.5" makes Set throw ArgumentException.
            get { return "^(=|==|>|<|>=|<=|<>)?[0-9]+$"; }
        }//SQLMatchingRegExp
    }//class IntTextCriterion

    /// <summary>
    /// Extensión de criterio de filtrado de texto numérico para decimales.
    /// Al igual NumericTextCriterion no ha sido suficientemente probado
    /// en caso de que se use este tipo ayuda no recibir SQLException en caso
    /// de filtrado empleándolo.
    /// </summary>
    public class DecimalTextCriterion : NumericTextCriterion
    {
        public DecimalTextCriterion(String name) : base(name) { }

        /// <summary>
        /// Comprueba que solo existen números.
        /// </summary>
        protected override string MatchingRegExp
        {
            // No operator is accepted, so HasSign is always false and "=" is always prepended.
            get { return "^[0-9]*$"; }
        }//MatchingRegExp
        /// <summary>
        /// Comprueba que solo existen números.
        /// </summary>
        protected override String SQLMatchingRegExp
        {
            get { return "^[0-9]+$"; }
        }//SQLMatchingRegExp
    }//class DecimalTextCriterion

    /// <summary>
    /// Extensión de criterio de filtrado de texto entero que se diferencia del caso base
    /// en que genera filtrados de tipo '> 0'.
    /// </summary>
    public class PositiveIntTextCriterion : IntTextCriterion
    {
        public PositiveIntTextCriterion(String name) : base(name) { }
        public override String SQLFilterString
        {
            get
            {
                // Empty text does not mean no filter here: with Name "Cantidad" it yields
                // "Cantidad > 0".
                return (this.IsEmpty ? this.Name + " > 0" : base.SQLFilterString);
            }
        }//SQLFilterString
    }//PositiveIntTextCriterion

    /// <summary>
    /// Criterio de filtrado para precios y números de coma flotante que extiende
    /// el uso genérico de NumericTextCriterion reemplazando ',' por '.' 
    /// y con ello evitar la generación de exceptiones por formato SQL.
    /// </summary>
    public class FloatTextCriterion : NumericTextCriterion
    {
        public FloatTextCriterion(String name) : base(name) { }
        public override void Set(Object stringExpression)
        {
            // Sustituye ',' por '.'
            base.Set(stringExpression);
            // Runs after base.Set has validated the text with ',' allowed; invalid text throws
            // there and this line is skipped. "3,5" is stored as "3.5", giving "Precio=3.5".
            this.FilterString = this.FilterString.Replace(',', '.');
        }//Set
    }//class FloatTextCriterion
}//namespace Datos.TALLANOR.Controls
