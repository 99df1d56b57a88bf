/*
 * STAND-IN, not the engine. A plain replacement for the native logging engine's event side, so the
 * library's providers and sinks can run on a machine without COM or the engine. It answers only
 * what the providers call (FindConnectionPoint, Advise, Unadvise) and lets the caller raise an
 * event, which calls every advised sink through the point's interface, as the engine would.
 */
namespace LoggedDataEngineStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using LoggedDataEngineLib;

    /// <summary>
    /// The engine object as a connection point container, with one point per outgoing interface.
    /// </summary>
    public sealed class EngineEventSource : IConnectionPointContainer
    {
        /// <summary>CONNECT_E_NOCONNECTION: the source has no point for the asked IID.</summary>
        public const int CONNECT_E_NOCONNECTION = unchecked((int) 0x80040200);
        /// <summary>CONNECT_E_CANNOTCONNECT: the sink lacks the point's interface.</summary>
        public const int CONNECT_E_CANNOTCONNECT = unchecked((int) 0x80040202);

        private readonly Dictionary<Guid, EventConnectionPoint> m_points = new Dictionary<Guid, EventConnectionPoint>();

        /// <summary>
        /// With no arguments the source has the engine's two outgoing interfaces; otherwise only
        /// the ones given.
        /// </summary>
        public EngineEventSource(params Type[] outgoingInterfaces)
        {
            if (outgoingInterfaces.Length == 0)
            {
                outgoingInterfaces = new[] { typeof(_ILogDataEngineEvents), typeof(_ILogDataEvents) };
            }
            foreach (Type outgoing in outgoingInterfaces)
            {
                this.m_points[outgoing.GUID] = new EventConnectionPoint(this, outgoing);
            }
        }

        /// <summary>
        /// Calls every sink advised on the point of interface T, in the order they were advised.
        /// </summary>
        public void Raise<T>(Action<T> call)
        {
            foreach (object sink in this.m_points[typeof(T).GUID].Sinks)
            {
                call((T) sink);
            }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (!this.m_points.TryGetValue(riid, out EventConnectionPoint point))
            {
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            }
            ppCP = point;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException("The library does not enumerate connection points.");
        }
    }

    /// <summary>
    /// One outgoing interface's connection point: keeps the advised sinks by cookie.
    /// </summary>
    public sealed class EventConnectionPoint : IConnectionPoint
    {
        private readonly EngineEventSource m_container;
        private readonly Type m_interface;
        private readonly SortedDictionary<int, object> m_sinks = new SortedDictionary<int, object>();
        private int m_lastCookie;

        internal EventConnectionPoint(EngineEventSource container, Type outgoingInterface)
        {
            this.m_container = container;
            this.m_interface = outgoingInterface;
        }

        /// <summary>A copy of the advised sinks, so a handler may add or remove while raised.</summary>
        internal List<object> Sinks => this.m_sinks.Values.ToList();

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            if (!this.m_interface.IsInstanceOfType(pUnkSink))
            {
                throw new COMException("Sink does not implement " + this.m_interface.Name, EngineEventSource.CONNECT_E_CANNOTCONNECT);
            }
            pdwCookie = ++this.m_lastCookie;
            this.m_sinks.Add(pdwCookie, pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!this.m_sinks.Remove(dwCookie))
            {
                throw new COMException("No sink with cookie " + dwCookie, EngineEventSource.CONNECT_E_NOCONNECTION);
            }
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = this.m_interface.GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this.m_container;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException("The library does not enumerate connections.");
        }
    }
}
