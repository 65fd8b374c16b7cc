/*
 * Verbs a given user may perform on a given NC object type. A verb qualifies when it is linked to
 * the object type through NCObjectTypeVerbs and that link is granted, in NCRoleObjectTypeVerbs, to
 * a role the user holds in AppUserRoleLinks. The constructor stores the user id as ParentId and
 * the object type id as ParentId2; both are cast to int, which drops high bits in an unchecked
 * context.
 */
using System;

namespace Datos.ZendaVia.WTEntities
{
    public class NCObjectVerbsByUserIdAndObjectType : Foreign2XEntitiesList<NCObjectVerb>
	{
        public NCObjectVerbsByUserIdAndObjectType(Datos.WTNT.Util.WTDataProvider wtdp, long UserId, long ObjectTypeId)
            : base(wtdp, (int)UserId, (int)ObjectTypeId)
        { }

        /// <summary>
        /// Gets the query for the verbs of the object type that the user's roles allow.
        /// </summary>
        /// <returns>The query.</returns>
        protected override string GetQuery()
        {
            WTEntity dbf = GetItemInstance();

            // DISTINCT is needed because a user holding several roles that grant the same verb
            // would otherwise get that verb once per role; {3} is the user id (ParentId) and {4}
            // the object type number (ParentId2).
            return String.Format(
                "SELECT DISTINCT {1}, {0}.{2} FROM "+
                 "(({0} INNER JOIN NCObjectTypeVerbs ON NCObjectVerbs.Nr = NCObjectTypeVerbs.NCObjectVerbNr) " +
                 "INNER JOIN NCRoleObjectTypeVerbs ON NCRoleObjectTypeVerbs.NCObjectTypeVerbNr = NCObjectTypeVerbs.Nr) " +
                 "INNER JOIN AppUserRoleLinks ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypeVerbs.UserRoleId "+
                "WHERE NCObjectTypeNr = {4} AND AppUserRoleLinks.AppUserId = {3} ORDER BY NCObjectVerbs.Nr",
                dbf.TableName, dbf.DBMeta.GetFieldsAsString(), dbf.KeyName, ParentId, ParentId2);
        }
    }
}
