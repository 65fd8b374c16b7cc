/*
 * Grid that binds a DataTable's default view and filters it with the row filter expression
 * supplied by an exchangeable criteria set. Assigning DT picks the view, LoadData or FilterRows
 * binds it as DataSource, and the criteria set's FilteringRequested event reruns filtering.
 * FilterRows saves the list position, applies the filter and optional sort, restores the position,
 * and stores the visible row count in Counter.
 */
using System.ComponentModel;
using System;
using System.Data;
using Datos.WTNT.Util;
using System.Windows.Forms;
using System.Reflection;

namespace Datos.WTNT.Controls
{
    public class WTDVDataGridView : WTDataBoundDataGridViewBase
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private DataTable _DT;

        public virtual DataTable DT
        {
            get
            {
                return _DT;
            }

            set
            {
                // Reassigning the same table does nothing; a new table switches DV to its
                // DefaultView, and null clears DV.
                if (_DT != value)
                {
                    _DT = value;
                    if (value == null)
                        DV = null;
                    else
                        DV = _DT.DefaultView;
                }
            }
        }

        protected virtual DataView DV { get; set; }

        protected virtual DataView DS
        {
            get { return DataSource as DataView; }
            set 
            { DataSource = value; }
        }

        [Browsable(false)]
        public virtual FilterCriteriaSet CriteriaSet { get; set; }

        public virtual string SortBy { get; set; }

        public WTDVDataGridView()
        {
            ColumnHeadersVisible = true;
            MultiSelect = false;

            SortBy = "";

            InitializeInstance();
        }

        private void InitializeInstance()
        {
            InitializeInstance(new FilterCriteriaSet());
        }


        protected void InitializeInstance(FilterCriteriaSet criteriaSet)
        {
            CriteriaSet = criteriaSet;
            // Subclasses call this again with their own set; the handler stays attached to every
            // set it was added to.
            CriteriaSet.FilteringRequested += new EventHandler(CriteriaSet_FilteringRequested);
        }

        protected virtual void CriteriaSet_FilteringRequested(object sender, EventArgs e)
        {
            Counter = Filter(rowVisible);
        }

        protected virtual bool rowVisible(DataGridViewRow dgr)
        {
            return true;
        }


        protected override int FilterRows(Predicate<DataGridViewRow> rowVisible)
        {
            // While filtering is suspended nothing is rebound, and the previous Counter is
            // returned unchanged.
            if (!DataFilterSuspended)
            {
                DS = DV;

                if (DS == null)
                    Counter = 0;
                else
                {
                    SaveDataListPosition();


                    log.Debug("Filtering data using expression:'{0}'", CriteriaSet.DataViewFilter);

                    OnFiltering();

                    // The predicate argument is not used here; rows are chosen solely by the
                    // criteria set's DataView expression.
                    SetRowFilter(CriteriaSet.DataViewFilter);

                    // An empty SortBy keeps the view's existing order; a value such as "colName
                    // DESC" is handed to DataView.Sort.
                    if (SortBy.Length > 0)
                        DS.Sort = SortBy;

                    RestoreDataListPosition();



                    Counter = DS.Count;
                    log.Debug("Filtered {0} rows", Counter);
                }


            }
            return Counter;
        }

        public void SetRowFilter(string rowFilter)
        {
            try
            {
                if (DS != null) DS.RowFilter = rowFilter;
            }
            catch (Exception e)
            {
                // DataView rejects a malformed expression with an exception, which is wrapped here
                // with the expression in the message.
                throw new WTDataException(string.Format("Error while setting RowFilter for DataView: '{0}'", rowFilter), e);
            }
        }

        protected virtual void SaveDataListPosition()
        {
        }

        protected virtual void RestoreDataListPosition()
        {
        }

        public virtual void LoadData(DataTable dt)
        {
            DT = dt;
            DS = DV;
            // Counter reflects the default view's rows as they stand, including any RowFilter
            // already set on it.
            Counter = (DV == null) ? 0 : DV.Count;
        }

        public virtual void PreloadData(DataTable dt)
        {
            // Only selects the table and its view, without binding them to the grid or touching
            // Counter.
            DT = dt;
        }
    }
}
