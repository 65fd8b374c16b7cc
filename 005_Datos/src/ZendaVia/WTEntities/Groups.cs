using System.Collections.Generic;
using Datos.WTNT.Util;
using System.Data.SqlTypes;

namespace Datos.ZendaVia.WTEntities
{
    #region AllGroups
    /// <summary>
    /// List of all GroupList
    /// </summary>
    public class AllGroups : WTDataBoundList<ListableGroup>
    {
        /// <summary>
        /// Creates a new object
        /// </summary>
        /// <param name="wtdp">Data provider to work with</param>
        public AllGroups(WTDataProvider wtdp)
            : base(wtdp)
        { }

        /// <summary>
        /// Query to get the list
        /// </summary>
        /// <returns></returns>
        protected override string GetQuery()
        {
            // The inner join leaves out any group whose OwnerNr has no matching Owner row, so such
            // groups never appear in this list or in GetItemByID.
            return "SELECT Groups.ID, Groups.Nr As Nr, Groups.Name1, Groups.Name2, Owner.Description AS OwnerDescription, Groups.Rem1, Groups.Rem2, Groups.Active, Groups.UpperGroup, Groups.OwnerNr, Owner.OName AS OName FROM Owner INNER JOIN Groups ON Owner.Nr = Groups.OwnerNr ORDER BY Name1, Name2;";
        }
        #region GetItemById
        /// <summary>
        /// Get a group depending in the id passed as a parameter.
        ///  If the group doesn't exists, returns null
        /// </summary>
        /// <param name="id">Id to search for</param>
        /// <returns>Group</returns>
        public ListableGroup GetItemByID(int id)
        {
            // This is a linear scan over the loaded rows, and the first match wins if an ID
            // appears more than once. It returns null when the list is empty or has not been
            // loaded yet.
            foreach (ListableGroup currentGroupItem in this)
            {
                if (currentGroupItem.ID == id)
                {
                    return currentGroupItem;
                }
            }
            return null;
        }
        #endregion
    }
    #endregion AllGroups

    #region UpperGroup
    /// <summary>
    /// List of groups without a parent, which means they are the first group on a branch.
    /// </summary>
    public class UpperGroups : WTDataBoundList<Group>
    {
        public UpperGroups(WTDataProvider wtdp)
            : base(wtdp)
        { }

        /// <summary>
        /// Gets the select query
        /// </summary>
        /// <returns>The select query</returns>
        protected override string GetQuery()
        {
            // OName is selected as an empty literal, presumably so the rows match the column set
            // that the bound item type reads.
            return "SELECT Groups.*, '' AS OName FROM Groups WHERE GroupID IS NULL ORDER BY Pos;";
        }
    }
    #endregion UpperGroup

    #region ChildGroup
    /// <summary>
    /// List of the sons of a group.
    /// </summary>
    public class OwnerGroups : WTDataBoundList<GroupBase>
    {
        //Owner of the groups in this list
        private int _parentID;

        /// <summary>
        /// Owner of the groups in this list
        /// </summary>
        public int ParentId
        {
            get { return _parentID; }
            set { _parentID = value; }
        }
        public OwnerGroups(WTDataProvider wtdp, int ownerNr)
            : base(wtdp)
        {
            ParentId = ownerNr;
        }

        /// <summary>
        /// Get the query to get the list of sons
        /// </summary>
        /// <returns>Get the list of sons</returns>
        protected override string GetQuery()
        {
            // ParentId is formatted straight into the SQL text, so the query always reflects the
            // current ParentId value at the time Load runs.
            return string.Format("SELECT ID, Nr, Name1, Name2, Rem1, Rem2, OwnerNr, '' AS OName FROM {0}  WHERE ((OwnerNr={1}) And (UpperGroup=True)) ORDER BY Name1, Name2;", (new GroupBase()).TableName, ParentId);
        }
        /// <summary>
        /// Loads the list passed as a parameter
        /// </summary>
        /// <param name="parentId">List to load.</param>
        public void Load(int parentId)
        {
            // ParentId must be set before Load(), because GetQuery reads it when it builds the
            // statement.
            ParentId = parentId;
            Load();
            // One extra item from GetItemInstance is appended after the loaded rows, so Count is
            // always one more than the number of rows returned.
            Add(GetItemInstance());
        }      
    }
    #endregion ChildGroup

    #region PageOfGroups
    /// <summary>
    /// List of 10 groups. 
    /// <example ><code>
    /// Page= 0; Group= null; --> Page Of Groups = 1-10
    /// Page= 0; Group= 2; --> Page Of Groups = 1-10, group = 2 
    /// Page= 1; Group= 2; --> Page Of Groups = 11-20, group = 2
    /// </code></example>
    /// </summary>
    public class PageOfGroups : WTDataBoundList<Group>
    {
        private int? _groupId;
        private int _Page;

        public int? GroupId 
        { 
            get { return _groupId; }
            set { _groupId = value; }
        }
        public virtual int Page 
        { 
            get { return _Page; } 
            set { _Page = value; }
        }
        public PageOfGroups(WTDataProvider wtdp, int? groupID, int pageNr)
            : base(wtdp)
        {
            Page = pageNr;
            GroupId = groupID;
        }
        /// <summary>
        /// Get the query to display the first 10 items on a page
        /// </summary>
        /// <returns>Query string</returns>
        protected override string GetQuery()
        {
            // Page is zero-based and selects Pos values, not row numbers. For example, Page=2
            // gives Pos BETWEEN 21 AND 30. TOP 10 caps the result even when several groups share a
            // Pos.
            return string.Format("SELECT TOP 10 Groups.*, '' AS OName FROM {0} WHERE ((Pos BETWEEN {1} AND {2}) AND ({3})) ORDER BY Pos, Name1, Name2, ID;", new Group().TableName, Page * 10 + 1, Page * 10 + 10, QueryFilter());
        }

        /// <summary>
        /// Get the filter of te query to get
        /// </summary>
        /// <returns>Query where condition</returns>
        public virtual string QueryFilter()
        {
            // The filter comes from Group.ListQueryFilter and is inserted as the {3} condition of
            // the page query.
            return Group.ListQueryFilter(GroupId);
        }

        /// <summary>
        /// Loads only the group of level referenced by the parameter.
        /// </summary>
        /// <param name="groupId">Group if of the list to load</param>
        public void Load(int groupId)
        {
            // GroupId must be set before Load(), because QueryFilter reads it while the query is
            // built. Page keeps its current value.
            GroupId = groupId;
            Load();
        }

        /// <summary>
        /// Get the first group on the list with the desired position
        /// </summary>
        /// <param name="pos">Desired POS</param>
        /// <returns>Groups with the desired or null</returns>
        public Group GetGroupByPos(int pos)
        {
            foreach (Group currentGroup in this)
            {
                if (currentGroup.Pos == pos)
                {
                    return currentGroup;
                }
            }
            return null;
        }
        /// <summary>
        /// This returns an empty list, not null, when no group has the given Pos.
        /// </summary>
        public List<Group> GetAllGroupsByPos(int pos)
        {
            List<Group> retVal = new List<Group>();
            foreach (Group currentGroup in this)
            {
                if (currentGroup.Pos == pos)
                {
                    retVal.Add(currentGroup);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Get a custom interval of the set
        /// </summary>
        /// <param name="startPos">Starting POS</param>
        /// <param name="endPos">End POS</param>
        /// <returns>Groups on the range</returns>
        public List<Group> GetInterval(int startPos, int endPos, int quantity)
        {
            // quantity caps the number of results, and the first matches in list order are kept. A
            // quantity of zero cannot be reached by ++i, so every match in range is returned. A
            // negative quantity throws in the List constructor.
            List<Group> result = new List<Group>(quantity);
            int i = 0;
            foreach (Group currentGroup in this)
            {
                if (currentGroup.Pos <= endPos && currentGroup.Pos >= startPos)
                {
                    result.Add(currentGroup);
                    if (++i == quantity)
                        break;
                }
            }
            return result;
        }
    }
    #endregion PageOfGroups
}
