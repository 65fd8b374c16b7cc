/*
 * Represents a row of the Groups table: a group with an optional parent GroupID (null for a
 * top-level group), a position Pos among its siblings, a URL, two flags and a picture. Rows are
 * read in by FillDataFromWTDataSet, or by ReplaceDataFromCatalog, which keeps or recomputes Pos
 * when the catalogue gives none. GroupID raises GroupIDChanged only on a real change, while Pic
 * raises PicChanged on every assignment. Static helpers query the table for the highest positions
 * and for duplicated top-level positions. GetAvailablePositions lists the slots still free for
 * this group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("Groups", KeyName = "ID")]
    public class Group : GroupBase, IUpdatableFromCat, IHasBLOBMember
    {
        /// <summary>
        /// Backing delegate for the hand-written GroupIDChanged accessors.
        /// </summary>
        private EventHandler GroupIDChangedEvent;
        private int? _GroupID;
        private int _Pos;
        private string _URL;
        private bool _Active;
        private bool _UpperGroup;
        private byte[] _Pic;
        [DBFieldNullableLong]
        public int? GroupID
        {
            get
            {
                return _GroupID;
            }
            set
            {
                int? oldGroupID = _GroupID;
                int? newGroupID = value;
                // Both the value and HasValue are compared so that a change between null and 0
                // counts: GetValueOrDefault gives 0 for both, but HasValue differs.
                if ((oldGroupID.GetValueOrDefault() != newGroupID.GetValueOrDefault()) || (oldGroupID.HasValue != newGroupID.HasValue))
                {
                    _GroupID = value;
                    OnGroupIDChanged(new EventArgs());
                }
            }
        }
        /// <summary>
        /// Integer view of GroupID in which 0 means no parent. Reading a null GroupID gives 0 and
        /// writing 0 stores null, so a parent with ID 0 cannot be set through this property.
        /// </summary>
        public int IntGroupID
        {
            get
            {
                return this.GroupID ?? 0;
            }
            set
            {
                GroupID = ((value != 0) ? new int?(value) : null);
            }
        }
        [DBFieldInt(DefaultValue = 1, Copyable = false)]
        public int Pos
        {
            get
            {
                return _Pos;
            }
            set
            {
                _Pos = value;
            }
        }

        /// <summary>
        /// Same retrying loop as the other hand-written events: the handler is combined or removed
        /// against a snapshot, and the result is stored only if the field still holds that
        /// snapshot.
        /// </summary>
        public event EventHandler GroupIDChanged
        {
            add
            {
                EventHandler eventHandler = GroupIDChangedEvent;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref GroupIDChangedEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = GroupIDChangedEvent;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref GroupIDChangedEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Called by the GroupID setter after the new value is stored, so handlers already see the
        /// new parent.
        /// </summary>
        protected virtual void OnGroupIDChanged(EventArgs e)
        {
            if (GroupIDChangedEvent != null)
            {
                GroupIDChangedEvent(this, e);
            }
        }

        [DBFieldString]
        public string URL
        {
            get
            {
                return _URL;
            }
            set
            {
                _URL = value;
            }
        }
        [DBFieldBool]
        public bool Active
        {
            get
            {
                return _Active;
            }
            set
            {
                _Active = value;
            }
        }
        [DBFieldBool]
        public bool UpperGroup
        {
            get
            {
                return _UpperGroup;
            }
            set
            {
                _UpperGroup = value;
            }
        }

        /// <summary>
        /// Raised by the Pic setter with the new array on every assignment, even when the same
        /// array or null is set again.
        /// </summary>
        public event EventHandler<ValueEventArgs<byte[]>> PicChanged;

        [DBFieldBLOB]
        public byte[] Pic
        {
            get
            {
                return _Pic;
            }
            set
            {
                _Pic = value;
                OnPicChanged(new ValueEventArgs<byte[]>(_Pic));
            }
        }

        private void OnPicChanged(ValueEventArgs<byte[]> e)
        {
            if (PicChanged != null)
            {
                EventHandler<ValueEventArgs<byte[]>> picChanged = PicChanged;
                picChanged(this, e);
            }
        }

        public Group()
        {
        }

        public Group(WTDataProvider _wtdp, int id)
            : base(_wtdp, id)
        {
        }

        /// <summary>
        /// Base fields are filled first. Assigning Pic and GroupID here goes through their setters,
        /// so PicChanged fires on every load and GroupIDChanged fires whenever the parent differs
        /// from the current value.
        /// </summary>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);
            Pic = WTDataProvider.GetFieldValueAsByteArray(dr, "Pic");
            Pos = WTDataProvider.GetFieldValueAsInt(dr, "Pos");
            GroupID = WTDataProvider.GetFieldValueAsNullableInt(dr, "GroupID");
            Active = WTDataProvider.GetFieldValueAsBool(dr, "Active");
            UpperGroup = WTDataProvider.GetFieldValueAsBool(dr, "UpperGroup");
        }

        /// <summary>
        /// After the base preparation, the key value is set again and the owner name is taken from
        /// owner.
        /// </summary>
        public override void PrepareThisForCopy()
        {
            base.PrepareThisForCopy();
            SetKeyValue();
            OName = owner.OName;
        }

        /// <summary>
        /// Starts from every slot 1..N, where N is 100 for a top-level group and 10 for a subgroup.
        /// It removes each Pos already used by a sibling, adds back this group's own Pos, and
        /// sorts. Rows arrive highest Pos first, so each RemoveAt hits an index not yet shifted by
        /// an earlier removal. Example: a top-level group with used positions 1 and 3 and own Pos 3
        /// turns 1..100 into 2,4..100, and adding 3 back gives 2,3,4..100.
        /// </summary>
        public List<IntWrapper> GetAvailablePositions()
        {
            bool isSubgroup = this.GroupID.HasValue;
            string commandText;
            int positionCount;
            if (!isSubgroup)
            {
                commandText = "SELECT DISTINCT Pos FROM Groups WHERE (Groups.GroupID Is NULL) ORDER BY Pos DESC;";
                positionCount = 100;
            }
            else
            {
                commandText = string.Format("SELECT DISTINCT Pos FROM Groups WHERE (Groups.GroupID = {0}) ORDER BY Pos DESC", this.GroupID);
                positionCount = 10;
            }
            List<IntWrapper> list = new List<IntWrapper>(positionCount);
            for (int i = 0; i < positionCount; i++)
            {
                list.Add(new IntWrapper(i + 1));
            }
            using (WTDataSet wtdataSet = WTDP.OpenDataset(commandText))
            {
                foreach (DataRow dr in wtdataSet.GetDefaultTable().Rows)
                {
                    // Positions outside 1..N have no slot in the list and are skipped; DISTINCT in
                    // the query means each used Pos removes its slot only once.
                    if (positionCount >= WTDataProvider.GetFieldValueAsInt(dr, "Pos") && WTDataProvider.GetFieldValueAsInt(dr, "Pos") > 0)
                    {
                        list.RemoveAt(WTDataProvider.GetFieldValueAsInt(dr, "Pos") - 1);
                    }
                }
            }
            list.Add(new IntWrapper(Pos));
            list.Sort();
            return list;
        }

        /// <summary>
        /// Checks that no two top-level groups share the same position.
        /// </summary>
        public static bool IsPosIntegrityOK(WTDataProvider wtdp)
        {
            bool result;
            // The query returns one row per top-level Pos used more than once, so the result is
            // true only when it returns nothing; positions inside subgroups are not checked.
            using (WTDataSet wtdataSet = wtdp.OpenDataset("SELECT COUNT(Pos) FROM Groups WHERE (GroupID Is NULL) GROUP BY Pos HAVING COUNT(Pos) > 1;"))
            {
                result = wtdataSet.IsEmpty();
            }
            return result;
        }

        /// <summary>
        /// Highest Pos over all groups, whatever their parent.
        /// </summary>
        public static int GetMaxPos(WTDataProvider WTDP)
        {
            int result;
            using (WTDataSet wtdataSet = WTDP.OpenDataset("SELECT Max(Pos) AS MaxPos FROM Groups;"))
            {
                result = wtdataSet.GetFieldValueAsInt("MaxPos");
            }
            return result;
        }

        /// <summary>
        /// Like GetMaxPos, but limited through ListQueryFilter to the children of subtreeID, or to
        /// top-level groups when it is null.
        /// </summary>
        public static int GetMaxPosForSubtree(WTDataProvider WTDP, int? subtreeID)
        {
            int result;
            using (WTDataSet wtdataSet = WTDP.OpenDataset("SELECT Max(Pos) AS MaxPos FROM Groups WHERE " + Group.ListQueryFilter(subtreeID) + ";"))
            {
                result = wtdataSet.GetFieldValueAsInt("MaxPos");
            }
            return result;
        }

        /// <summary>
        /// A null parent becomes GroupID IS NULL because an equality test against NULL never
        /// matches in SQL; for 7 the filter is GroupID = 7.
        /// </summary>
        public static string ListQueryFilter(int? subtreeID)
        {
            return (subtreeID != null) ? string.Format("GroupID = {0}", subtreeID) : "GroupID IS NULL";
        }

        /// <summary>
        /// Factory that builds a Group for the given key with the given provider.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new Group(wtdp, keyvalue);
        }

        /// <summary>
        /// IUpdatableFromCat implementation
        /// </summary>
        /// <seealso cref="IUpdatableFromCat"/>
        public void FillDataFromCatalog(DataRow dr)
        {
            // A catalogue row is loaded exactly as a database row.
            FillDataFromWTDataSet(dr);
        }

        /// <summary>
        /// IUpdatableFromCat implementation
        /// </summary>
        /// <param name="dr"></param>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            // Copies catalogue values over this group but leaves ID and owner untouched. GroupID
            // is assigned before the Pos block because the fallback position is computed among the
            // children of the parent stored here.
            Name1 = WTDataProvider.GetFieldValueAsString(dr, "Name1");
            Name2 = WTDataProvider.GetFieldValueAsString(dr, "Name2");
            Rem1 = WTDataProvider.GetFieldValueAsString(dr, "Rem1");
            Rem2 = WTDataProvider.GetFieldValueAsString(dr, "Rem2");
            GroupID = WTDataProvider.GetFieldValueAsNullableInt(dr, "GroupID");
            Active = WTDataProvider.GetFieldValueAsBool(dr, "Active");
            Pic = WTDataProvider.GetFieldValueAsByteArray(dr, "Pic");
            UpperGroup = WTDataProvider.GetFieldValueAsBool(dr, "UpperGroup");
            // A null catalogue Pos keeps 0 when Pos is 0. Otherwise Pos becomes one above the highest
            // Pos among the new parent's children, for example 6 for siblings at 2 and 5.
            if (dr["Pos"] == DBNull.Value)
            {
                if (Pos != 0)
                {
                    Pos = Group.GetMaxPosForSubtree(base.WTDP, GroupID) + 1;
                }
            }
            else
            {
                Pos = WTDataProvider.GetFieldValueAsInt(dr, "Pos");
            }
            URL = WTDataProvider.GetFieldValueAsString(dr, "URL");
        }
    }
}
