using System;
using Datos.TALLANOR.Util;

namespace Datos.TALLANOR.Controls
{

    /// <summary>
    /// Criterio de filtrado base del que suyos extiende tanto Datos.TALLANOR.Controls.IntValueCriterion
    /// como Datos.TALLANOR.Controls.NullableIntValueCriterion y del que es posible heredar
    /// en casos similares a estos indicando el tipo en el que se basa la clase específica.
    /// Usado en los componentes de control numérico a los que se vincula un valor de filtrado numérico.
    /// </summary>
    /// <typeparam name="T">Tipo usado para almacenar el valor del criterio.</typeparam>
    public class TValueCriterion<T>
        : SimpleCriterion
    {

        /// <summary>Evento de notificación de modificación del valor del criterio.</summary>
        public event EventHandler<ValueEventArgs<T>> ValueChanged;
        /// <summary>
        /// Notifica mediante ValueChanged que ha cambiado el valor al que se ha vinculado el criterio.
        /// </summary>
        protected virtual void OnValueChanged(T Value)
        {
            if (this.ValueChanged != null) this.ValueChanged(this, new ValueEventArgs<T>(Value));
        }//OnValueChanged
        /// <summary>Informa si el control al que está vinculado el criterio, lo actualiza también.</summary>
        public Boolean Enabled = true;
        // Almacén del valor actual del criterio.
        private T _Value;
        /// <summary>Establece el valor del criterio notificándolo a través de ValueChanged.</summary>
        public T Value
        {
            get
            {
                return _Value;
            }
            protected set
            {
                // Equal values raise no event. For Int32? a null value compares fine, since
                // Nullable<T>.Equals handles a missing value. A reference-type T set to null would
                // throw NullReferenceException.
                if (!value.Equals(this._Value))
                {
                    this._Value = value;
                    this.OnValueChanged(this._Value);
                }
            }
        }//Value
        public TValueCriterion(String name) :base(name){}
        public override void Set(Object valueExpression)
        {
            // While disabled, FilterString is cleared and subclasses leave Value untouched, so the
            // criterion stops filtering but keeps its last value.
            if (Enabled) base.Set(valueExpression);
            else this.FilterString = String.Empty;
        }//Set
    }//class TValueCriterion

    /// <summary>
    /// Criterio de filtrado usado en los componentes vinculados al tipo entero.
    /// Entre estos está NumberSelector o RangeSelector que si bien son de tipo string,
    /// internamente usan este tipo para almacenar los valores de filtrado
    /// o el de rango, referido a los llamados CriterionHasta.
    /// </summary>
    public class IntValueCriterion : TValueCriterion<Int32>
    {

        public IntValueCriterion(String name) : base(name)
        {
            // Value already holds the default 0, so this raises no ValueChanged.
            this.Value = 0;
        }//IntValueCriterion

        // Establece el valor del criterio a cero.
        public override void Reset()
        {
            // Value is reset before base.Reset; ValueChanged fires only if it was non-zero.
            this.Value = 0;
            base.Reset();
        }//Reset

        // Aceptar entero como expresión numérica pura.
        public override void Set(Object valueExpression)
        {
            // Conversion runs before base.Set, so non-numeric text (FormatException) or a value
            // beyond Int32 (OverflowException) throws with FilterString unchanged. FilterString is
            // built from the original object, not from Value.
            if(this.Enabled) this.Value = System.Convert.ToInt32(valueExpression);
            base.Set(valueExpression);
        }//Set

    }//class IntValueCriterion

    public class ShortValueCriterion : TValueCriterion<Int16>
    {

        public ShortValueCriterion(String name) : base(name)
        {
            this.Value = 0;
        }

        // Inicializa el componente a 0.
        public override void Reset()
        {
            this.Value = 0;
            base.Reset();
        }//Reset

        public override void Set(Object valueExpression)
        {
            // Values outside the Int16 range of -32768 to 32767 throw OverflowException before
            // FilterString changes.
            if(this.Enabled) this.Value = System.Convert.ToInt16(valueExpression);
            base.Set(valueExpression);
        }//Set

    }//class ShortValueCriterion
    public class LimitedIntCriterion : IntValueCriterion
    {
        public LimitedIntCriterion(String name)
            : base(name)
        {
        }

        Boolean _All = false;
        public Boolean All
        {
            get
            {
                return this._All;
            }
            set
            {
                if (value != this._All)
                {
                    this._All = value;
                    // Raised only on a real change of All.
                    this.OnFilterChanged();
                }
            }
        }

        public override String SQLFilterString
        {
            get
            {
                // With All set, no filter is produced whatever Value holds.
                return (this.All ? String.Empty : base.SQLFilterString);
            }
        }
    }//class LimitedIntCriterion
    public class LimitedShortCriterion : ShortValueCriterion
    {
        public LimitedShortCriterion(String name)
            : base(name)
        {
        }

        Boolean _All = false;
        public Boolean All
        {
            get
            {
                return this._All;
            }
            set
            {
                if (value != this._All)
                {
                    this._All = value;
                    this.OnFilterChanged();
                }
            }
        }
        public override string SQLFilterString
        {
            get
            {
                return this.All ? "" : base.SQLFilterString;
            }
        }
    }//LimitedShortCriterion

    /// <summary>
    /// Criterio de filtrado basado en el valor entero anulable,
    /// por lo general ulilizado en componentes de dropdowns.
    /// </summary>
    public class NullableIntValueCriterion : TValueCriterion<Int32?>
    {

        public NullableIntValueCriterion(String name) : base(name)
        {
            // Value is already null by default, so no event is raised.
            this.Value = null;
        }//NullableIntValueCriterion

        // Establece el valor del criterio a null.
        public override void Reset()
        {
            this.Value = null;
            base.Reset();
        }//Reset

        // Aceptar entero como expresión numérica pura.
        public override void Set(Object valueExpression)
        {
            if (Enabled)
            {
                // Only null or a boxed Int32 unboxes here. Any other type, a boxed Int64 included,
                // throws InvalidCastException.
                this.Value = (Int32?)valueExpression;
                // base.Set with null would store a bare "=", so null is mapped to an IS NULL
                // condition instead.
                if (this.Value == null)
                {
                    // Obsérvese el particular filtro 'IS NULL'.
                    this.FilterString = " IS NULL";
                }//if
                else
                {
                    // Goes through TValueCriterion.Set, which checks Enabled again, down to
                    // SimpleCriterion's "=value".
                    base.Set(valueExpression);
                }//else
            }//if
            else
            {
                this.FilterString = string.Empty;
            }//else
        }//Set

    }//class NullableIntValueCriterion

}//namespace Datos.TALLANOR.Controls
