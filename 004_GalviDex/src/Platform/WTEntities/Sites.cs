using System.Data;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// This class implements a list of sites, which are assigned to a role
    /// </summary>
    [ComVisible(false)]
    public class RoleSites : WTDataBoundList<Site>
    {
        /// <summary>
        /// The base list has no ParentId, so the role id is kept here and used by the query and
        /// every link statement.
        /// </summary>
        protected internal int RoleID;

        public RoleSites(WTDataProvider wtdp = null, int roleId = 0) : base(wtdp)
        {
            RoleID = roleId;
        }

        protected override string GetQuery()
        {
            return "SELECT Sites.* FROM Sites INNER JOIN SiteUserRoleLinks AS L ON Sites.Nr = L.SiteNr WHERE UserRoleId=" + RoleID + ";";
       }

        /// <summary>
        /// Same order as the other link lists: the list first, then the insert.
        /// </summary>
        public override void DBAdd(Site site)
        {
            Add(site);
            WTDP.ExecuteNonQuery("INSERT INTO SiteUserRoleLinks (UserRoleId, SiteNr) VALUES (@UserRoleId, @SiteNr);",
                                             new string[] { "@UserRoleId", "@SiteNr" },
                                             new object[] { RoleID, site.Nr });
        }

        public override void DBRemove(Site site)
        {
            WTDP.ExecuteNonQuery("DELETE FROM SiteUserRoleLinks WHERE UserRoleId=@UserRoleId AND SiteNr=@SiteNr;",
                                             new string[] { "@UserRoleId", "@SiteNr" },
                                             new object[] { RoleID, site.Nr });
            Remove(site);
        }

        /// <summary>
        /// Removes all site links of this role.
        /// </summary>
        public override void DBRemoveAll()
        {
            Clear();
            WTDP.ExecuteNonQuery("DELETE FROM SiteUserRoleLinks WHERE UserRoleId=@UserRoleId;",
                                             new string[] { "@UserRoleId" },
                                             new object[] { RoleID });
        }
    }


    /// <summary>
    /// This class implements a list of roles which are NOT associated with a site
    /// </summary>
    [ComVisible(false)]
    public class NoSiteRoles : ForeignEntitiesList<AppUserRole>
    {
        /// <summary>
        /// On this class, add and remove only change the in-memory list and write no link rows.
        /// DBAdd returns 1. SiteRoles writes the links and then calls these.
        /// </summary>
        public NoSiteRoles(WTDataProvider wtdp = null, int siteNr = 0) : base(wtdp, siteNr)
        {
            ParentId = siteNr;
        }

        protected int SiteNr => ParentId;

        protected override string GetQuery()
        {
            // The SiteNr filter has to stay inside the joined subquery. In the outer WHERE, the
            // LEFT JOIN would act as an inner join and the IS NULL test would find nothing.
            return "SELECT R.UserRoleId, R.UserRole FROM AppUserRoles AS R LEFT JOIN (SELECT * FROM SiteUserRoleLinks WHERE SiteNr=" + SiteNr + ") AS L ON R.UserRoleId=L.UserRoleId WHERE SiteNr IS NULL";
        }

        /// <summary>
        /// The query names the role's key and name only; its other fields keep their defaults.
        /// </summary>
        protected override void LoadDataRow(DataRow dr, WTDataBound entity)
        {
            var role = (AppUserRole)entity;
            role.Nr = WTDataProvider.GetFieldValueAsInt(dr, "UserRoleId");
            role.UserRole = WTDataProvider.GetFieldValueAsString(dr, "UserRole");
            role.Changed = false;
        }

        public override void DBAdd(AppUserRole role)
        {
            Add(role);

        }

        public override void DBRemove(AppUserRole role)
        {
            Remove(role);
        }

        public override void DBRemoveAll()
        {
            Clear();
        }
    }


    /// <summary>
    /// This class implements a list of roles which ARE associated with a site
    /// </summary>
    [ComVisible(false)]
    public class SiteRoles : NoSiteRoles
    {
        public SiteRoles(WTDataProvider wtdp = null, int siteNr = 0) : base(wtdp, siteNr)
        {
            ParentId = siteNr;
        }

        protected override string GetQuery()
        {
            return "SELECT R.UserRoleId, R.UserRole FROM AppUserRoles AS R INNER JOIN SiteUserRoleLinks AS L ON R.UserRoleId = L.UserRoleId WHERE SiteNr=" + SiteNr + ";";
        }

        /// <summary>
        /// The link row is inserted before base.DBAdd adds the role to the list, so the list
        /// changes only after a successful insert.
        /// </summary>
        public override void DBAdd(AppUserRole role)
        {
            WTDP.ExecuteNonQuery("INSERT INTO SiteUserRoleLinks (UserRoleId, SiteNr) VALUES (@UserRoleId, @SiteNr);",
                                             new string[] { "@UserRoleId", "@SiteNr" },
                                             new object[] { role.UserRoleId, SiteNr });
            base.DBAdd(role);
        }

        public override void DBRemove(AppUserRole role)
        {
            WTDP.ExecuteNonQuery("DELETE FROM SiteUserRoleLinks WHERE UserRoleId=@UserRoleId AND SiteNr=@SiteNr;",
                                             new string[] { "@UserRoleId", "@SiteNr" },
                                             new object[] { role.UserRoleId, SiteNr });
            base.DBRemove(role);
        }

        /// <summary>
        /// Deletes the links of every role to this site, not just the loaded ones.
        /// </summary>
        public override void DBRemoveAll()
        {
            WTDP.ExecuteNonQuery("DELETE FROM SiteUserRoleLinks WHERE SiteNr=@SiteNr;",
                                             new string[] { "@SiteNr" },
                                             new object[] { SiteNr });
            base.DBRemoveAll();
        }
    }
}
