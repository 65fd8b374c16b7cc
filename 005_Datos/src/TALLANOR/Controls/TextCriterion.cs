using System;
using System.Text.RegularExpressions;

namespace Datos.TALLANOR.Controls
{
    /// <summary>
    /// Criterio de filtrado para componentes que aceptan texto libre,
    /// establece los parámetros de validación de texto mediante expresiones regulares habilitando o no.
    /// </summary>
    public class TextCriterion : Criterion
    {
        /// <summary>
        /// Expresión regular de validación; por defecto acepta todo.
        /// </summary>
        protected virtual String MatchingRegExp
        {
            // '.' does not match a newline, so text with a line break inside fails even this
            // default.
            get { return @"^.*$"; }
        }//MatchingRegExp
        /// <summary>
        /// Expresión regular de validación para SQL; por defecto acepta todo.
        /// </summary>
        protected virtual String SQLMatchingRegExp
        {
            get { return @"^.*$"; }
        }//SQLMatchingRegExp
        public TextCriterion(String name) : base(name)
        {
            // Starts empty so validation and SQL building never see null; Regex.IsMatch throws
            // ArgumentNullException on null input.
            this.FilterString = "";
        }//TextCriterion
        
        /// <summary>
        /// Valida la expresión mediante MatchingRegExp.
        /// </summary>
        public virtual Boolean TryParse(String stringExpression, out String filterExpression)
        {
            return (TryParse(stringExpression, out filterExpression, this.MatchingRegExp));
        }//TryParse
        /// <summary>
        /// Valida la expresión mediante SQLMatchingRegExp.
        /// </summary>
        public virtual Boolean TryParseAsSQL(String stringExpression, out String filterExpression)
        {
            return (TryParse(stringExpression, out filterExpression, this.SQLMatchingRegExp));
        }//TryParseAsSQL
        /// <summary>
        /// Valida la expresión mediante la expresión regular indicada.
        /// </summary>
        protected virtual Boolean TryParse(String stringExpression, out String filterExpression, String matchingRegExp)
        {
            if (Regex.IsMatch(stringExpression, matchingRegExp))
            {
                filterExpression = stringExpression;
                return true;
            }//if
            else
            {
                filterExpression = "";
                return false;
            }//else
        }//TryParse

        /// <summary>
        /// El criterio de filtrado genera un FilterString coherente con el control,
        /// los descendientes pueden sobreescribir este método para parsear expresiones
        /// validadas de forma numérica, por ejemplo.
        /// </summary>
        public override void Set(Object stringExpression)
        {
            String filterExpression = "";
            // Empty text skips validation, so clearing the control always succeeds. A non-string
            // argument throws InvalidCastException, and null throws NullReferenceException on
            // Length. Only the lenient MatchingRegExp is checked here; SQLMatchingRegExp applies
            // when the SQL is built.
            if(((String)stringExpression).Length==0 || TryParse((String)stringExpression, out filterExpression))
            {
                this.FilterString = filterExpression;
            }//if
            else
            {
                // Reset runs before the throw, so rejected input leaves the criterion reset rather
                // than holding its previous filter.
                this.Reset();
                throw new ArgumentException(String.Format("Argument is not valid: '{0}'", stringExpression));
            }//else
        }//Set
    }//class TextCriterion
}//namespace Datos.TALLANOR.Controls
