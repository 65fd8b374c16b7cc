using System;

namespace Datos.WTNT.Util
{

    /// <summary>
    ///  should be used when Value Update Notification needed
    ///  (FilterCriteria is the only known user so far)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ValueEventArgs<T> : EventArgs
    {
        /// <summary>
        /// A public field that handlers can read or replace.
        /// </summary>
        public T Value;
        public ValueEventArgs(T value)
        {
            this.Value = value;
        }
    }


    /// <summary>
    ///  ValueEventArgs&lt;object&gt; subclass that provides additional methods and functions for search events
    ///  usage, and de-couples the rest of the app from Search changes 
    ///  (e.g. such that we could supply Value as crit1=?:value1, crit2=?:value2, ...)
    /// </summary>
    /// 
    public class SearchValueEventArgs<T> : ValueEventArgs<object>
    {
        public SearchValueEventArgs(object value) : base(value) { }
        /// <summary>
        /// Convert.ToInt32 gives 0 for null and throws for text that is not numeric.
        /// </summary>
        public int ValueAsInt { get { return Convert.ToInt32(Value); } }
    }
}
