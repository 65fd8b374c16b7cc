/*
 * Two combo boxes load lookup lists when LoadData is called. One shows RCStates names with ID as
 * value through an overridable query; the other shows NCFolderStati descriptions with Nr as value.
 */
using Datos.WTNT.Controls;
using Datos.WTNT.Controls.Grids;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
    public class StatesComboBox : CriterionComboBox
    {
        public StatesComboBox() : base()
        {

            //Nothing special

        }

        /// <summary>
        /// Virtual so a subclass can replace the query, since LoadData always reads it through this
        /// property; rows come in ID order.
        /// </summary>
        protected virtual string RCStatesQuery
        {
            get
            {
                return "SELECT ID, Name FROM RCStates ORDER BY ID;";

            }
        }

        public override void LoadData(WTDataProvider wtdp)
        {

            DisplayMember = "Name";
            ValueMember = "ID";
            DataSource = wtdp.OpenDataTable(RCStatesQuery);
            AppUserSelectionOperationsEnabled = true;

        }
    }

    public class NCFolderStatesComboBox : CriterionComboBox
    {
        /// <summary>
        /// Ordered by Pos rather than by the displayed text.
        /// </summary>
        const string NCFolderStatesQuery = "SELECT Nr, Descript FROM NCFolderStati ORDER BY Pos;";

        public NCFolderStatesComboBox() : base()
        {

            //Nothing special

        }

        public override void LoadData(WTDataProvider wtdp)
        {

            DisplayMember = "Descript";
            ValueMember = "Nr";
            DataSource = wtdp.OpenDataTable(NCFolderStatesQuery);
            AppUserSelectionOperationsEnabled = true;

        }
    }
}
