/*
 * Criteria set holding a filter string; only assigning a different value stores it and raises
 * FilteringRequested with null event arguments.
 */
namespace Datos.WTNT.Controls
{
    public class StringFilterCriteriaSet : FilterCriteriaSet
    {
        private string _Filter;
        public string Filter
        {
            get { return _Filter; }
            set
            {
                if (_Filter != value)
                {
                    _Filter = value;
                    OnFilteringRequested(null);
                }
            }
        }
    }
}
