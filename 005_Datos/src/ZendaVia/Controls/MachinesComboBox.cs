/*
 * Fills a combo box with machine names and Nr values when LoadData is called, taking its SQL from
 * the virtual MachinesQuery property. Two subclasses override only that property to drop machines
 * flagged DisableTools or DisableToolLists, and they inherit the display, value and loading
 * settings unchanged.
 */
using Datos.WTNT.Controls;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
    public class MachinesComboBox : CriterionComboBox
    {
        public MachinesComboBox() : base()
        {

            //Nothing special

        }

        /// <summary>
        /// LoadData reads the SQL through this property, so overriding it is enough to change which
        /// machines appear.
        /// </summary>
        protected virtual string MachinesQuery
        {
            get
            {
                return "SELECT Nr, Name FROM Machines ORDER BY Name;";

            }
        }

        public override void LoadData(WTDataProvider wtdp)
        {

            DisplayMember = "Name";
            ValueMember = "Nr";
            DataSource = wtdp.OpenDataTable(MachinesQuery);
            AppUserSelectionOperationsEnabled = true;

        }
    }

    /// <summary>
    /// MachinesComboBox, containing all Machine names, but excluding the DisableTools=true ones.
    /// </summary>
    public class ToolsMachinesComboBox : MachinesComboBox
    {
        public ToolsMachinesComboBox() : base()
        {

        }

        /// <summary>
        /// Leaves out machines flagged DisableTools.
        /// </summary>
        protected override string MachinesQuery
        {
            get
            {
                return "SELECT Nr, Name FROM Machines WHERE NOT DisableTools ORDER BY Name;";
            }
        }

    } // End of class ToolsMachinesComboBox

    public class ToolListsMachinesComboBox : MachinesComboBox
    {
        public ToolListsMachinesComboBox() : base()
        {

        }

        /// <summary>
        /// Leaves out machines flagged DisableToolLists.
        /// </summary>
        protected override string MachinesQuery
        {
            get
            {
                return "SELECT Nr, Name FROM Machines WHERE NOT DisableToolLists ORDER BY Name;";
            }
        }

    } // End of class ToolListsMachinesComboBox
}
