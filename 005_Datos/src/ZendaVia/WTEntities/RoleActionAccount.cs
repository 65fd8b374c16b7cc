/*
 * Maps the RoleActionAccounts table, which ties an action type and a pair of account numbers to a
 * user role, and decides whether a row may be deleted for a given user. CanBeDeleted first checks
 * the Actions table for actions with the same type and accounts, then counts matching rows that
 * belong to the user's roles. NewDefaultCaption proposes a caption the same way Account does, but
 * against this table. The list class loads rows with an optional SQL suffix.
 */
using System;
using System.Linq;
using System.Data;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable(TableName = "RoleActionAccounts", KeyName = "Nr")]
    public class RoleActionAccount : WTEntity
    {
        #region Fields

        private WTLanguage wtl;

        #endregion Fields

        #region Constructor

        public RoleActionAccount() { }

        public RoleActionAccount(WTDataProvider wtdp)
            : base(wtdp)
        { }

        #endregion Constructor

        #region DB Fields

        [DBFieldInt]
        public int ActionTypeNr { get; set; }

        [DBFieldInt]
        public int UserRoleId { get; set; }

        [DBFieldInt]
        public int AccountNrTo { get; set; }

        [DBFieldInt]
        public int AccountNrFrom { get; set; }

        [DBFieldString]
        public string Caption { get; set; }

        #endregion DB Fields

        #region Object Fields

        public Account _FromAccount;

        #endregion Object Fields

        #region Object Properties

        public Account FromAccount
        {
            get
            {
                // Built once with Nr set to AccountNrFrom, so a later change to AccountNrFrom does
                // not replace it. The FillData call below reloads it on every read.
                if (_FromAccount == null)
                {
                    _FromAccount = new Account(WTDP);
                    _FromAccount.Nr = AccountNrFrom;
                }
                if (_FromAccount != null)
                    _FromAccount.FillData(false);

                return _FromAccount;
            }
        }

        public bool Loaded;

        #endregion Object Properties

        #region Object Methods

        public bool CanBeDeleted(AppUser appUser)
        {
            // Looks for actions with exactly this type, target and source. If none exist, deletion
            // is allowed without checking roles.
            using (var dt = WTDP.OpenDataTable(string.Format("SELECT Actions.Nr FROM Actions WHERE (ActionTypeNr={0}) AND (AccountNrTo={1}) AND (AccountNrFrom={2})",
                                                              this.ActionTypeNr, this.AccountNrTo, this.AccountNrFrom)))
            {
                if (dt.Rows.Count > 0)
                {
                    // Builds one condition per role of the user, joined with OR: roles 2 and 5
                    // give (UserRoleId=2) OR (UserRoleId=5).
                    var roleTerms = appUser.AppUserRoles.Select(role => string.Format("(UserRoleId={0})", role.UserRoleId));
                    //Kann AppUserRole gelöscht werden, wenn nur diese Rolle gewährleistet, dass ein Action gelöscht werden kann?
                    using (var dt2 = WTDP.OpenDataTable(string.Format("SELECT RoleActionAccounts.Nr FROM RoleActionAccounts WHERE (ActionTypeNr={0}) AND (AccountNrTo={1}) AND (AccountNrFrom={2}) AND ({3})",
                                                              this.ActionTypeNr, this.AccountNrTo, this.AccountNrFrom, string.Join(" OR ", roleTerms.ToArray()))))
                    {
                        // Deletion is refused only when exactly one of the user's roles has a
                        // matching row. Zero matching rows, or two or more, allow it.
                        return dt2.Rows.Count != 1;
                    }
                }
                else
                {
                    return true;
                }
            }
        }

        public string NewDefaultCaption()
        {
            wtl = WTApplication.WTLang;
            string ret = wtl.GetMsg(187); //Standard
            DataTable dt;
            try
            {
                // Uses the same steps as Account.NewDefaultCaption on this table. No match returns
                // the plain message, an exact match adds 01, and a numeric two-character tail is
                // incremented. Otherwise MAX(Nr)+1 is appended.
                dt = WTDP.OpenDataTable("SELECT Nr, Caption FROM RoleActionAccounts WHERE Caption LIKE '" + (ret ?? "").Replace("'", "''") + "%' ORDER BY Caption");
                if (dt.Rows.Count == 0)
                    return ret;
                string lastEntry = dt.Rows[dt.Rows.Count - 1].Field<string>("Caption");
                if (lastEntry == ret)
                    return ret + " 01";

                int counter;
                if (Int32.TryParse(lastEntry.Length >= 2 ? lastEntry.Substring(lastEntry.Length - 2) : "", out counter))
                {
                    return ret + " " + (counter + 1).ToString("00");
                }
                else
                {
                    return ret + " " + (WTDP.OpenDataTable("SELECT MAX(Nr) AS MaxNr FROM RoleActionAccounts").Rows[0].Field<int>("MaxNr") + 1);
                }                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void FillData(bool beQuiet)
        {
            base.FillData(beQuiet);
            // Loaded is set only after base.FillData returns.
            this.Loaded = true;
        }

        #endregion Object Methods
    }

    public class RoleActionAccountList : EntitiesList<RoleActionAccount>
    {
        public string Filter;

        public RoleActionAccountList(WTDataProvider wtdp)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            // Filter is appended unchanged, so it needs a leading space, as in WHERE UserRoleId=3
            // preceded by a blank. Unlike the other lists, this class has no Loaded flag.
            return "SELECT * FROM RoleActionAccounts" + (Filter ?? "");
        }
    }
}
