/*
 * Receives Recordset event callbacks through the RecordsetEvents interface and hands each one to
 * the matching public delegate field, doing nothing when that field is null. Code outside the
 * class assigns the eleven delegate fields, one per event, and the constructor starts them all at
 * null along with the cookie. Ref parameters such as adStatus and fMoreData go to the delegate by
 * reference, so a handler's changes reach whoever raised the event.
 */
using System;
using System.Runtime.InteropServices;
namespace ADODB
{	
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public sealed class RecordsetEvents_SinkHelper: RecordsetEvents
	{
		/// <summary>
		/// Public so the creator of the sink can assign handlers directly; each field stores one
		/// delegate, and a multicast delegate invokes each of its targets in turn.
		/// </summary>
		public RecordsetEvents_WillChangeFieldEventHandler m_WillChangeFieldDelegate;
		public RecordsetEvents_FieldChangeCompleteEventHandler m_FieldChangeCompleteDelegate;
		public RecordsetEvents_WillChangeRecordEventHandler m_WillChangeRecordDelegate;
		public RecordsetEvents_RecordChangeCompleteEventHandler m_RecordChangeCompleteDelegate;
		public RecordsetEvents_WillChangeRecordsetEventHandler m_WillChangeRecordsetDelegate;
		public RecordsetEvents_RecordsetChangeCompleteEventHandler m_RecordsetChangeCompleteDelegate;
		public RecordsetEvents_WillMoveEventHandler m_WillMoveDelegate;
		public RecordsetEvents_MoveCompleteEventHandler m_MoveCompleteDelegate;
		public RecordsetEvents_EndOfRecordsetEventHandler m_EndOfRecordsetDelegate;
		public RecordsetEvents_FetchProgressEventHandler m_FetchProgressDelegate;
		public RecordsetEvents_FetchCompleteEventHandler m_FetchCompleteDelegate;
		/// <summary>
		/// Starts at 0; nothing in this class reads or changes it after construction.
		/// </summary>
		public int m_dwCookie;
		
		public void WillChangeField(int cFields, object Fields, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			// With no handler the call returns at once and adStatus goes back to the caller
			// unchanged; every method below follows the same pattern.
			if (m_WillChangeFieldDelegate != null)
				m_WillChangeFieldDelegate(cFields, Fields, ref adStatus, pRecordset);
		}
		
		public void FieldChangeComplete(int cFields, object Fields, Error pError, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_FieldChangeCompleteDelegate != null)
				m_FieldChangeCompleteDelegate(cFields, Fields, pError, ref adStatus, pRecordset);
		}
		
		public void WillChangeRecord(EventReasonEnum adReason, int cRecords, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_WillChangeRecordDelegate != null)
				m_WillChangeRecordDelegate(adReason, cRecords, ref adStatus, pRecordset);
		}
		
		public void RecordChangeComplete(EventReasonEnum adReason, int cRecords, Error pError, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_RecordChangeCompleteDelegate != null)
				m_RecordChangeCompleteDelegate(adReason, cRecords, pError, ref adStatus, pRecordset);
		}
		
		public void WillChangeRecordset(EventReasonEnum adReason, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_WillChangeRecordsetDelegate != null)
				m_WillChangeRecordsetDelegate(adReason, ref adStatus, pRecordset);
		}
		
		public void RecordsetChangeComplete(EventReasonEnum adReason, Error pError, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_RecordsetChangeCompleteDelegate != null)
				m_RecordsetChangeCompleteDelegate(adReason, pError, ref adStatus, pRecordset);
		}
		
		public void WillMove(EventReasonEnum adReason, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_WillMoveDelegate != null)
				m_WillMoveDelegate(adReason, ref adStatus, pRecordset);
		}
		
		public void MoveComplete(EventReasonEnum adReason, Error pError, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_MoveCompleteDelegate != null)
				m_MoveCompleteDelegate(adReason, pError, ref adStatus, pRecordset);
		}
		
		/// <summary>
		/// Both fMoreData and adStatus are passed by reference, so a value a handler writes to
		/// fMoreData is seen by the caller.
		/// </summary>
		public void EndOfRecordset(ref bool fMoreData, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_EndOfRecordsetDelegate != null)
				m_EndOfRecordsetDelegate(ref fMoreData, ref adStatus, pRecordset);
		}
		
		public void FetchProgress(int Progress, int MaxProgress, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_FetchProgressDelegate != null)
				m_FetchProgressDelegate(Progress, MaxProgress, ref adStatus, pRecordset);
		}
		
		public void FetchComplete(Error pError, ref EventStatusEnum adStatus, Recordset pRecordset)
		{
			if (m_FetchCompleteDelegate != null)
				m_FetchCompleteDelegate(pError, ref adStatus, pRecordset);
		}
		
		/// <summary>
		/// Internal, so only code in the same assembly can create the sink; the assignments repeat
		/// the defaults the fields already get.
		/// </summary>
		internal RecordsetEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_WillChangeFieldDelegate = null;
			m_FieldChangeCompleteDelegate = null;
			m_WillChangeRecordDelegate = null;
			m_RecordChangeCompleteDelegate = null;
			m_WillChangeRecordsetDelegate = null;
			m_RecordsetChangeCompleteDelegate = null;
			m_WillMoveDelegate = null;
			m_MoveCompleteDelegate = null;
			m_EndOfRecordsetDelegate = null;
			m_FetchProgressDelegate = null;
			m_FetchCompleteDelegate = null;
		}
	}
}
