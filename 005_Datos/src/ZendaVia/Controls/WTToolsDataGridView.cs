/*
 * Defines a tool grid that reloads from the database on each filter. CurrentToolNr reads colNr,
 * not colID, of the current row, or returns 0 without a selection. The criteria sets pick a
 * SQLQueries template and fill its {0} slot.
 */
using System;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using Datos.ZendaVia.Controls.Search;

namespace Datos.ZendaVia.Controls
{
	public class WTToolsDataGridView : WTDGVMultiQueryDataGridView
	{
		#region Properties

		public int CurrentToolNr
		{
			get
			{
				return (IsItemSelected() ? Convert.ToInt32(CurrentRow.Cells["colNr"].Value) : 0);
			}
		}

		#endregion
	}


	public class ToolSelectionCriteriaSet : DGVQueryCriteriaSet
	{
		#region Logger

		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		public override string Query
		{
			get
			{
				bool hasRC = this.Contains("RCState") && this["RCState"].HasValue;
				// Both flags require the criterion to be present and to hold a value.
				bool hasMatClass = this.Contains("MatClassNr") && this["MatClassNr"].HasValue;

				// The combined case is tested first, because each single-criterion branch below
				// would also match it.
				if (hasRC && hasMatClass)
				{
					log.Debug("Searching by RC & MatClass");
					return string.Format(SQLQueries.ToolsByMatClassAndRCState, base.Query);
				}
				else if (hasRC)
				{
					log.Debug("Searching by RC");
					return string.Format(SQLQueries.ToolsByRCState, base.Query);
				}
				else if (hasMatClass)
				{
					log.Debug("Searching by MatClass");
					return string.Format(SQLQueries.ToolsByMatClass, base.Query);
				}
				else
				{
					log.Debug("Searching without RC and MatClass");
					return string.Format(SQLQueries.Tools, base.Query);
				}
			}
		}
	}

	public class ToolForActivePartCriteriaSet : DGVQueryCriteriaSet
	{
		public override string Query
		{
			get
			{
				// Receives DataViewFilter after a leading space instead of base.Query. An empty
				// filter inserts nothing.
				return string.Format(SQLQueries.ToolsForActivePart, (DataViewFilter.Length > 0 ? " " + DataViewFilter : ""));
			}
		}
	}
}
