/*
 * Maps rows of the Groups, LocationTypes and Locations tables to entity classes, and to lists that
 * load those rows through the SQL each list returns from GetQuery. Group entities fill their
 * properties from a DataRow in FillDataFromSource: each subclass calls the base first and then
 * reads its extra columns. Groups form a tree through the nullable GroupID, where null marks a
 * top-level group, and Pos orders groups within one parent. A static cache of every (GroupID, Pos)
 * pair, shared by all Group instances, decides which positions are still free. Location classes
 * add columns by inheritance and call OnPropertyChanged from their mapped setters; some setters
 * load a related entity from the database as soon as its key is assigned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.IO;

using GalviDex.Base;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace GalviDex.Platform.WTEntities
{
    #region Comment: Group stuff

    /// <summary>
    /// Common part of a group row: the four text columns on top of what FKOwner provides. Group,
    /// ListableGroup and the items of OwnerGroups all build on it, so a column added here is read
    /// on each of their FillDataFromSource paths.
    /// </summary>
    [DBTable("Groups", "ID", KeyName = "ID")]
    [ComVisible(false)]
    public class GroupBase : FKOwner
    {
        string _Name2;
        string _Rem1;
        string _Rem2;

        [DBFieldString]
        public string Name1 { get; set; }
        /// <summary>
        /// Name is mapped onto Name1, so code that works with the base Name reads and writes the
        /// Name1 column.
        /// </summary>
        public override string Name
        {
            get { return Name1; }
            set { Name1 = value; }
        }

        [DBFieldString]
        public string Name2
        {
            get { return _Name2; }
            set { _Name2 = value; }
        }

        [DBFieldString]
        public string Rem1
        {
            get { return _Rem1; }
            set { _Rem1 = value; }
        }

        [DBFieldString]
        public string Rem2
        {
            get { return _Rem2; }
            set { _Rem2 = value; }
        }

        /// <summary>
        /// Returns a dash separator plus the text, or an empty string for null or empty input, so
        /// missing parts leave no dangling dash in Descr.
        /// </summary>
        string Pfx(string s)
        {
            if (!string.IsNullOrEmpty(s))
                return " - " + s;
            else
                return "";
        }

        /// <summary>
        /// Example: Name1 'Drills', Name2 'HSS', Rem1 null and Rem2 'long' give 'Drills - HSS -
        /// long'. Name1 always comes first and is never prefixed, even when it is empty.
        /// </summary>
        public string Descr
        {
            get { return Name1 + Pfx(Name2) + Pfx(Rem1) + Pfx(Rem2); }
        }

        public GroupBase()
        { }

        public GroupBase(WTDataProvider _wtdp = null, int id = 0)
            : base(_wtdp, id)
        { }

        /// <summary>
        /// Calls the base first, then reads the four text columns by name; the list queries in this
        /// file that build these items all select Name1, Name2, Rem1 and Rem2.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            base.FillDataFromSource(dr);
            Name1 = WTDataProvider.GetFieldValue<string>(dr, "Name1");
            Name2 = WTDataProvider.GetFieldValue<string>(dr, "Name2");
            Rem1 = WTDataProvider.GetFieldValue<string>(dr, "Rem1");
            Rem2 = WTDataProvider.GetFieldValue<string>(dr, "Rem2");
        }

        /// <summary>
        /// Copies the shared columns from a loaded Group, including its ID and OwnerNr, so the
        /// result refers to the same row; ListableGroup extends this with its flags and owner
        /// description.
        /// </summary>
        public virtual void FillDataFromGroup(Group group)
        {
            ID = group.ID;
            Name1 = group.Name1;
            Name2 = group.Name2;
            Rem1 = group.Rem1;
            Rem2 = group.Rem2;
            OwnerNr = group.OwnerNr;
        }

        /// <summary>
        /// Runs a COUNT query through this entity's provider with the current ID on every read.
        /// Nothing is cached, so the value reflects parts attached since the group was loaded.
        /// </summary>
        public int AttachedPartsQuantity
        {
            get
            {
                using (WTDataSet ds = WTDP.OpenDataset(string.Format(
                    "SELECT COUNT(Parts.ID) AS AttachedParts "
                    + "FROM Groups INNER JOIN Parts ON Parts.GroupID=Groups.ID " +
                    "WHERE Groups.ID={0}", ID)))
                {
                    return ds.GetFieldValue<int>("AttachedParts");
                }
            }
        }

        public override string ToString()
        {
            return string.Format("{0}, Name1='{1}', Name2='{2}'",
                base.ToString(), Name1, Name2);
        }
    }

    /// <summary>
    /// Full group row: adds the parent link, position, flags and picture to GroupBase, and
    /// implements the catalog update and setting interfaces.
    /// </summary>
    [DBTable("Groups", "ID", KeyName = "ID")]
    [ComVisible(false)]
    public class Group : GroupBase, IUpdatableFromCat
        , IHasBLOBMember, ITempSettingBound, ISettingBound
    {
        public event EventHandler GroupIDChanged;
        protected virtual void OnGroupIDChanged(EventArgs e)
        {
            if (GroupIDChanged != null)
                GroupIDChanged(this, e);
        }

        /// <summary>
        /// Null means the group is top level. The setter raises GroupIDChanged only when the value
        /// actually changes, so assigning the same parent twice fires the event once.
        /// </summary>
        Nullable<int> _GroupID;
        [DBFieldNullableLong]
        public Nullable<int> GroupID
        {
            get { return _GroupID; }
            set { if (_GroupID != value) { _GroupID = value; OnGroupIDChanged(new EventArgs()); } }
        }

        /// <summary>
        /// Maps the nullable parent to a plain int: null reads as 0, and writing 0 stores null, so
        /// 0 can never be used as a real parent ID through this property.
        /// </summary>
        public int IntGroupID
        {
            get { return Convert.ToInt32(GroupID.HasValue ? GroupID.Value : 0); }
            set
            {
                if (value == 0)
                    GroupID = null;
                else
                    GroupID = value;
            }
        }

        int _Pos;
        /// <summary>
        /// Position within the parent. GetAllAvailablePositions offers 1 to 100 for top-level
        /// groups and 1 to 10 for subgroups, and PageOfGroups reads positions in pages of ten.
        /// </summary>
        [DBFieldInt(DefaultValue = 1, Copyable = false)]
        public int Pos
        {
            get { return _Pos; }
            set { _Pos = value; }
        }

        bool _Active;
        [DBFieldBool]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        bool _UpperGroup;
        [DBFieldBool]
        public bool UpperGroup
        {
            get { return _UpperGroup; }
            set { _UpperGroup = value; }
        }

        public event EventHandler<ValueEventArgs<byte[]>> PicChanged;
        byte[] _Pic;

        [DBFieldBLOB]
        public byte[] Pic
        {
            get { return _Pic; }
            // Unlike GroupID, this setter raises PicChanged on every assignment, even of the same
            // array, and passes the new array in the event arguments.
            set { _Pic = value; OnPicChanged(new ValueEventArgs<byte[]>(_Pic)); }
        }
        void OnPicChanged(ValueEventArgs<byte[]> e)
        {
            if (PicChanged != null)
                PicChanged(this, e);
        }

        public Group()
        { }

        public Group(WTDataProvider _wtdp = null, int id = 0)
            : base(_wtdp, id)
        { }

        /// <summary>
        /// GroupID is read as nullable, so a NULL parent stays null and marks a top-level group.
        /// Assigning Pic here always raises PicChanged, while GroupID raises its event only when it
        /// differs from the previous value.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            base.FillDataFromSource(dr);
            Pic = WTDataProvider.GetFieldValue<byte[]>(dr, "Pic");
            Pos = WTDataProvider.GetFieldValue<int>(dr, "Pos");
            GroupID = WTDataProvider.GetFieldValue<Nullable<int>>(dr, "GroupID");
            Active = WTDataProvider.GetFieldValue<bool>(dr, "Active");
            UpperGroup = WTDataProvider.GetFieldValue<bool>(dr, "UpperGroup");
        }

        /// <summary>
        /// After the base preparation, SetKeyValue is called and OName is taken from the owner, so
        /// the copy carries the owner name of the group it was made from.
        /// </summary>
        public override void PrepareThisForCopy()
        {
            base.PrepareThisForCopy();
            SetKeyValue();
            OName = owner.OName;
        }


        /// <summary>
        /// Cache of every (GroupID, Pos) pair in Groups, shared by all Group instances. It stays
        /// null until GetAllAvailablePositions first runs. A refresh replaces it whole; only
        /// ReplaceCachedGroupPos edits it in place.
        /// </summary>
        static volatile List<KVPair<Nullable<int>, int>> OccupiedPositionsList;


        /// <summary>
        /// A mutable pair, unlike KeyValuePair, so ReplaceCachedGroupPos can change a cached
        /// position in place.
        /// </summary>
        class KVPair<TKey, TValue>
        {
            public TKey Key;
            public TValue Value;

            public KVPair(TKey key, TValue value)
            {
                Key = key;
                Value = value;
            }

        }

        /// <summary>
        /// Moves one cached entry from oldPos to newPos within the given parent. The cache must
        /// already be filled. First throws InvalidOperationException when no entry matches, and
        /// when several entries match, only the first one changes.
        /// </summary>
        public static void ReplaceCachedGroupPos(Nullable<int> GroupID, int oldPos, int newPos)
        {
            OccupiedPositionsList
                .First(kv => (kv.Key == GroupID) && (kv.Value == oldPos))
                .Value = newPos;
        }

        /// <summary>
        /// Passes this group's own Pos so that position is not treated as occupied and stays in the
        /// returned list of choices.
        /// </summary>
        public List<TypeWrapper<int>> GetAvailablePositions(bool refreshFromDB = false)
        {
            return GetAllAvailablePositions(GroupID, refreshFromDB, Pos);
        }

        /// <summary>
        /// The cache is loaded through the default provider, not a caller's, and only on request or
        /// while it is still null. Example: groupID 5, pos 3, cached positions for 5 are 2, 3 and
        /// 7. Pos 3 is dropped from the occupied set, leaving 2 and 7, so the result is 1, 3, 4, 5,
        /// 6, 8, 9, 10.
        /// </summary>
        public static List<TypeWrapper<int>> GetAllAvailablePositions(Nullable<int> groupID = null, bool refreshFromDB = false, Nullable<int> pos = null)
        {
            if (refreshFromDB || (OccupiedPositionsList == null))
            {
                EnumerableRowCollection<DataRow> drc = WTDataProvider.GetDefaultInstance().OpenDataTable(all_groups_positions_query).AsEnumerable();
                // Field<Int16> requires the Pos column to arrive as a 16-bit integer; any other
                // type makes Field throw InvalidCastException.
                OccupiedPositionsList = (from dr in drc
                                         select new KVPair<Nullable<int>, int>(dr.Field<Nullable<int>>("GroupID"), dr.Field<Int16>("Pos"))).ToList();
            }

            // Nullable equality matches null to null, so a null groupID selects the top-level
            // entries. Range(pos, 1) is the single value pos, and Range(1, 0) is empty, so without
            // a pos nothing is excluded.
            var occupied = (from kv in OccupiedPositionsList
                            where kv.Key == groupID
                            select kv.Value).Except(Enumerable.Range(pos == null ? 1 : pos.Value, pos == null ? 0 : 1)).OrderBy(e => e);

            // Only the fixed range 1 to 100 (top level) or 1 to 10 (subgroups) is filtered, so
            // occupied positions above that limit have no effect on the result.
            return TypeWrapper<int>.WrapList(Enumerable.Range(1, groupID == null ? 100 : 10).Except(occupied));
        }

        const string all_groups_positions_query =
            "SELECT GroupID, Pos FROM Groups ORDER BY GroupID, Pos;";


        /// <summary>
        /// Checks only top-level groups. The query yields one row for each Pos shared by more than
        /// one top-level group, and the method returns what IsEmpty reports for that result.
        /// </summary>
        public static bool IsPosIntegrityOK(WTDataProvider wtdp)
        {
            using (var ds =
                wtdp.OpenDataset("SELECT COUNT(Pos) FROM Groups WHERE (GroupID Is NULL) GROUP BY Pos HAVING COUNT(Pos) > 1;"))
            {
                return ds.IsEmpty();
            }
        }

        /// <summary>
        /// Maximum over the whole table across all parents, unlike GetMaxPosForSubtree.
        /// </summary>
        public static int GetMaxPos(WTDataProvider WTDP)
        {
            using (var ds = WTDP.OpenDataset("SELECT Max(Pos) AS MaxPos FROM Groups;"))
            {
                return ds.GetFieldValue<int>("MaxPos");
            }
        }

        /// <summary>
        /// Limits the maximum to one parent by reusing ListQueryFilter, so a null subtreeID means
        /// the top-level groups.
        /// </summary>
        public static int GetMaxPosForSubtree(WTDataProvider WTDP, Nullable<int> subtreeID)
        {
            using (var ds = WTDP.OpenDataset("SELECT Max(Pos) AS MaxPos FROM Groups WHERE " 
                + ListQueryFilter(subtreeID) + ";"))
            {
                return ds.GetFieldValue<int>("MaxPos");
            }
        }

        /// <summary>
        /// Considers only active top-level groups whose Name1 matches; when several match, the
        /// highest ID is returned. A null name is treated as empty, and single quotes are doubled
        /// before the name goes into the SQL literal.
        /// </summary>
        public static int GetIdByName(WTDataProvider wtdp, string groupName)
        {
            using (var ds = wtdp.OpenDataset(string.Format(
                    "SELECT MAX(ID) AS [ID] FROM Groups g WHERE GroupID IS NULL AND Name1 = '{0}' AND Active = 1",
                    (groupName ?? "").Replace("'", "''"))))
            {
                return ds.GetFieldValue<int>("ID");
            }
        }

        /// <summary>
        /// Example: 7 gives 'GroupID = 7' and null gives 'GroupID IS NULL'. A separate form is
        /// needed because SQL equality never matches NULL.
        /// </summary>
        public static string ListQueryFilter(Nullable<int> subtreeID)
        {
            return subtreeID != null 
                ? string.Format("GroupID = {0}", subtreeID) : "GroupID IS NULL";
        }

        #region IUpdatableFromCat implementation

        /// <summary>
        /// Factory used by the catalog update code; it returns a new Group bound to the given
        /// provider and key.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new Group(wtdp, keyvalue);
        }

        public void FillDataFromCatalog(DataRow dr)
        {
            FillDataFromSource(dr);
        }

        /// <summary>
        /// Overwrites the catalog columns one by one and does not set ID or OwnerNr here, unlike
        /// FillDataFromCatalog, which goes through FillDataFromSource. GroupID is assigned before
        /// Pos because the missing-Pos branch uses the new parent.
        /// </summary>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            Name1 = WTDataProvider.GetFieldValue<string>(dr, "Name1");
            Name2 = WTDataProvider.GetFieldValue<string>(dr, "Name2");
            Rem1 = WTDataProvider.GetFieldValue<string>(dr, "Rem1");
            Rem2 = WTDataProvider.GetFieldValue<string>(dr, "Rem2");
            GroupID = WTDataProvider.GetFieldValue<Nullable<int>>(dr, "GroupID");
            Active = WTDataProvider.GetFieldValue<bool>(dr, "Active");
            Pic = WTDataProvider.GetFieldValue<Byte[]>(dr, "Pic");
            UpperGroup = WTDataProvider.GetFieldValue<bool>(dr, "UpperGroup");
            // When the catalog row has no Pos, a group at 0 stays at 0; otherwise it takes the
            // current highest Pos of its new parent. Example: Pos 4, new parent whose highest Pos
            // is 9, so Pos becomes 9.
            if (dr["Pos"] == DBNull.Value)
            {
                if (Pos != 0)
                    Pos = GetMaxPosForSubtree(WTDP, GroupID);
            }
            else
                Pos = WTDataProvider.GetFieldValue<int>(dr, "Pos");
        }

        public override string ToString()
        {
            return string.Format("{0}, Pos={1}",
                base.ToString(), Pos);
        }

        public string SettingName()
        {
            return "ActiveGroupID";
        }

        #endregion
    }

    /// <summary>
    /// Row type of AllGroups: the group text columns and flags, plus the owner's description from
    /// the joined Owner table.
    /// </summary>
    [ComVisible(false)]
    public class ListableGroup : GroupBase
    {
        private string _OwnerDescription;

        public string OwnerDescription
        {
            get { return _OwnerDescription; }
            set { _OwnerDescription = value; }
        }

        bool _Active;
        [DBFieldBool]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        bool _UpperGroup;
        [DBFieldBool]
        public bool UpperGroup
        {
            get { return _UpperGroup; }
            set { _UpperGroup = value; }
        }

        public ListableGroup()
        {
        }

        public ListableGroup(WTDataProvider _wtdp = null, int id = 0)
            : base(_wtdp, id)
        { }

        /// <summary>
        /// OwnerDescription is not a Groups column; it comes from the alias in the AllGroups join,
        /// so any other query that fills this type must supply it as well.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            base.FillDataFromSource(dr);
            Active = WTDataProvider.GetFieldValue<bool>(dr, "Active");
            UpperGroup = WTDataProvider.GetFieldValue<bool>(dr, "UpperGroup");
            OwnerDescription = WTDataProvider.GetFieldValue<string>(dr, "OwnerDescription");
        }

        /// <summary>
        /// Takes the description from group.owner, so the group passed in must have its owner
        /// loaded.
        /// </summary>
        public override void FillDataFromGroup(Group group)
        {
            base.FillDataFromGroup(group);
            Active = group.Active;
            UpperGroup = group.UpperGroup;
            OwnerDescription = group.owner.Description;
        }
    }

    [ComVisible(false)]
    public class AllGroups : WTDataBoundList<ListableGroup>
    {
        public AllGroups(WTDataProvider wtdp)
            : base(wtdp)
        { }

        /// <summary>
        /// An inner join, so groups whose OwnerNr has no matching Owner row are left out; rows are
        /// sorted by Name1, then Name2.
        /// </summary>
        protected override string GetQuery()
        {
            return "SELECT Groups.ID, Groups.Nr As Nr, Groups.Name1, Groups.Name2, Owner.Description AS OwnerDescription, Groups.Rem1, Groups.Rem2, Groups.Active, Groups.UpperGroup, Groups.OwnerNr, Owner.OName AS OName "
                + "FROM Owner INNER JOIN Groups ON Owner.Nr = Groups.OwnerNr ORDER BY Name1, Name2;";
        }

        /// <summary>
        /// Linear search over the already loaded list, without a database query; returns the first
        /// match, or null.
        /// </summary>
        public ListableGroup GetItemByID(int id)
        {
            foreach (ListableGroup group in this)
            {
                if (group.ID == id)
                    return group;
            }

            return null;
        }
    }

    [ComVisible(false)]
    public class UpperGroups : WTDataBoundList<Group>
    {
        public UpperGroups(WTDataProvider wtdp)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            // Only top-level groups are selected, ordered by position, with an empty OName column
            // added to each row.
            return "SELECT Groups.*, '' AS OName FROM Groups WHERE GroupID IS NULL ORDER BY Pos;";
        }
    }

    [ComVisible(false)]
    public class OwnerGroups : WTDataBoundList<GroupBase>
    {
        /// <summary>
        /// Owner number that GetQuery filters on; it is 0 until set by the constructor or by Load.
        /// </summary>
        private int _parentID = 0;
        public int ParentId
        {
            get { return _parentID; }
            set { _parentID = value; }
        }

        public OwnerGroups(WTDataProvider wtdp = null, int ownerNr = 0)
            : base(wtdp)
        {
            ParentId = ownerNr;
        }

        /// <summary>
        /// Selects only the owner's groups whose UpperGroup flag is nonzero.
        /// </summary>
        protected override string GetQuery()
        {
            return String.Format("SELECT ID, Nr, Name1, Name2, Rem1, Rem2, OwnerNr, '' AS OName FROM {0} " +
                " WHERE ((OwnerNr={1}) And (UpperGroup<>0)) ORDER BY Name1, Name2;", ItemTableName, ParentId);
        }

        /// <summary>
        /// Fills the list with items from DB, which belong to the given owner,
        /// and also add an instance of OwnerGroups contents item.
        /// </summary>
        /// <param name="parentId">Owner nr</param>
        /// <param name="excludeID">ID of a Group which should be excluded from the list</param>
        public void Load(int parentId, int excludeID = 0)
        {
            // The item from GetItemInstance is not read from the database; it is added after Load,
            // so it comes after the loaded rows. Groups matching excludeID are removed afterwards,
            // and an excludeID of 0 skips the removal.
            ParentId = parentId;
            Load();
            Add(GetItemInstance());
            if (excludeID != 0)
                RemoveAll((g) => { return g.ID == excludeID; });
        }
    }

    [ComVisible(false)]
    public class PageOfGroups : WTDataBoundList<Group>
    {
        Nullable<int> _groupId = null;
        public Nullable<int> GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        int _Page;
        public virtual int Page
        {
            get { return _Page; }
            set { _Page = value; }
        }

        public PageOfGroups(WTDataProvider wtdp, Nullable<int> groupID, int pageNr)
            : base(wtdp)
        {
            Page = pageNr;
            GroupId = groupID;
        }

        /// <summary>
        /// Page is zero-based with ten positions per page: page 0 covers Pos 1 to 10 and page 2
        /// covers 21 to 30. TOP 10 caps the rows, so when more than ten groups fall in that range,
        /// only the first ten in Pos, Name1, Name2, ID order are loaded.
        /// </summary>
        protected override string GetQuery()
        {
            return String.Format(
                "SELECT TOP 10 Groups.*, '' AS OName FROM {0} " +
                    "WHERE ((Pos BETWEEN {1} AND {2}) AND ({3})) " +
                "ORDER BY Pos, Name1, Name2, ID;",
                ItemTableName, Page * 10 + 1, Page * 10 + 10, QueryFilter());
        }

        /// <summary>
        /// Virtual so a subclass can replace the parent filter; the default selects the children of
        /// GroupId, or the top-level groups when GroupId is null.
        /// </summary>
        public virtual string QueryFilter()
        {
            return Group.ListQueryFilter(GroupId);
        }

        /// <summary>
        /// Fills the list with items from DB, which belong to the 
        /// given group, only one page of groups.
        /// </summary>
        /// <param name="groupId">Parent group id</param>
        public void Load(int groupId)
        {
            // Sets only the parent before loading; Page keeps its current value.
            GroupId = groupId;
            Load();
        }

        /// <summary>
        /// Searches for the group with given position among all groups
        /// currently in the list.
        /// </summary>
        /// <param name="pos">Position to search for</param>
        /// <returns>Instance of Group class, or null if not found</returns>
        public Group GetGroupByPos(int pos)
        {
            // Returns the first group at that position in list order; GetAllGroupsByPos returns
            // every one of them when positions repeat.
            foreach (Group group in this)
            {
                if (group.Pos == pos)
                    return group;
            }
            return null;
        }

        public List<Group> GetAllGroupsByPos(int pos)
        {
            List<Group> groups = new List<Group>();
            foreach (Group group in this)
            {
                if (group.Pos == pos)
                    groups.Add(group);
            }
            return groups;
        }

        /// <summary>
        /// Collects groups whose Pos lies between startPos and endPos inclusive, in list order, and
        /// stops once quantity groups are found. quantity also sets the initial capacity. With a
        /// quantity of 0, the incremented counter never equals it, so every match is returned.
        /// </summary>
        public List<Group> GetInterval(int startPos, int endPos, int quantity)
        {
            List<Group> groups = new List<Group>(quantity);
            int count = 0;
            foreach (Group group in this)
            {
                if ((group.Pos <= endPos) && (group.Pos >= startPos))
                {
                    groups.Add(group);
                    if (++count == quantity)
                        break;
                }
            }
            return groups;
        }
    }

    #endregion Comment: Group stuff

    #region Comment: Location stuff

    /// <summary>
    /// Lookup row for a location type, keyed by the enum value stored in Nr.
    /// </summary>
    [DBTable("LocationTypes", "ID", KeyName = "LocationTypeId")]
    [ComVisible(false)]
    public class LocationTypeEntity : WTReadOnlyEntity
    {
        [DBFieldLong]
        public LocationType LocationTypeId
        {
            // Nr is narrowed to int before the enum cast, and the setter widens the enum back with
            // Convert.ToInt64.
            get { return (LocationType)(int)(Nr); }
            set { Nr = Convert.ToInt64(value); }
        }

        string _Name;
        [DBFieldString]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public LocationTypeEntity()
        { }

        public LocationTypeEntity(WTDataProvider _wtdp, LocationType _activeNr)
            : base(_wtdp, Convert.ToInt64(_activeNr))
        { }

        public override string ToString()
        {
            return string.Format("{0}({1})='{2}'",
                this.GetType().Name, LocationTypeId, Name);
        }
    }

    /// <summary>
    /// Smallest location row: key, name, type, machine type and parent location. It is the item
    /// type of both LocationsByLocationType lists.
    /// </summary>
    [ComVisible(false)]
    [DBTable("Locations", "ID", KeyName = "LocationId")]
    public class SimplestLocation : WTEntity
    {
        string _Name;
        LocationType _LocationTypeId;
        LocationTypeEntity locationType;
        
        Nullable<int> _MachineType;
        Nullable<int> _UpLocationId = null;

        public SimplestLocation()
            : base(null)
        { }

        public SimplestLocation(WTDataProvider _wtdp)
            : base(_wtdp)
        { }

        public SimplestLocation(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        { }
        
        /// <summary>
        /// LocationId is the base entity's Nr, so both names read and write the same key.
        /// </summary>
        [DBFieldLong(Autonumber = true)]
        public long LocationId
        {
            get { return Nr; }
            set
            {
                Nr = value;
                OnPropertyChanged("LocationId");
            }
        }

        [DBFieldString(DefaultValue = " ")]
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        [DBFieldLong(DefaultValue = LocationType.Group)]
        public LocationType LocationTypeId
        {
            get { return _LocationTypeId; }
            // When a provider is present, each assignment loads the matching LocationTypeEntity at
            // once through FillData(true). Without a provider, no type entity is created, and
            // LocationTypeName returns an empty string.
            set
            {
                _LocationTypeId = value;
                if (WTDP != null)
                {
                    locationType = new LocationTypeEntity(WTDP, _LocationTypeId);
                    locationType.FillData(true);
                }
                OnPropertyChanged("LocationTypeId");
            }
        }

        public string LocationTypeName
        {
            get
            {
                if (locationType == null)
                    return string.Empty;
                else
                    return locationType.Name;
            }
        }

        [DBFieldNullableLong]
        public Nullable<int> MachineType
        {
            get { return _MachineType; }
            set
            {
                _MachineType = value;
                OnPropertyChanged("MachineType");
            }
        }

        [DBFieldNullableLong]
        public Nullable<int> UpLocationId
        {
            get { return _UpLocationId; }
            set
            {
                _UpLocationId = value;
                OnPropertyChanged("UpLocationId");
            }
        }

        /// <summary>
        /// Returns nameTemplate if no stored name equals it; otherwise returns the first free
        /// 'nameTemplate (n)', counting from 1. Example: with 'Mill' and 'Mill (1)' stored, it
        /// tries 'Mill', then 'Mill (1)', then returns 'Mill (2)'. The LIKE prefix query loads
        /// every candidate, since each tried name starts with the template.
        /// </summary>
        public static string GetUniqueName(string nameTemplate)
        {
            string query = "SELECT LocationId, Name FROM Locations WHERE Name LIKE @Name ORDER BY Name;";
            DataView locationNamesView = WTDataProvider.GetDefaultInstance().OpenDataTable(query, new string[] { "@Name" }, new object[] { nameTemplate + "%" }).AsDataView();

            locationNamesView.Sort = "Name";
            int count = 0;
            string locationName = nameTemplate;
            bool unique;
            do
            {
                if (count > 0)
                    locationName = nameTemplate + " (" + count + ")";

                // DataView.Find relies on the Sort set above and returns -1 when no row has this
                // Name.
                unique = locationNamesView.Find(locationName) <= -1;
                count++;
            }
            while (unique == false);
            return locationName;
        }

        public override string ToString()
        {
            return String.Format("{0} instance: LocationId={1}, Name={2}, MachineType='{3}'",
                GetType().Name, LocationId, Name, MachineType);
        }
    }

    /// <summary>
    /// Adds the address, storage, machine, job and capacity columns to SimplestLocation.
    /// </summary>
    [ComVisible(false)]
    [DBTable("Locations", "ID", KeyName = "LocationId")]
    public class LocationBase : SimplestLocation
    {
        public LocationBase()
        { }

        public LocationBase(WTDataProvider _wtdp)
            : base(_wtdp)
        { }

        public LocationBase(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        { }

        protected string _Address;
        [DBFieldString]
        public string Address
        {
            get { return _Address; }
            set
            {
                _Address = value;
                OnPropertyChanged("Address");
            }
        }

        protected Nullable<int> _StorageLocationId = null;
        [DBFieldNullableLong]
        public Nullable<int> StorageLocationId
        {
            get { return _StorageLocationId; }
            set
            {
                _StorageLocationId = value;
                OnPropertyChanged("StorageLocationId");
            }
        }

        protected Nullable<int> _ToolCribId = null;
        [DBFieldNullableLong]
        public Nullable<int> ToolCribId
        {
            get { return _ToolCribId; }
            set
            {
                _ToolCribId = value;
                OnPropertyChanged("ToolCribId");
            }
        }

        protected Nullable<int> _AccountNr = null;
        [DBFieldNullableLong]
        public Nullable<int> AccountNr
        {
            get { return _AccountNr; }
            set
            {
                _AccountNr = value;
                OnPropertyChanged("AccountNr");
            }
        }

        protected Nullable<int> _NCMachineNr = null;
        [DBFieldNullableLong]
        public Nullable<int> NCMachineNr
        {
            get { return _NCMachineNr; }
            set
            {
                _NCMachineNr = value;
                OnPropertyChanged("NCMachineNr");
            }
        }

        protected long _IsRevolverNr;
        [DBFieldLong]
        public long IsRevolverNr
        {
            get { return _IsRevolverNr; }
            set
            {
                _IsRevolverNr = value;
                OnPropertyChanged("IsRevolverNr");
            }
        }

        protected long _Dimensions;
        [DBFieldLong]
        public long Dimensions
        {
            get { return _Dimensions; }
            set
            {
                _Dimensions = value;
                OnPropertyChanged("Dimensions");
            }
        }

        protected long _RealPlaces;
        [DBFieldLong]
        public long RealPlaces
        {
            get { return _RealPlaces; }
            set
            {
                _RealPlaces = value;
                OnPropertyChanged("RealPlaces");
            }
        }

        protected long _Overload;
        [DBFieldLong]
        public long Overload
        {
            get { return _Overload; }
            set
            {
                _Overload = value;
                OnPropertyChanged("Overload");
            }
        }

        protected Nullable<int> _JobMasterId = null;
        public JobMaster JobMaster;

        [DBFieldNullableLong]
        public Nullable<int> JobMasterId
        {
            get { return _JobMasterId; }
            // Assigning an ID creates a JobMaster through this entity's provider and loads it at
            // once; assigning null clears it, so JobMaster always follows the last assigned ID.
            set
            {
                _JobMasterId = value;
                if (!_JobMasterId.HasValue)
                    this.JobMaster = null;
                else
                {
                    this.JobMaster = new JobMaster(this.WTDP, _JobMasterId.Value);
                    this.JobMaster.FillData(true);
                }
                OnPropertyChanged("JobMasterId");
            }
        }

        protected bool _MeasuredTools;
        [DBFieldBool]
        public bool MeasuredTools
        {
            get { return _MeasuredTools; }
            set
            {
                _MeasuredTools = value;
                OnPropertyChanged("MeasuredTools");
            }
        }

        protected bool _JustParts;
        [DBFieldBool]
        public bool JustParts
        {
            get { return _JustParts; }
            set
            {
                _JustParts = value;
                OnPropertyChanged("JustParts");
            }

        }

        public override string ToString()
        {
            return String.Format("{0} instance: LocationId={1}, JobMasterID='{2}', LocationTypeId=({3})",
                GetType().Name, LocationId, JobMasterId, LocationTypeId);
        }

        /// <summary>
        /// Both parameters are optional: a null provider falls back to the default instance, and
        /// the type defaults to ToolCrib. The enum's int value is written directly into the SQL
        /// text.
        /// </summary>
        public static int GetMinLocationIdOfLocationType(WTDataProvider wtdp = null, LocationType locationType = LocationType.ToolCrib)
        {
            return Convert.ToInt32((wtdp ?? WTDataProvider.GetDefaultInstance()).ExecuteScalar(
                String.Format("SELECT MIN(LocationId) FROM Locations WHERE LocationTypeId = {0};",
                    (int) locationType)));
        }
    }

    /// <summary>
    /// Full location row, adding its picture and a flag that marks copies.
    /// </summary>
    [ComVisible(false)]
    [DBTable("Locations", "ID", KeyName = "LocationId")]
    public class Location : LocationBase
    {
        public Location()
        { }

        public Location(WTDataProvider _wtdp)
            : base(_wtdp)
        { }

        public Location(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        { }

        protected byte[] _LocationPic;
        [DBFieldBLOB]
        public byte[] LocationPic
        {
            get { return _LocationPic; }
            set
            {
                _LocationPic = value;
                OnPropertyChanged("LocationPic");
            }
        }

        public Image LocationPicImage
        {
            // Decodes the stored bytes on each read and returns null when no picture is set. The
            // MemoryStream is not disposed, as Image.FromStream needs the stream open for the
            // image's lifetime.
            get
            {
                if (LocationPic == null)
                    return null;
                else
                    return Image.FromStream(new MemoryStream(LocationPic));
            }
            // Re-encodes any assigned image as JPEG before storing the bytes, so the stored
            // picture is always JPEG; a null value fails on Save.
            set
            {
                MemoryStream stream = new MemoryStream();
                value.Save(stream, ImageFormat.Jpeg);
                LocationPic = stream.ToArray();
            }
        }
        public bool IsCopy { get; set; }

        /// <summary>
        /// Marks the entity as a copy after the base preparation; IsCopy has no field mapping and
        /// is not set anywhere else in this class.
        /// </summary>
        public override void PrepareThisForCopy()
        {
            base.PrepareThisForCopy();
            IsCopy = true;
        }
    }

    [ComVisible(false)]
    public class LocationsByLocationType : ForeignEntitiesList<SimplestLocation>
    {
        /// <summary>
        /// Locations of one type: the type's int value is passed as ParentId, and GetQuery uses it
        /// in the WHERE clause.
        /// </summary>
        public LocationsByLocationType(WTDataProvider wtdp, LocationType locType)
            : base(wtdp, (int)locType)
        { }

        protected override string GetQuery()
        {
            // A temporary instance supplies the mapped field list and the table name, so the
            // select matches the columns SimplestLocation declares.
            SimplestLocation listableLocation = new SimplestLocation();

            return
                String.Format(
                "SELECT {0} FROM {1} WHERE LocationTypeId={2} ORDER BY Name;",
                listableLocation.DBMeta.GetFieldsAsString(""),
                listableLocation.TableName, ParentId);
        
        }
    }

    [ComVisible(false)]
    public class LocationsByLocationTypeX2 : Foreign2XEntitiesList<SimplestLocation>
    {
        /// <summary>
        /// Like LocationsByLocationType, but matches either of two types, passed as ParentId and
        /// ParentId2.
        /// </summary>
        public LocationsByLocationTypeX2(WTDataProvider wtdp, LocationType locType1, LocationType locType2)
            : base(wtdp, (int)locType1, (int)locType2)
        { }

        protected override string GetQuery()
        {
            SimplestLocation listableLocation = new SimplestLocation();

            return
                String.Format(
                "SELECT {0} FROM {1} WHERE LocationTypeId = {2} OR LocationTypeId = {3} ORDER BY Name;",
            listableLocation.DBMeta.GetFieldsAsString(""),
            listableLocation.TableName, ParentId, ParentId2);

        }
    }

    #endregion Comment: Location stuff
}
