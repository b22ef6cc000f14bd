/*
 * Connects .NET delegates to COM connection-point events for several outgoing event interfaces.
 * Each EventProvider wraps an object cast to IConnectionPointContainer and looks up its connection
 * point only when the first handler is added. Every added handler gets its own new SinkHelper,
 * which is passed to Advise, and the sink and its cookie are kept in a list. When the COM source
 * calls a sink's interface method, the sink forwards the call to whichever of its delegate fields
 * is set. Removing a handler unadvises the first sink holding an equal delegate and releases the
 * connection point once none remain; Dispose unadvises all remaining sinks, and every subscribe,
 * unsubscribe and Dispose step runs under a lock on the provider instance.
 */
namespace IngestCoreLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    /// <summary>
    /// CLASS: IMIWebRTCEvents_SinkHelper
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IMIWebRTCEvents_SinkHelper : IMIWebRTCEvents
    {
        /// <summary>
        /// Target of OnPeerConnect calls. The provider sets exactly one delegate field per sink, so
        /// on a sink made for OnPeerDisconnect or OnResult this stays null and peer-connect calls
        /// on that sink do nothing.
        /// </summary>
        public IMIWebRTCEvents_OnPeerConnectEventHandler m_OnPeerConnectDelegate;

        /// <summary>
        /// Set only on sinks that the provider's OnPeerDisconnect add accessor creates; on other
        /// sinks it stays null.
        /// </summary>
        public IMIWebRTCEvents_OnPeerDisconnectEventHandler m_OnPeerDisconnectDelegate;

        /// <summary>
        /// Set only on sinks that the provider's OnResult add accessor creates.
        /// </summary>
        public IMIWebRTCEvents_OnResultEventHandler m_OnResultDelegate;
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink. The provider later passes it
        /// to Unadvise to detach exactly this sink, so it must keep the value Advise returned.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void OnPeerConnect(string peerName, string details, ref object data)
        {
            // The null check means a call for an event this sink was not created for is dropped
            // instead of throwing a NullReferenceException out of the callback.
            if (this.m_OnPeerConnectDelegate != null)
            {
                // data is passed on by reference, so whatever the handler assigns to it becomes
                // this method's own ref value when the call returns.
                this.m_OnPeerConnectDelegate(peerName, details, ref data);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void OnPeerDisconnect(string peerName)
        {
            // A sink created for another event has this field null, so the call is ignored.
            if (this.m_OnPeerDisconnectDelegate != null)
            {
                // peerName is forwarded unchanged; this code neither checks it nor transforms it.
                this.m_OnPeerDisconnectDelegate(peerName);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void OnResult(uint result)
        {
            // result arrives as an unsigned 32-bit value and reaches the handler unchanged.
            if (this.m_OnResultDelegate != null)
            {
                this.m_OnResultDelegate(result);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        internal IMIWebRTCEvents_SinkHelper()
        {
            // A new sink has cookie 0 and no handler. The provider stores the real cookie after
            // Advise succeeds and then sets one delegate.
            this.m_dwCookie = 0;
            this.m_OnPeerConnectDelegate = null;
            this.m_OnPeerDisconnectDelegate = null;
            this.m_OnResultDelegate = null;
        }
    }

    /// <summary>
    /// CLASS: IMIWebRTCEvents_EventProvider
    /// </summary>
    internal sealed partial class IMIWebRTCEvents_EventProvider : IMIWebRTCEvents_Event, IDisposable
    {
        /// <summary>
        /// Kept for the provider's whole lifetime, so Init can look up the connection point again
        /// after the last handler is removed or Dispose has released it.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink per added handler, in add order. It is null exactly when
        /// m_ConnectionPoint is null, because Init creates both and the last remove and Dispose
        /// clear both.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null until the first add. The add accessors test this field to decide whether Init must
        /// run first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        private void Init()
        {
            // Called only from the add accessors, while they hold the lock and while
            // m_ConnectionPoint is null, so two threads cannot look the connection point up at the
            // same time.
            IConnectionPoint connectionPoint = null;
            // IID of the outgoing interface whose connection point is requested, given in Guid's
            // byte-array layout. It must match an interface the container exposes.
            Guid riid = new Guid(new byte[] { 0x1a, 0x43, 0x3a, 0x3b, 0x42, 0x49, 0xe9, 0x45, 0xb6, 0x21, 0x5b, 0x8c, 0x19, 0x72, 0xe3, 8 });
            // A failing HRESULT from FindConnectionPoint is thrown as an exception before either
            // field is assigned, so m_ConnectionPoint stays null and the next add tries Init
            // again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out connectionPoint);
            this.m_ConnectionPoint = (IConnectionPoint)connectionPoint;
            // A fresh, empty list. Any earlier list was already set to null when the previous
            // connection point was released.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMIWebRTCEvents_OnPeerConnectEventHandler OnPeerConnect
        {
            add
            {
                // lockTaken lets the finally block call Exit only if Enter really acquired the
                // monitor, so an exception inside Enter cannot lead to an unmatched Exit.
                bool lockTaken = false;
                try
                {
                    // Locking the provider instance serializes adds, removes and Dispose across
                    // all of its events, so the list and the connection point are never seen
                    // half-updated.
                    Monitor.Enter(this, ref lockTaken);
                    // True on the very first add and again after the last handler was removed or
                    // the provider was disposed; later adds reuse the existing connection point.
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    // Each handler gets its own sink and its own Advise call. Three added handlers
                    // therefore mean three separate connections with three cookies.
                    IMIWebRTCEvents_SinkHelper provider = new IMIWebRTCEvents_SinkHelper();
                    int pdwCookie = 0;
                    // Advise runs before the sink is stored. If it throws, the sink never enters
                    // the list and no delegate is attached, and the finally block still releases
                    // the lock.
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // Only this delegate field is set; the sink's other callbacks stay inert.
                    provider.m_OnPeerConnectDelegate = value;
                    // remove and Dispose find cookies only through this list, so a sink left out
                    // of it could not be unadvised by this class.
                    this.m_aEventSinkHelpers.Add(provider);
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
                // count is the list size before any removal. The loop stops right after the first
                // match, so the old value is never used for further indexing.
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // A null list means no handler is attached (none was added, or the last was
                    // removed or disposed), so this remove does nothing.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            // Linear search in add order. If the same delegate was added twice,
                            // one remove detaches only the earlier sink, so it must be removed
                            // twice.
                            do
                            {
                                IMIWebRTCEvents_SinkHelper helper = (IMIWebRTCEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Sinks made for other events have this field null and are
                                // skipped. Delegate.Equals compares target and method, so a
                                // separately created delegate for the same method and instance
                                // still matches.
                                if ((helper.m_OnPeerConnectDelegate != null) && helper.m_OnPeerConnectDelegate.Equals(value))
                                {
                                    // The sink is taken off the list before its cookie is
                                    // unadvised, and both happen under the same lock.
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // count is the size before RemoveAt, so count <= 1 means the
                                    // list is now empty. Example: with two handlers, the first
                                    // remove sees count 2 and keeps the connection; the second
                                    // sees count 1 and releases it.
                                    if (count <= 1)
                                    {
                                        // ReleaseComObject drops the runtime wrapper's reference
                                        // to the connection point. Nulling both fields puts the
                                        // provider back into its freshly constructed state, so a
                                        // later add runs Init again.
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    // Only one sink is removed per call, even if more than one
                                    // holds an equal delegate.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMIWebRTCEvents_OnPeerDisconnectEventHandler OnPeerDisconnect
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // Same subscribe sequence as OnPeerConnect: initialize if needed, create a
                    // sink, Advise it, then record it. All events of this provider share the one
                    // connection point and list.
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    IMIWebRTCEvents_SinkHelper provider = new IMIWebRTCEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // Only the disconnect slot is filled, so this sink ignores peer-connect and
                    // result calls.
                    provider.m_OnPeerDisconnectDelegate = value;
                    this.m_aEventSinkHelpers.Add(provider);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            // Same search-and-release logic as OnPeerConnect's remove, matching on the disconnect
            // delegate field instead.
            remove
            {
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                IMIWebRTCEvents_SinkHelper helper = (IMIWebRTCEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // A sink created by OnPeerConnect's add has this field null and is
                                // skipped, so removing a disconnect handler never detaches a
                                // connect handler.
                                if ((helper.m_OnPeerDisconnectDelegate != null) && helper.m_OnPeerDisconnectDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    // Unadvise uses the cookie that Advise returned for this sink,
                                    // which detaches only this sink's connection.
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        // The connection point is released whenever the list
                                        // empties, no matter which of the three events the last
                                        // handler belonged to.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMIWebRTCEvents_OnResultEventHandler OnResult
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        // After a release the list is null again, so Init must run before the Add
                        // below can succeed.
                        this.Init();
                    }
                    IMIWebRTCEvents_SinkHelper provider = new IMIWebRTCEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // Stores the result handler; the result value is forwarded by the sink's
                    // OnResult.
                    provider.m_OnResultDelegate = value;
                    this.m_aEventSinkHelpers.Add(provider);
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
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                IMIWebRTCEvents_SinkHelper helper = (IMIWebRTCEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Matches on the result delegate field only; handlers of the other
                                // two events in the same list are left alone.
                                if ((helper.m_OnResultDelegate != null) && helper.m_OnResultDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    // Runs while the lock is held, so no concurrent add can Advise
                                    // on this connection point while it is being unadvised or
                                    // released.
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        // With the list null, a later remove returns immediately
                                        // and a later add rebuilds the list through Init.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public IMIWebRTCEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException if the object does not implement
            // IConnectionPointContainer. No lookup happens here; it waits for the first add.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void Dispose()
        {
            // Detaches the sinks still advised and releases the connection point, as the
            // last remove does.
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                // A null connection point means nothing is attached or Dispose already ran, so a
                // second Dispose does nothing.
                if (this.m_ConnectionPoint != null)
                {
                    // Every remaining sink is unadvised before the connection point itself is
                    // released, because Unadvise needs the live connection point.
                    foreach (IMIWebRTCEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // Releases the wrapper reference once, after all cookies have been returned.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    // The container is kept, so adding a handler after Dispose calls Init and
                    // connects again.
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
            // Called outside the lock, whether or not anything was released.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// CLASS: IMISignalStatusEvents_SinkHelper
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IMISignalStatusEvents_SinkHelper : IMISignalStatusEvents
    {
        /// <summary>
        /// Target of OnSignalStatusChanged calls. It is the only delegate on this sink, and each
        /// sink gets one handler from the provider.
        /// </summary>
        public IMISignalStatusEvents_OnSignalStatusChangedEventHandler m_OnSignalStatusChangedDelegate;
        /// <summary>
        /// Advise cookie for this sink, passed back to Unadvise by the provider's remove and
        /// Dispose.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void OnSignalStatusChanged(IMIEncoder encoder, _MISignalStatus status)
        {
            // If no handler is set yet, the call is dropped instead of throwing.
            if (this.m_OnSignalStatusChangedDelegate != null)
            {
                this.m_OnSignalStatusChangedDelegate(encoder, status);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        internal IMISignalStatusEvents_SinkHelper()
        {
            // The provider stores the cookie right after Advise, before it assigns the handler.
            this.m_dwCookie = 0;
            this.m_OnSignalStatusChangedDelegate = null;
        }
    }

    /// <summary>
    /// CLASS: IMISignalStatusEvents_EventProvider
    /// </summary>
    internal sealed partial class IMISignalStatusEvents_EventProvider : IMISignalStatusEvents_Event, IDisposable
    {
        /// <summary>
        /// Kept so the connection point can be looked up again whenever the first handler is added
        /// after a release.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Sinks in add order; null whenever m_ConnectionPoint is null.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null before the first add and after the last remove or Dispose.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        private void Init()
        {
            // Same lazy setup as the other providers, run under the lock from the add accessor
            // only.
            IConnectionPoint connectionPoint = null;
            // IID of the signal-status event interface in Guid's byte-array layout.
            Guid riid = new Guid(new byte[] { 0x8a, 0x5e, 0x4e, 0x4e, 0x73, 0x91, 0x3b, 0x48, 0x90, 0xaf, 170, 0x8a, 0x5e, 0x15, 0x5e, 0x10 });
            // If the lookup throws, neither field is set and a later add retries the lookup.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out connectionPoint);
            this.m_ConnectionPoint = (IConnectionPoint)connectionPoint;
            // Started empty; it grows by one sink for each added handler.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMISignalStatusEvents_OnSignalStatusChangedEventHandler OnSignalStatusChanged
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // The lock guards the list, the connection point and Init; all are shared
                    // between add, remove and Dispose.
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        // Runs only when no connection point is held, so repeated adds reuse one
                        // connection point.
                        this.Init();
                    }
                    IMISignalStatusEvents_SinkHelper provider = new IMISignalStatusEvents_SinkHelper();
                    int pdwCookie = 0;
                    // A separate Advise per handler: adding the same delegate twice creates two
                    // sinks with two cookies, and the callback then reaches it twice.
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // The delegate is set after Advise returns.
                    provider.m_OnSignalStatusChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(provider);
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
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // Removing a handler that was never added, or removing from an empty provider,
                    // changes nothing.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // Size before removal, also used for the release check below.
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                IMISignalStatusEvents_SinkHelper helper = (IMISignalStatusEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Delegate equality, not reference identity, decides the match.
                                if ((helper.m_OnSignalStatusChangedDelegate != null) && helper.m_OnSignalStatusChangedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    // Unadvise runs after RemoveAt but inside the same lock.
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Example: one handler added, then removed. count is 1, the
                                    // list is now empty, and the connection point is released and
                                    // both fields are nulled.
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    // Stops after the first match, so one remove call undoes one
                                    // add call.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public IMISignalStatusEvents_EventProvider(object container)
        {
            // Only stores the container; the cast fails immediately if the object lacks
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void Dispose()
        {
            // Detaches the sinks still advised and releases the connection point, as the
            // last remove does.
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                // Guarding on the connection point also guarantees the list is non-null in the
                // loop below, since both are set and cleared together.
                if (this.m_ConnectionPoint != null)
                {
                    // Visits every sink still attached, in add order.
                    foreach (IMISignalStatusEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // Done only after all sinks are unadvised.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    // Clearing both fields makes a repeated Dispose, or a remove after Dispose, do
                    // nothing.
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
            // Reached after the lock is released, even when there was nothing to dispose.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// CLASS: IMIEncoderEvents_SinkHelper
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IMIEncoderEvents_SinkHelper : IMIEncoderEvents
    {
        /// <summary>
        /// Target of OnSourceParameterUpdate. It is null on sinks created for OnEncoderState.
        /// </summary>
        public IMIEncoderEvents_OnSourceParameterUpdateEventHandler m_OnSourceParameterUpdateDelegate;

        /// <summary>
        /// Target of OnEncoderState. It is null on sinks created for OnSourceParameterUpdate.
        /// </summary>
        public IMIEncoderEvents_OnEncoderStateEventHandler m_OnEncoderStateDelegate;
        public int m_dwCookie;

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void OnSourceParameterUpdate(ushort mask, ushort reserved)
        {
            // Calls for the event this sink was not subscribed to are dropped here.
            if (this.m_OnSourceParameterUpdateDelegate != null)
            {
                // Both ushort values are forwarded unchanged; this code gives no meaning to mask
                // or reserved.
                this.m_OnSourceParameterUpdateDelegate(mask, reserved);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void OnEncoderState(_MIEncoderState state)
        {
            // The state value is forwarded as received, without range checks.
            if (this.m_OnEncoderStateDelegate != null)
            {
                this.m_OnEncoderStateDelegate(state);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        internal IMIEncoderEvents_SinkHelper()
        {
            // The cookie stays 0 until the provider stores the value returned by Advise.
            this.m_dwCookie = 0;
            this.m_OnSourceParameterUpdateDelegate = null;
            this.m_OnEncoderStateDelegate = null;
        }
    }

    /// <summary>
    /// CLASS: IMIEncoderEvents_EventProvider
    /// </summary>
    internal sealed partial class IMIEncoderEvents_EventProvider : IMIEncoderEvents_Event, IDisposable
    {
        /// <summary>
        /// Source of the connection point; it is never released or replaced by this class.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Sinks for both encoder events share this one list, in add order.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// One connection point serves both events; each handler is a separate advise on it.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        private void Init()
        {
            // Invoked lazily by either add accessor while the lock is held.
            IConnectionPoint connectionPoint = null;
            // IID of the encoder event interface in Guid's byte-array layout.
            Guid riid = new Guid(new byte[] { 0x76, 0x10, 0x91, 0xec, 0x74, 0x4a, 0xfa, 0x4f, 0xa1, 0xe3, 0xac, 0x34, 0x7b, 4, 0xe2, 160 });
            // Throws on failure before any field changes, so the provider stays unsubscribed.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out connectionPoint);
            this.m_ConnectionPoint = (IConnectionPoint)connectionPoint;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMIEncoderEvents_OnSourceParameterUpdateEventHandler OnSourceParameterUpdate
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // Serializes this add with adds and removes of the other encoder event, since
                    // both share the list.
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        // First subscription to either encoder event performs the lookup.
                        this.Init();
                    }
                    IMIEncoderEvents_SinkHelper provider = new IMIEncoderEvents_SinkHelper();
                    int pdwCookie = 0;
                    // If Advise throws here, the sink is not stored and the provider's earlier
                    // state is kept; a connection point found by Init just before stays held with
                    // an empty list.
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // Only the parameter-update slot is set on this sink.
                    provider.m_OnSourceParameterUpdateDelegate = value;
                    // Recorded only after Advise succeeded, so every listed sink has a valid
                    // cookie.
                    this.m_aEventSinkHelpers.Add(provider);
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
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // No list means nothing was ever attached or everything was already released.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                IMIEncoderEvents_SinkHelper helper = (IMIEncoderEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Skips sinks that hold an encoder-state handler, whose
                                // parameter-update field is null.
                                if ((helper.m_OnSourceParameterUpdateDelegate != null) && helper.m_OnSourceParameterUpdateDelegate.Equals(value))
                                {
                                    // Removes the matching sink by position; the entries after it
                                    // shift down by one.
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Uses the pre-removal size: a count of 1 means this was the
                                    // provider's last sink of either event.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMIEncoderEvents_OnEncoderStateEventHandler OnEncoderState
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
                    IMIEncoderEvents_SinkHelper provider = new IMIEncoderEvents_SinkHelper();
                    int pdwCookie = 0;
                    // Its own connection, independent of any parameter-update sinks already
                    // advised.
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // Only the encoder-state slot is set, so parameter-update calls on this sink
                    // are ignored.
                    provider.m_OnEncoderStateDelegate = value;
                    this.m_aEventSinkHelpers.Add(provider);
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
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                IMIEncoderEvents_SinkHelper helper = (IMIEncoderEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Matches only sinks that hold an encoder-state handler equal to
                                // the one being removed.
                                if ((helper.m_OnEncoderStateDelegate != null) && helper.m_OnEncoderStateDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // If parameter-update handlers remain, count was above 1 and
                                    // the connection point is kept.
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        // Setting the field to null makes the next add on either
                                        // event run Init again.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public IMIEncoderEvents_EventProvider(object container)
        {
            // Stores the container for later lookups; nothing is advised until an add accessor
            // runs.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void Dispose()
        {
            // Detaches the sinks still advised and releases the connection point, as the
            // last remove does.
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                // Skips all cleanup if no connection point is held.
                if (this.m_ConnectionPoint != null)
                {
                    // Unadvises sinks of both encoder events, since they share the list.
                    foreach (IMIEncoderEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // Released once, after every cookie has been returned.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    // A later add rebuilds the list through Init.
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
            // Runs after the lock has been released.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// CLASS: IMICompressionOutput_SinkHelper
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IMICompressionOutput_SinkHelper : IMICompressionOutput
    {
        /// <summary>
        /// Target of OnSetFilename. Each sink made by the provider sets exactly one of the four
        /// delegate fields.
        /// </summary>
        public IMICompressionOutput_OnSetFilenameEventHandler m_OnSetFilenameDelegate;

        /// <summary>
        /// Target of FileCreated, set only on sinks created by the FileCreated add accessor.
        /// </summary>
        public IMICompressionOutput_FileCreatedEventHandler m_FileCreatedDelegate;

        /// <summary>
        /// Target of FileCompleted, set only on sinks created by the FileCompleted add accessor.
        /// </summary>
        public IMICompressionOutput_FileCompletedEventHandler m_FileCompletedDelegate;

        /// <summary>
        /// Target of FileRenamed, set only on sinks created by the FileRenamed add accessor.
        /// </summary>
        public IMICompressionOutput_FileRenamedEventHandler m_FileRenamedDelegate;
        /// <summary>
        /// Advise cookie identifying this sink's connection for Unadvise.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void OnSetFilename(IMICompression compression)
        {
            // The compression object is passed straight through; the sink keeps no reference to
            // it.
            if (this.m_OnSetFilenameDelegate != null)
            {
                this.m_OnSetFilenameDelegate(compression);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void FileCreated(IMICompression compression, string filename)
        {
            if (this.m_FileCreatedDelegate != null)
            {
                this.m_FileCreatedDelegate(compression, filename);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void FileCompleted(IMICompression compression, string filename, long duration, long bitrate, long minbitrate, long maxbitrate)
        {
            // Dropped when this sink was created for one of the other three events.
            if (this.m_FileCompletedDelegate != null)
            {
                // All six arguments reach the handler unchanged; the four long values are neither
                // checked nor converted here.
                this.m_FileCompletedDelegate(compression, filename, duration, bitrate, minbitrate, maxbitrate);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void FileRenamed(IMICompression compression, string filename)
        {
            // filename is forwarded as given, null included.
            if (this.m_FileRenamedDelegate != null)
            {
                this.m_FileRenamedDelegate(compression, filename);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        internal IMICompressionOutput_SinkHelper()
        {
            // Starts with no handler in any of the four slots.
            this.m_dwCookie = 0;
            this.m_OnSetFilenameDelegate = null;
            this.m_FileCreatedDelegate = null;
            this.m_FileCompletedDelegate = null;
            this.m_FileRenamedDelegate = null;
        }
    }

    /// <summary>
    /// CLASS: IMICompressionOutput_EventProvider
    /// </summary>
    internal sealed partial class IMICompressionOutput_EventProvider : IMICompressionOutput_Event, IDisposable
    {
        /// <summary>
        /// Reused by Init each time the connection point must be looked up again.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds sinks for all four compression-output events together.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Shared by all four events; released only when the list empties or on Dispose.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            // IID of the compression-output event interface in Guid's byte-array layout.
            Guid riid = new Guid(new byte[] { 0xca, 0x29, 0xbf, 0xb5, 11, 11, 120, 0x43, 0x91, 0x58, 190, 0x4d, 0x38, 0xab, 0xea, 0x25 });
            // On failure nothing is assigned, so m_ConnectionPoint stays null and the add
            // propagates the exception.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out connectionPoint);
            this.m_ConnectionPoint = (IConnectionPoint)connectionPoint;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMICompressionOutput_OnSetFilenameEventHandler OnSetFilename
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
                    // One new sink per handler, even when the same delegate is added again.
                    IMICompressionOutput_SinkHelper provider = new IMICompressionOutput_SinkHelper();
                    int pdwCookie = 0;
                    // Advise is called while the lock is held, so no remove or Dispose can release
                    // the connection point meanwhile.
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // Only the set-filename slot is set on this sink.
                    provider.m_OnSetFilenameDelegate = value;
                    this.m_aEventSinkHelpers.Add(provider);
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
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // Null when no handler of any of the four events is attached.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                IMICompressionOutput_SinkHelper helper = (IMICompressionOutput_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Sinks of the other three events are skipped because this field
                                // is null on them.
                                if ((helper.m_OnSetFilenameDelegate != null) && helper.m_OnSetFilenameDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Example: one OnSetFilename and one FileCreated handler
                                    // attached. Removing the first sees count 2 and keeps the
                                    // connection point; removing the second sees count 1 and
                                    // releases it.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMICompressionOutput_FileCreatedEventHandler FileCreated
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
                    // A separate sink even if handlers for other compression events are already
                    // attached.
                    IMICompressionOutput_SinkHelper provider = new IMICompressionOutput_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // Only the file-created slot is filled.
                    provider.m_FileCreatedDelegate = value;
                    this.m_aEventSinkHelpers.Add(provider);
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
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                IMICompressionOutput_SinkHelper helper = (IMICompressionOutput_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Matches only sinks holding an equal file-created handler.
                                if ((helper.m_FileCreatedDelegate != null) && helper.m_FileCreatedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Releases the connection point when this was the last sink,
                                    // whichever event the others belonged to.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMICompressionOutput_FileCompletedEventHandler FileCompleted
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
                    // Gets its own cookie, so it can be detached without touching other sinks.
                    IMICompressionOutput_SinkHelper provider = new IMICompressionOutput_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // Only the file-completed slot is filled; its handler receives all six
                    // callback arguments.
                    provider.m_FileCompletedDelegate = value;
                    this.m_aEventSinkHelpers.Add(provider);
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
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                IMICompressionOutput_SinkHelper helper = (IMICompressionOutput_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Delegate.Equals picks the first sink, in add order, whose
                                // file-completed handler equals value.
                                if ((helper.m_FileCompletedDelegate != null) && helper.m_FileCompletedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // count is from before RemoveAt, so a value of 1 means no
                                    // sinks remain.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public event IMICompressionOutput_FileRenamedEventHandler FileRenamed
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
                    // The last of the four subscribe paths; it shares the lock, list and
                    // connection point with the others.
                    IMICompressionOutput_SinkHelper provider = new IMICompressionOutput_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(provider, out pdwCookie);
                    provider.m_dwCookie = pdwCookie;
                    // Only the file-renamed slot is filled.
                    provider.m_FileRenamedDelegate = value;
                    this.m_aEventSinkHelpers.Add(provider);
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
                int count;
                int index;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        count = this.m_aEventSinkHelpers.Count;
                        index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                IMICompressionOutput_SinkHelper helper = (IMICompressionOutput_SinkHelper)this.m_aEventSinkHelpers[index];
                                // A removal that finds no equal handler leaves the list and
                                // connection untouched.
                                if ((helper.m_FileRenamedDelegate != null) && helper.m_FileRenamedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // After a release, the list is null, so a later remove returns
                                    // at once and a later add runs Init.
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
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public IMICompressionOutput_EventProvider(object container)
        {
            // Holds the container only; the cast fails at once if the interface is missing.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void Dispose()
        {
            // Detaches the sinks still advised and releases the connection point, as the
            // last remove does.
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                // A second call finds this null and skips the cleanup.
                if (this.m_ConnectionPoint != null)
                {
                    // Unadvises the sinks of all four events in add order.
                    foreach (IMICompressionOutput_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // Released after every sink is detached.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    // Clearing both fields leaves the provider as if newly constructed, so it can
                    // subscribe again.
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
            // Called outside the lock, after cleanup.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// CLASS: IMIAnalyzerEvents_SinkHelper
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IMIAnalyzerEvents_SinkHelper : IMIAnalyzerEvents
    {
        /// <summary>
        /// Target of OnEvent; the only delegate field on this sink.
        /// </summary>
        public IMIAnalyzerEvents_OnEventEventHandler m_OnEventDelegate;
        /// <summary>
        /// Filled with the cookie from Advise; it stays 0 until then.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        public void OnEvent(uint level, string desc)
        {
            // With no handler set, the event is dropped.
            if (this.m_OnEventDelegate != null)
            {
                // level and desc are forwarded unchanged.
                this.m_OnEventDelegate(level, desc);
            }
        }

        /// <summary>
        /// This member has been automatically generated when the ActiveX
        /// control type library was imported in an assembly.
        /// </summary>
        internal IMIAnalyzerEvents_SinkHelper()
        {
            // A new sink has no handler and cookie 0.
            this.m_dwCookie = 0;
            this.m_OnEventDelegate = null;
        }
    }
}
