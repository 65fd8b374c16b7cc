using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using GalviDex.Base;
using GalviDex.Base.UI;

namespace GalviDex.Shared.Entities.Validation
{
    /// <summary>
    /// Checks a text. The result is the parsed value, or an Exception telling why the text is wrong;
    /// every result is raised as Validated.
    /// </summary>
    public abstract class Validator : IValidator
    {
        public event EventHandler<ValueEventArgs<object>> Validated;

        public object Validate(object value)
        {
            object result;
            try
            {
                result = Check(value == null ? "" : value.ToString());
            }
            catch (Exception ex)
            {
                result = ex;
            }
            Validated?.Invoke(this, new ValueEventArgs<object>(result));
            return result;
        }

        protected abstract object Check(string text);
    }

    /// <summary>
    /// The validators of one control; Validate runs all and returns the first error, else the last value.
    /// </summary>
    public class ValidatorContainer : List<IValidator>
    {
        public object Validate(object value)
        {
            object result = null;
            foreach (IValidator validator in this)
            {
                object r = validator.Validate(value);
                if (!(result is Exception))
                    result = r;
            }
            return result;
        }
    }

    /// <summary>
    /// The text must convert to T in the current culture; an empty text is null for a nullable T.
    /// </summary>
    public class BaseTypeValidator<T> : Validator
    {
        protected override object Check(string text)
        {
            Type type = Nullable.GetUnderlyingType(typeof(T));
            if (type != null && text.Trim().Length == 0)
                return null;
            return TypeDescriptor.GetConverter(type ?? typeof(T)).ConvertFromString(null, CultureInfo.CurrentCulture, text.Trim());
        }
    }

    public class NumericTypeValidator<T> : BaseTypeValidator<T>
    {
    }

    /// <summary>
    /// A whole number must be given; GetValue is the last valid one.
    /// </summary>
    public class IntValueDefinedValidator : NumericTypeValidator<int>
    {
        private int value;

        protected override object Check(string text)
        {
            value = (int)base.Check(text);
            return value;
        }

        public int GetValue() { return value; }
    }

    /// <summary>
    /// A number must be given; GetValue is the last valid one.
    /// </summary>
    public class FloatValueDefinedValidator : NumericTypeValidator<float>
    {
        private float value;

        protected override object Check(string text)
        {
            value = (float)base.Check(text);
            return value;
        }

        public float GetValue() { return value; }
    }

    /// <summary>
    /// A percentage ("76 %", "76%" or "76") as a fraction (0.76).
    /// </summary>
    public class WTPercentValueValidator : Validator
    {
        protected override object Check(string text)
        {
            if (!WTPercentValueFormatter.TryParse(text, out float value))
                throw new FormatException("Not a percentage: " + text);
            return value;
        }
    }
}

namespace GalviDex.Shared.Entities.Validation.TimeSpanVariants
{
    using GalviDex.Base;

    /// <summary>
    /// A duration: "h:mm:ss", "m:ss" or a number of seconds.
    /// </summary>
    public class WTTimeSpanValidator : Validator
    {
        protected override object Check(string text)
        {
            if (!WTTimeSpanFormatter.TryParse(text, "s", out TimeSpan value))
                throw new FormatException("Not a duration: " + text);
            return value;
        }
    }
}
