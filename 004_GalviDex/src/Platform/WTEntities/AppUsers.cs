/*
 * Lists of users, roles and rights, together with the link tables that join them. AppUserRoleLinks
 * connects users to roles, and AppRoleRightLinks connects roles to rights. Each list supplies its
 * SELECT through GetQuery. The foreign lists use ParentId as the user or role whose links they
 * show. DBAdd, DBRemove and DBRemoveAll change the in-memory list and the link table one right
 * after the other.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// This class implements a list of all application users
    /// </summary>
    [ComVisible(false)]
    public class AppUsers : EntitiesList<AppUser>
    {
        public AppUsers(WTDataProvider wtdp) : base(wtdp) { }

        protected override string GetQuery()
        {
            // Selects PHash together with the id and name, sorted alphabetically by name.
            return $"SELECT AppUserId, Name, PHash FROM AppUsers ORDER BY Name";
        }
    }


    /// <summary>
    /// This class implements a list of roles of the given object or of all
    /// </summary>
    [ComVisible(false)]
    public class AppRoles : ForeignEntitiesList<AppUserRole>
    {
        /// <summary>
        /// Parent 0 is used when the list shows all roles rather than the roles of one object. A
        /// call with only a provider resolves to this constructor.
        /// </summary>
        public AppRoles(WTDataProvider wtdp) : base(wtdp, 0) { }

        public AppRoles(WTDataProvider wtdp = null, int pId = 0) : base(wtdp, pId) { }

        protected override string GetQuery()
        {
            return $"SELECT UserRoleId, UserRole FROM AppUserRoles ORDER BY UserRole";
        }

        public void DBAddRightToAll(AppUserRight aur)
        {
            // Links the given right to every role that lacks it. The NOT IN subquery skips roles
            // that are already linked, so repeated calls add no duplicate rows. The right's number
            // is written directly into the SQL text.
            WTDP.ExecuteNonQuery($"INSERT INTO AppRoleRightLinks (UserRoleId, AppRightId) SELECT UserRoleId, {aur.Nr} FROM AppUserRoles Where UserRoleId NOT IN (SELECT DISTINCT UserRoleId FROM AppRoleRightLinks WHERE AppRightId = {aur.Nr})");
        }
    }


    /// <summary>
    /// This class implements a list of roles of one user
    /// </summary>
    [ComVisible(false)]
    public class AppUserRoles : AppRoles
    {
        /// <summary>
        /// ParentId here is the user id.
        /// </summary>
        public AppUserRoles(WTDataProvider wtdp = null, int userId = 0) : base(wtdp, userId) { }

        protected override string GetQuery()
        {
            // Joins from the user through AppUserRoleLinks to the roles and keeps only the role
            // columns.
            return "SELECT AppUserRoles.* FROM AppUsers INNER JOIN (AppUserRoles INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId) ON AppUsers.AppUserId = AppUserRoleLinks.AppUserId WHERE (AppUsers.AppUserId=" + ParentId + ")";
        }

        public override long DBAdd(AppUserRole role)
        {
            // The role enters the list before the link insert runs, so if the insert throws, the
            // list already holds the role.
            Add(role);
            WTDP.ExecuteNonQuery("INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (@AppUserId, @UserRoleId);",
                                             new string[] { "@AppUserId", "@UserRoleId" },
                                             new object[] { ParentId, role.Nr });

            // Returns 0 in every case, because only a link row is inserted and no new key is
            // produced.
            return 0;
        }

        public override void DBRemove(AppUserRole role)
        {
            // Deletes only the link row; the role itself stays in AppUserRoles.
            WTDP.ExecuteNonQuery("DELETE FROM AppUserRoleLinks WHERE AppUserId=@AppUserId AND UserRoleId=@UserRoleId;",
                                             new string[] { "@AppUserId", "@UserRoleId" },
                                             new object[] { ParentId, role.Nr });
            Remove(role);
        }

        public override void DBRemoveAll()
        {
            // Clears the list, then deletes every link of this user. Roles and the links of other
            // users are untouched.
            Clear();
            WTDP.ExecuteNonQuery("DELETE FROM AppUserRoleLinks WHERE AppUserId=@AppUserId;",
                                             new string[] { "@AppUserId" },
                                             new object[] { ParentId });
        }

        public override string ToString()
        {
            // Aggregate throws on an empty sequence, so the Count check returns "" first. Roles
            // "B" and "A" give "A, B".
            if (Count > 0) return this.OrderBy(role => role.UserRole).Select(role => role.UserRole).Aggregate((current, next) => current + ", " + next);
            else return "";
        }
    }


    /// <summary>
    /// This class implements a list of users of one role
    /// </summary>
    [ComVisible(false)]
    public class AppUserRoleUsers : ForeignEntitiesList<AppUser>
    {
        public AppUserRoleUsers(WTDataProvider wtdp) : base(wtdp, 0) { }

        public AppUserRoleUsers(WTDataProvider wtdp = null, int pId = 0) : base(wtdp, pId) { }

        protected override string GetQuery()
        {
            // ParentId here is the role id. Only users linked to that role are returned, sorted by
            // name.
            return "SELECT AppUsers.AppUserId, AppUsers.Name, AppUsers.PHash FROM AppUsers INNER JOIN AppUserRoleLinks ON AppUsers.AppUserId = AppUserRoleLinks.AppUserId WHERE AppUserRoleLinks.UserRoleId = " + ParentId + " ORDER BY [Name]";
        }

        public override long DBAdd(AppUser user)
        {
            Add(user);
            // Parameters are given user first and role second, matching the column list of the
            // insert; this mirrors AppUserRoles.DBAdd.
            WTDP.ExecuteNonQuery("INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (@AppUserId, @UserRoleId);",
                                             new string[] { "@AppUserId", "@UserRoleId" },
                                             new object[] { user.Nr, ParentId });

            return 0;
        }

        public override void DBRemove(AppUser user)
        {
            WTDP.ExecuteNonQuery("DELETE FROM AppUserRoleLinks WHERE AppUserId=@AppUserId AND UserRoleId=@UserRoleId;",
                                             new string[] { "@AppUserId", "@UserRoleId" },
                                             new object[] { user.Nr, ParentId });
            Remove(user);
        }
    }


    /// <summary>
    /// This class implements a list of users which are not assigned to one role
    /// </summary>
    [ComVisible(false)]
    public class AppUserRoleNILUsers : ForeignEntitiesList<AppUser>
    {
        public AppUserRoleNILUsers(WTDataProvider wtdp) : base(wtdp, 0) { }

        public AppUserRoleNILUsers(WTDataProvider wtdp = null, int pId = 0) : base(wtdp, pId) { }
        protected override string GetQuery()
        {
            // Complement of AppUserRoleUsers: it returns users with no link to the role ParentId.
            return "SELECT AppUserId, Name, PHash FROM AppUsers WHERE AppUsers.AppUserId NOT IN (SELECT AppUserRoleLinks.AppUserId FROM AppUserRoleLinks WHERE UserRoleId = " + ParentId + ") ORDER BY [Name]";
        }
    }


    /// <summary>
    /// This class implements a list of users of a role
    /// </summary>
    [ComVisible(false)]
    public class AppRoleUsers : ForeignEntitiesList<AppUserRole>
    {
        /// <summary>
        /// The long role id is narrowed with Convert.ToInt32, which throws OverflowException for
        /// values above int.MaxValue.
        /// </summary>
        public AppRoleUsers(WTDataProvider wtdp = null, long roleId = 0) : base(wtdp, Convert.ToInt32(roleId)) { }

        public override void DBRemoveAll()
        {
            Clear();
            // Removes all user links of the role in one statement, after the list is cleared.
            WTDP.ExecuteNonQuery("DELETE FROM AppUserRoleLinks WHERE UserRoleId=@UserRoleId;",
                                             new string[] { "@UserRoleId" },
                                             new object[] { ParentId });
        }
    }


    /// <summary>
    /// This class implements a list of rights of one role
    /// </summary>
    [ComVisible(false)]
    public class AppUserRights : ForeignEntitiesList<AppUserRight>
    {
        public AppUserRights(WTDataProvider wtdp = null, int roleId = 0) : base(wtdp, roleId)
        { }

        protected override string GetQuery()
        {
            // ParentId is the role id. Returns the full rights rows linked to that role through
            // AppRoleRightLinks.
            return "SELECT AppUserRights.* FROM AppUserRoles INNER JOIN (AppUserRights INNER JOIN AppRoleRightLinks ON AppUserRights.AppRightId = AppRoleRightLinks.AppRightId) ON AppUserRoles.UserRoleId = AppRoleRightLinks.UserRoleId WHERE (AppUserRoles.UserRoleId=" + ParentId + ");";
        }

        public override long DBAdd(AppUserRight right)
        {
            Add(right);
            WTDP.ExecuteNonQuery("INSERT INTO AppRoleRightLinks (UserRoleId, AppRightId) VALUES (@UserRoleId, @AppRightId);",
                                             new string[] { "@UserRoleId", "@AppRightId" },
                                             new object[] { ParentId, right.Nr });

            // As in the other link lists, 0 is returned because no entity row is created.
            return 0;
        }

        public override void DBRemove(AppUserRight right)
        {
            WTDP.ExecuteNonQuery("DELETE FROM AppRoleRightLinks WHERE UserRoleId=@UserRoleId AND AppRightId=@AppRightId;",
                                             new string[] { "@UserRoleId", "@AppRightId" },
                                             new object[] { ParentId, right.Nr });
            Remove(right);
        }

        public override void DBRemoveAll()
        {
            Clear();
            WTDP.ExecuteNonQuery("DELETE FROM AppRoleRightLinks WHERE UserRoleId=@UserRoleId;",
                                             new string[] { "@UserRoleId" },
                                             new object[] { ParentId });
        }

        public bool Exist(AppUserRight right)
        {
            // Asks the database rather than the loaded list, so the result does not depend on what
            // was loaded into this list.
            var dt = WTDP.OpenDataTable("SELECT AppRightId FROM AppRoleRightLinks WHERE UserRoleId=@UserRoleId AND AppRightId=@AppRightId;",
                                        new string[] { "@UserRoleId", "@AppRightId" },
                                        new object[] { ParentId, right.Nr });
            return dt.Rows.Count > 0;
        }
    }
}
