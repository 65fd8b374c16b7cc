using System;
using System.Data.OleDb;
using System.Data;

using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("AppUserRoles", KeyName = "UserRoleId")]
    public class AppUserRole : WTEntity
    {
        [DBFieldInt(Autonumber = true)]
        public int UserRoleId
        {
            get
            {
                return this.NrAsInt;
            }

            set
            {
                this.NrAsInt = value;
            }
        }

        [DBFieldString(Copyable = false)]
        public string UserRole { get; set; }
        [DBFieldString]
        public string DisplayName { get; set; }
        [DBFieldString]
        public string Description { get; set; }

        private AppUserRights appUserRights;
        public AppUserRights AppUserRights
        {
            get
            {
                // The cached list is rebuilt whenever the role id differs from the id it was
                // loaded for, so a role whose key changes after first access never returns another
                // role's rights.
                if (appUserRights == null || appUserRights.ParentId != this.UserRoleId)
                {
                    appUserRights = new AppUserRights(WTDP, 0);
                    appUserRights.Load(this.UserRoleId);
                }

                return appUserRights;
            }
        }

        public AppUserRole() : base() {}
        public AppUserRole(WTDataProvider wtdp, int nr):base(wtdp, nr) {}

        protected override void AssignValuesToCommandParameters(OleDbCommand cmd)
        {
            cmd.Parameters["UserRole"].Value = this.UserRole;
            cmd.Parameters["DisplayName"].Value = this.DisplayName;
            cmd.Parameters["Description"].Value = this.Description;
        }

        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            this.UserRole = wtds.GetFieldValueAsString("UserRole");
            this.DisplayName = wtds.GetFieldValueAsString("DisplayName");
            this.Description = wtds.GetFieldValueAsString("Description");

            // Filling a role also loads its rights, so every role read from the database carries
            // its rights list.
            this.AppUserRights.Load(this.UserRoleId);
        }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            this.UserRole = WTDataProvider.GetFieldValueAsString(dr, "UserRole");
            this.DisplayName = WTDataProvider.GetFieldValueAsString(dr, "DisplayName");
            this.Description = WTDataProvider.GetFieldValueAsString(dr, "Description");

            this.AppUserRights.Load(this.UserRoleId);
        }

        public static AppUserRole GetRoleByName(WTDataProvider wtdp, string roleName)
        {
            // Single quotes are doubled because the name is concatenated into the SQL literal; a
            // null name is searched as an empty string.
            string safeRoleName = (roleName ?? string.Empty).Replace("'", "''");
            using (WTDataSet ds = wtdp.OpenDataset("SELECT UserRoleId FROM AppUserRoles WHERE UserRole = '" + safeRoleName + "'"))
            {
                // Returns null when no role has this name; callers must check before use.
                if (ds.IsEmpty())
                {
                    return null;
                }
                else
                {
                    AppUserRole role = new AppUserRole(wtdp, ds.GetFieldValueAsInt("UserRoleId"));
                    role.FillData(false);
                    return role;
                }
            }
        }

        public override int DBDelete()
        {
            // Rights links and user links are removed before the role row itself, so no link rows
            // are left pointing at a deleted role id.
            this.AppUserRights.Load(this.UserRoleId);
            this.AppUserRights.DBRemoveAll();

            // Nr is the same key as UserRoleId, so this targets the user links of this role.
            AppRoleUsers appUserRoleUsers = new AppRoleUsers(WTDP, this.Nr);
            appUserRoleUsers.DBRemoveAll();

            return base.DBDelete();
        }
    }
}
