/*
 * The lowest level of the classification tree, stored in the Classes table and linked to its
 * ClassGroups2 parent by ClassGroup2Nr. ParentId and FKColumnName expose that link under the
 * generic names ClassBase defines, and Rem exposes Comment, so shared code can treat all three
 * levels alike. Inserting without a parent attaches the class to the first ClassGroups2 row, and a
 * class counts as referenced while any Parts row points to it through UClass.
 */
using System;
using System.Data;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("Classes", KeyName = "Nr")]
    public class Class : ClassBase
    {
        // map to private fields is required for data binding
        private string _Comment;
        private long _ClassGroup2Nr;

        [DBFieldString]
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        /// <summary>
        /// Gets/ sets rem. Rem is alias for Comment (in order to generalize).
        /// </summary>
        public override string Rem
        {
            get
            {
                return Comment;
            }
            set
            {
                Comment = value;
            }
        }

        /// <summary>
        /// Static so a parent list can be loaded without an instance; GetPossibleParents forwards
        /// here with the entity's own provider.
        /// </summary>
        public static DataTable PossibleParents(WTDataProvider wtdp)
        {
            return wtdp.OpenDataset("SELECT Nr, Name FROM ClassGroups2 ORDER BY Name;").GetDefaultTable();
        }

        public override DataTable GetPossibleParents()
        {
            return PossibleParents(WTDP);
        }

        public override string FKColumnName
        {
            get
            {
                return "ClassGroup2Nr";
            }
        }

        /// <summary>
        /// Converts between the long column and the int ParentId; Convert.ToInt32 throws
        /// OverflowException if the stored number does not fit in an int.
        /// </summary>
        public override int ParentId
        {
            get
            {
                return Convert.ToInt32(ClassGroup2Nr);
            }
            set
            {
                ClassGroup2Nr = Convert.ToInt64(value);
            }
        }

        [DBFieldLong]
        public long ClassGroup2Nr
        {
            get { return _ClassGroup2Nr; }
            set { _ClassGroup2Nr = value; }
        }

        public Class()
        {
        }

        public Class(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        {
        }

        public override long DBInsert()
        {
            // A missing parent (0) is replaced by ClassGroup2.GetFirst; if ClassGroups2 is empty
            // that still returns 0, so the row is inserted with 0.
            if (0 == ClassGroup2Nr)
                ClassGroup2Nr = ClassGroup2.GetFirst(WTDP);

            return base.DBInsert();
        }

        public override string ToString()
        {
            return String.Format("Class instance: Nr={0}, Name='{1}', Comment='{2}', ClassGroup2Nr={3};", Nr, Name, Comment, ClassGroup2Nr);
        }

        public override bool IsReferenced()
        {
            // Referenced as soon as at least one part uses this class number in UClass.
            using (WTDataSet DS = WTDP.OpenDataset(String.Format("SELECT UClass FROM Parts WHERE UClass={0}", Nr)))
            {
                return !DS.IsEmpty();
            }
        }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            // Own fields are read first, then the base reads Name, so one row fills the whole
            // object.
            Comment = WTDataProvider.GetFieldValueAsString(dr, "Comment");
            ClassGroup2Nr = WTDataProvider.GetFieldValueAsLong(dr, "ClassGroup2Nr");

            base.FillDataFromWTDataSet(dr);
        }

    }

}
