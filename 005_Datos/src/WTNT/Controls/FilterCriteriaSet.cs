/*
 * Holds filter criteria for a grid: a DataView row filter expression, "TRUE" here so every row
 * passes, plus an event asking for refiltering.
 */
using System;

namespace Datos.WTNT.Controls
{
    public class FilterCriteriaSet
    {
        public virtual string DataViewFilter { get { return "TRUE"; } }

        public event EventHandler FilteringRequested;

        protected virtual void OnFilteringRequested(EventArgs e)
        {
            if (FilteringRequested != null)
                FilteringRequested(this, e);
        }


    }
}
