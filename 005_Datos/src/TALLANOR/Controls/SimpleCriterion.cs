using System;

namespace Datos.TALLANOR.Controls
{
    /// <summary>
    /// Criterio base de cuyos suyos extienden los componentes de filtrado individuales.
    /// Algunos de estos, que disponen de botones para comparar, extienden otras clases
    /// de criterio que se diferencian esencialmente en su constructor.
    /// </summary>
    public class SimpleCriterion : Criterion
    {
        //Constructor
        public SimpleCriterion(String name) : base(name) { }
        /// <summary>
        /// Sobreescribe este método para aceptar directamente una expresión de filtrado
        /// ajustándose a unas reglas de expresión determinadas. Deberá generarse una cadena 
        /// que sea igual a la expresión nativa de SQL Server para cada tipo de dato.
        /// </summary>
        /// <param name="valueExpression">agrupación de expresión de comparación más valor de filtrado</param>
        public override void Set(Object valueExpression)
        {
            // Set(5) stores "=5", Set(true) stores "=True" and Set(null) stores just "=". Numbers
            // are formatted with the current culture, since no format provider is passed.
            this.FilterString = string.Format("={0}", valueExpression);
        }//Set
    }//class SimpleCriterion

}//namespace Datos.TALLANOR.Controls
