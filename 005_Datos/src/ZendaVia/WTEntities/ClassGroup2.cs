/*
 * Middle level of the classification tree: a ClassGroups2 row whose parent is a ClassGroup1
 * through ClassGroup1Nr, and which owns the Classes in the lowest level. ParentId and FKColumnName
 * expose the parent link generically. The Classes list is created lazily and reloaded whenever it
 * was loaded for another Nr, and IsReferenced uses it to block deleting a group that still has
 * classes. GetFirst supplies the default parent that Class.DBInsert uses.
 */
using System;
using Datos.WTNT.Util;
using System.Data;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("ClassGroups2", KeyName = "Nr")]
    public class ClassGroup2 : ClassBase
    {
        private long _ClassGroup1Nr;
        private ClassesList _Classes;

        public override int ParentId
        {
            get
            {
                // Convert.ToInt32 throws OverflowException if the stored long exceeds the int
                // range.
                return Convert.ToInt32(ClassGroup1Nr);
            }
            set
            {
                ClassGroup1Nr = Convert.ToInt64(value);
            }
        }

        [DBFieldLong]
        public long ClassGroup1Nr
        {
            get { return _ClassGroup1Nr; }
            set { _ClassGroup1Nr = value; }
        }

        public ClassesList Classes
        {
            get
            {
                if (_Classes == null)
                {
                    _Classes = new ClassesList(WTDP, 0);
                }
                // The list starts with parent 0 and is reloaded each time its ParentId differs
                // from this group's Nr, keeping it in step with the entity being shown.
                if (_Classes.ParentId != Nr)
                    _Classes.Load(Convert.ToInt32(Nr));
                return _Classes;
            }
            set
            {
                _Classes = value;
            }
        }

        public override string ToString()
        {
            return String.Format("{0} instance: Nr={1}, Name='{2}', ClassGroup1Nr={3};", this.GetType().Name, Nr, Name, ClassGroup1Nr);
        }

        public static long GetFirst(WTDataProvider wtdp)
        {
            // TOP 1 with no ORDER BY, so which row counts as first is left to the database.
            using (WTDataSet DS = wtdp.OpenDataset("SELECT TOP 1 Nr FROM ClassGroups2;"))
            {
                if (! DS.IsEmpty())
                {
                    return DS.GetFieldValueAsLong("Nr");
                }
            }
            // 0 signals an empty ClassGroups2 table; callers get no exception.
            return 0;
        }

        public override void FillDataFromWTDataSet(System.Data.DataRow dr)
        {
            // The parent key is read before the base fills Name.
            ClassGroup1Nr = WTDataProvider.GetFieldValueAsLong(dr, "ClassGroup1Nr");
            base.FillDataFromWTDataSet(dr);
        }

        public override bool IsReferenced()
        {
            return Classes.Count > 0;
        }

        public override DataTable GetPossibleParents()
        {
            return WTDP.OpenDataset("SELECT Nr, Name FROM ClassGroups1 ORDER BY Name;").GetDefaultTable();
        }

        public override string FKColumnName
        {
            get
            {
                return "ClassGroup1Nr";
            }
        }

        public ClassGroup2()
        {
        }

    }
}
