using System;
using System.Text.RegularExpressions;
namespace Datos.TALLANOR.Controls
{
    /// <summary>
    /// Criterio de filtrado de texto libre de cadena.
    /// OJO!: habilita el uso de StringWildCard que en caso de ser null invalidará tod ala clase.
    /// </summary>
    public class StringTextCriterion : TextCriterion
    {
        public StringTextCriterion(String name, String stringWildCard = "*")
            : base(name)
        {
            // The wildcard is inserted after a backslash in both regexes, which escapes only one
            // character, so it is expected to be a single character.
            this.StringWildCard = stringWildCard;
        }//StringTextCriterion
        /// <summary>
        /// Permite que los inicializadores, en el caso homónimo del llamado desde
        /// Datos.TALLANOR.Controls.StringSelector modifiquen este valor,
        /// para lo que ha sido necesaria la doble factoría.
        /// </summary>
        protected String StringWildCard { get; set; }
        /// <summary>
        /// Comprueba que el comodín solo aparece al principio o al final.
        /// </summary>
        protected override String MatchingRegExp
        {
            get { return String.Format(@"^\{0}?[^\{0}]*\{0}?$", this.StringWildCard); }
        }//MatchingRegExp
        /// <summary>
        /// Comprueba que el comodín solo aparece al principio o al final.
        /// </summary>
        protected override String SQLMatchingRegExp
        {
            get { return String.Format(@"^\{0}?[^\{0}]*\{0}?$", this.StringWildCard); }
        }//SQLMatchingRegExp

        /// <summary>
        /// Criterio de filtrado que deja FilterString vacía si denota un filtro "*"
        /// aunque ello produzca un filtrado sin efecto real. 
        /// </summary>
        public override String SQLFilterString
        {
            get
            {
                // Compared with the literal "*", not with StringWildCard.
                if (this.IsEmpty || (this.FilterString.Equals("*"))) return "";
                else
                {
                    // '[', ']' and '%' are wrapped in brackets so LIKE matches them literally;
                    // trailing spaces are trimmed.
                    String filterString = Regex.Replace(this.FilterString, @"(?<chr>[\[\]%])", "[${chr}]").TrimEnd();
                    // Done after the bracket escaping, so a '%' wildcard is not itself bracketed.
                    filterString = filterString.Replace("*", this.StringWildCard);
                    filterString = filterString.Replace("'", "''");
                    // A closing wildcard is added unless one is already there, making this a
                    // prefix match. With wildcard "%" and Name "Nombre", "Ana" gives "Nombre LIKE
                    // 'Ana%'" and "*na" gives "Nombre LIKE '%na%'".
                    return this.Name + " LIKE '" + filterString + (filterString.EndsWith(this.StringWildCard) ? "'" : this.StringWildCard + "'");
                }
            }//get
        }//SQLFilterString
    }
}
