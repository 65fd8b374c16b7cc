/*
 * Keeps a user's in-memory role list in step with the AppUserRoleLinks table, which pairs
 * AppUserId with UserRoleId; ParentId is the user whose links are read and written.
 */
using System.Data;
using System.Linq;

using Datos.WTNT.Util;

using Datos.ZendaVia.WTEntities;


namespace Datos.ZendaVia.WTEntities
{
    public class AppUserRoles : AppRoles
    {
        public AppUserRoles(WTDataProvider wtdp, int userId)
            : base(wtdp, userId)
        {
        }

        protected override string GetQuery()
        {
            // Returns only the roles linked to ParentId through AppUserRoleLinks.
            return @"SELECT AppUserRoles.* FROM AppUsers INNER JOIN (AppUserRoles INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId) ON AppUsers.AppUserId = AppUserRoleLinks.AppUserId WHERE (AppUsers.AppUserId=" + ParentId + @")";
        }


        public override void DBAdd(AppUserRole role)
        {
            Add(role);

            // The placeholders are positional: ParentId fills the first ?, role.Nr the second, and
            // the string array names them in the same order.
            WTDP.ExecuteNonQuery(@"INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (?, ?);", new string[] { "AppUserId", "UserRoleId" }, ParentId, role.Nr);
        }

        public override void DBRemove(AppUserRole role)
        {
            WTDP.ExecuteNonQuery(@"DELETE * FROM AppUserRoleLinks WHERE AppUserId=? AND UserRoleId=?;", new string[] { "AppUserId", "UserRoleId" }, ParentId, role.Nr);
            Remove(role);
        }

        public override void DBRemoveAll()
        {
            Clear();

            WTDP.ExecuteNonQuery(@"DELETE * FROM AppUserRoleLinks WHERE AppUserId=?;", new string[] { "AppUserId" }, ParentId);
        }

        public override string ToString()
        {
            // Count is checked because Aggregate without a seed throws on an empty sequence; roles
            // "Editor" and "Admin" give "Admin, Editor".
            if (Count > 0)
                return this.OrderBy(role => role.DisplayName).Select(role => role.DisplayName).Aggregate((current, next) => current + ", " + next);
            else
                return "";
        }
    }
}
