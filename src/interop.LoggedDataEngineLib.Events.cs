/*
 * Declares the engine's two outgoing event interfaces, the delegates their sinks call, and the
 * _Event interfaces whose ComEventInterface attribute names the provider the runtime creates. It
 * also holds the providers' Finalize, the cleanup that their Dispose runs.
 */
namespace LoggedDataEngineLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// Outgoing interface of the log-data source. Its IID is the one the provider's Init asks the
    /// connection point container for.
    /// </summary>
    [Guid("401d4b47-a60a-437c-9539-3d17fb8e7b46"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface _ILogDataEvents
    {
        [DispId(1)]
        void fireEventAnnunciate([In] short annunciationType, [In] uint code, [In, MarshalAs(UnmanagedType.BStr)] string text, [In] short severity);
    }

    [ComVisible(false)]
    public delegate void _ILogDataEvents_fireEventAnnunciateEventHandler(short annunciationType, uint code, string text, short severity);

    /// <summary>
    /// Subscription side of _ILogDataEvents. The runtime creates the provider named in the
    /// attribute, with the source object as its connection point container.
    /// </summary>
    [ComEventInterface(typeof(_ILogDataEvents), typeof(_ILogDataEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ILogDataEvents_Event
    {
        void add_fireEventAnnunciate(_ILogDataEvents_fireEventAnnunciateEventHandler handler);
        void remove_fireEventAnnunciate(_ILogDataEvents_fireEventAnnunciateEventHandler handler);
    }

    /// <summary>
    /// Outgoing interface of the engine, with its nine notifications in the sink helper's order.
    /// </summary>
    [Guid("69836964-cf2c-4669-b78c-f4711c997192"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface _ILogDataEngineEvents
    {
        [DispId(1)]
        void fireEventAnnunciate([In] short annunciationType, [In] uint code, [In, MarshalAs(UnmanagedType.BStr)] string text, [In] short severity);
        [DispId(2)]
        void eventDiskFull();
        [DispId(3)]
        void eventSendExternalMCIIndication([In, MarshalAs(UnmanagedType.BStr)] string Indication);
        [DispId(4)]
        void eventStopLogging();
        [DispId(5)]
        void eventSendExternalMCICommandResponse([In, MarshalAs(UnmanagedType.BStr)] string Command, [In] int ResponseLength, [In, MarshalAs(UnmanagedType.BStr)] string Response, [In] short Success);
        [DispId(6)]
        void eventLogAnalyseTextCallBack([In, MarshalAs(UnmanagedType.BStr)] string LogAnalyseText);
        [DispId(7)]
        void eventUpdateChannelActivity();
        [DispId(8)]
        void eventLogFolderChanged([In, MarshalAs(UnmanagedType.BStr)] string NewFolder, [In, MarshalAs(UnmanagedType.BStr)] string OldFolder);
        [DispId(9)]
        void eventConversionCompleted([In, MarshalAs(UnmanagedType.BStr)] string Msg);
    }

    [ComVisible(false)]
    public delegate void _ILogDataEngineEvents_fireEventAnnunciateEventHandler(short annunciationType, uint code, string text, short severity);
    [ComVisible(false)]
    public delegate void _ILogDataEngineEvents_eventDiskFullEventHandler();
    [ComVisible(false)]
    public delegate void _ILogDataEngineEvents_eventSendExternalMCIIndicationEventHandler(string Indication);
    [ComVisible(false)]
    public delegate void _ILogDataEngineEvents_eventStopLoggingEventHandler();
    [ComVisible(false)]
    public delegate void _ILogDataEngineEvents_eventSendExternalMCICommandResponseEventHandler(string Command, int ResponseLength, string Response, short Success);
    [ComVisible(false)]
    public delegate void _ILogDataEngineEvents_eventLogAnalyseTextCallBackEventHandler(string LogAnalyseText);
    [ComVisible(false)]
    public delegate void _ILogDataEngineEvents_eventUpdateChannelActivityEventHandler();
    [ComVisible(false)]
    public delegate void _ILogDataEngineEvents_eventLogFolderChangedEventHandler(string NewFolder, string OldFolder);
    [ComVisible(false)]
    public delegate void _ILogDataEngineEvents_eventConversionCompletedEventHandler(string Msg);

    /// <summary>
    /// Subscription side of _ILogDataEngineEvents: one add and one remove method per event.
    /// </summary>
    [ComEventInterface(typeof(_ILogDataEngineEvents), typeof(_ILogDataEngineEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ILogDataEngineEvents_Event
    {
        void add_fireEventAnnunciate(_ILogDataEngineEvents_fireEventAnnunciateEventHandler handler);
        void remove_fireEventAnnunciate(_ILogDataEngineEvents_fireEventAnnunciateEventHandler handler);
        void add_eventDiskFull(_ILogDataEngineEvents_eventDiskFullEventHandler handler);
        void remove_eventDiskFull(_ILogDataEngineEvents_eventDiskFullEventHandler handler);
        void add_eventSendExternalMCIIndication(_ILogDataEngineEvents_eventSendExternalMCIIndicationEventHandler handler);
        void remove_eventSendExternalMCIIndication(_ILogDataEngineEvents_eventSendExternalMCIIndicationEventHandler handler);
        void add_eventStopLogging(_ILogDataEngineEvents_eventStopLoggingEventHandler handler);
        void remove_eventStopLogging(_ILogDataEngineEvents_eventStopLoggingEventHandler handler);
        void add_eventSendExternalMCICommandResponse(_ILogDataEngineEvents_eventSendExternalMCICommandResponseEventHandler handler);
        void remove_eventSendExternalMCICommandResponse(_ILogDataEngineEvents_eventSendExternalMCICommandResponseEventHandler handler);
        void add_eventLogAnalyseTextCallBack(_ILogDataEngineEvents_eventLogAnalyseTextCallBackEventHandler handler);
        void remove_eventLogAnalyseTextCallBack(_ILogDataEngineEvents_eventLogAnalyseTextCallBackEventHandler handler);
        void add_eventUpdateChannelActivity(_ILogDataEngineEvents_eventUpdateChannelActivityEventHandler handler);
        void remove_eventUpdateChannelActivity(_ILogDataEngineEvents_eventUpdateChannelActivityEventHandler handler);
        void add_eventLogFolderChanged(_ILogDataEngineEvents_eventLogFolderChangedEventHandler handler);
        void remove_eventLogFolderChanged(_ILogDataEngineEvents_eventLogFolderChangedEventHandler handler);
        void add_eventConversionCompleted(_ILogDataEngineEvents_eventConversionCompletedEventHandler handler);
        void remove_eventConversionCompleted(_ILogDataEngineEvents_eventConversionCompletedEventHandler handler);
    }

    // A plain method, not a destructor, because Dispose calls this.Finalize() by name.
#pragma warning disable CS0465
    internal sealed partial class _ILogDataEvents_EventProvider
    {
        /// <summary>
        /// Cleanup run by Dispose: while connected, unadvises every sink still in the list, then
        /// releases the connection point.
        /// </summary>
        private void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_ILogDataEvents_SinkHelper sink in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _ILogDataEngineEvents_EventProvider
    {
        /// <summary>
        /// Same cleanup as the other provider's, over sinks of all nine events.
        /// </summary>
        private void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_ILogDataEngineEvents_SinkHelper sink in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
#pragma warning restore CS0465
}
