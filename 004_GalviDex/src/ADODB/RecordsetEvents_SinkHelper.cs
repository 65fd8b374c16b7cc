/*
 * Implements the RecordsetEvents interface as a COM-visible event sink that passes each incoming
 * recordset event to a matching delegate field. Every event method checks its own delegate and
 * calls it with the same arguments, or does nothing when the delegate is null. Ref parameters are
 * passed on by reference, so a status or flag the handler sets reaches the caller. The internal
 * constructor clears the cookie and every delegate, so no event is handled until code in the same
 * assembly assigns a delegate.
 */
namespace ADODB
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.Expando;

    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public sealed class RecordsetEvents_SinkHelper : RecordsetEvents
    {
        /// <summary>
        /// One public delegate field per event; assigning one turns that event on, and setting it
        /// back to null turns it off again.
        /// </summary>
        public RecordsetEvents_FetchCompleteEventHandler m_FetchCompleteDelegate;
        public RecordsetEvents_FetchProgressEventHandler m_FetchProgressDelegate;
        public RecordsetEvents_EndOfRecordsetEventHandler m_EndOfRecordsetDelegate;
        public RecordsetEvents_MoveCompleteEventHandler m_MoveCompleteDelegate;
        public RecordsetEvents_WillMoveEventHandler m_WillMoveDelegate;
        public RecordsetEvents_RecordsetChangeCompleteEventHandler m_RecordsetChangeCompleteDelegate;
        public RecordsetEvents_WillChangeRecordsetEventHandler m_WillChangeRecordsetDelegate;
        public RecordsetEvents_RecordChangeCompleteEventHandler m_RecordChangeCompleteDelegate;
        public RecordsetEvents_WillChangeRecordEventHandler m_WillChangeRecordDelegate;
        public RecordsetEvents_FieldChangeCompleteEventHandler m_FieldChangeCompleteDelegate;
        public RecordsetEvents_WillChangeFieldEventHandler m_WillChangeFieldDelegate;
        public int m_dwCookie;

        /// <summary>
        /// The null check makes the event a no-op when no handler is set; A_2 is passed by ref, so
        /// a status the handler writes flows back to the event's caller.
        /// </summary>
        public void FetchComplete(Error A_1, ref EventStatusEnum A_2, Recordset A_3)
        {
            if (this.m_FetchCompleteDelegate != null)
            {
                this.m_FetchCompleteDelegate(A_1, ref A_2, A_3);
                return;
            }
        }

        public void FetchProgress(int A_1, int A_2, ref EventStatusEnum A_3, Recordset A_4)
        {
            if (this.m_FetchProgressDelegate != null)
            {
                this.m_FetchProgressDelegate(A_1, A_2, ref A_3, A_4);
                return;
            }
        }

        /// <summary>
        /// Both A_1 and A_2 are forwarded by ref, so the handler can change the bool flag and the
        /// status seen by the caller.
        /// </summary>
        public void EndOfRecordset(ref bool A_1, ref EventStatusEnum A_2, Recordset A_3)
        {
            if (this.m_EndOfRecordsetDelegate != null)
            {
                this.m_EndOfRecordsetDelegate(ref A_1, ref A_2, A_3);
                return;
            }
        }

        /// <summary>
        /// The argument order of the handler call matches the event's own signature, and only A_3
        /// is by ref; the same holds for the other forwarding methods.
        /// </summary>
        public void MoveComplete(EventReasonEnum A_1, Error A_2, ref EventStatusEnum A_3, Recordset A_4)
        {
            if (this.m_MoveCompleteDelegate != null)
            {
                this.m_MoveCompleteDelegate(A_1, A_2, ref A_3, A_4);
                return;
            }
        }

        public void WillMove(EventReasonEnum A_1, ref EventStatusEnum A_2, Recordset A_3)
        {
            if (this.m_WillMoveDelegate != null)
            {
                this.m_WillMoveDelegate(A_1, ref A_2, A_3);
                return;
            }
        }

        public void RecordsetChangeComplete(EventReasonEnum A_1, Error A_2, ref EventStatusEnum A_3, Recordset A_4)
        {
            if (this.m_RecordsetChangeCompleteDelegate != null)
            {
                this.m_RecordsetChangeCompleteDelegate(A_1, A_2, ref A_3, A_4);
                return;
            }
        }

        public void WillChangeRecordset(EventReasonEnum A_1, ref EventStatusEnum A_2, Recordset A_3)
        {
            if (this.m_WillChangeRecordsetDelegate != null)
            {
                this.m_WillChangeRecordsetDelegate(A_1, ref A_2, A_3);
                return;
            }
        }

        public void RecordChangeComplete(EventReasonEnum A_1, int A_2, Error A_3, ref EventStatusEnum A_4, Recordset A_5)
        {
            if (this.m_RecordChangeCompleteDelegate != null)
            {
                this.m_RecordChangeCompleteDelegate(A_1, A_2, A_3, ref A_4, A_5);
                return;
            }
        }

        public void WillChangeRecord(EventReasonEnum A_1, int A_2, ref EventStatusEnum A_3, Recordset A_4)
        {
            if (this.m_WillChangeRecordDelegate != null)
            {
                this.m_WillChangeRecordDelegate(A_1, A_2, ref A_3, A_4);
                return;
            }
        }

        /// <summary>
        /// A_2 is handed on as the same object reference it arrived as, with no conversion.
        /// </summary>
        public void FieldChangeComplete(int A_1, object A_2, Error A_3, ref EventStatusEnum A_4, Recordset A_5)
        {
            if (this.m_FieldChangeCompleteDelegate != null)
            {
                this.m_FieldChangeCompleteDelegate(A_1, A_2, A_3, ref A_4, A_5);
                return;
            }
        }

        public void WillChangeField(int A_1, object A_2, ref EventStatusEnum A_3, Recordset A_4)
        {
            if (this.m_WillChangeFieldDelegate != null)
            {
                this.m_WillChangeFieldDelegate(A_1, A_2, ref A_3, A_4);
                return;
            }
        }

        /// <summary>
        /// The explicit nulls give the same values the fields would have by default. Because the
        /// constructor is internal, only code in this assembly can create a sink.
        /// </summary>
        internal RecordsetEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_FetchCompleteDelegate = null;
            this.m_FetchProgressDelegate = null;
            this.m_EndOfRecordsetDelegate = null;
            this.m_MoveCompleteDelegate = null;
            this.m_WillMoveDelegate = null;
            this.m_RecordsetChangeCompleteDelegate = null;
            this.m_WillChangeRecordsetDelegate = null;
            this.m_RecordChangeCompleteDelegate = null;
            this.m_WillChangeRecordDelegate = null;
            this.m_FieldChangeCompleteDelegate = null;
            this.m_WillChangeFieldDelegate = null;
        }
    }
}
