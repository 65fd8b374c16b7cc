/*
 * Backs a role-action-account picker. The current action types and an optional caption text held
 * on the model become a WTRoleActionAccounts query. LoadData runs that query to fill the model's
 * list items, and GetResult uses it only to decide whether any account matches.
 * GetRoleActionAccounts is the shared builder, so both paths apply the same filters. SelectRAANr
 * reads the chosen account number back by list index, and the active account and action type are
 * stored in ActiveEntity keys outside the model.
 */
using System;
using System.Data;
using System.Linq;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.Logistics;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public partial class AccountFacade : BaseBusinessFacade, IAccountService
    {
        #region RoleActionAccountSelect

        /// <summary>
        /// When the model has no action types yet, this falls back to a one-element array holding
        /// the active ActionType key. Reading .Value throws if that key is unset as well.
        /// </summary>
        public int[] GetCurrentActionTypes(RoleActionAccountSelectModel model)
        {
            var actionTypes = model.CurrentActionTypes;
            if (actionTypes == null)
                actionTypes = new[] {ActiveEntity<ActionType>.KeyValue.Value};
            return actionTypes;
        }

        public void SetCurrentActionTypes(RoleActionAccountSelectModel model, int[] actionTypes)
        {
            model.CurrentActionTypes = actionTypes;
        }

        /// <summary>
        /// When nothing matches, GetRoleActionAccounts returns null and LoadData leaves the
        /// list empty.
        /// </summary>
        public void LoadData(RoleActionAccountSelectModel model)
        {
            // Cleared first so that a query with no matches leaves an empty list rather than rows
            // from an earlier load.
            model.TableItems.Clear();
            var wtRAA = GetRoleActionAccounts(model);
            if (wtRAA == null)
                return;
            // The select list fixes the column order read below: 0 is Caption, 1 is Nr, 2 is Color
            // and 3 is ActionTypeNr. The query object's SQL() text is appended to that select.
            var dtDataFound =
                WTApplication.WTDP.OpenDataTable(
                    RoleActionAccountList.GetRoleActionAccountsSelect(
                        "RoleActionAccounts.Caption AS Caption, RoleActionAccounts.Nr AS Nr, Color, ActionTypeNr") +
                    wtRAA.SQL());
            // Nr is parsed from its string form, while Caption, Color and ActionTypeNr are read as
            // typed fields, so Color and ActionTypeNr must come back as int.
            foreach (DataRow row in dtDataFound.Rows)
            {
                //selection box model
                model.TableItems.Add(new ActionSelectListItem
                {
                    Id = Int32.Parse(row[1].ToString()),
                    Text = row.Field<string>(0),
                    OleCaptionColor = row.Field<int>(2),
                    ActionTypeNr = row.Field<int>(3)
                });
            }
        }

        private WTRoleActionAccounts GetRoleActionAccounts(RoleActionAccountSelectModel model)
        {
            var wtRAA = new WTRoleActionAccounts(){OrderBy = LogisticsSortOrder.Caption};
            var actionTypes = GetCurrentActionTypes(model);
            // Each action type becomes one equality term joined with OR. For example, types {3, 5}
            // give "ActionTypeNr=3 OR ActionTypeNr=5", and an empty array gives an empty string.
            var queryActionTypes = String.Join(" OR ",
                actionTypes.Select(aType => String.Format("ActionTypeNr={0}", aType)));
            // The action-type condition is always added. The caption filter is added only when
            // TxtFilter has non-whitespace text, with single quotes doubled so they stay inside
            // the LIKE literal.
            wtRAA.ConditionAdd(queryActionTypes);

            //text filter
            if (!String.IsNullOrWhiteSpace(model.TxtFilter))
                wtRAA.ConditionAdd(String.Format("(RoleActionAccounts.Caption LIKE '%{0}%')", model.TxtFilter.Replace("'", "''")));

            // A null result stands for "no matching account", which both LoadData and GetResult
            // check.
            if (!wtRAA.Allows())
            {
                return null;
            }
            return wtRAA;
        }

        public bool GetResult(RoleActionAccountSelectModel model)
        {
            // Error codes are reset on each call, so after a failed check the list holds just the
            // one NoAccountSelected code.
            model.ErrorCodes.Clear();
            var wtRAA = GetRoleActionAccounts(model);
            if (wtRAA == null)
            {
                model.ErrorCodes.Add((int)Messages.NoAccountSelected);
                return false;
            }
            return true;
        }

        public void SetActiveRoleActionAccount(int accountNr)
        {
            ActiveEntity<RoleActionAccount>.KeyValue = accountNr;
        }

        public int? GetActiveRoleActionAccount()
        {
            return ActiveEntity<RoleActionAccount>.KeyValue;
        }

        public void SetActiveActionType(int actionType)
        {
            ActiveEntity<ActionType>.KeyValue = actionType;
        }

        public void SelectRAANr(RoleActionAccountSelectModel model, int index)
        {
            // An index at or past the item count selects 0 instead of an account number; for
            // example, index 3 with three items gives 0.
            model.SelectedRoleActionAccountNr = model.TableItems.Count > index ? model.TableItems[index].Id : 0;
        }

        #endregion RoleActionAccountSelect
    }
}
