/*
 * Grid that loads its rows from an SQL query through a data provider and filters them with a
 * DGVSelectionCriteriaSet. Its constructor replaces the criteria set installed by the base
 * constructor. Any criteria set assigned later through DVCriteriaSet is wired to the same refilter
 * handler. The selected row's number is read from the "colID" column.
 */
using System;
using System.ComponentModel;
using Datos.WTNT.Util;
using System.Reflection;

namespace Datos.WTNT.Controls
{
    public class WTDGVCriteriaSetDataGridView : WTDVDataGridView
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public virtual string SQL { get { return _SQL; } set { _SQL = value; } }

        public virtual string ValueMemberColumnName { get { return "colID"; } }

        private string _SQL = "";

        public int CurrentNr
        {
            get
            {
                if (!IsItemSelected())
                    return 0;

                // Reads the cell through ValueMemberColumnName, so overriding that property
                // changes which column supplies the number.
                return Convert.ToInt32(CurrentRow.Cells[ValueMemberColumnName].Value);
            }
        }

        public WTDGVCriteriaSetDataGridView()
        {
            InitializeInstance();
        }

        protected virtual void InitializeInstance()
        {
            InitializeInstance(new DGVSelectionCriteriaSet());
            AllowUserToResizeColumns = false;
        }

        [Browsable(false)]
        public DGVSelectionCriteriaSet DVCriteriaSet
        {
            get { return CriteriaSet as DGVSelectionCriteriaSet; }
            set
            {
                CriteriaSet = value;
                if (value != null)
                    CriteriaSet.FilteringRequested += new EventHandler(CriteriaSet_FilteringRequested);
            }
        }

        public override void LoadData(WTDataProvider wtdp)
        {
            if (DataLoadSuspended)
            {
                log.Debug("Datasource loading skipped - data loading suspended");
                return;
            }
            // The query result goes through LoadData(DataTable), which binds its default view and
            // sets Counter to its row count.
            LoadData(wtdp.OpenDataTable(SQL));
        }
    }
}
