/*
 * A COM event sink for the WTDNC event interface. The event provider advises one instance per
 * added handler and fills exactly one delegate slot. Each callback is forwarded to its slot when
 * that slot is set and ignored otherwise, so a sink reacts to only one event kind.
 */
using System.Runtime.InteropServices;

namespace WTDNCLib
{
	/// <summary>
	/// These attributes hide the class from type library browsers, expose only the implemented
	/// event interface to COM, and let COM call into it.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public sealed class _IWTDNCEvents_SinkHelper : _IWTDNCEvents
	{
		/// <summary>
		/// The cookie returned by IConnectionPoint.Advise, which the provider needs later for
		/// Unadvise.
		/// </summary>
		public int m_dwCookie;

		public _IWTDNCEvents_OnAbortEventHandler m_OnAbortDelegate;

		public _IWTDNCEvents_OnErrorEventHandler m_OnErrorDelegate;

		public _IWTDNCEvents_OnTimerEventHandler m_OnTimerDelegate;

		public _IWTDNCEvents_OnDoneEventHandler m_OnDoneDelegate;

		public _IWTDNCEvents_OnEditorEventHandler m_OnEditorDelegate;

		public void OnAbort(int id)
		{
            if (m_OnAbortDelegate != null)
	            m_OnAbortDelegate(id);
	        return;
		}

		public void OnError(int id, int code, string message)
		{
			if (m_OnErrorDelegate != null)
	            m_OnErrorDelegate(id, code, message);
	        return;
		}

		public void OnTimer(int id, int first, int second)
		{
            if (m_OnTimerDelegate != null)
	            m_OnTimerDelegate(id, first, second);
	        return;
		}

		public void OnDone(int id, short status, object data)
		{
            if (m_OnDoneDelegate != null)
	            m_OnDoneDelegate(id, status, data);
	        return;
		}

		public void OnEditor(int id, short mode, object data)
		{
            if (m_OnEditorDelegate != null)
	            m_OnEditorDelegate(id, mode, data);
	        return;
		}

		/// <summary>
		/// The constructor is internal, so sinks are created only within this assembly. Every slot
		/// starts empty, and the provider sets the cookie and one delegate after Advise succeeds.
		/// </summary>
		internal _IWTDNCEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnAbortDelegate = null;
			m_OnErrorDelegate = null;
			m_OnTimerDelegate = null;
			m_OnDoneDelegate = null;
			m_OnEditorDelegate = null;
		}
	}
}
