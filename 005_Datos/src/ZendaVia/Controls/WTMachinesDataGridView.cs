/*
 * Lists machines ordered by name through the base grid's SQL. CurrentMachineNr reads the grid's
 * SelectedValue, or returns 0 without a selection. SelectMachineInList moves the current cell to
 * the row whose bound Nr matches.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Datos.WTNT.Controls;
using Datos.ZendaVia.Controls.Search;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
	public class WTMachinesDataGridView : WTDGVCriteriaSetDataGridView
	{
		#region Constants

		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private const string GenericMachinesQuery = "SELECT Nr, Name, Rem, DisableTools, DisableToolLists FROM Machines ORDER BY Name;";

		#endregion
				
		#region Constructor

		public WTMachinesDataGridView():base()
		{
			SQL = GenericMachinesQuery;
		}

		#endregion

		#region Properties

		public int CurrentMachineNr
		{
			get
			{
				return (IsItemSelected() ? Convert.ToInt32(SelectedValue) : 0);
			}
		}

		#endregion

		#region Methods

		public void SelectMachineInList(int machineNr)	// select in list regarding Nr
		{
			foreach (DataGridViewRow dgvr in Rows)
			{
				// The loop doesn't stop at a match, so with duplicate Nr values the last matching
				// row becomes current. Without any match, the current cell stays where it was.
				if ((int)(dgvr.DataBoundItem as DataRowView)["Nr"] == machineNr)
					CurrentCell = dgvr.Cells[GetFirstVisibleColIndex()];
			}
		}

		#endregion
	}
}
