/*
 * Shows groups together with their owner's description and name, ordered by Name1. The constructor
 * hands the query to the base grid through SQL. CurrentGroupID reads the colID cell of the current
 * row, or returns 0 when nothing is selected.
 */
using System;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.ZendaVia.Controls.Search;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
	public class WTGroupsDataGridView : WTDGVCriteriaSetDataGridView
	{
		#region Constants & Static members

		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Because of the inner join, a group whose OwnerNr has no Owner row is left out.
		/// </summary>
		private const string GenericGroupsQuery = "SELECT Groups.ID, Groups.Name1, Groups.Name2, Groups.Rem1, "+
			   "Groups.Rem2, Groups.OwnerNr, Active, UpperGroup, Owner.Description AS OwnerDescription, "+ 
			   "Owner.OName AS OName FROM Owner INNER JOIN Groups ON Owner.Nr = Groups.OwnerNr ORDER BY Name1;";

		#endregion
				
		#region Constructor

		public WTGroupsDataGridView():base()
		{
			SQL = GenericGroupsQuery;
		}

		#endregion

		#region Properties

		public int CurrentGroupID
		{
			get
			{
				return (IsItemSelected() ? Convert.ToInt32(CurrentRow.Cells["colID"].Value) : 0);
			}
		}

		#endregion
	}
}
