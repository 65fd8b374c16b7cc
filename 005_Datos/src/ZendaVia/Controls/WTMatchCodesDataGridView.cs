/*
 * Shows match codes with their owner's description and name, ordered by code, using the query
 * handed to the base grid through SQL. CurrentMatchCodeID returns the colID cell of the current
 * row, or 0 without a selection.
 */
using System;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.ZendaVia.Controls.Search;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
	public class WTMatchCodesDataGridView : WTDGVCriteriaSetDataGridView
	{
		#region Constants & Static members

		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// MatchCodes.Nr is aliased as Nr. The inner join keeps only codes that have an owner row.
		/// </summary>
		private const string GenericMatchCodesQuery = "SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, "+
			   "MatchCodes.Text, MatchCodes.OwnerNr, Owner.Description AS OwnerDescription, Owner.OName AS OName FROM " +
			   "Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr ORDER BY MatchCodes.Code;";

		#endregion

		#region Constructor

		public WTMatchCodesDataGridView()
			: base()
		{
            SQL = GenericMatchCodesQuery;
        }

		#endregion


		#region Properties

		public int CurrentMatchCodeID
		{
			get
			{
				return (IsItemSelected() ? Convert.ToInt32(CurrentRow.Cells["colID"].Value) : 0);
			}
		}

		#endregion
	}
}
