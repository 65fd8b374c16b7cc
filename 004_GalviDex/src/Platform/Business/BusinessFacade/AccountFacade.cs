/*
 * Supplies account-related view models. These cover a per-part listing of procurement and
 * offline-inventory account balances, an account statement filtered by account, state and part,
 * and the load and save of the active action. Selections live in static keys rather than in the
 * models: SelectedEntity<Account> holds the statement account and ActiveEntity<Action> holds the
 * action, so SetActiveAction must come before LoadAction and UpdateAction. Queries are built as
 * SQL text and run through WTApplication.WTDP, and AutoMapper copies entities and data rows into
 * the models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using AutoMapper;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.Logistics;
using GalviDex.Platform.WTEntities;
using GalviDex.WTControls.WTLogistics;
using Action = GalviDex.Platform.WTEntities.Action;

namespace GalviDex.Platform.Business.BusinessFacade
{
    [ComVisible(false)]
    public partial class AccountFacade : BaseBusinessFacade, IAccountService
    {
        #region AccountBalancePart

        /// <summary>
        /// With no filter text nothing is loaded and the table keeps its rows. Otherwise a found
        /// part lists every site account of the two account types whose balance for that part is
        /// non-zero, and an unknown part adds message 191 to ExMessages.
        /// </summary>
        public void UpdateViewModel(AccountBalancePartModel model)
        {
            if (model == null)
            {
                model = new AccountBalancePartModel();
            }

            //load view properties
            WTDataProvider da = WTApplication.WTDP;
            WTPart wtPart = new WTPart();
            Account acc = new Account();
            WTAccount accWt = new WTAccount();

            if (!String.IsNullOrWhiteSpace(model.FilterText))
            {
                int uNr;
                // The text is tried as a numeric UNr first and then as a UID. A numeric filter
                // that matches no UNr still falls through, so "42" is tried as UNr 42 and then as
                // UID "42".
                if ((int.TryParse(model.FilterText, out uNr) && wtPart.LoadUNr(uNr)) ||
                    wtPart.LoadUID(model.FilterText))
                {
                    // Accounts are limited by the clause from Site.CurrentSiteSQLWhere and ordered
                    // by caption, which sets the order of the table rows.
                    string sqlLoad = "SELECT Accounts.Nr FROM Accounts WHERE (AccountTypeNr=" +
                                     (int) AccountType.Procurement + " OR AccountTypeNr=" +
                                     (int) AccountType.OfflineInventory + ") " + Site.CurrentSiteSQLWhere(true) +
                                     " Order by Accounts.Caption";
                    DataTable dtDataFound = da.OpenDataTable(sqlLoad);
                    // The part's own fields are mapped into the model before the table is rebuilt.
                    Mapper.Map(wtPart.CurrentPart, model);
                    model.TableItems.Clear();
                    foreach (DataRow row in dtDataFound.Rows)
                    {
                        // One Account and one WTAccount instance are reused across rows: acc is
                        // refilled by number on each pass and reattached before Balance is read
                        // for the part's ID.
                        acc.Nr = Int64.Parse(row["Nr"].ToString());
                        acc.FillData(false);
                        accWt.CurrentAccount = acc;
                        int balance = accWt.Balance(wtPart.CurrentPart.ID);
                        // Accounts with a zero balance for this part are left out, so a part held
                        // nowhere yields an empty table.
                        if (balance != 0)
                        {
                            AccountBalancePartItemModel bpim = Mapper.Map<Account, AccountBalancePartItemModel>(acc);
                            bpim.AccountBalance = balance;
                            model.TableItems.Add(bpim);
                        }
                    }
                }
                else
                {
                    model.ExMessages.Add(WTApplication.WTLang.GetMsg(191));
                }
            }
        }

        /// <summary>
        /// Clears messages, filter, table and part identity together, so a following
        /// UpdateViewModel sees no filter and loads nothing.
        /// </summary>
        public void ResetModel(AccountBalancePartModel model)
        {
            model.ExMessages.Clear();
            model.FilterText = "";
            model.TableItems.Clear();
            model.UClass = null;
            model.UNr = 0;
            model.InitialPartId = null;
        }

        /// <summary>
        /// Requires InitialPartId to have a value, since .Value throws otherwise. The filter and
        /// class are set only when the loaded part has a UClass. The filter becomes the UNr as
        /// text, or empty when UNr is null, ready for UpdateViewModel.
        /// </summary>
        public void UpdateByInitialPartId(AccountBalancePartModel model)
        {
            if (model == null)
            {
                model = new AccountBalancePartModel();
            }

            //load view properties
            WTDataProvider da = WTApplication.WTDP;
            var ap = new ActionPart(da, Site.CurrentNr, model.InitialPartId.Value);
            if (ap != null)
            {
                if (ap.UClass != null)
                {
                    model.FilterText = ap.UNr == null ? "" : ap.UNr.ToString();
                    model.UClass = ap.UClass.Value;
                }
            }
        }

        #endregion

        #region AccountStatement

        /// <summary>
        /// Reads Nr and Caption by column name from the site-restricted Accounts query and turns
        /// each row into an id/caption pair.
        /// </summary>
        private ObservableCollection<SelectListItem> GetAccountList()
        {
            DataTable dt = WTApplication.WTDP.OpenDataTable(LogisticsQueries.Accounts,
                Site.CurrentSiteSQLWhere(false));
            var accounts = new ObservableCollection<SelectListItem>();
            foreach (DataRow row in dt.Rows)
            {
                accounts.Add(new SelectListItem {Id = int.Parse(row["Nr"].ToString()), Text = row["Caption"].ToString()});
            }
            return accounts;
        }

        /// <summary>
        /// SelectAll comes from the user's stored selection and the account comes from the
        /// SelectedEntity key. When that key is unset, SelectedAccount keeps its default.
        /// OnlyActive starts true, so deleted transactions are hidden at first.
        /// </summary>
        public AccountStatementModel GetAccountStatementModel()
        {
            var statementModel = new AccountStatementModel();
            statementModel.SelectAll = AppUserSelections.GetInstance().SelAccountsAll;
            statementModel.Accounts = GetAccountList();
            if (SelectedEntity<Account>.KeyValue != null)
            {
                statementModel.SelectedAccount = SelectedEntity<Account>.KeyValue.Value;
            }
            statementModel.OnlyActive = true;

            return statementModel;
        }

        public void SetActiveAccount(int id)
        {
            SelectedEntity<Account>.KeyValue = id;
        }

        public void SetActiveAction(int id)
        {
            ActiveEntity<Action>.KeyValue = id;
        }

        public int? GetActiveAction()
        {
            return ActiveEntity<Action>.KeyValue;
        }

        /// <summary>
        /// Joins SQL conditions with AND: states above Deleted when OnlyActive, the selected
        /// account on either side unless SelectAll, and a part match when SelectFilter is set.
        /// Filter "17" gives "(Parts.UNr = 17 OR Parts.UID = '17')", while non-numeric text gives
        /// only the UID term. With none of these set the string is empty, and the overload treats
        /// that as no filter.
        /// </summary>
        public ObservableCollection<AccountStatementItemModel> LoadTransactions(AccountStatementModel model)
        {
            var conditions = new List<string>();
            var filterUNr = 0;
            var filterOptions = new List<string>();

            if (model.OnlyActive) conditions.Add("(State > " + (int) TransStates.Deleted + ")");
            if (!model.SelectAll)
                conditions.Add("(AccountNrFrom = " + model.SelectedAccount + " OR (AccountNrTo =" +
                               model.SelectedAccount + "))");

            if (!string.IsNullOrWhiteSpace(model.SelectFilter))
            {
                if (Int32.TryParse(model.SelectFilter, out filterUNr)) filterOptions.Add("Parts.UNr = " + filterUNr);
                filterOptions.Add("Parts.UID = '" + model.SelectFilter.Replace("'", "''") + "'");
                conditions.Add("(" + String.Join(" OR ", filterOptions) + ")");
            }

            return LoadTransactions(String.Join(" AND ", conditions));
        }

        protected ObservableCollection<AccountStatementItemModel> LoadTransactions(string filter)
        {
            //load data
            string sqlAction = LogisticsQueries.AccountStatement_Transactions;
            var restrictionMultisite = LanriNorApp.IsMultiSiteMode
                ? string.Format("(AccountsFrom.SiteNr={0} OR AccountsTo.SiteNr={0})", Site.CurrentNr)
                : "";

            // In multi-site mode a site restriction on either account is ANDed on. For example,
            // filter X on site 2 becomes "X AND (AccountsFrom.SiteNr=2 OR AccountsTo.SiteNr=2)".
            // When both parts are empty, no WHERE is written.
            var filterWhole = string.IsNullOrEmpty(filter) ? restrictionMultisite : filter + (restrictionMultisite.Length == 0 ? "" : (" AND " + restrictionMultisite));

            // The AccountStatement_Transactions text is a format string whose {0} slot takes
            // either nothing or the whole WHERE clause.
            WTDataSet accDs = string.IsNullOrEmpty(filterWhole)
                ? WTApplication.WTDP.OpenDataset(string.Format(sqlAction, string.Empty), null)
                : WTApplication.WTDP.OpenDataset(string.Format(sqlAction, "WHERE " + filterWhole), null);
            var list = new ObservableCollection<AccountStatementItemModel>();

            // Each row is mapped to an item by AutoMapper, keeping the query's row order.
            foreach (DataRow a in accDs.GetRows())
            {
                list.Add(Mapper.Map<DataRow, AccountStatementItemModel>(a));
            }

            return list;
        }

        #endregion

        /// <summary>
        /// Finds the part by model.UNr and takes MID from its most recent action at
        /// model.AddressNr, ordered by DateStart descending. When the part or any such action is
        /// missing, MID is left unchanged.
        /// </summary>
        public void UpdateMID(ActionModel model)
        {
            ActionPart ap = new ActionPart(WTApplication.WTDP, 0, 0);
            ap.UNr = model.UNr;
            if (!ap.LoadByUNr()) return;

            string midQuery = "SELECT MID FROM Actions WHERE Actions.PartID=" + ap.ID + " AND Actions.AddressNr=" +
                         model.AddressNr + " ORDER BY Actions.DateStart DESC;";
            DataTable dtDataFound = WTApplication.WTDP.OpenDataTable(midQuery);
            if (dtDataFound.Rows.Count == 0) return;

            model.MID = WTDataProvider.GetFieldValue<String>(dtDataFound.Rows[0], "MID");
        }

        #region Action

        /// <summary>
        /// Loads the active action into the model; returns the given model unchanged if no action is active
        /// </summary>
        /// <returns></returns>
        public ActionModel LoadAction(ActionModel model)
        {
            // Checked before a null model is replaced, so with no active action a null model comes
            // back as null.
            if (GetActiveAction() == null) return model;
            if (model == null) model = new ActionModel();

            WTDataProvider da = WTApplication.WTDP;
            Action action = new Action(da, GetActiveAction().Value);
            action.FillData();

            // The commission is loaded only to read its caption.
            Commission commission = null;
            if (action.CommissionNr != null)
            {
                commission = new Commission();
                commission.FillData(action.CommissionNr.Value);
                model.CommissionCaption = commission.Caption;
            }

            Mapper.Map(action, model);

            // The role-action account matching this action's type and both account numbers
            // supplies the caption color (an OLE color) and text. With no match, neither value is
            // set here.
            WTRoleActionAccounts wtRAA = new WTRoleActionAccounts();
            wtRAA.ConditionAdd("ActionTypeNr=" + (int) action.ActionType);
            wtRAA.ConditionAdd("AccountNrTo=" + action.AccountNrTo);
            wtRAA.ConditionAdd("AccountNrFrom=" + action.AccountNrFrom);
            if (wtRAA.Allows())
            {
                model.CaptionColor = System.Drawing.ColorTranslator.FromOle(wtRAA.GetFirstItem().ActionTypeColor);
                model.CaptionText = wtRAA.GetFirstItem().CurrentRoleActionAccount.Caption;
            }

            // The address choice list is rebuilt from the first two columns of the Addresses
            // query, id then caption.
            WTDataSet addressesDs = WTApplication.WTDP.OpenDataset(LogisticsQueries.Addresses, null);
            model.Addresses.Clear();
            foreach (DataRow dataRow in addressesDs.GetRows())
            {
                model.Addresses.Add(new SelectListItem()
                {
                    Id = Int32.Parse(dataRow[0].ToString()),
                    Text = dataRow[1].ToString()
                });
            }

            // ValueLock starts true and is opened only for a planned PurchaseAdd under a
            // Professional license. Other licenses lock text, MID, address and price. Under
            // Professional, text and price stay editable and purchases lock MID and address except
            // for a planned add, while other action types leave MIDLock and AddressLock as they
            // were.
            model.ValueLock = true;
            if (WTLicense.WTLicenseMode == WTKeyLicense.Professional)
            {
                switch (model.WTActionType)
                {
                    case (int) ActionTypes.PurchaseAdd:
                        if (model.WTActionState == (int) ActionStates.Planned)
                        {
                            model.ValueLock = false;
                            model.MIDLock = false;
                            model.AddressLock = false;
                        }
                        else
                        {
                            model.MIDLock = true;
                            model.AddressLock = true;
                        }
                        break;
                    case (int) ActionTypes.PurchaseRemove:
                        model.MIDLock = true;
                        model.AddressLock = true;
                        break;
                }
                model.TextLock = false;
                model.PriceLock = false;
            }
            else
            {
                model.TextLock = true;
                model.MIDLock = true;
                model.AddressLock = true;
                model.PriceLock = true;
            }

            // Exactly one of the three flags is set when the state is Planned, Active or Done, and
            // any other state hides all three.
            model.PlannedVisibility = (model.WTActionState == (int) ActionStates.Planned);
            model.ActiveVisibility = (model.WTActionState == (int) ActionStates.Active);
            model.DoneVisibility = (model.WTActionState == (int) ActionStates.Done);

            //Visible only for Purchases
            model.CommissionDataVisibility = (model.WTActionType == (int) ActionTypes.PurchaseAdd ||
                                              model.WTActionType == (int) ActionTypes.PurchaseRemove);
            return model;
        }

        /// <summary>
        /// Reloads the active action, overwrites it with the model's values, saves it and notifies
        /// observers by its id. An active action is required, as .Value throws otherwise.
        /// </summary>
        public void UpdateAction(ActionModel model)
        {
            WTDataProvider da = WTApplication.WTDP;
            Action action = new Action(da, GetActiveAction().Value);
            action.FillData();
            Mapper.Map(model, action);
            action.DBUpdate();
            WTEntityChangeObserver.GetInstance()
                .NotifyActionChanged(action, action.NrAsInt, UpdateMode.ById, EntityState.Modified);
        }

        /// <summary>
        /// For a planned PurchaseAdd the debit mirrors the entered value; in every other case Debit
        /// is left untouched.
        /// </summary>
        public void UpdateDebitOnPlannedPurchase(ActionModel model)
        {
            if (model.WTActionType == (int) ActionTypes.PurchaseAdd &&
                model.WTActionState == (int) ActionStates.Planned)
            {
                model.Debit = model.Value;
            }
        }

        #endregion
    }
}
