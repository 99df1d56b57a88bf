// Subscribes handlers to the engine's events and shows what they receive. The engine here is the
// stand-in from stubs/; creating the providers is the part the .NET runtime does on Windows.
using System;
using System.Runtime.InteropServices;
using LoggedDataEngineLib;
using LoggedDataEngineStandIn;

// Built with no arguments, so it holds a connection point for each of the two outgoing interfaces,
// _ILogDataEngineEvents and _ILogDataEvents.
var engine = new EngineEventSource();
// Both providers sit on the same engine but connect to different points, so each
// fireEventAnnunciate handler below hears only raises of its own interface.
var engineEvents = (_ILogDataEngineEvents_Event) CreateProvider(typeof(_ILogDataEngineEvents_Event), engine);
var logDataEvents = (_ILogDataEvents_Event) CreateProvider(typeof(_ILogDataEvents_Event), engine);

// Held in a variable so the same handler can be passed to remove_eventDiskFull after the first
// round.
_ILogDataEngineEvents_eventDiskFullEventHandler diskFull = () => Console.WriteLine("disk full");
engineEvents.add_fireEventAnnunciate((type, code, text, severity) => Console.WriteLine($"engine annunciation: type {type}, code {code}, '{text}', severity {severity}"));
engineEvents.add_eventDiskFull(diskFull);
engineEvents.add_eventLogFolderChanged((newFolder, oldFolder) => Console.WriteLine($"log folder changed: {oldFolder} -> {newFolder}"));
engineEvents.add_eventConversionCompleted(msg => Console.WriteLine($"conversion completed: {msg}"));
logDataEvents.add_fireEventAnnunciate((type, code, text, severity) => Console.WriteLine($"log data annunciation: type {type}, code {code}, '{text}', severity {severity}"));

void RaiseAll()
{
    engine.Raise<_ILogDataEngineEvents>(sink => sink.fireEventAnnunciate(2, 1001, "logging started", 1));
    engine.Raise<_ILogDataEngineEvents>(sink => sink.eventDiskFull());
    engine.Raise<_ILogDataEngineEvents>(sink => sink.eventLogFolderChanged("/logs/new", "/logs/old"));
    engine.Raise<_ILogDataEngineEvents>(sink => sink.eventConversionCompleted("3 files converted"));
    // Goes to the log-data point, so only the log-data annunciation handler prints it.
    engine.Raise<_ILogDataEvents>(sink => sink.fireEventAnnunciate(1, 42, "cell data late", 3));
}

RaiseAll();
Console.WriteLine("-- disk full handler removed --");
engineEvents.remove_eventDiskFull(diskFull);
// The second round prints the same lines except 'disk full'.
RaiseAll();

// Reads the ComEventInterface attribute of the given _Event interface and constructs the provider
// type it names, passing the container as the sole constructor argument.
static object CreateProvider(Type eventInterface, object container)
{
    var attribute = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(eventInterface, typeof(ComEventInterfaceAttribute));
    return Activator.CreateInstance(attribute.EventProvider, container);
}
