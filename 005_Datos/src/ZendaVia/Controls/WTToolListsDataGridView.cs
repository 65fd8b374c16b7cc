/*
 * Defines a tool list grid that reloads from the database on each filter. The criteria sets choose
 * which SQLQueries template receives the criteria text. CurrentToolListNr reads colID of the
 * current row, or returns 0 without a selection.
 */
using System;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using Datos.ZendaVia.Controls.Search;

namespace Datos.ZendaVia.Controls
{
	public class WTToolListsDataGridView : WTDGVMultiQueryDataGridView
	{
		public int CurrentToolListNr
		{
			get
			{
				return (IsItemSelected() ? Convert.ToInt32(CurrentRow.Cells["colID"].Value) : 0);
			}
		}
	}


	public class ToolListsCriteriaSet : DGVQueryCriteriaSet
	{
		public override string Query
		{
			get
			{
				return string.Format(SQLQueries.ToolLists, base.Query);
			}
		}
	}

	public class ToolListsForActiveToolCriteriaSet : DGVQueryCriteriaSet
	{
		public override string Query
		{
			get
			{
				// DataViewFilter is inserted after a leading space. An empty filter leaves the
				// slot empty.
				return string.Format(SQLQueries.ToolListsForActiveTool, (DataViewFilter.Length > 0 ? " " + DataViewFilter : ""));
			}
		}
	}

	public class ToolListSelectionCriteriaSet : DGVQueryCriteriaSet
	{
		#region Logger

		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		public override string Query
		{
			get
			{
				// An RCState criterion only counts when it has a value, so a present but empty
				// criterion takes the plain template.
				bool hasRC = this.Contains("RCState") && this["RCState"].HasValue;

				if (hasRC)
				{
					log.Debug("Searching TL by RC");
					return string.Format(SQLQueries.ToolListsByRCState, base.Query);
				}
				else
				{
					log.Debug("Searching TL without RC");
					return string.Format(SQLQueries.ToolLists, base.Query);
				}
			}
		}
	}
}
