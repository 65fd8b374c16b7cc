/*
 * Declares an error holder that takes a result and reports HasError, and a validator whose
 * Validate returns an object and which has a Validated event.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviDex.Base.UI
{
    [ComVisible(false)]
    public interface IErrorProvider
    {
        void SetResult(object result);
        void Reset();
        bool HasError { get; }
    }

    [ComVisible(false)]
    public interface IValidator
    {
        object Validate(object value);
        event EventHandler<ValueEventArgs<object>> Validated;
    }
}
