/*
 * Replaces the base grid's filtering with a fresh database load. FilterRows drops the current data
 * source and runs the query built by the DGVQueryCriteriaSet held in CriteriaSet. It then
 * reapplies SortBy and restores the saved list position.
 */
using System;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
	public class WTDGVMultiQueryDataGridView : WTDGVCriteriaSetDataGridView
	{
		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region Constructor

		public WTDGVMultiQueryDataGridView():base()
		{
		}

		#endregion Constructor

		protected override int FilterRows(Predicate<DataGridViewRow> rowVisible)
		{
			// The previous row count is kept, so a call made while filtering is suspended returns
			// it unchanged.
			Counter = DS == null ? 0 : DS.Count;
			if (!DataFilterSuspended)
			{
				SaveDataListPosition();
				DS = null;
				OnFiltering();
				LoadData((CriteriaSet as DGVQueryCriteriaSet).Query);

				if (SortBy.Length > 0)
					DS.Sort = SortBy;

				RestoreDataListPosition();
				Counter = DS.Count;
				log.Debug("Filtered {0} rows", Counter);
			}
			return Counter;
		}

		public virtual void LoadData(string query)
		{
			LoadData(WTDataProvider.GetInstance().OpenDataTable(query));
		}

		public override void LoadData(WTDataProvider wtdp)
		{
		}
	}
}
