/*
 * Lists the NC object types linked to the current application user through role links, showing
 * caption and description with Nr as value. LoadData fills the list and builds a map from each
 * type number to its InternalServerType. ToolListTypeIsSelected reads the selection through that
 * map, so it works only after LoadData has run.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
    public class NCObjectTypesComboBox : CriterionComboBox
    {

        // Joined with AppUserRoleLinks, so only the role links of the user are taken into account
        const string NCObjectTypesQuery = "SELECT NCObjectTypes.Nr AS NCObjectTypesNr, NCObjectTypes.Caption & ' - ' & NCObjectTypes.Descript AS TypeName, InternalServerType FROM NCObjectTypes INNER JOIN [SELECT NCRoleObjectTypes.NCObjectTypeNr FROM (AppUserRoles INNER JOIN NCRoleObjectTypes ON AppUserRoles.UserRoleId = NCRoleObjectTypes.UserRoleId) INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={0})) GROUP BY NCRoleObjectTypes.NCObjectTypeNr]. AS AppUserObjectTypes ON NCObjectTypes.Nr = AppUserObjectTypes.NCObjectTypeNr ORDER BY NCObjectTypes.Caption;";

        /// <summary>
        /// Maps NCObjectTypesNr to InternalServerType, read from the same table the list shows.
        /// </summary>
        Dictionary<int, short> InternalType; 

        public NCObjectTypesComboBox() : base()
        {
            //Nothing special

        }

        public override void LoadData(WTDataProvider wtdp)
        {

            DisplayMember = "TypeName";
            ValueMember = "NCObjectTypesNr";
            // The current user's AppUserId goes into the {0} placeholder, so only types reachable
            // through that user's roles are listed.
            DataSource = wtdp.OpenDataTable(string.Format(NCObjectTypesQuery, ZendaViaApplication.appUser.AppUserId));
            // Field<int> and Field<short> need those column types; a null InternalServerType makes
            // Field<short> throw InvalidCastException.
            InternalType = ((DataSource as DataTable).AsEnumerable()).ToDictionary(row => row.Field<int>("NCObjectTypesNr"), row => row.Field<short>("InternalServerType"));
        }
        public bool ToolListTypeIsSelected {
            get 
            {
                // Throws if nothing is selected or if the selected number is not in the map; it is
                // true only when that type's server type equals WZL.
                return (InternalType[(int)SelectedValue] == (short)WTEntities.INTERNAL_SERVER_TYPE.WZL);
            }
        }
    } // End of class NCObjectTypesComboBox
}
