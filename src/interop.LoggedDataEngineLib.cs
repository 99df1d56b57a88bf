/*
 * Connects .NET handlers to a native logging engine's COM event sources and declares COM classes
 * that supply cell numbers and collated measurement data. Each provider class holds a connection
 * point container and finds the right connection point on first subscription. Every handler added
 * gets its own sink object, registered with Advise and kept in a shared list with its cookie. The
 * native side then calls the sink, and the sink forwards the call to its one delegate. Removing a
 * handler finds its sink, calls Unadvise and, once the last sink is gone, releases the connection
 * point so the next subscription starts afresh.
 */
namespace LoggedDataEngineLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    using System.Threading;

    /// <summary>
    /// Receives annunciation calls from the native event source through the _ILogDataEvents
    /// interface and passes them to a single .NET delegate. The event provider creates one instance
    /// per subscribed handler.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _ILogDataEvents_SinkHelper : _ILogDataEvents
    {
        /// <summary>
        /// Set by the provider just after Advise succeeds. While it is null, incoming calls are
        /// dropped rather than raising a NullReferenceException.
        /// </summary>
        public _ILogDataEvents_fireEventAnnunciateEventHandler m_fireEventAnnunciateDelegate;
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink. The provider passes it back to
        /// Unadvise, so it must stay unchanged while the sink is registered.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only the event providers in this assembly create sinks. They start with no
        /// delegate and a zero cookie until the provider fills both in.
        /// </summary>
        internal _ILogDataEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_fireEventAnnunciateDelegate = null;
        }

        /// <summary>
        /// Called by the native source through the event interface. All four arguments go to the
        /// handler unchanged and in the same order. If the delegate was never assigned, the
        /// notification is silently ignored.
        /// </summary>
        public void fireEventAnnunciate(short annunciationType, uint code, string text, short severity)
        {
            if (this.m_fireEventAnnunciateDelegate != null)
            {
                this.m_fireEventAnnunciateDelegate(annunciationType, code, text, severity);
            }
        }
    }

    internal sealed partial class _ILogDataEvents_EventProvider : _ILogDataEvents_Event, IDisposable
    {
        /// <summary>
        /// Object passed to the constructor. It is asked for the event connection point when the
        /// first handler is added.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sinks currently advised, one per added handler. It is null before the first add and
        /// again after the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not connected. Both add and remove test it, or the list, to decide whether
        /// Init or teardown is needed.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Finds the connection point and creates an empty sink list. It runs lazily from the add
        /// method whenever no connection point is held, so it can run again after a full teardown.
        /// </summary>
        private void Init()
        {
            IConnectionPoint point = null;
            // Identifier of the outgoing event interface the sink implements. The Guid(byte[])
            // constructor requires exactly sixteen bytes and throws ArgumentException otherwise.
            Guid guidInterface = new Guid(new byte[] { 0x47, 0x4b, 0x1d, 0x40, 10, 0xa6, 0x7c, 0x43, 0x95, 0x39, 0x3d, 0x17, 0xfb, 0x8e, 0x7b, 70 });
            // FindConnectionPoint returns void in the ComTypes declaration, so a failing HRESULT
            // becomes an exception. In that case neither field below is assigned.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guidInterface, out point);
            this.m_ConnectionPoint = point;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Subscribes a handler. The steps are: lock, connect if needed, create a sink, Advise it,
        /// store its cookie and delegate, then record it. Adding the same handler twice creates two
        /// sinks and two registrations, and it is then called twice per event.
        /// </summary>
        public void add_fireEventAnnunciate(_ILogDataEvents_fireEventAnnunciateEventHandler handler)
        {
            // Locks on the provider instance itself. Concurrent add and remove calls therefore
            // never see the list or connection point half-updated.
            Monitor.Enter(this);
            try
            {
                // True on the first subscription and after the last handler was removed, because
                // teardown resets the connection point to null.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEvents_SinkHelper sink = new _ILogDataEvents_SinkHelper();
                int cookie = 0;
                // If Advise throws, the sink is never added to the list and the finally block
                // still releases the lock. An event that arrives between Advise and the delegate
                // assignment reaches a null delegate and is dropped.
                this.m_ConnectionPoint.Advise(sink, out cookie);
                sink.m_dwCookie = cookie;
                sink.m_fireEventAnnunciateDelegate = handler;
                // Keeping the sink in the list keeps it reachable and keeps its cookie available
                // for Unadvise later.
                this.m_aEventSinkHelpers.Add(sink);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes the first sink whose delegate equals the handler and unregisters that sink
        /// from the native source. A handler that was never added, or a call after full teardown,
        /// changes nothing.
        /// </summary>
        public void remove_fireEventAnnunciate(_ILogDataEvents_fireEventAnnunciateEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // The list is null before any add and after the last removal, so the method
                // returns without touching the connection point.
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is read once before the loop. This is sound only because the loop
                    // breaks right after RemoveAt, before any shifted index could be read.
                    int total = this.m_aEventSinkHelpers.Count;
                    for (int position = 0; position < total; position++)
                    {
                        _ILogDataEvents_SinkHelper sink = (_ILogDataEvents_SinkHelper) this.m_aEventSinkHelpers[position];
                        // Delegate equality compares target and method, so a new delegate built
                        // from the same method and object matches the stored one.
                        if ((sink.m_fireEventAnnunciateDelegate != null) && sink.m_fireEventAnnunciateDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(position);
                            // Unadvise uses the cookie saved when this sink was advised, which
                            // stops the native source calling this sink.
                            this.m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                            // The total was taken before removal, so a value of 1 or less means
                            // the list is now empty. Example: two handlers give a total of 2, so
                            // the connection stays; removing the remaining one then sees a total
                            // of 1 and tears down.
                            if (total <= 1)
                            {
                                // Releases the runtime callable wrapper's reference to the
                                // connection point. Nulling the field makes the next add call Init
                                // again, and nulling the list makes later removes return early.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The cast queries the object for IConnectionPointContainer and throws
        /// InvalidCastException if it lacks it. No connection is made until the first handler is
        /// added.
        /// </summary>
        public _ILogDataEvents_EventProvider(object pConnectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) pConnectionPointContainer;
        }

        /// <summary>
        /// Runs the finalizer's cleanup at once, then GC.SuppressFinalize stops the garbage
        /// collector from running it a second time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Sink for the engine's nine notifications. It carries one delegate field per event, but each
    /// instance created by the provider has exactly one of them set. Calls for the other events
    /// that reach this sink find null and are ignored.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _ILogDataEngineEvents_SinkHelper : _ILogDataEngineEvents
    {
        /// <summary>
        /// Each field below is null unless the matching add method of the provider created this
        /// sink.
        /// </summary>
        public _ILogDataEngineEvents_fireEventAnnunciateEventHandler m_fireEventAnnunciateDelegate;
        public _ILogDataEngineEvents_eventDiskFullEventHandler m_eventDiskFullDelegate;
        public _ILogDataEngineEvents_eventSendExternalMCIIndicationEventHandler m_eventSendExternalMCIIndicationDelegate;
        public _ILogDataEngineEvents_eventStopLoggingEventHandler m_eventStopLoggingDelegate;
        public _ILogDataEngineEvents_eventSendExternalMCICommandResponseEventHandler m_eventSendExternalMCICommandResponseDelegate;
        public _ILogDataEngineEvents_eventLogAnalyseTextCallBackEventHandler m_eventLogAnalyseTextCallBackDelegate;
        public _ILogDataEngineEvents_eventUpdateChannelActivityEventHandler m_eventUpdateChannelActivityDelegate;
        public _ILogDataEngineEvents_eventLogFolderChangedEventHandler m_eventLogFolderChangedDelegate;
        public _ILogDataEngineEvents_eventConversionCompletedEventHandler m_eventConversionCompletedDelegate;
        /// <summary>
        /// Cookie from Advise for this sink, used by whichever remove method finds it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Starts with every delegate null and a zero cookie. The provider sets one delegate and
        /// the cookie after Advise.
        /// </summary>
        internal _ILogDataEngineEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_fireEventAnnunciateDelegate = null;
            this.m_eventDiskFullDelegate = null;
            this.m_eventSendExternalMCIIndicationDelegate = null;
            this.m_eventStopLoggingDelegate = null;
            this.m_eventSendExternalMCICommandResponseDelegate = null;
            this.m_eventLogAnalyseTextCallBackDelegate = null;
            this.m_eventUpdateChannelActivityDelegate = null;
            this.m_eventLogFolderChangedDelegate = null;
            this.m_eventConversionCompletedDelegate = null;
        }

        /// <summary>
        /// Forwards an annunciation with the type, code, text and severity arguments in their
        /// original order.
        /// </summary>
        public void fireEventAnnunciate(short annunciationType, uint code, string text, short severity)
        {
            if (this.m_fireEventAnnunciateDelegate != null)
            {
                this.m_fireEventAnnunciateDelegate(annunciationType, code, text, severity);
            }
        }

        /// <summary>
        /// Parameterless notification. The handler is called only if this sink was created for
        /// disk-full.
        /// </summary>
        public void eventDiskFull()
        {
            if (this.m_eventDiskFullDelegate != null)
            {
                this.m_eventDiskFullDelegate();
            }
        }

        /// <summary>
        /// Passes the indication string as received. Null or empty text is not checked here.
        /// </summary>
        public void eventSendExternalMCIIndication(string Indication)
        {
            if (this.m_eventSendExternalMCIIndicationDelegate != null)
            {
                this.m_eventSendExternalMCIIndicationDelegate(Indication);
            }
        }

        public void eventStopLogging()
        {
            if (this.m_eventStopLoggingDelegate != null)
            {
                this.m_eventStopLoggingDelegate();
            }
        }

        /// <summary>
        /// The four values go to the handler as given. ResponseLength is not compared with the
        /// length of Response, and Success arrives as a short, not a bool.
        /// </summary>
        public void eventSendExternalMCICommandResponse(string Command, int ResponseLength, string Response, short Success)
        {
            if (this.m_eventSendExternalMCICommandResponseDelegate != null)
            {
                this.m_eventSendExternalMCICommandResponseDelegate(Command, ResponseLength, Response, Success);
            }
        }

        /// <summary>
        /// Delivers the analysis text unchanged to the subscribed handler.
        /// </summary>
        public void eventLogAnalyseTextCallBack(string LogAnalyseText)
        {
            if (this.m_eventLogAnalyseTextCallBackDelegate != null)
            {
                this.m_eventLogAnalyseTextCallBackDelegate(LogAnalyseText);
            }
        }

        /// <summary>
        /// Parameterless notification with no data. The handler must query the engine itself for
        /// the channel state.
        /// </summary>
        public void eventUpdateChannelActivity()
        {
            if (this.m_eventUpdateChannelActivityDelegate != null)
            {
                this.m_eventUpdateChannelActivityDelegate();
            }
        }

        /// <summary>
        /// The handler receives the new folder first and the old folder second, matching the native
        /// call's argument order.
        /// </summary>
        public void eventLogFolderChanged(string NewFolder, string OldFolder)
        {
            if (this.m_eventLogFolderChangedDelegate != null)
            {
                this.m_eventLogFolderChangedDelegate(NewFolder, OldFolder);
            }
        }

        /// <summary>
        /// Forwards the completion message string as received.
        /// </summary>
        public void eventConversionCompleted(string Msg)
        {
            if (this.m_eventConversionCompletedDelegate != null)
            {
                this.m_eventConversionCompletedDelegate(Msg);
            }
        }
    }

    internal sealed partial class _ILogDataEngineEvents_EventProvider : _ILogDataEngineEvents_Event, IDisposable
    {
        /// <summary>
        /// Same roles as in the other provider, except that this list is shared by sinks for all
        /// nine events.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Identical to the other provider's Init, apart from the interface identifier it asks the
        /// container for.
        /// </summary>
        private void Init()
        {
            IConnectionPoint point = null;
            // Sixteen-byte identifier of the engine event interface, passed to
            // FindConnectionPoint.
            Guid guidInterface = new Guid(new byte[] { 100, 0x69, 0x83, 0x69, 0x2c, 0xcf, 0x69, 70, 0xb7, 140, 0xf4, 0x71, 0x1c, 0x99, 0x71, 0x92 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guidInterface, out point);
            this.m_ConnectionPoint = point;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each add method in this class follows the same sequence as the first provider. Only the
        /// delegate field set on the new sink differs, which ties that sink to one event.
        /// </summary>
        public void add_fireEventAnnunciate(_ILogDataEngineEvents_fireEventAnnunciateEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEngineEvents_SinkHelper helper = new _ILogDataEngineEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_fireEventAnnunciateDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Searches only sinks whose annunciation delegate is set, so handlers added for other
        /// events are never matched here even if they are the same method.
        /// </summary>
        public void remove_fireEventAnnunciate(_ILogDataEngineEvents_fireEventAnnunciateEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    // Guards the do-while, whose body would otherwise run once with index 0 on an
                    // empty list and throw from the ArrayList indexer.
                    if (0 < count)
                    {
                        do
                        {
                            _ILogDataEngineEvents_SinkHelper helper = (_ILogDataEngineEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_fireEventAnnunciateDelegate != null) && helper.m_fireEventAnnunciateDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The count covers sinks of every event type, so teardown happens
                                // only when the last sink of any kind is removed. Example: with
                                // one disk-full sink and one stop-logging sink the count is 2, so
                                // removing either keeps the connection.
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a disk-full handler on its own sink and cookie, connecting first if no
        /// connection point is held.
        /// </summary>
        public void add_eventDiskFull(_ILogDataEngineEvents_eventDiskFullEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEngineEvents_SinkHelper helper = new _ILogDataEngineEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_eventDiskFullDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose disk-full delegate equals the handler. Sinks for other
        /// events in the shared list are skipped.
        /// </summary>
        public void remove_eventDiskFull(_ILogDataEngineEvents_eventDiskFullEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ILogDataEngineEvents_SinkHelper helper = (_ILogDataEngineEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_eventDiskFullDelegate != null) && helper.m_eventDiskFullDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an indication handler. The handler receives the indication string from the
        /// sink.
        /// </summary>
        public void add_eventSendExternalMCIIndication(_ILogDataEngineEvents_eventSendExternalMCIIndicationEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEngineEvents_SinkHelper helper = new _ILogDataEngineEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_eventSendExternalMCIIndicationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches on the indication delegate only. If the handler is absent, the loop finishes
        /// without any Unadvise.
        /// </summary>
        public void remove_eventSendExternalMCIIndication(_ILogDataEngineEvents_eventSendExternalMCIIndicationEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ILogDataEngineEvents_SinkHelper helper = (_ILogDataEngineEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_eventSendExternalMCIIndicationDelegate != null) && helper.m_eventSendExternalMCIIndicationDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a stop-logging handler through a new sink and Advise call.
        /// </summary>
        public void add_eventStopLogging(_ILogDataEngineEvents_eventStopLoggingEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEngineEvents_SinkHelper helper = new _ILogDataEngineEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_eventStopLoggingDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one stop-logging registration per call. A handler added twice needs two calls to
        /// stop both deliveries.
        /// </summary>
        public void remove_eventStopLogging(_ILogDataEngineEvents_eventStopLoggingEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ILogDataEngineEvents_SinkHelper helper = (_ILogDataEngineEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_eventStopLoggingDelegate != null) && helper.m_eventStopLoggingDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a command-response handler that receives the command, length, response and
        /// success values.
        /// </summary>
        public void add_eventSendExternalMCICommandResponse(_ILogDataEngineEvents_eventSendExternalMCICommandResponseEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEngineEvents_SinkHelper helper = new _ILogDataEngineEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_eventSendExternalMCICommandResponseDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches on the command-response delegate and unadvises that sink's cookie, tearing down
        /// only if it was the last sink overall.
        /// </summary>
        public void remove_eventSendExternalMCICommandResponse(_ILogDataEngineEvents_eventSendExternalMCICommandResponseEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ILogDataEngineEvents_SinkHelper helper = (_ILogDataEngineEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_eventSendExternalMCICommandResponseDelegate != null) && helper.m_eventSendExternalMCICommandResponseDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a handler for analysis text delivered by the engine.
        /// </summary>
        public void add_eventLogAnalyseTextCallBack(_ILogDataEngineEvents_eventLogAnalyseTextCallBackEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEngineEvents_SinkHelper helper = new _ILogDataEngineEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_eventLogAnalyseTextCallBackDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first matching analysis-text sink. The lock is held throughout, so a
        /// concurrent add cannot race the teardown.
        /// </summary>
        public void remove_eventLogAnalyseTextCallBack(_ILogDataEngineEvents_eventLogAnalyseTextCallBackEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ILogDataEngineEvents_SinkHelper helper = (_ILogDataEngineEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_eventLogAnalyseTextCallBackDelegate != null) && helper.m_eventLogAnalyseTextCallBackDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a channel-activity handler on a dedicated sink.
        /// </summary>
        public void add_eventUpdateChannelActivity(_ILogDataEngineEvents_eventUpdateChannelActivityEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEngineEvents_SinkHelper helper = new _ILogDataEngineEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_eventUpdateChannelActivityDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches on the channel-activity delegate only. Unadvise runs after RemoveAt, so the sink
        /// leaves the list even before the native side confirms.
        /// </summary>
        public void remove_eventUpdateChannelActivity(_ILogDataEngineEvents_eventUpdateChannelActivityEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ILogDataEngineEvents_SinkHelper helper = (_ILogDataEngineEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_eventUpdateChannelActivityDelegate != null) && helper.m_eventUpdateChannelActivityDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a folder-change handler that receives the new folder first and the old folder
        /// second.
        /// </summary>
        public void add_eventLogFolderChanged(_ILogDataEngineEvents_eventLogFolderChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEngineEvents_SinkHelper helper = new _ILogDataEngineEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_eventLogFolderChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first folder-change sink whose delegate equals the handler.
        /// </summary>
        public void remove_eventLogFolderChanged(_ILogDataEngineEvents_eventLogFolderChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ILogDataEngineEvents_SinkHelper helper = (_ILogDataEngineEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_eventLogFolderChangedDelegate != null) && helper.m_eventLogFolderChangedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a conversion-completed handler that receives the message string.
        /// </summary>
        public void add_eventConversionCompleted(_ILogDataEngineEvents_eventConversionCompletedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILogDataEngineEvents_SinkHelper helper = new _ILogDataEngineEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_eventConversionCompletedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Last remove method. When it empties the shared list, it releases the connection point,
        /// just as the other remove methods do.
        /// </summary>
        public void remove_eventConversionCompleted(_ILogDataEngineEvents_eventConversionCompletedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ILogDataEngineEvents_SinkHelper helper = (_ILogDataEngineEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_eventConversionCompletedDelegate != null) && helper.m_eventConversionCompletedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the container after a cast that throws InvalidCastException if the object lacks
        /// IConnectionPointContainer. Connecting waits until the first add.
        /// </summary>
        public _ILogDataEngineEvents_EventProvider(object pConnectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) pConnectionPointContainer;
        }

        /// <summary>
        /// Runs the finalizer's cleanup immediately and then suppresses the later finalizer run.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Creating this class with new activates the native COM class whose identifier is in the Guid
    /// attribute. Every method is extern, so the runtime routes each call to that object. It
    /// implements both a live-source interface and the cell-number reading interface.
    /// </summary>
    [Guid("b32a2313-a0e6-4aee-bd7f-8fc17a69c9df"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CellNumberLiveDataSourceClass : ICellNumberLiveDataSource, CellNumberLiveDataSource, IGetCellNumberData
    {
        /// <summary>
        /// Sets up the native source with a base data interval, the identifying integers, an
        /// integer invalid value and a point count. Nothing in this class enforces calling it
        /// before the reading methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void initialise([In] double baseDataInterval, [In] int EntityID, [In] int groupID, [In] int categoryID, [In] int ueID, [In] int dataItemID, [In] int instanceID, [In] int invalidValue, [In] int NumberOfPoints);
        /// <summary>
        /// The result comes back as a SAFEARRAY marshalled to System.Array, and the signature does
        /// not fix the element type, so callers must cast. actualTime is a separate output
        /// alongside the requested time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Array GetCellNumbers([In] double time, out double actualTime);
        /// <summary>
        /// Returns an integer count for the given time and, like GetCellNumbers, writes an
        /// actualTime output.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetNumberOfCells([In] double time, out double actualTime);
        /// <summary>
        /// Writes the start and end times of the available data through the two out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetDataExtent(out double StartTime, out double EndTime);
    }

    /// <summary>
    /// A COM-created source exposing only the three cell-number reading methods, in dispatch order
    /// 1 to 3.
    /// </summary>
    [Guid("2bb583f6-3c6f-4d1e-8fc8-4b1ca3ca7132"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class GetCellNumberDataClass : IGetCellNumberData, GetCellNumberData
    {
        /// <summary>
        /// Returns an Array whose element type the caller must check, plus the actualTime out
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern Array GetCellNumbers([In] double time, out double actualTime);
        /// <summary>
        /// Integer count for a requested time, with actualTime written through the out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern int GetNumberOfCells([In] double time, out double actualTime);
        /// <summary>
        /// Reports the data range as two doubles through the out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void GetDataExtent(out double StartTime, out double EndTime);
    }

    /// <summary>
    /// A COM-created source of collated measurement data. It offers single-point reads, extent
    /// queries, point counting and bulk retrieval of x and y arrays.
    /// </summary>
    [Guid("f559344a-dd01-4e88-81b1-06a66eb74f09"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class GetCollatedDataClass : IGetCollatedData, GetCollatedData
    {
        /// <summary>
        /// Returns one value for the requested time and writes actualTime as a separate output.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern double SingleDataPoint([In] double time, out double actualTime);
        /// <summary>
        /// Takes no time argument. It returns the value at the end of the data and writes its time
        /// to actualTime.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern double SingleDataPointAtEnd(out double actualTime);
        /// <summary>
        /// Writes the start and end times of the collated data.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void GetDataExtent(out double StartTime, out double EndTime);
        /// <summary>
        /// Takes the same range and minimum-point inputs as GetData and writes the same actualStart
        /// and interval outputs, but returns an integer count instead of arrays.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern int NumberOfPoints([In] double StartTime, [In] double EndTime, [In] int minimumPoints, out double actualStart, out double interval);
        /// <summary>
        /// Returns x and y values as two separate Array outputs, along with the actual start time
        /// and interval. The element types are not fixed by the signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        public virtual extern void GetData([In] double StartTime, [In] double EndTime, [In] int minimumPoints, out double actualStart, out double interval, out Array xData, out Array yData);
        /// <summary>
        /// Returns, as a double, the value this source reports as missing, so callers can compare
        /// values from GetData or SingleDataPoint against it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern double GetMissingValue();
    }
}
