namespace WTDNCLib {
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes; // connection point
	using System.Collections;
	
	/// <summary>CWTDNCEvents eventprovider for connection points events</summary>
	internal sealed class _IWTDNCEvents_EventProvider: _IWTDNCEvents_Event, IDisposable {
	    // Handle to Connection Point Container (for connecting/disconnecting to connection point)
	    private IConnectionPointContainer m_ConnectionPointContainer;

	    // Collection of the event helper/sinks (which convert IDispatch events to .NET delegates for the user)
	    private ArrayList m_aEventSinkHelpers;

	    // Handle to Connection Point for wt.dnc' CWTDNCEvents interface
	    private IConnectionPoint m_ConnectionPoint;
	
	    /// <summary>
	    /// Looks up the connection point for the events interface in the container passed to the
	    /// constructor. Called lazily on the first add_ of any event, and again after the last
	    /// helper is removed, which nulls both fields.
	    /// </summary>
	    private void Init() {
	        IConnectionPoint tempConnectionPoint = null ;
	        Guid CTGUID_CWTDNCEvents = new Guid("{aef238aa-8e25-4c29-8b66-961cfcca4e77}");
	        m_ConnectionPointContainer.FindConnectionPoint(ref CTGUID_CWTDNCEvents, out tempConnectionPoint);

	        // Store the handle for later Unadvising
	        m_ConnectionPoint = (IConnectionPoint)tempConnectionPoint;
	        // A new list on every Init, so helpers from before a full release are never reused.
	        m_aEventSinkHelpers = new ArrayList();
	    }
	
	    // Methods to support the connection-point-based event model
	    #region "Implementation of OnAbort"
	    public void add_OnAbort(_IWTDNCEvents_OnAbortEventHandler f) {
	        // The lock covers the null check, Init, Advise and the list add, so two concurrent
	        // adds cannot both run Init or leave a helper without a cookie.
	        lock(this) {
	            int cookie ;
	            // Each subscription gets its own sink and cookie, even for the same delegate, so
	            // adding one handler twice advises twice.
	            _IWTDNCEvents_SinkHelper helper = new _IWTDNCEvents_SinkHelper();

	            // Null both on the first add and after the last remove released the connection
	            // point.
	            if (m_ConnectionPoint == null) {
	                Init();
	            }

	            // Hook up to the source
	            m_ConnectionPoint.Advise(helper, out cookie);

	            // Assign the cookie to this sink, so it can later be Unadvised
	            helper.m_dwCookie = cookie;
	            // Only this event's delegate is set on the helper; the other delegate slots stay
	            // null, so a remove of another event kind never matches it.
	            helper.m_OnAbortDelegate = f;

	            // Save off the helper in a collection so when we Unadvise from the source we can release the correct helper
	            m_aEventSinkHelpers.Add(helper);
	        }
	    }
	
	    /// <summary>
	    /// Removes only the first helper whose OnAbort delegate equals f; a delegate added twice
	    /// needs two removes. An unknown f, or a call after everything was released, does nothing.
	    /// </summary>
	    public void remove_OnAbort(_IWTDNCEvents_OnAbortEventHandler f) {
	        lock(this) {
	            if (m_aEventSinkHelpers != null) {
	                // Count is taken before RemoveAt, so count == 1 below means the list is now
	                // empty.
	                int count = m_aEventSinkHelpers.Count;
	                // find this event helper/sink in the collection we store
	                for (int x = 0;  x < count;  x++) {
	                    // The list holds only _IWTDNCEvents_SinkHelper instances, so the cast
	                    // holds for every element.
	                    _IWTDNCEvents_SinkHelper helper = (_IWTDNCEvents_SinkHelper)m_aEventSinkHelpers[x];
	                    // is this the one?
	                    if ((helper.m_OnAbortDelegate != null) && (helper.m_OnAbortDelegate.Equals(f))) {
	                        // remove this helper/sink from our collection
	                        m_aEventSinkHelpers.RemoveAt(x);
	                        // Unadvise from the source using the cookie
	                        m_ConnectionPoint.Unadvise(helper.m_dwCookie) ;

	                        // if collection is now empty then release connection point
	                        if (count == 1) {
	                            //release connection point object, its not needed any more
	                            Marshal.ReleaseComObject(m_ConnectionPoint) ;
	                            // Clearing both fields makes the next add run Init again and makes
	                            // later removes no-ops.
	                            m_ConnectionPoint = null ;
	                            m_aEventSinkHelpers = null ;
	                        }
	                        // Break is needed: the loop bound is the old count and the indices
	                        // shifted after RemoveAt.
	                        break ;
	                    }
	                }
	            }
	        }
	    }
	    #endregion

	    #region "Implementation of OnError"
	    /// <summary>
	    /// Same pattern as add_OnAbort; only m_OnErrorDelegate is set on the new helper.
	    /// </summary>
	    public void add_OnError(_IWTDNCEvents_OnErrorEventHandler f) {
	        lock(this) {
	            int cookie ;
	            _IWTDNCEvents_SinkHelper helper = new _IWTDNCEvents_SinkHelper();

	            if (m_ConnectionPoint == null) {
	                Init();
	            }

	            // Hook up to the source
	            m_ConnectionPoint.Advise(helper, out cookie);

	            // Assign the cookie to this sink, so it can later be Unadvised
	            helper.m_dwCookie = cookie;
	            helper.m_OnErrorDelegate = f;

	            // Save off the helper in a collection so when we Unadvise from the source we can release the correct helper
	            m_aEventSinkHelpers.Add(helper);
	        }
	    }
	
	    /// <summary>
	    /// Same as remove_OnAbort, matching on m_OnErrorDelegate; the release on the last helper
	    /// applies across all event kinds, not per event.
	    /// </summary>
	    public void remove_OnError(_IWTDNCEvents_OnErrorEventHandler f) {
	        lock(this) {
	            if (m_aEventSinkHelpers != null) {
	                int count = m_aEventSinkHelpers.Count;
	                // find this event helper/sink in the collection we store
	                for (int x = 0;  x < count;  x++) {
	                    _IWTDNCEvents_SinkHelper helper = (_IWTDNCEvents_SinkHelper)m_aEventSinkHelpers[x];
	                    // is this the one?
	                    if ((helper.m_OnErrorDelegate != null) && (helper.m_OnErrorDelegate.Equals(f))) {
	                        // remove this helper/sink from our collection
	                        m_aEventSinkHelpers.RemoveAt(x);
	                        // Unadvise from the source using the cookie
	                        m_ConnectionPoint.Unadvise(helper.m_dwCookie) ;

	                        // if collection is now empty then release connection point
	                        if (count == 1) {
	                            //release connection point object, its not needed any more
	                            Marshal.ReleaseComObject(m_ConnectionPoint) ;
	                            m_ConnectionPoint = null ;
	                            m_aEventSinkHelpers = null ;
	                        }
	                        break ;
	                    }
	                }
	            }
	        }
	    }
	    #endregion

	    #region "Implementation of OnTimer"
	    /// <summary>
	    /// Same pattern as add_OnAbort, for OnTimer.
	    /// </summary>
	    public void add_OnTimer(_IWTDNCEvents_OnTimerEventHandler f) {
	        lock(this) {
	            int cookie ;
	            _IWTDNCEvents_SinkHelper helper = new _IWTDNCEvents_SinkHelper();

	            if (m_ConnectionPoint == null) {
	                Init();
	            }

	            // Hook up to the source
	            m_ConnectionPoint.Advise(helper, out cookie);

	            // Assign the cookie to this sink, so it can later be Unadvised
	            helper.m_dwCookie = cookie;
	            helper.m_OnTimerDelegate = f;

	            // Save off the helper in a collection so when we Unadvise from the source we can release the correct helper
	            m_aEventSinkHelpers.Add(helper);
	        }
	    }
	
	    /// <summary>
	    /// Same as remove_OnAbort, matching on m_OnTimerDelegate.
	    /// </summary>
	    public void remove_OnTimer(_IWTDNCEvents_OnTimerEventHandler f) {
	        lock(this) {
	            if (m_aEventSinkHelpers != null) {
	                int count = m_aEventSinkHelpers.Count;
	                // find this event helper/sink in the collection we store
	                for (int x = 0;  x < count;  x++) {
	                    _IWTDNCEvents_SinkHelper helper = (_IWTDNCEvents_SinkHelper)m_aEventSinkHelpers[x];
	                    // is this the one?
	                    if ((helper.m_OnTimerDelegate != null) && (helper.m_OnTimerDelegate.Equals(f))) {
	                        // remove this helper/sink from our collection
	                        m_aEventSinkHelpers.RemoveAt(x);
	                        // Unadvise from the source using the cookie
	                        m_ConnectionPoint.Unadvise(helper.m_dwCookie) ;

	                        // if collection is now empty then release connection point
	                        if (count == 1) {
	                            //release connection point object, its not needed any more
	                            Marshal.ReleaseComObject(m_ConnectionPoint) ;
	                            m_ConnectionPoint = null ;
	                            m_aEventSinkHelpers = null ;
	                        }
	                        break ;
	                    }
	                }
	            }
	        }
	    }
	    #endregion

	    #region "Implementation of OnDone"
	    /// <summary>
	    /// Same pattern as add_OnAbort, for OnDone.
	    /// </summary>
	    public void add_OnDone(_IWTDNCEvents_OnDoneEventHandler f) {
	        lock(this) {
	            int cookie ;
	            _IWTDNCEvents_SinkHelper helper = new _IWTDNCEvents_SinkHelper();

	            if (m_ConnectionPoint == null) {
	                Init();
	            }

	            // Hook up to the source
	            m_ConnectionPoint.Advise(helper, out cookie);

	            // Assign the cookie to this sink, so it can later be Unadvised
	            helper.m_dwCookie = cookie;
	            helper.m_OnDoneDelegate = f;

	            // Save off the helper in a collection so when we Unadvise from the source we can release the correct helper
	            m_aEventSinkHelpers.Add(helper);
	        }
	    }
	
	    /// <summary>
	    /// Same as remove_OnAbort, matching on m_OnDoneDelegate.
	    /// </summary>
	    public void remove_OnDone(_IWTDNCEvents_OnDoneEventHandler f) {
	        lock(this) {
	            if (m_aEventSinkHelpers != null) {
	                int count = m_aEventSinkHelpers.Count;
	                // find this event helper/sink in the collection we store
	                for (int x = 0;  x < count;  x++) {
	                    _IWTDNCEvents_SinkHelper helper = (_IWTDNCEvents_SinkHelper)m_aEventSinkHelpers[x];
	                    // is this the one?
	                    if ((helper.m_OnDoneDelegate != null) && (helper.m_OnDoneDelegate.Equals(f))) {
	                        // remove this helper/sink from our collection
	                        m_aEventSinkHelpers.RemoveAt(x);
	                        // Unadvise from the source using the cookie
	                        m_ConnectionPoint.Unadvise(helper.m_dwCookie) ;

	                        // if collection is now empty then release connection point
	                        if (count == 1) {
	                            //release connection point object, its not needed any more
	                            Marshal.ReleaseComObject(m_ConnectionPoint) ;
	                            m_ConnectionPoint = null ;
	                            m_aEventSinkHelpers = null ;
	                        }
	                        break ;
	                    }
	                }
	            }
	        }
	    }
	    #endregion

	    #region "Implementation of OnEditor"
	    /// <summary>
	    /// Same pattern as add_OnAbort, for OnEditor.
	    /// </summary>
	    public void add_OnEditor(_IWTDNCEvents_OnEditorEventHandler f) {
	        lock(this) {
	            int cookie ;
	            _IWTDNCEvents_SinkHelper helper = new _IWTDNCEvents_SinkHelper();

	            if (m_ConnectionPoint == null) {
	                Init();
	            }

	            // Hook up to the source
	            m_ConnectionPoint.Advise(helper, out cookie);

	            // Assign the cookie to this sink, so it can later be Unadvised
	            helper.m_dwCookie = cookie;
	            helper.m_OnEditorDelegate = f;

	            // Save off the helper in a collection so when we Unadvise from the source we can release the correct helper
	            m_aEventSinkHelpers.Add(helper);
	        }
	    }
	
	    /// <summary>
	    /// Same as remove_OnAbort, matching on m_OnEditorDelegate.
	    /// </summary>
	    public void remove_OnEditor(_IWTDNCEvents_OnEditorEventHandler f) {
	        lock(this) {
	            if (m_aEventSinkHelpers != null) {
	                int count = m_aEventSinkHelpers.Count;
	                // find this event helper/sink in the collection we store
	                for (int x = 0;  x < count;  x++) {
	                    _IWTDNCEvents_SinkHelper helper = (_IWTDNCEvents_SinkHelper)m_aEventSinkHelpers[x];
	                    // is this the one?
	                    if ((helper.m_OnEditorDelegate != null) && (helper.m_OnEditorDelegate.Equals(f))) {
	                        // remove this helper/sink from our collection
	                        m_aEventSinkHelpers.RemoveAt(x);
	                        // Unadvise from the source using the cookie
	                        m_ConnectionPoint.Unadvise(helper.m_dwCookie) ;

	                        // if collection is now empty then release connection point
	                        if (count == 1) {
	                            //release connection point object, its not needed any more
	                            Marshal.ReleaseComObject(m_ConnectionPoint) ;
	                            m_ConnectionPoint = null ;
	                            m_aEventSinkHelpers = null ;
	                        }
	                        break ;
	                    }
	                }
	            }
	        }
	    }
	    #endregion

	    /// <summary>
	    /// The server must implement IConnectionPointContainer, or this cast throws. No connection
	    /// is made until the first add_.
	    /// </summary>
	    public _IWTDNCEvents_EventProvider(object server) {
	        m_ConnectionPointContainer = (IConnectionPointContainer)server;
	    }
	
	    /// <summary>
	    /// Finalize does the cleanup; SuppressFinalize then stops it from running a second time
	    /// during garbage collection.
	    /// </summary>
	    public void Dispose() {
	        Finalize();
	        GC.SuppressFinalize(this);
	    }
	}

}
