/*
 * A three-level classification: ClassGroup1 holds ClassGroup2 entries through ClassGroup1Nr, and
 * ClassGroup2 holds Class entries through ClassGroup2Nr. ClassBase gives every level a common
 * face: Name, an int ParentId mapped onto the level's foreign key, FKColumnName naming that
 * column, GetPossibleParents for choosing a parent, and IsReferenced for whether a row has
 * dependants. The two group classes cache their child lists and reload them when the list's
 * ParentId no longer matches their Nr. Class.DBInsert fills in a missing parent before inserting.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("", "ID", KeyName = "Nr")]
    [ComVisible(false)]
    public abstract class ClassBase : WTEntity
    {
        private string _Name;

        [DBFieldString]
        public string Name { get => _Name; set => this.SetField(ref _Name, value); }

        /// <summary>
        /// Rem reads as empty and ignores writes at this level; Class maps it onto Comment.
        /// </summary>
        public virtual string Rem { get { return ""; } set { } }

        /// <summary>
        /// A plain auto-property here. Class and ClassGroup2 override it to route through their
        /// foreign-key fields.
        /// </summary>
        public virtual int ParentId { get; set; }

        public virtual string FKColumnName { get { return null; } }

        public abstract DataTable GetPossibleParents();

        protected ClassBase() : base()
        { }

        protected ClassBase(WTDataProvider _wtdp = null, long _activeNr = 0) : base(_wtdp, _activeNr)
        { }

        public override string ToString()
        {
            return $"{base.ToString()}, Name='{Name}'";
        }

        /// <summary>
        /// Default for levels without dependants; subclasses override it with their own checks.
        /// </summary>
        public virtual bool IsReferenced()
        {
            return false;
        }
        /// <summary>
        /// Reads only Name. Subclasses read their own columns first and then call this method.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            Name = dr.GetFieldValue<string>("Name");
        }
    }

    /// <summary>
    /// This class represents a class object
    /// </summary>
    [DBTable("Classes", "ID", KeyName = "Nr")]
    [ComVisible(false)]
    public class Class : ClassBase, IAppUserSelectionBound, ISettingBound
    {
        private string _Comment;
        private long _ClassGroup2Nr;

        [DBFieldString]
        public string Comment { get => _Comment; set => this.SetField(ref _Comment, value); }

        public override string Rem { get => Comment; set => Comment = value; }

        /// <summary>
        /// The parents of a class are the ClassGroups2 rows, returned as Nr and Name sorted by
        /// name.
        /// </summary>
        public static DataTable PossibleParents(WTDataProvider wtdp) => wtdp.OpenDataset("SELECT Nr, Name FROM ClassGroups2 ORDER BY Name;").GetDefaultTable();

        public override DataTable GetPossibleParents() => Class.PossibleParents(WTDP);
        
        public override string FKColumnName
        {
            get { return "ClassGroup2Nr"; }
        }

        /// <summary>
        /// Converts between the int face and the long column. The getter throws OverflowException
        /// when ClassGroup2Nr exceeds the int range.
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

        [DBFieldLong] public long ClassGroup2Nr
        {
            get => _ClassGroup2Nr;
            set
            {
                // When SetField returns true, a change for ParentId is raised as well, because
                // ParentId reads its value from this field.
                if (this.SetField(ref _ClassGroup2Nr, value))
                {
                    OnPropertyChanged(nameof(ParentId));
                }
            }
        }

        public Class() : base()
        { }

        public Class(WTDataProvider _wtdp = null, long _activeNr = 0) : base(_wtdp, _activeNr)
        { }

        /// <summary>
        /// A zero ClassGroup2Nr is replaced by the result of ClassGroup2.GetFirst before the base
        /// insert runs.
        /// </summary>
        public override int DBInsert()
        {
            //  set default value
            if (ClassGroup2Nr == 0) ClassGroup2Nr = ClassGroup2.GetFirst(WTDP);
            return base.DBInsert();
        }

        public override string ToString()
        {
            return $"{base.ToString()}, Comment='{Comment}', ClassGroup2Nr={ClassGroup2Nr}";
        }

        public string SelectionName()
        {
            return "SelClassNr";
        }

        public override bool IsReferenced()
        {
            // A class counts as referenced when either query returns a non-null value. Because of
            // the short-circuit, the Tools query runs only when the Parts query returns null.
            return WTDP.ExecuteScalar($"SELECT UClass FROM Parts WHERE UClass={Nr}") != null ||
                   WTDP.ExecuteScalar($"SELECT ClassNr FROM Tools WHERE ClassNr={Nr}") != null; 
        }

        public override void FillDataFromSource(DataRow dr)
        {
            // Own columns are read before base.FillDataFromSource fills Name. Setting
            // ClassGroup2Nr here also raises the ParentId notification.
            Comment = dr.GetFieldValue<string>("Comment");
            ClassGroup2Nr = dr.GetFieldValue<long>("ClassGroup2Nr");
            base.FillDataFromSource(dr);
        }
    }

    [DBTable("ClassGroups1", "ID", KeyName = "Nr")]
    [ComVisible(false)]
    public class ClassGroup1 : ClassBase
    {
        private ClassGroups2List _CG2List;
        public ClassGroups2List CG2List
        {
            get
            {
                // The list is created on first read, using this entity's provider.
                if (_CG2List == null)
                {
                    _CG2List = new ClassGroups2List(WTDP);
                }
                // Reloads only when the cached list belongs to another parent, for example after
                // Nr changed. Repeated reads for the same Nr reuse the loaded items.
                if (_CG2List.ParentId != Nr)
                {
                    _CG2List.Load(Convert.ToInt32(Nr));
                }
                return _CG2List;
            }
            set
            {
                _CG2List = value;
            }
        }

        public override bool IsReferenced()
        {
            // Any child ClassGroup2 counts as a reference, and reading CG2List here may trigger a
            // load.
            return CG2List.Count > 0;
        }

        public override DataTable GetPossibleParents()
        {
            // Top level: there is no parent table, so null is returned.
            return null;
        }
    }


    /// <summary>
    /// This class implements a class group, i.e. a parent to a class
    /// </summary>
    [DBTable("ClassGroups2", "ID", KeyName = "Nr")]
    [ComVisible(false)]
    public class ClassGroup2 : ClassBase
    {
        private long _ClassGroup1Nr;

        public override int ParentId
        {
            get
            {
                return Convert.ToInt32(ClassGroup1Nr);
            }
            set
            {
                ClassGroup1Nr = Convert.ToInt64(value);
            }
        }

        [DBFieldLong] public long ClassGroup1Nr
        {
            get => _ClassGroup1Nr;
            set
            {
                if (this.SetField(ref _ClassGroup1Nr, value))
                {
                    OnPropertyChanged(nameof(ParentId));
                }
            }
        }

        private ClassesList _Classes;
        public ClassesList Classes
        {
            get
            {
                if (_Classes == null)
                {
                    _Classes = new ClassesList(WTDP, 0);
                }
                if (_Classes.ParentId != Nr)
                {
                    _Classes.Load(Convert.ToInt32(Nr));
                }
                return _Classes;
            }
            set
            {
                _Classes = value;
            }
        }

        /// <summary>
        /// Returns Nr from whichever row the TOP 1 query yields first; the statement has no ORDER
        /// BY.
        /// </summary>
        public static long GetFirst(WTDataProvider wtdp)
        {
            return wtdp.GetScalar<long>("SELECT TOP 1 Nr FROM ClassGroups2;");
        }

        public override string ToString()
        {
            return $"{base.ToString()}, ClassGroup1Nr={ClassGroup1Nr};";
        }

        public override void FillDataFromSource(DataRow dr)
        {
            ClassGroup1Nr = dr.GetFieldValue<long>("ClassGroup1Nr");
            base.FillDataFromSource(dr);
        }

        public override bool IsReferenced()
        {
            // Any class under this group counts as a reference, and reading Classes here may
            // trigger a load.
            return Classes.Count > 0;
        }

        public override DataTable GetPossibleParents()
        {
            return WTDP.OpenDataset("SELECT Nr, Name FROM ClassGroups1 ORDER BY Name;").GetDefaultTable();
        }

        public override string FKColumnName
        {
            get { return "ClassGroup1Nr"; }
        }
    }


    /// <summary>
    /// This class implements a list of class groups 1
    /// </summary>
    [ComVisible(false)]
    public class ClassGroups1List : EntitiesList<ClassGroup1>
    {
        public ClassGroups1List(WTDataProvider wtdp) : base(wtdp) { }

        protected override string GetQuery()
        {
            // The table name comes from ItemTableName. Only Nr and Name are selected, so other
            // fields keep their defaults.
            return $"SELECT Nr, Name FROM {ItemTableName} ORDER BY Name;";
        }
    }

    /// <summary>
    /// This class implements a list of class groups 2
    /// </summary>
    [ComVisible(false)]
    public class ClassGroups2List : ForeignEntitiesList<ClassGroup2>
    {
        public ClassGroups2List(WTDataProvider wtdp = null, long classGroup1Nr = 0) : base(wtdp, Convert.ToInt32(classGroup1Nr))
        { }

        protected override string GetQuery()
        {
            // Restricts the result to groups whose ClassGroup1Nr equals ParentId. The default
            // argument 0 selects the groups with ClassGroup1Nr 0.
            return $"SELECT Nr, Name, ClassGroup1Nr FROM {ItemTableName} WHERE (ClassGroup1Nr={ParentId}) ORDER BY Name;";
        }
    }

    /// <summary>
    /// This class implements a list of classes
    /// </summary>
    [ComVisible(false)]
    public class ClassesList : ForeignEntitiesList<Class>
    {
        public ClassesList(WTDataProvider wtdp, long classGroup2Nr) : base(wtdp, Convert.ToInt32(classGroup2Nr))
        { }

        protected override string GetQuery()
        {
            // Selects exactly the columns that Class.FillDataFromSource reads, filtered on
            // ClassGroup2Nr equal to ParentId.
            return $"SELECT Nr, Name, Comment, ClassGroup2Nr FROM {ItemTableName} WHERE (ClassGroup2Nr={ParentId}) ORDER BY Name;";
        }
    }
}
