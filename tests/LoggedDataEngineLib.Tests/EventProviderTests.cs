/*
 * Runs the library's event providers against an EngineEventSource: each test builds a provider
 * from an _Event interface's attribute, adds delegates that append to received, raises events with
 * Raise and asserts on what was appended. xUnit creates a new instance of the class for each test,
 * so engine and received start fresh every time. A remove that drops the last sink, and a Dispose,
 * end in PlatformNotSupportedException from releasing the point, after the sinks have been
 * unadvised.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LoggedDataEngineLib;
using LoggedDataEngineStandIn;
using Xunit;

public class EventProviderTests
{
    private readonly EngineEventSource engine = new EngineEventSource();
    private readonly List<string> received = new List<string>();

    // What the runtime does: create the provider the _Event interface names, on the source object.
    private static T Provider<T>(object container)
    {
        var attribute = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(typeof(T), typeof(ComEventInterfaceAttribute));
        return (T) Activator.CreateInstance(attribute.EventProvider, container);
    }

    private void RaiseDiskFull() => engine.Raise<_ILogDataEngineEvents>(sink => sink.eventDiskFull());

    [Fact]
    public void EngineNotifications_ReachOnlyTheirHandlers_WithArgumentsInOrder()
    {
        var events = Provider<_ILogDataEngineEvents_Event>(engine);
        events.add_fireEventAnnunciate((type, code, text, severity) => received.Add($"annunciate {type} {code} {text} {severity}"));
        events.add_eventSendExternalMCICommandResponse((command, length, response, success) => received.Add($"response {command} {length} {response} {success}"));
        events.add_eventLogFolderChanged((newFolder, oldFolder) => received.Add($"folder {newFolder} {oldFolder}"));
        events.add_eventConversionCompleted(msg => received.Add($"converted {msg}"));

        engine.Raise<_ILogDataEngineEvents>(sink =>
        {
            // 4000000000 exceeds int but fits uint, and -1 checks a negative short, so the strings
            // show the values arrived unchanged.
            sink.fireEventAnnunciate(2, 4000000000, "started", -1);
            // Disk full and stop logging have no handlers here, so they must add nothing to
            // received.
            sink.eventDiskFull();
            sink.eventSendExternalMCICommandResponse("STATUS", 2, "OK", 1);
            sink.eventStopLogging();
            sink.eventLogFolderChanged("/new", "/old");
            sink.eventConversionCompleted("done");
        });

        // One entry per subscribed event, in the order they were raised inside the one sink
        // callback.
        Assert.Equal(new[] { "annunciate 2 4000000000 started -1", "response STATUS 2 OK 1", "folder /new /old", "converted done" }, received);
    }

    [Fact]
    public void LogDataAnnunciation_ReachesItsHandlers_OnItsOwnConnectionPoint()
    {
        var logData = Provider<_ILogDataEvents_Event>(engine);
        _ILogDataEvents_fireEventAnnunciateEventHandler first = (type, code, text, severity) => received.Add($"first {type} {code} {text} {severity}");
        logData.add_fireEventAnnunciate(first);
        logData.add_fireEventAnnunciate((type, code, text, severity) => received.Add($"second {type} {code} {text} {severity}"));
        logData.remove_fireEventAnnunciate(first);

        // Raised on the engine's point, so the log-data handler must not see it.
        engine.Raise<_ILogDataEngineEvents>(sink => sink.fireEventAnnunciate(9, 9, "engine", 9));
        engine.Raise<_ILogDataEvents>(sink => sink.fireEventAnnunciate(1, 42, "late", 3));

        // Only the second handler remains, and only the log-data raise reaches it.
        Assert.Equal(new[] { "second 1 42 late 3" }, received);
    }

    [Fact]
    public void Unsubscribing_StopsOnlyThatHandler_AndTheLastOneUnadvisesBeforeRelease()
    {
        var events = Provider<_ILogDataEngineEvents_Event>(engine);
        _ILogDataEngineEvents_eventDiskFullEventHandler first = () => received.Add("first");
        _ILogDataEngineEvents_eventDiskFullEventHandler second = () => received.Add("second");
        events.add_eventDiskFull(first);
        events.add_eventDiskFull(second); // reuses the point and list the first add made

        events.remove_eventDiskFull(first);
        RaiseDiskFull();
        Assert.Equal(new[] { "second" }, received);

        // Releasing the point is COM's own and fails here; Unadvise has reached the source by then.
        Assert.Throws<PlatformNotSupportedException>(() => events.remove_eventDiskFull(second));
        // Nothing is added, so the second sink was unadvised even though the remove threw.
        RaiseDiskFull();
        Assert.Equal(new[] { "second" }, received);
    }

    [Fact]
    public void Dispose_UnadvisesEverySink()
    {
        var events = Provider<_ILogDataEngineEvents_Event>(engine);
        var logData = Provider<_ILogDataEvents_Event>(engine);
        events.add_eventDiskFull(() => received.Add("disk full"));
        events.add_eventStopLogging(() => received.Add("stop"));
        logData.add_fireEventAnnunciate((type, code, text, severity) => received.Add("log data"));

        // Dispose runs Finalize, which unadvises each listed sink before ReleaseComObject throws.
        Assert.Throws<PlatformNotSupportedException>(() => ((IDisposable) events).Dispose());
        Assert.Throws<PlatformNotSupportedException>(() => ((IDisposable) logData).Dispose());
        engine.Raise<_ILogDataEngineEvents>(sink => { sink.eventDiskFull(); sink.eventStopLogging(); });
        engine.Raise<_ILogDataEvents>(sink => sink.fireEventAnnunciate(1, 1, "x", 1));

        // All three sinks, across both providers, were unadvised, so no raise reaches a handler.
        Assert.Empty(received);
    }

    [Fact]
    public void SameHandlerAddedTwice_IsCalledTwice_AndOneRemoveTakesOnlyTheFirst()
    {
        var events = Provider<_ILogDataEngineEvents_Event>(engine);
        _ILogDataEngineEvents_eventDiskFullEventHandler handler = () => received.Add("disk full");
        events.add_eventDiskFull(handler);
        // The handler is expected to run twice per raise while it is added twice.
        events.add_eventDiskFull(handler);
        RaiseDiskFull();
        events.remove_eventDiskFull(handler);
        RaiseDiskFull();

        // Two calls from the first raise plus one after a single remove: 2 + 1 = 3.
        Assert.Equal(3, received.Count);
    }

    [Fact]
    public void RemovingAHandlerNotAddedToThatEvent_ChangesNothing()
    {
        var events = Provider<_ILogDataEngineEvents_Event>(engine);
        Action onEvent = () => received.Add("disk full");
        // Removing before any add is expected to return without throwing.
        events.remove_eventDiskFull(new _ILogDataEngineEvents_eventDiskFullEventHandler(onEvent)); // nothing added yet
        events.add_eventDiskFull(new _ILogDataEngineEvents_eventDiskFullEventHandler(onEvent));
        // The same Action wrapped as a stop logging handler belongs to a different event, so the
        // disk full subscription stays.
        events.remove_eventStopLogging(new _ILogDataEngineEvents_eventStopLoggingEventHandler(onEvent));
        // A new lambda is not equal to any added delegate, so nothing is removed.
        events.remove_eventDiskFull(() => received.Add("never added"));
        RaiseDiskFull();

        Assert.Equal(new[] { "disk full" }, received);
    }

    [Fact]
    public void ContainerWithoutThePoint_FailsTheAdd_AndLeavesTheProviderUnconnected()
    {
        // Has only the log-data point, so FindConnectionPoint for the engine's IID throws
        // COMException with CONNECT_E_NOCONNECTION.
        var logDataOnly = new EngineEventSource(typeof(_ILogDataEvents));
        var events = Provider<_ILogDataEngineEvents_Event>(logDataOnly);
        _ILogDataEngineEvents_eventDiskFullEventHandler handler = () => received.Add("disk full");

        var error = Assert.Throws<COMException>(() => events.add_eventDiskFull(handler));
        Assert.Equal(EngineEventSource.CONNECT_E_NOCONNECTION, error.HResult);
        // Removing after the failed add does not throw, and the next add fails the same way, so
        // the failed add left no connection behind.
        events.remove_eventDiskFull(handler);
        Assert.Throws<COMException>(() => events.add_eventDiskFull(handler));
    }
}
