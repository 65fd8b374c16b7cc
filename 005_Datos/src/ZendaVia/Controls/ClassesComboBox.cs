/*
 * Two combo boxes fill their lists from the database when LoadData is called with a provider: one
 * lists classes by name with Nr as value, the other lists owners with OwnerNr as value.
 */
using Datos.WTNT.Controls;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.Controls
{
    public class ClassesComboBox : CriterionComboBox
    {
        const string ClassesQuery = "SELECT Nr, Name FROM Classes ORDER BY Name;";

        public ClassesComboBox() : base()
        {

            //Nothing special

        }

        public override void LoadData(WTDataProvider wtdp)
        {

            DisplayMember = "Name";
            ValueMember = "Nr";
            DataSource = wtdp.OpenDataTable(ClassesQuery);
            AppUserSelectionOperationsEnabled = true;

        }
    }

    public class CatalogsComboBox : CriterionComboBox
    {
        /// <summary>
        /// The owner with Nr 0 gets a leading space in its name, and the ORDER BY uses the same
        /// expression, so that entry sorts ahead of names that start with letters or digits.
        /// </summary>
        const string CatalogsQuery = "SELECT Owner.Nr AS OwnerNr, IIf([Owner]![Nr]=0,\" \" & [OName],[OName]) AS Name FROM Owner ORDER BY IIf([Owner]![Nr]=0,\" \" & [OName],[OName]);";

        public CatalogsComboBox() : base()
        {

            //Nothing special

        }

        public override void LoadData(WTDataProvider wtdp)
        {

            DisplayMember = "Name";
            ValueMember = "OwnerNr";
            // Unlike ClassesComboBox, this does not set AppUserSelectionOperationsEnabled.
            DataSource = wtdp.OpenDataTable(CatalogsQuery);
            
        }
    }

}
