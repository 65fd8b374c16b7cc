/*
 * Extends GroupBase with an owner description and the Active and UpperGroup flags, which can be
 * filled either from a data row or from a Group object. Both fill methods let the base class fill
 * its own fields first and then set these three values.
 */
using System.Data;

using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class ListableGroup : GroupBase
    {

        #region Fields

        private string _OwnerDescription;
        private bool _Active, _UpperGroup;

        #endregion

        #region Properties

        public string OwnerDescription
        {
            get { return _OwnerDescription; }
            set { _OwnerDescription = value; }
        }

        [DBFieldBool]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        [DBFieldBool]
        public bool UpperGroup
        {
            get { return _UpperGroup; }
            set { _UpperGroup = value; }
        }

        #endregion

        #region Constructors

        public ListableGroup()
            : base()
        {
        }

        public ListableGroup(WTDataProvider _wtdp, int id) : base(_wtdp, id)
        {
        }

        #endregion

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);
            // Values are read by column name, so the row is expected to carry Active, UpperGroup
            // and OwnerDescription besides the base columns.
            Active = WTDataProvider.GetFieldValueAsBool(dr, "Active");
            UpperGroup = WTDataProvider.GetFieldValueAsBool(dr, "UpperGroup");
            OwnerDescription = WTDataProvider.GetFieldValueAsString(dr, "OwnerDescription");
        }

        public override void FillDataFromGroup(Group group)
        {
            base.FillDataFromGroup(group);
            Active = group.Active;
            UpperGroup = group.UpperGroup;
            // The description is taken from the group's owner, so group.owner must not be null or
            // a NullReferenceException is thrown.
            OwnerDescription = group.owner.Description;
        }

    }

}
