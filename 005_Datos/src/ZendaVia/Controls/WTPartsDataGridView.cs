/*
 * Defines a part grid that reloads from the database on each filter, plus criteria sets whose
 * Query builds the SQL for that reload. Most sets insert base.Query into the {0} slot of a
 * template from SQLQueries. Which template is used depends on which criteria are present and have
 * values.
 */
using System;
using System.Windows.Forms;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using Datos.ZendaVia.Controls.Search;

namespace Datos.ZendaVia.Controls
{
	public class WTPartsDataGridView : WTDGVMultiQueryDataGridView
	{
		#region Properties

		public int CurrentPartID
		{
			get
			{
				return (IsItemSelected() ? Convert.ToInt32(CurrentRow.Cells["colID"].Value) : 0);
			}
		}

		#endregion
	}

	/// <summary>
	/// Uses the plain parts template regardless of which criteria are set.
	/// </summary>
	public class PartSelectionCriteriaSet : DGVQueryCriteriaSet
	{
		public override string Query
		{
			get
			{
				return string.Format(SQLQueries.Parts, base.Query);
			}
		}
	}

	public class PartByGroupCriteriaSet : DGVQueryCriteriaSet
	{
		#region Logger

		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		public override string Query
		{
			get
			{
				bool hasRC = this.Contains("RCState") && this["RCState"].HasValue;
				bool hasAccount = this.Contains("AccountNr") && this["AccountNr"].HasValue;
                // The account type defaults to 0 when the criterion is absent. It is only
                // consulted when an account is also set.
                int accType = this.Contains("AccountTypeNr") ? (this["AccountTypeNr"] as IntValueCriterion).Value : 0;

                if (hasRC)
				{
					if (hasAccount)
					{
                        // For example, with RCState and AccountNr both set and the type equal to
                        // Lager, the on-stock variant is chosen. Any other type selects the
                        // not-on-stock variant.
                        if (accType == (int)WTEntities.WTAccountTypes.Lager)
                        {
                            return string.Format(SQLQueries.PartsOfGroupByRCAndOnStock, base.Query);
                        }
                        else
                        {
                            return string.Format(SQLQueries.PartsOfGroupByRCAndNotOnStock, base.Query);
                        }
					}
					else
					{
                        // With RC set but no account value, the template covering all accounts is
                        // used.
                        return string.Format(SQLQueries.PartsOfGroupByRCAndAllAccounts, base.Query);
					}
				}
				else if (hasAccount)
				{
                    if (accType == (int)WTEntities.WTAccountTypes.Lager)
                    {
                        return string.Format(SQLQueries.PartsOfGroupByNoRCAndOnStock, base.Query);
                    }
                    else
                    {
                        return string.Format(SQLQueries.PartsOfGroupByNoRCAndNotOnStock, base.Query);
                    }
				}
				else
				{
                    // With neither an RC state nor an account set, the query falls back to the
                    // parts-of-owner template.
                    return string.Format(SQLQueries.PartsOfOwner, base.Query);
				}
			}
		}
	}

	public class MachinesForToolsCriteriaSet : DGVQueryCriteriaSet
	{
		public override string Query
		{
			get
			{
				// This template gets DataViewFilter instead of base.Query, prefixed with " AND ".
				// An empty filter inserts nothing.
				return string.Format(SQLQueries.MachinesForTools, (DataViewFilter.Length > 0 ? " AND " + DataViewFilter : ""));
			}
		}
	}
}
