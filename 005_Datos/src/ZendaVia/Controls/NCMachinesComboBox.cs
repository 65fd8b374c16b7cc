using Datos.WTNT.Controls;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
    /// <summary>
    /// Only machines reachable through at least one role of the current user.
    /// </summary>
    public class NCMachinesComboBox : CriterionComboBox
    {

        // Joined with AppUserRoleLinks, so only the role links of the user are taken into account
        const string NCMachineQuery = "SELECT NCMachines.Nr, NCMachines.Name & ' - ' & NCMachines.Descript AS MachineName FROM NCMachines INNER JOIN [SELECT NCRoleMachines.NCMachineNr FROM (AppUserRoles INNER JOIN NCRoleMachines ON AppUserRoles.UserRoleId = NCRoleMachines.UserRoleId) INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={0})) GROUP BY NCRoleMachines.NCMachineNr]. AS AppUserMachines ON NCMachines.Nr = AppUserMachines.NCMachineNr;";

        public NCMachinesComboBox() : base()
        {

            //Nothing special

        }

        public override void LoadData(WTDataProvider wtdp)
        {

            DisplayMember = "MachineName";
            // GROUP BY in the subquery yields each machine once, even when several roles grant it.
            ValueMember = "Nr";
            // appUserId added to query so all role links of the user are used
            DataSource = wtdp.OpenDataTable(string.Format(NCMachineQuery,ZendaViaApplication.appUser.AppUserId));
            AppUserSelectionOperationsEnabled = true;

        }
    } // End of class NCMachinesComboBox
}
