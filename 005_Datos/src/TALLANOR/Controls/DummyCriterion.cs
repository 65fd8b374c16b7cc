using System;

namespace Datos.TALLANOR.Controls
{

    /// <summary>
    /// Criterio "muerto" que actúa como relleno dentro un complejo de criterios compuestos.
    /// Se manipula igual que cualquier criterio, pero no produce ninguna cadena SQL de filtrado.
    /// </summary>
    public class DummyCriterion : Datos.TALLANOR.Controls.Criterion
    {
        public DummyCriterion(String name)
            : base(name)
        {
        }
        /// <summary>
        /// Se implementa vacía de forma que los intentos de filtrado no modifique el estado interno.
        /// </summary>
        protected override String FilterString
        {
            get { return ""; }
            // The setter discards the value, so Set or Reset calls from the base class store
            // nothing and the getter stays "".
            set {; }
        }//FilterString
        /// <summary>
        /// Se implementa siempre vacía de forma que el criterio no produce cadena SQL.
        /// </summary>
        public override String SQLFilterString
        {
            // Always empty whatever has been set, so this criterion never adds a condition.
            get { return ""; }
        }//SQLFilterString
    }//class DummyCriterion

}//namespace Datos.TALLANOR.Controls
