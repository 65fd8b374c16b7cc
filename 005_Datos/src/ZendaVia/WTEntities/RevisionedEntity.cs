using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// An abstract basic class for database entities that has linked
    /// data revisions that will control the states (revision progress) of the entity and
    /// can restore previous versions (<seealso cref="RevisionBase"/>).
    /// </summary>
    public abstract class RevisionedEntity : WTEntity
    {
        /// <summary>
        /// A private dictionary to hold the state names retrieved from the RCStates table,
        /// with an ID as key and a state name as value.
        /// </summary>
        private static Dictionary<int, string> RCStateNamesFromRCStatesTable;

        #region Abstract methods and properties.

        /// <summary>
        /// Gets the name origin. Used mainly for dialog titles and the like.
        /// </summary>
        public abstract string GetRevisionEntityName();

        /// <summary>
        /// Gets the description of this entity. Will be used as label.
        /// </summary>
        public abstract string GetRevisionEntityDescription();

        /// <summary>
        /// Gets the revision instance of this entity from the database. So it's read only !
        /// </summary>
        /// <param name="nr">The number (id) of the revision.</param>
        public abstract RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr);

        /// <summary>
        /// Gets the name of the revisions table for this entity.
        /// </summary>
        public abstract string GetRevisionsTableName();

        /// <summary>
        /// Gets the name of the entity referenced field in the revisions table.
        /// This should be the same en in the revisioned entity's table !
        /// </summary>
        public abstract string GetRevisionEntityFieldName();

        /// <summary>
        /// Determines whether this instance has a cascaded revision sub element.
        /// </summary>
        public abstract bool HasCascaded();

        /// <summary>
        /// Gets the cascaded command.
        /// </summary>
        public abstract OleDbCommand GetCascadedCommand();

        #endregion

        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the <see cref="RevisionedEntity"/> class.
        /// </summary>
        public RevisionedEntity()
            : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RevisionedEntity"/> class.
        /// </summary>
        /// <param name="_wtdp">The WT data provider instance.</param>
        /// <param name="_activeNr">The active nr.</param>
        public RevisionedEntity(WTDataProvider _wtdp, Int64 _activeNr)
            : base(_wtdp, _activeNr) { }

        #endregion

        #region Properties.

        /// <summary>
        /// Gets the displayed name. Revisioned entities can present their revision info name instead.
        /// </summary>
        public override string DisplayedName
        {
            get { return GetRevisionEntityName(); }
        }

        #endregion

        #region Methods.


        /// <summary>
        /// The newest revision row decides the state. An entity with no revision rows counts as
        /// Edit.
        /// </summary>
        public virtual RevisionStates GetLastRevisionState()
        {
            using (WTDataSet ds = this.WTDP.OpenDataset(
                "SELECT TOP 1 ChangeToState AS State FROM {0} WHERE {1}={2} ORDER BY Revision DESC;", 
                    this.GetRevisionsTableName(), this.GetRevisionEntityFieldName(), this.Nr))
            {
                if (ds.IsEmpty())
                    return RevisionStates.Edit;
                else
                    return (RevisionStates)ds.GetFieldValueAsInt("State");
            }
        }

        /// <summary>
        /// Gets the revision state name.
        /// </summary>
        /// <param name="RevisionState">State of the revision.</param>
        /// <returns>A name or empty string</returns>
        public string GetRevisionStateName(RevisionStates RevisionState)
        {
            // The names are loaded once per process into a static dictionary, from whichever
            // provider asks first. Later edits to RCStates are not picked up. The check-then-fill
            // is not synchronized between threads.
            if (RCStateNamesFromRCStatesTable == null) // first time
            {
                RCStateNamesFromRCStatesTable = new Dictionary<int, string>();
                using (WTDataSet ds = this.WTDP.OpenDataset(
                    "SELECT ID, Name FROM RCStates ORDER BY RCStates.ID"))
                {
                    foreach (System.Data.DataRow dr in ds.GetRows())
                    {
                        // Add throws if RCStates holds a duplicate ID. Convert.ToInt16 throws for
                        // IDs above 32767.
                        RCStateNamesFromRCStatesTable.Add(
                            Convert.ToInt16(dr["ID"]),
                            dr["Name"].ToString());
                    }
                }
            }

            string result;
            // A state with no RCStates row gives an empty string rather than an exception.
            if (RCStateNamesFromRCStatesTable.TryGetValue((int)RevisionState, out result))
                return result;
            else
                return string.Empty;    // non exist or not found for some reason
        }

        /// <summary>
        /// Gets the last revision state name.
        /// </summary>
        public string GetLastRevisionStateName()
        {
            return this.GetRevisionStateName(this.GetLastRevisionState());
        }


        /// <summary>
        /// Both RCStateName and RCState query the database on every get, so avoid reading them in
        /// tight loops or grid bindings.
        /// </summary>
        public string RCStateName
        {
            get { return this.GetLastRevisionStateName(); }
        }

        public RevisionStates RCState
        {
            get { return this.GetLastRevisionState(); }
        }

        #endregion

        #region Virtual methods for easier overriding in inherited classes.

        /// <summary>
        /// The value of Nr is formatted directly into the SQL. Overrides must keep the MaxRevision
        /// column alias, because GetMaxRevision reads it.
        /// </summary>
        public virtual string GetMaxRevisionQuery()
        {
            return string.Format(
                "SELECT {0}, Max(Revision) AS MaxRevision FROM {1} WHERE {0}={2} GROUP BY {0};",
                this.GetRevisionEntityFieldName(), this.GetRevisionsTableName(), this.Nr);
        }

        /// <summary>
        /// Gets the maximum revision nr. of this instance from the database. Call with the active Nr !
        /// </summary>
        /// <returns>The maximum revision #, or 1 if no revision records exist.</returns>
        public virtual int GetMaxRevision()
        {
            // Returns 1 both when the highest revision is 1 and when no revisions exist. Callers
            // cannot tell these two cases apart.
            using (WTDataSet ds = this.WTDP.OpenDataset(this.GetMaxRevisionQuery()))
            {
                if (ds.IsEmpty())
                    return 1;
                else
                    return ds.GetFieldValueAsInt("MaxRevision");
            }
        }

        #endregion
    }
}
