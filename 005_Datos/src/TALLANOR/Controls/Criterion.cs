using System;

namespace Datos.TALLANOR.Controls
{
    /// <summary>
    /// One filter condition on a named column. FilterString holds the condition after the name
    /// (for example "=5"); SQLFilterString gives the whole condition ("Nr=5"), "" when empty.
    /// Each change of FilterString raises FilterChanged.
    /// </summary>
    public class Criterion
    {
        private string _FilterString = "";

        public Criterion(String name)
        {
            Name = name;
        }

        public String Name { get; set; }

        public event EventHandler FilterChanged;

        protected void OnFilterChanged()
        {
            if (FilterChanged != null)
                FilterChanged(this, EventArgs.Empty);
        }

        protected virtual String FilterString
        {
            get { return _FilterString; }
            set
            {
                string v = value ?? "";
                if (v != _FilterString)
                {
                    _FilterString = v;
                    OnFilterChanged();
                }
            }
        }

        public virtual String SQLFilterString
        {
            get { return IsEmpty ? "" : Name + FilterString; }
        }

        public bool IsEmpty
        {
            get { return FilterString.Length == 0; }
        }

        public bool HasValue
        {
            get { return SQLFilterString.Length > 0; }
        }

        public virtual void Set(Object valueExpression)
        {
            FilterString = valueExpression == null ? "" : valueExpression.ToString();
        }

        public virtual void Reset()
        {
            FilterString = "";
        }

        public override string ToString()
        {
            return SQLFilterString;
        }
    }
}
