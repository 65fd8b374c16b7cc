/*
 * Shows part pictures with their owner's name, ordered by Name1, using the query set through SQL.
 * CurrentPartPicID returns the colID cell of the current row, or 0 when no item is selected.
 */
using System;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.ZendaVia.Controls.Search;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
	public class WTPartPicsDataGridView : WTDGVCriteriaSetDataGridView
	{
		#region Constants & Static members

		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Pictures with no matching Owner row drop out of the inner join.
		/// </summary>
		private const string GenericPartPicsQuery = "select PartPics.ID, PartPics.OwnerNr, PartPics.Name1, PartPics.Name2, Owner.OName " +
			"from PartPics INNER JOIN Owner ON Owner.Nr=PartPics.OwnerNr ORDER BY Name1;";

		#endregion

		#region Constructor

		public WTPartPicsDataGridView():base()
		{
			SQL = GenericPartPicsQuery;
		}

		#endregion
		

		#region Properties

		public int CurrentPartPicID
		{
			get
			{
				return (IsItemSelected() ? Convert.ToInt32(CurrentRow.Cells["colID"].Value) : 0);
			}
		}

		#endregion
	}
}
