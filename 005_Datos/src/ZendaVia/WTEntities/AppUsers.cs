using System;
using System.Collections.Generic;

using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class AppUsers : EntitiesList<AppUser>
    {
        public AppUsers(WTDataProvider wtdp)
            : base(wtdp)
        {

        }

        protected override string GetQuery()
        {
            return "SELECT AppUserId, Name, Comment, PHash FROM AppUsers ORDER BY Name";
        }
    }

    public class AppRoles : ForeignEntitiesList<AppUserRole>
    {
        public AppRoles(WTDataProvider wtdp) 
            : base(wtdp, 0)
        {
            
        }
        public AppRoles(WTDataProvider wtdp, int pId)
            : base(wtdp, pId) {}

        protected override string GetQuery()
        {
            return "SELECT UserRoleId, UserRole, DisplayName, Description FROM AppUserRoles ORDER BY DisplayName";
        }
    }

    public class AppUserRoleUsers : ForeignEntitiesList<AppUser>
    {
        public AppUserRoleUsers(WTDataProvider wtdp)
            : base(wtdp, 0)
        {
            
        }
        public AppUserRoleUsers(WTDataProvider wtdp, int pId)
            : base(wtdp, pId) { }

        protected override string GetQuery()
        {
            // ParentId is an int concatenated into the query, so only role users of that role id
            // are returned.
            return "SELECT AppUsers.AppUserId, AppUsers.Name, AppUsers.Comment, AppUsers.PHash" +
                   " FROM AppUsers INNER JOIN AppUserRoleLinks" +
                   " ON AppUsers.AppUserId = AppUserRoleLinks.AppUserId" +
                   " WHERE AppUserRoleLinks.UserRoleId = " + this.ParentId + 
                   " ORDER BY [Name]";
        }

        public override void DBAdd(AppUser user)
        {
            // The in-memory list is updated before the insert, so if the insert throws the list
            // holds a user with no link row.
            this.Add(user);
            base.WTDP.ExecuteNonQuery("INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (?, ?);", new string[] { "AppUserId", "UserRoleId" },
                                                                     user.Nr, this.ParentId);
        }

        public override void DBRemove(AppUser user)
        {
            // The link row is deleted before the user leaves the list, so a failed delete leaves
            // both unchanged.
            base.WTDP.ExecuteNonQuery("DELETE * FROM AppUserRoleLinks WHERE AppUserId=? AND UserRoleId=?;", new string[] { "AppUserId", "UserRoleId" },
                                                                                                             user.Nr, this.ParentId);

            this.Remove(user);
        }
    }

    public class AppUserRoleNILUsers : ForeignEntitiesList<AppUser>
    {
        public AppUserRoleNILUsers(WTDataProvider wtdp)
            : base(wtdp, 0)
        {

        }
        public AppUserRoleNILUsers(WTDataProvider wtdp, int pId)
            : base(wtdp, pId) { }

        protected override string GetQuery()
        {
            // Users with no link to this role, ordered by name; the complement of AppUserRoleUsers
            // for the same role id.
            return "SELECT AppUserId, Name, Comment, PHash FROM AppUsers" +
                   " WHERE AppUsers.AppUserId NOT IN (SELECT AppUserRoleLinks.AppUserId FROM AppUserRoleLinks" + 
                                                    " WHERE UserRoleId = " + this.ParentId + ")" +
                   " ORDER BY [Name]";
        }
    }

    public class AppRoleUsers : ForeignEntitiesList<AppUserRole>
    {
        /// <summary>
        /// Convert.ToInt32 throws OverflowException for a role id outside the int range.
        /// </summary>
        public AppRoleUsers(WTDataProvider wtdp, long roleId)
            : base(wtdp, Convert.ToInt32(roleId)) {}

        public override void DBRemoveAll()
        {
            // Only links for this role are deleted; the user rows themselves stay.
            this.Clear();
            base.WTDP.ExecuteNonQuery("DELETE * FROM AppUserRoleLinks WHERE UserRoleId=?;", new string[] { "UserRoleId" }, this.ParentId);
        }
    }

    public class AppUserRights : ForeignEntitiesList<AppUserRight>
    {
        public AppUserRights(WTDataProvider wtdp, int roleId)
            : base(wtdp, roleId)
        {

        }

        protected override string GetQuery()
        {
            // Joins through AppRoleRightLinks so only rights linked to the parent role id are
            // returned.
            return "SELECT AppUserRights.* FROM AppUserRoles INNER JOIN (AppUserRights INNER JOIN AppRoleRightLinks" +
                   " ON AppUserRights.AppRightId = AppRoleRightLinks.AppRightId)" +
                   " ON AppUserRoles.UserRoleId = AppRoleRightLinks.UserRoleId WHERE (AppUserRoles.UserRoleId="+
                   this.ParentId + ");";
        }

        public override void DBAdd(AppUserRight right)
        {
            // The list is updated before the insert, so a failed insert leaves an unlinked right
            // in memory.
            base.Add(right);

            base.WTDP.ExecuteNonQuery("INSERT INTO AppRoleRightLinks (UserRoleId, AppRightId) VALUES (?, ?);", new string[] { "UserRoleId", "AppRightId" },
                                                                       this.ParentId, right.Nr);
        }

        public override void DBRemove(AppUserRight right)
        {
            base.WTDP.ExecuteNonQuery("DELETE * FROM AppRoleRightLinks WHERE UserRoleId=? AND AppRightId=?;", new string[] { "UserRoleId", "AppRightId" },
                                                                                                               this.ParentId, right.Nr);
            base.Remove(right);
        }

        public override void DBRemoveAll()
        {
            // Removes every rights link for this role; the right rows themselves are kept for
            // other roles.
            this.Clear();
            base.WTDP.ExecuteNonQuery("DELETE * FROM AppRoleRightLinks WHERE UserRoleId=?;", new string[] { "UserRoleId" }, this.ParentId);
        }
    }
}
