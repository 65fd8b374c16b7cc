/*
 * Base entity for revision records: revision number, change date, user and reason strings, and the
 * states and mode of a change. Each enum property wraps an int property mapped to a database field
 * with a default, so the database keeps plain integers. After an insert it reports the revision to
 * the shared change observer.
 */
using System;
using System.Windows.Forms;

using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class RevisionBase:WTEntity
    {
        /// <summary>
        /// ID is another name for Nr; reading or writing one changes the other.
        /// </summary>
        public long ID
        {
            get
            {
                return this.Nr;
            }
            set
            {
                this.Nr = value;
            }
        }

        [Datos.WTNT.Util.DBFieldInt]
        public int Revision { get; set; }

        [Datos.WTNT.Util.DBFieldDateTime]
        public DateTime ChangeDate { get; set; }

        [Datos.WTNT.Util.DBFieldString]
        public string LanriNorUser { get; set; }

        [Datos.WTNT.Util.DBFieldString]
        public string WindowsUser { get; set; }

        [Datos.WTNT.Util.DBFieldString]
        public string Signed { get; set; }

        [Datos.WTNT.Util.DBFieldString]
        public string ChangeReason { get; set; }

        public int _IntChangeFromState;
        /// <summary>
        /// Stored in the ChangeFromState column, defaulting to 1; ChangeFromState below casts it to
        /// RevisionStates.
        /// </summary>
        [Datos.WTNT.Util.DBFieldInt(DBFieldName = "ChangeFromState", DefaultValue = 1)]
        public int IntChangeFromState { get { return this._IntChangeFromState; } set { this._IntChangeFromState = value; } }
        public RevisionStates ChangeFromState { get { return (RevisionStates)this.IntChangeFromState; } set { this.IntChangeFromState = (int)value; } }

        public int _IntChangeToState;
        /// <summary>
        /// Stored in the ChangeToState column, defaulting to 1.
        /// </summary>
        [Datos.WTNT.Util.DBFieldInt(DBFieldName = "ChangeToState", DefaultValue = 1)]
        public int IntChangeToState { get { return this._IntChangeToState; } set { this._IntChangeToState = value; } }
        public RevisionStates ChangeToState { get { return (RevisionStates)this.IntChangeToState; } set { this.IntChangeToState = (int)value; } }

        private int _IntMode;
        /// <summary>
        /// Stored in the Mode column, defaulting to 0; Mode below casts it to TrackModes.
        /// </summary>
        [Datos.WTNT.Util.DBFieldInt(DBFieldName = "Mode", DefaultValue = 0)]
        public int IntMode { get { return this._IntMode; } set { this._IntMode = value; } }
        public TrackModes Mode { get { return (TrackModes)this.IntMode; } set { this.IntMode = (int)value; } }

        protected RevisionBase()
            : base()
        {
        }

        protected RevisionBase(WTDataProvider wtdp, int nr)
            : base(wtdp, nr)
        {
        }

        /// <summary>
        /// Does nothing here; subclasses override it to copy values from another entity.
        /// </summary>
        public virtual void FillValuesFromEntity(WTDataBound entity)
        {

        }

        /// <summary>
        /// The notification runs after the base insert, with the record's number as it stands then.
        /// </summary>
        public override long DBInsert(out int affected)
        {
            base.DBInsert(out affected);
            WTEntityChangeObserver.GetInstance().NotifyRevisionUpdate(this, this.NrAsInt);
            // Returns the affected-row count from the base call, not the base method's return
            // value.
            return affected;        
        }
    }
}
