using System;
using Datos.TALLANOR.Util;

namespace Datos.TALLANOR.Controls
{
    /// <summary>
    /// Criterio de filtrado usado en comboboxes de Datos.TALLANOR.Controls.BoolValueComboBox,
    /// al que se puede vincular con un valor booleano.
    /// </summary>
    public class BoolValueCriterion : SimpleCriterion
    {
        // Evento de notificación de modificación del valor del criterio.
        public event EventHandler<ValueEventArgs<bool>> ValueChanged;
        // Información sobre cuál ha sido el último valor de criterio, mayormente usada desde Set().
        protected Boolean? LastValue = null;
        /// <summary>
        /// LastValue starts null, so the first Set with either true or false always passes the
        /// change check and raises ValueChanged.
        /// </summary>
        public BoolValueCriterion(String name) : base(name){ }
        /// <summary>
        /// Notifica mediante ValueChanged que ha cambiado el valor al que se ha vinculado el criterio.
        /// </summary>
        protected virtual void OnValueChanged(Boolean Value)
        {
            if (this.ValueChanged!=null) this.ValueChanged(this, new ValueEventArgs<bool>(Value));
        }//OnValueChanged
        /// <summary>
        /// Aceptar bool directamente como expresión de filtrado.
        /// </summary>
        public override void Set(Object valueExpression)
        {
            // Parsea el valor recibido.
            Boolean? boolValue = (Boolean?)valueExpression;
            // Informa de un cambio de estado solo si procede.
            if ((boolValue != LastValue))
            {
                // A null arriving after a bool was stored throws NullReferenceException on this
                // unboxing, before any state changes. A null while LastValue is still null is
                // ignored by the check above. A non-bool object throws InvalidCastException at the
                // first cast.
                this.LastValue = (Boolean)valueExpression;
                // Dado que no existe un campo booleano específico en la BBDD, su estado se inflye en la expresión de filtrado.
                base.Set(valueExpression);
                // Raised after base.Set, so handlers already see FilterString as "=True" or
                // "=False".
                this.OnValueChanged((Boolean)valueExpression);
            }//if
        }//Set
    }//class BoolValueCriterion

    /// <summary>
    /// Opcionalmente se podría usar este criterio como sustituto de Datos.TALLANOR.Controls.BoolValueCriterion
    /// cuando se trate de un subconjunto (ej: Activo=True).
    /// </summary>
    public class SubsetBoolCriterion : BoolValueCriterion
    {
        public SubsetBoolCriterion(String name)
            : base(name)
        {
        }
        /// <summary>
        /// Simplemente deja FilterString a vacía o al nombre (bool) de la columna.
        /// </summary>
        public override String SQLFilterString
        {
            // Returns the bare column name or empty, so the column acts as a boolean predicate.
            // With Name "Activo", true gives "Activo" and false gives no filter.
            get { return this.FilterString; }
        }//SQLFilterString
        /// <summary>
        /// Aceptar bool directamente como expresión de filtrado.
        /// </summary>
        public override void Set(Object valueExpression)
        {
            // Parsea el valor recibido.
            Boolean? boolValue = (Boolean?)valueExpression;
            // Informa de un cambio de estado solo si procede.
            if ((boolValue != LastValue))
            {
                this.LastValue = (Boolean)valueExpression;
                // Genera FilterString, que en caso de ser false quedará vacía de forma que SQLFilterString
                //no producirá ningún filtrado.
                this.FilterString = ((Boolean)LastValue ? this.Name : "");
                this.OnValueChanged((Boolean)valueExpression);
            }//if
        }//Set
    }//class SubsetBoolCriterion
    /// <summary>
    /// Inverse of SubsetBoolCriterion: true gives no filter, and false gives "NOT Activo" for Name
    /// "Activo". SQLFilterString is inherited and returns FilterString unchanged.
    /// </summary>
    public class SubsetReverseBoolCriterion : SubsetBoolCriterion
    {
        public SubsetReverseBoolCriterion(String name)
            : base(name)
        {
        }
        /// <summary>
        /// Aceptar bool directamente como expresión de filtrado.
        /// </summary>
        public override void Set(Object valueExpression)
        {
            // Parsea el valor recibido.
            Boolean? boolValue = (Boolean?)valueExpression;
            // Informa de un cambio de estado solo si procede.
            if ((boolValue != LastValue))
            {
                this.LastValue = (Boolean)valueExpression;
                // Genera FilterString, que en caso de ser true quedará vacía de forma que SQLFilterString
                //no producirá ningún filtrado.
                this.FilterString = ((Boolean)LastValue ? "" : "NOT " + this.Name);
                this.OnValueChanged((Boolean)valueExpression);
            }//if
        }//Set
    }//SubsetReverseBoolCriterion
}//namespace Datos.TALLANOR.Controls
