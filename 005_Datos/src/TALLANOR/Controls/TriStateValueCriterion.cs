using System;
using Datos.TALLANOR.Util;

namespace Datos.TALLANOR.Controls
{
    /// <summary>
    /// Criterio de filtrado usado en TriStateBoolComboBox.
    /// En este criterio el valor null provoca un filtro vacío.
    /// </summary>
    public class TriStateValueCriterion : SimpleCriterion
    {
        // Evento de notificación de modificación del valor del criterio.
        public event EventHandler<ValueEventArgs<Boolean?>> ValueChanged;
        // Información sobre cuál ha sido el último valor de criterio, mayormente usada desde Set().
        protected Boolean? LastValue = null;
        /// <summary>
        /// LastValue starts null, so an initial Set(null) neither resets nor notifies.
        /// </summary>
        public TriStateValueCriterion(String name) : base(name){ }
        /// <summary>
        /// Notifica mediante ValueChanged que ha cambiado el valor al que se ha vinculado el criterio.
        /// </summary>
        protected virtual void OnValueChanged(Boolean? Value)
        {
            if (this.ValueChanged != null) this.ValueChanged(this, new ValueEventArgs<bool?>(Value));
        }//OnValueChanged
        public override void Set(Object valueExpression)
        {
            // Parsea el valor recibido.
            Boolean? boolValue = (Boolean?)valueExpression;
            // Informa de un cambio de estado solo si procede.
            if ((boolValue != LastValue))
            {
                this.LastValue = (Boolean?)valueExpression;
                // Null means no filter and is applied through Reset, because base.Set would store
                // a bare "=". True or false give "=True" or "=False".
                if (this.LastValue == null) this.Reset();
                else base.Set(this.LastValue);
                // Handlers are notified for null too, after the reset.
                this.OnValueChanged(this.LastValue);
            }//if
        }//Set
    }//TriStateValueCriterion
}//namespace Datos.TALLANOR.Controls
