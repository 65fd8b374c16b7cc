/*
 * Turns the COM connection-point events of a WTDNC source object into .NET events. Each handler
 * added to OnAbort, OnError, OnTimer, OnDone or OnEditor gets its own sink helper, advised on one
 * shared connection point. That connection point is looked up lazily on the first subscription,
 * from the container passed to the constructor. Removing a handler unadvises its sink, and
 * removing the last sink releases the connection point, so a later add runs Init again. Every add
 * and remove accessor locks the instance, so only one thread at a time changes the helper list and
 * the connection point.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace WTDNCLib
{
    internal sealed partial class _IWTDNCEvents_EventProvider : _IWTDNCEvents_Event, IDisposable
    {
        /// <summary>
        /// The event source given to the constructor. Init asks it for the connection point of the
        /// event interface.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds the advised sink helpers, one per added handler of any event kind. It is null
        /// until Init runs, and null again after the last helper is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// The connection point shared by all sinks. Null means it is not yet initialized or was
        /// released after the last removal, and each add accessor checks this to decide whether to
        /// call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called under the instance lock from an add accessor whenever the connection point is
        /// null. It finds the connection point for the interface identified by riid and starts a
        /// new, empty helper list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            // The interface id of the event interface, built from its 16 raw bytes and passed by
            // reference to FindConnectionPoint.
            Guid riid = new Guid(new byte[]
            {
                170,
                56,
                242,
                174,
                37,
                142,
                41,
                76,
                139,
                102,
                150,
                28,
                252,
                202,
                78,
                119
            });
            // If the container does not offer this interface, the call fails and the add accessor
            // throws. The fields are assigned only after the call, so they stay unchanged.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each addition creates a new sink helper, even when the same delegate is added twice, so
        /// each one has its own cookie and receives its own callback.
        /// </summary>
        public event _IWTDNCEvents_OnAbortEventHandler OnAbort
        {
            add
            {
                bool lockTaken = false;

                try
                {
                    // lockTaken becomes true only once the lock is held, so the finally block
                    // releases only a lock that was actually taken.
                    Monitor.Enter(this, ref lockTaken);
                    // Lazy setup: the first add, or the first add after every handler was removed,
                    // creates the connection point and the helper list.
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = new _IWTDNCEvents_SinkHelper();
                    int cookie = 0;
                    // Registers the sink with the COM source and returns its cookie. If Advise
                    // throws, the helper is never stored and the finally block still releases the
                    // lock.
                    this.m_ConnectionPoint.Advise(iwtdncevents_SinkHelper, out cookie);
                    iwtdncevents_SinkHelper.m_dwCookie = cookie;
                    // Only the OnAbort slot is filled, so this sink forwards abort callbacks and
                    // ignores the other four kinds.
                    iwtdncevents_SinkHelper.m_OnAbortDelegate = value;
                    // Stored so that remove can find the sink by its delegate and unadvise it by
                    // its cookie.
                    this.m_aEventSinkHelpers.Add(iwtdncevents_SinkHelper);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            // Finds the first helper whose OnAbort delegate equals the handler and detaches only
            // that one. Nothing happens if no handler was ever added, if all were already removed,
            // or if no helper matches.
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // This counts helpers of every event kind, taken before the removal. It
                        // decides whether the connection point is still needed.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            // Delegate equality compares target and method, so a new delegate
                            // instance for the same method on the same object also matches.
                            if (iwtdncevents_SinkHelper.m_OnAbortDelegate != null && iwtdncevents_SinkHelper.m_OnAbortDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                // Stops the COM source from calling this sink, using the cookie
                                // saved when it was advised.
                                this.m_ConnectionPoint.Unadvise(iwtdncevents_SinkHelper.m_dwCookie);
                                // Other sinks remain, possibly for other events, so the connection
                                // point is kept. Example: with one OnAbort handler and one OnError
                                // handler, count is 2, and removing the OnAbort one leaves one
                                // helper and keeps the connection point.
                                if (count > 1)
                                {
                                    break;
                                }
                                // Count was 1, so the list is now empty. The connection point is
                                // released and both fields are cleared, so the next add calls Init
                                // and later removes find no list.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Same add and remove pattern as OnAbort, but the handler goes into the helper's OnError
        /// slot, and removal matches on that slot.
        /// </summary>
        public event _IWTDNCEvents_OnErrorEventHandler OnError
        {
            add
            {
                bool lockTaken = false;

                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = new _IWTDNCEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(iwtdncevents_SinkHelper, out cookie);
                    iwtdncevents_SinkHelper.m_dwCookie = cookie;
                    iwtdncevents_SinkHelper.m_OnErrorDelegate = value;
                    this.m_aEventSinkHelpers.Add(iwtdncevents_SinkHelper);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (iwtdncevents_SinkHelper.m_OnErrorDelegate != null && iwtdncevents_SinkHelper.m_OnErrorDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(iwtdncevents_SinkHelper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern again, with the handler stored in and matched against the OnTimer slot.
        /// </summary>
        public event _IWTDNCEvents_OnTimerEventHandler OnTimer
        {
            add
            {
                bool lockTaken = false;

                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = new _IWTDNCEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(iwtdncevents_SinkHelper, out cookie);
                    iwtdncevents_SinkHelper.m_dwCookie = cookie;
                    iwtdncevents_SinkHelper.m_OnTimerDelegate = value;
                    this.m_aEventSinkHelpers.Add(iwtdncevents_SinkHelper);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (iwtdncevents_SinkHelper.m_OnTimerDelegate != null && iwtdncevents_SinkHelper.m_OnTimerDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(iwtdncevents_SinkHelper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern, with the handler stored in and matched against the OnDone slot.
        /// </summary>
        public event _IWTDNCEvents_OnDoneEventHandler OnDone
        {
            add
            {
                bool lockTaken = false;

                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = new _IWTDNCEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(iwtdncevents_SinkHelper, out cookie);
                    iwtdncevents_SinkHelper.m_dwCookie = cookie;
                    iwtdncevents_SinkHelper.m_OnDoneDelegate = value;
                    this.m_aEventSinkHelpers.Add(iwtdncevents_SinkHelper);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (iwtdncevents_SinkHelper.m_OnDoneDelegate != null && iwtdncevents_SinkHelper.m_OnDoneDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(iwtdncevents_SinkHelper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern, with the handler stored in and matched against the OnEditor slot.
        /// </summary>
        public event _IWTDNCEvents_OnEditorEventHandler OnEditor
        {
            add
            {
                bool lockTaken = false;

                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = new _IWTDNCEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(iwtdncevents_SinkHelper, out cookie);
                    iwtdncevents_SinkHelper.m_dwCookie = cookie;
                    iwtdncevents_SinkHelper.m_OnEditorDelegate = value;
                    this.m_aEventSinkHelpers.Add(iwtdncevents_SinkHelper);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            remove
            {
                bool lockTaken = false;

                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _IWTDNCEvents_SinkHelper iwtdncevents_SinkHelper = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (iwtdncevents_SinkHelper.m_OnEditorDelegate != null && iwtdncevents_SinkHelper.m_OnEditorDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(iwtdncevents_SinkHelper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the container. The COM source is not contacted until the first handler is
        /// added.
        /// </summary>
        public _IWTDNCEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException if the object does not implement
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// Runs the finalization logic directly, then suppresses the garbage collector's finalizer
        /// call so that logic does not run a second time.
        /// </summary>
        public void Dispose()
        {
            // Looks up the non-public instance Finalize method that reflection finds for the
            // runtime type and invokes it with no arguments.
            this.GetType()
                .GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
