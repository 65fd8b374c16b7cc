using System;
using System.Collections.Generic;
using System.Linq;
using Datos.WTNT.Util;

namespace Datos.WTNT.Controls
{
    //***********************************************************************************
    //   DGVSelectionCriteria and DataViewFilter-like criteria classes to support
    //   simple Data Filtering syntax in SortAndFilterDgv methods
    //   like "column1 LIKE 'condition1'  or column2 LIKE '%condition2__%'"
    //***********************************************************************************
    public class DGVSelectionCriteriaSet : FilterCriteriaSet
    {
        /// <summary>
        /// This event should be raised, when FilterCriteria.HasValue was set to False; Meaning that filter needs to be reloaded from Criteria
        /// </summary>
        public event EventHandler<ValueEventArgs<Criterion>> FilterChanged;

        protected virtual void OnFilterChanged(ValueEventArgs<Criterion> e)
        {
            if (FilterChanged != null)
                FilterChanged(this, e);
        }

        protected List<Criterion> Criteria = new List<Criterion>();

       public bool combineWithOr = false;  
        /// <summary>
        /// Adds a criterion to the Criteria set. Relay the FilterChanged event
        /// </summary>
        /// <param name="criterion"></param>
        /// <returns></returns>
        public Criterion AddCriterion(Criterion criterion, bool fireFilteringRequestedEvent=true)
        {
            Criteria.Add(criterion);
            // Every added criterion relays its FilterChanged to this set's FilterChanged.
            criterion.FilterChanged += new EventHandler(criterion_FilterChanged);
            // When the flag is set, the same criterion event also raises FilteringRequested, after
            // the FilterChanged relay.
            if (fireFilteringRequestedEvent)
                criterion.FilterChanged += new EventHandler(criterion_FilteringRequested);
            return criterion;
        }
        /// <summary>
        /// Allows access to criteria, based on column name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Criterion this[string name]
        {
            get
            {
                // First throws InvalidOperationException when no criterion has this name, so check
                // Contains beforehand. With duplicate names, the earliest added wins.
                return Criteria.First(e => e.Name == name);
            }
            set
            {
                // The value is appended whatever name is used, and no event handlers are attached
                // to it as AddCriterion would.
                Criteria.Add(value);
            }
        }
           
        
        public bool Contains(string criterionName)
        {
            return Criteria.Any(e => e.Name == criterionName);
        }
        void criterion_FilterChanged(object sender, System.EventArgs e)
        {
            OnFilterChanged(new ValueEventArgs<Criterion>(sender as Criterion));
        }

        void criterion_FilteringRequested(object sender, System.EventArgs e)
        {
            OnFilteringRequested(e);
        }

        public override string DataViewFilter
        {
            get
            {
                string dataviewfilter = "";
                foreach (Criterion crit in this.Criteria)
                    dataviewfilter += crit.HasValue ? ((this.combineWithOr) ? "  OR " : " AND ") + crit.SQLFilterString : "";
                // Both joiners, " AND " and "  OR ", are 5 characters long, so Substring(5) strips
                // the leading one. For example, "a=1" and "b=2" give " AND a=1 AND b=2", which
                // becomes "a=1 AND b=2". Criteria without a value are skipped, and if none has a
                // value the result is "".
                return (dataviewfilter.Length > 5) ? dataviewfilter.Substring(5) : dataviewfilter;         
            }
        }

        public DGVSelectionCriteriaSet(bool CombineWithOr=false) { this.combineWithOr = CombineWithOr;}

        public DGVSelectionCriteriaSet() : this(false) { }
    };


    /// <summary>
    /// Extends DGVSelectionCriteriaSet to support full SQL back-end queries in SortandFilterDGV
    /// </summary>
    public class DGVQueryCriteriaSet : DGVSelectionCriteriaSet{

        public virtual string Query
        {
            // With no active criterion this is "", so callers can append it to a SELECT
            // unconditionally.
            get { return (DataViewFilter.Length > 0) ? " WHERE " + DataViewFilter : ""; }
        }

    }
}
