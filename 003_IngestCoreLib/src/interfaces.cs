/*
 * Declares COM interop contracts for an ingest library's analyzer, allocator, audio, buffer and
 * property-value objects, local copies of the COM bind-context and enumerator interfaces, and code
 * that turns COM connection-point callbacks into .NET events. Each event provider wraps a
 * connection-point container and finds its connection point lazily when the first handler is
 * added. It then advises one sink helper per handler and keeps the returned cookie in that helper.
 * Removing the last handler unadvises it and releases the connection point, so the next add starts
 * over. Dispose unadvises every helper at once, and a lock on the provider guards all of its
 * state.
 */
#pragma warning disable 1591
#pragma warning disable 618

namespace IngestCoreLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;


    /// <summary>
    /// Dispatch-only callback contract, so incoming calls arrive through IDispatch::Invoke. The
    /// DispId, not the member's position, must match the native definition. Each event carries a
    /// numeric id and a JSON text payload marshaled as a BSTR.
    /// </summary>
    [ComImport, Guid("C5D7DE2F-0C5F-4FA5-B8C5-21D6A34DD121"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IMIAnalyzerEvents
    {
        [DispId(1)]
        void OnEvent([In] uint id, [In, MarshalAs(UnmanagedType.BStr)] string JSON);
    }

    /// <summary>
    /// The advice list comes back as a VARIANT and surfaces as a boxed object, so callers must
    /// check its runtime type before using it. The interface is IUnknown-based, so the getter is
    /// reached by its vtable position rather than by its DispId.
    /// </summary>
    [ComImport, Guid("F41A3BE6-D80A-4922-BE96-6BA1F0F30754"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IMIAdviceListPropertyValue
    {
        [DispId(0x60010000)]
        object AdviceList { [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// IUnknown-based, so Execute occupies the first slot after the IUnknown methods. Declaring
    /// another member before it would send the call to a different native function.
    /// </summary>
    [ComImport, Guid("B1E0E60E-69F2-4290-813A-FAFDC030F193"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IMIActionPropertyValue
    {
        void Execute();
    }

    /// <summary>
    /// Dual interface: with no InterfaceType attribute the default is dual. Calls therefore go
    /// through the vtable in declaration order after the IDispatch slots, and the members must stay
    /// in the native order.
    /// </summary>
    [ComImport, Guid("93217438-7C6A-4400-9FF7-7CF999706818"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IMIAllocator
    {
        /// <summary>
        /// Takes a per-sample size, a sample count and a name; the name is marshaled as a BSTR.
        /// </summary>
        [DispId(1)]
        void Initialize([In] uint _ulSampleSize, [In] uint _ulSampleCount, [In, MarshalAs(UnmanagedType.BStr)] string _Name);
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MIBuffer GetSample();
        /// <summary>
        /// The buffer comes back through the out parameter, while native code receives the address
        /// of pToCopy together with ulCopySize. Passing the first element of a byte array by ref
        /// hands over that array's address for the call. ulCopySize is the only length that travels
        /// with it, so it must not exceed the bytes available from that element onward.
        /// </summary>
        [DispId(3)]
        void GetSampleFill([MarshalAs(UnmanagedType.Interface)] out MIBuffer _pBuffer, [In] ref byte pToCopy, [In] uint ulCopySize);
    }

    /// <summary>
    /// Analyzers are added and removed by a numeric id, and the parameters for a new analyzer
    /// travel as a single JSON string.
    /// </summary>
    [ComImport, Guid("A88CFD62-F358-4CDA-9C37-2E5D0667D0C9"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IMIAnalyzer
    {
        [DispId(1)]
        void AddAnalyzer([In] uint id, [In, MarshalAs(UnmanagedType.BStr)] string ParamsJSON);
        [DispId(2)]
        void RemoveAnalyzer([In] uint id);
    }


    /// <summary>
    /// Gains are exchanged as VARIANTs, so their concrete type is set by the native side and
    /// arrives as a plain object. In COM interface methods a bool parameter marshals as
    /// VARIANT_BOOL by default.
    /// </summary>
    [ComImport, Guid("D169FC32-11E3-477D-99F6-179C0DA1B5F0"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IMIAudio
    {
        /// <summary>
        /// Both arguments are in/out: pass in variables and read the gains and the clipping flag
        /// from them after the call returns.
        /// </summary>
        [DispId(1)]
        void GetGains([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pVal, [In, Out] ref bool vbpAllowClipping);
        /// <summary>
        /// Both arguments go in by value, so nothing flows back to the caller here.
        /// </summary>
        [DispId(2)]
        void SetGains([In, MarshalAs(UnmanagedType.Struct)] object newVal, [In] bool vbAllowClipping);
    }

    /// <summary>
    /// IUnknown-based, so Initialize, Append and Trim are bound to native vtable slots by
    /// declaration order and must not be reordered.
    /// </summary>
    [ComImport, Guid("80680C0C-582B-436E-8E76-C9754C13E9CB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMIAudioSample
    {
        /// <summary>
        /// The buffer goes as an interface pointer and the audio description by reference, so
        /// _audio_info's layout must match the native struct exactly.
        /// </summary>
        void Initialize([In, MarshalAs(UnmanagedType.Interface)] MIBuffer pBuffer, [In] ref _audio_info pAudioInfo);
        /// <summary>
        /// pBuffer is marshaled as a pointer to the referenced byte, and ulLength is the only size
        /// sent with it. Pass the first element of an array that holds at least ulLength bytes.
        /// </summary>
        void Append([In] bool bFront, [In] ref byte pBuffer, [In] uint ulLength);
        /// <summary>
        /// Only a length and the flag are sent here; no data is passed.
        /// </summary>
        void Trim([In] bool bFront, [In] uint ulLength);
    }

    /// <summary>
    /// The bounds and step each come back as VARIANTs, so their numeric type is whatever the native
    /// property uses. Convert them to a common type before comparing them with a value.
    /// </summary>
    [ComImport, Guid("32430BB1-1071-42F7-B985-96F367A1051C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IMIBoundedPropertyValue
    {
        [DispId(1)]
        object MinValue { [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(2)]
        object MaxValue { [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(3)]
        object StepSize { [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// Only Clone is declared, with DispId 5, and it returns an MIBuffer through interface
    /// marshaling.
    /// </summary>
    [ComImport, ComConversionLoss, Guid("6FF63822-1AAC-41DE-BC56-BE0D445AC99C"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IMIBuffer
    {
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MIBuffer Clone();
    }



    /// <summary>
    /// Because this interface is declared in the IngestCoreLib namespace, code inside that
    /// namespace that names IBindCtx, IEnumMoniker or IEnumString binds to these declarations. The
    /// same-named types from the imported ComTypes namespace are not used there. IMoniker and
    /// IRunningObjectTable still come from ComTypes.
    /// </summary>
    [Guid("0000000E-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IBindCtx
    {
        /// <summary>
        /// InternalCall with the Runtime code type means the method has no managed body. The
        /// runtime dispatches the call to the COM object's vtable slot, so the order of these
        /// declarations matters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RegisterObjectBound([In, MarshalAs(UnmanagedType.IUnknown)] object punk);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RevokeObjectBound([In, MarshalAs(UnmanagedType.IUnknown)] object punk);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ReleaseBoundObjects();

        /// <summary>
        /// Set passes the options in only, while Get passes the struct in and reads it back in
        /// place.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RemoteSetBindOptions([In] ref tagBIND_OPTS2 pbindopts);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RemoteGetBindOptions([In, Out] ref tagBIND_OPTS2 pbindopts);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetRunningObjectTable([MarshalAs(UnmanagedType.Interface)] out IRunningObjectTable pprot);

        /// <summary>
        /// Keys are marshaled as null-terminated UTF-16 strings. Objects go as raw IUnknown
        /// pointers, so any COM object can be registered under a key.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RegisterObjectParam([In, MarshalAs(UnmanagedType.LPWStr)] string pszKey, [In, MarshalAs(UnmanagedType.IUnknown)] object punk);

        /// <summary>
        /// Without PreserveSig, any failure HRESULT, such as the one for a key that was never
        /// registered, is raised as an exception instead of returning a null object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetObjectParam([In, MarshalAs(UnmanagedType.LPWStr)] string pszKey, [MarshalAs(UnmanagedType.IUnknown)] out object ppunk);

        /// <summary>
        /// Returns the IEnumString declared in this namespace, not the ComTypes one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void EnumObjectParam([MarshalAs(UnmanagedType.Interface)] out IEnumString ppenum);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RevokeObjectParam([In, MarshalAs(UnmanagedType.LPWStr)] string pszKey);
    }

    [Guid("00000102-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IEnumMoniker
    {
        /// <summary>
        /// The out parameter holds a single moniker, so this declaration fits requests for one item
        /// at a time. pceltFetched reports how many actually arrived.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RemoteNext([In] uint celt, [MarshalAs(UnmanagedType.Interface)] out IMoniker rgelt, out uint pceltFetched);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Skip([In] uint celt);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Reset();

        /// <summary>
        /// Clone gives a separate enumerator over the same sequence, so moving it does not move
        /// this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumMoniker ppenum);
    }

    [Guid("00000101-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IEnumString
    {
        /// <summary>
        /// Receives one string per call into the out parameter. pceltFetched tells whether an item
        /// was returned; 0 means there was nothing left to read.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RemoteNext([In] uint celt, [MarshalAs(UnmanagedType.LPWStr)] out string rgelt, out uint pceltFetched);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Skip([In] uint celt);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Reset();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumString ppenum);
    }




    /// <summary>
    /// Has the same signature as IMIAnalyzerEvents.OnEvent, so a sink can forward the id and JSON
    /// unchanged. ComVisible(false) keeps it out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void IMIAnalyzerEvents_OnEventEventHandler([In] uint id, [In, MarshalAs(UnmanagedType.BStr)] string JSON);

    /// <summary>
    /// This is the managed event view: consumers use += and -=, and the provider below maps those
    /// onto connection-point Advise and Unadvise calls.
    /// </summary>
    [ComVisible(false)]
    public interface IMIAnalyzerEvents_Event
    {
        event IMIAnalyzerEvents_OnEventEventHandler OnEvent;
    }

    /// <summary>
    /// Adapts the analyzer's COM connection point to the OnEvent .NET event. Nothing is connected
    /// until a handler is added, and each handler gets its own advised sink.
    /// </summary>
    internal sealed class IMIAnalyzerEvents_EventProvider : IMIAnalyzerEvents_Event, IDisposable
    {
        /// <summary>
        /// Set by the constructor and kept for the provider's lifetime; Init reads it only to look
        /// up the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one helper per added handler, in the order they were added. It is null before the
        /// first add, and again after the last removal or Dispose.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Set together with the helper list in Init and cleared together with it, so a null here
        /// means there are no subscriptions.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        public void Dispose()
        {
            bool lockTaken = false;
            try
            {
                // Passing lockTaken lets the finally block release only a lock that was actually
                // acquired.
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint != null)
                {
                    // Each stored cookie is unadvised so the native side stops calling these
                    // helpers before the connection point reference is dropped.
                    foreach (IMIAnalyzerEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    // ReleaseComObject drops the wrapper's reference now rather than waiting for
                    // garbage collection.
                    Marshal.ReleaseComObject((object)this.m_ConnectionPoint);
                    this.m_ConnectionPoint = (IConnectionPoint)null;
                    // Clearing both fields returns the provider to its unsubscribed state. A later
                    // add runs Init again, and a second Dispose does nothing.
                    this.m_aEventSinkHelpers = (System.Collections.ArrayList)null;
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
            // Runs outside the lock and whether or not anything was ever subscribed.
            GC.SuppressFinalize(this);
        }

        public IMIAnalyzerEvents_EventProvider(object ContainerObject)
        {
            // The cast performs a QueryInterface on the COM object, so an object without
            // connection-point support makes the constructor throw InvalidCastException.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)ContainerObject;
        }

        private void Init()
        {
            IConnectionPoint pointObj;
            // The 16 bytes form the id of the event interface to connect to, and they are passed
            // to the container as-is.
            Guid guid = new Guid(new byte[]
            {
            47,
            222,
            215,
            197,
            95,
            12,
            165,
            79,
            184,
            197,
            33,
            214,
            163,
            77,
            209,
            33
            });
            // A failed lookup throws before either field is assigned, so the provider stays
            // unsubscribed and the current add fails.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pointObj);
            this.m_ConnectionPoint = (IConnectionPoint)pointObj;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Explicit implementation that routes += and -= to the public add and remove methods,
        /// which do the locking.
        /// </summary>
        event IMIAnalyzerEvents_OnEventEventHandler IMIAnalyzerEvents_Event.OnEvent
        {
            add { this.add_OnEvent(value); }
            remove { this.remove_OnEvent(value); }
        }

        /// <summary>
        /// Every call creates and advises a separate helper, even for a delegate that was already
        /// added. Adding the same handler twice therefore advises two sinks and needs two removals.
        /// </summary>
        public void add_OnEvent(IMIAnalyzerEvents_OnEventEventHandler NewDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint == null)
                    this.Init();
                IMIAnalyzerEvents_SinkHelper helper = new IMIAnalyzerEvents_SinkHelper();
                int dwCookie = 0;
                // Advise registers the helper as a sink and returns the cookie that Unadvise needs
                // later. If Advise throws, the helper is never stored in the list.
                this.m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_OnEventDelegate = NewDelegate;
                // The helper is kept so that removal and Dispose can find its cookie again.
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes only the first helper whose delegate equals the given one. Delegate equality
        /// compares target and method, so a new delegate for the same method on the same object
        /// still matches. An unknown delegate, or no subscriptions at all, leaves everything
        /// unchanged.
        /// </summary>
        public void remove_OnEvent(IMIAnalyzerEvents_OnEventEventHandler RemovedDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers == null)
                    return;
                // num1 is the count before any removal. It bounds the loop and also decides
                // whether the provider tears down.
                int num1 = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 >= num1)
                    return;
                while (true)
                {
                    IMIAnalyzerEvents_SinkHelper aEventSinkHelper = (IMIAnalyzerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_OnEventDelegate != null)
                    {
                        bool flag = ((object)aEventSinkHelper.m_OnEventDelegate).Equals((object)RemovedDelegate);
                        if (flag)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // num1 <= 1 means this helper was the only one, so the connection
                            // point is released. With helpers for cookies 5 and 9, removing the
                            // second sees num1 = 2 and only unadvises 9; removing the last one
                            // later sees num1 = 1 and tears down.
                            if (num1 <= 1)
                            {
                                Marshal.ReleaseComObject((object)this.m_ConnectionPoint);
                                this.m_ConnectionPoint = (IConnectionPoint)null;
                                this.m_aEventSinkHelpers = (System.Collections.ArrayList)null;
                            }
                            // Stops after the first match, so duplicates added earlier stay
                            // advised.
                            break;
                        }
                    }
                    ++index;
                    int num2 = num1;
                    if (index >= num2)
                        break;
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }
    }
    /// <summary>
    /// COM-facing sink for the WebRTC callbacks. ClassInterface None exposes only IWebRTCEvents to
    /// native callers, and the provider creates one instance per added handler.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IWebRTCEvents_SinkHelper : IWebRTCEvents
    {
        /// <summary>
        /// Holds 0 until the provider stores the cookie that Advise returned.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// The provider sets only one of the two delegates on each helper; the other stays null, so
        /// that callback does nothing on this helper.
        /// </summary>
        public IWebRTCEvents_OnPeerConnectEventHandler m_OnPeerConnectDelegate;
        public IWebRTCEvents_OnPeerDisconnectEventHandler m_OnPeerDisconnectDelegate;

        internal IWebRTCEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnPeerConnectDelegate = null;
            m_OnPeerDisconnectDelegate = null;
        }

        /// <summary>
        /// obj is passed by reference, so a handler that replaces it changes what the native caller
        /// gets back. With no handler set, obj returns unchanged.
        /// </summary>
        public void OnPeerConnect(string id, string someinfo, ref object obj)
        {
            if (m_OnPeerConnectDelegate != null)
                m_OnPeerConnectDelegate(id, someinfo, ref obj);
        }

        /// <summary>
        /// Forwards only the peer id; with no handler set the call does nothing.
        /// </summary>
        public void OnPeerDisconnect(string id)
        {
            if (m_OnPeerDisconnectDelegate != null)
                m_OnPeerDisconnectDelegate(id);
        }
    }
    /// <summary>
    /// Same lifecycle as the analyzer provider, except that both WebRTC events share one connection
    /// point and one helper list. Teardown depends on the total helper count. Removing the last
    /// OnPeerConnect handler keeps the connection alive while any OnPeerDisconnect helper remains.
    /// </summary>
    internal sealed class IWebRTCEvents_EventProvider : IWebRTCEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Mixes helpers for both events; each helper's non-null delegate shows which event it
        /// serves.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Unadvises the helpers of both events in one pass.
        /// </summary>
        public void Dispose()
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint != null)
                {
                    foreach (IWebRTCEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    Marshal.ReleaseComObject((object)this.m_ConnectionPoint);
                    this.m_ConnectionPoint = (IConnectionPoint)null;
                    this.m_aEventSinkHelpers = (System.Collections.ArrayList)null;
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
            GC.SuppressFinalize(this);
        }

        public IWebRTCEvents_EventProvider(object ContainerObject)
        {
            // The cast queries the COM object for IConnectionPointContainer and throws
            // InvalidCastException if it is not supported.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)ContainerObject;
        }

        private void Init()
        {
            IConnectionPoint pointObj;
            // Fixed 16-byte id of the single connection point that both events use.
            Guid guid = new Guid(new byte[]
            {
            154,
            104,
            92,
            (byte) 244,
            (byte) 178,
            (byte) 188,
            (byte) 253,
            66,
            155,
            99,
            51,
            (byte) 142,
            107,
            117,
            6,
            (byte) 209
            });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pointObj);
            this.m_ConnectionPoint = (IConnectionPoint)pointObj;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Both event accessors route to the public methods below, which take the lock.
        /// </summary>
        event IWebRTCEvents_OnPeerConnectEventHandler IWebRTCEvents_Event.OnPeerConnect
        {
            add { this.add_OnPeerConnect(value); }
            remove { this.remove_OnPeerConnect(value); }
        }

        event IWebRTCEvents_OnPeerDisconnectEventHandler IWebRTCEvents_Event.OnPeerDisconnect
        {
            add { this.add_OnPeerDisconnect(value); }
            remove { this.remove_OnPeerDisconnect(value); }
        }

        /// <summary>
        /// Adds a helper that carries only the connect handler, and connects first if nothing is
        /// subscribed yet.
        /// </summary>
        public void add_OnPeerConnect(IWebRTCEvents_OnPeerConnectEventHandler NewDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint == null)
                    this.Init();
                IWebRTCEvents_SinkHelper helper = new IWebRTCEvents_SinkHelper();
                int dwCookie = 0;
                // The cookie returned here is the only handle Unadvise accepts for this helper
                // later.
                this.m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_OnPeerConnectDelegate = NewDelegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Only helpers with a non-null connect delegate can match, so helpers added for
        /// OnPeerDisconnect are skipped.
        /// </summary>
        public void remove_OnPeerConnect(IWebRTCEvents_OnPeerConnectEventHandler RemovedDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers == null)
                    return;
                int num1 = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 >= num1)
                    return;
                while (true)
                {
                    IWebRTCEvents_SinkHelper aEventSinkHelper = (IWebRTCEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_OnPeerConnectDelegate != null)
                    {
                        bool flag = ((object)aEventSinkHelper.m_OnPeerConnectDelegate).Equals((object)RemovedDelegate);
                        if (flag)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // Counts helpers of both events. With one connect and one disconnect
                            // helper, num1 = 2, so removing the connect handler leaves the
                            // connection open.
                            if (num1 <= 1)
                            {
                                Marshal.ReleaseComObject((object)this.m_ConnectionPoint);
                                this.m_ConnectionPoint = (IConnectionPoint)null;
                                this.m_aEventSinkHelpers = (System.Collections.ArrayList)null;
                            }
                            break;
                        }
                    }
                    ++index;
                    int num2 = num1;
                    if (index >= num2)
                        break;
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as the connect case, but the helper carries only the disconnect handler.
        /// </summary>
        public void add_OnPeerDisconnect(IWebRTCEvents_OnPeerDisconnectEventHandler NewDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint == null)
                    this.Init();
                IWebRTCEvents_SinkHelper helper = new IWebRTCEvents_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_OnPeerDisconnectDelegate = NewDelegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Mirrors the connect removal and matches only helpers whose disconnect delegate is set.
        /// </summary>
        public void remove_OnPeerDisconnect(IWebRTCEvents_OnPeerDisconnectEventHandler RemovedDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers == null)
                    return;
                int num1 = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 >= num1)
                    return;
                while (true)
                {
                    IWebRTCEvents_SinkHelper aEventSinkHelper = (IWebRTCEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_OnPeerDisconnectDelegate != null)
                    {
                        bool flag = ((object)aEventSinkHelper.m_OnPeerDisconnectDelegate).Equals((object)RemovedDelegate);
                        if (flag)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // Releases the shared connection point only when this was the last
                            // helper of either kind.
                            if (num1 <= 1)
                            {
                                Marshal.ReleaseComObject((object)this.m_ConnectionPoint);
                                this.m_ConnectionPoint = (IConnectionPoint)null;
                                this.m_aEventSinkHelpers = (System.Collections.ArrayList)null;
                            }
                            break;
                        }
                    }
                    ++index;
                    int num2 = num1;
                    if (index >= num2)
                        break;
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }
    }
    /// <summary>
    /// Managed view of the two WebRTC callbacks; the provider above implements it.
    /// </summary>
    [ComVisible(false)]
    public interface IWebRTCEvents_Event
    {
        event IWebRTCEvents_OnPeerConnectEventHandler OnPeerConnect;

        event IWebRTCEvents_OnPeerDisconnectEventHandler OnPeerDisconnect;
    }

    /// <summary>
    /// Sink for compression callbacks. Only IMICompressionEvents is visible to COM, and each
    /// instance serves one added handler.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IMICompressionEvents_SinkHelper : IMICompressionEvents
    {
        /// <summary>
        /// Identifies this helper to Unadvise once the provider has stored the value from Advise.
        /// </summary>
        public int m_dwCookie;
        public IMICompressionEvents_OnSetLimitationEventHandler m_OnSetLimitationDelegate;
        public IMICompressionEvents_UpdateStreamSettingsEventHandler m_UpdateStreamSettingsDelegate;

        internal IMICompressionEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnSetLimitationDelegate = null;
            m_UpdateStreamSettingsDelegate = null;
        }

        /// <summary>
        /// Passes the source compression object through to the handler unchanged.
        /// </summary>
        public void OnSetLimitation(IMICompression Source)
        {
            if (m_OnSetLimitationDelegate != null)
                m_OnSetLimitationDelegate(Source);
        }

        /// <summary>
        /// Takes no arguments, so the handler learns only that the settings update was raised.
        /// </summary>
        public void UpdateStreamSettings()
        {
            if (m_UpdateStreamSettingsDelegate != null)
                m_UpdateStreamSettingsDelegate();
        }
    }
    /// <summary>
    /// Compression counterpart of the WebRTC provider: both events share one connection point and
    /// helper list, and teardown follows the total helper count.
    /// </summary>
    internal sealed class IMICompressionEvents_EventProvider : IMICompressionEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public void Dispose()
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint != null)
                {
                    foreach (IMICompressionEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    Marshal.ReleaseComObject((object)this.m_ConnectionPoint);
                    this.m_ConnectionPoint = (IConnectionPoint)null;
                    this.m_aEventSinkHelpers = (System.Collections.ArrayList)null;
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
            // Called after the lock is released, on every Dispose.
            GC.SuppressFinalize(this);
        }

        public IMICompressionEvents_EventProvider(object ContainerObject)
        {
            // Throws InvalidCastException if the object does not support connection points.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)ContainerObject;
        }

        private void Init()
        {
            IConnectionPoint pointObj;
            // Fixed 16-byte id of the compression event interface to look up.
            Guid guid = new Guid(new byte[]
            {
            211,
            214,
            201,
            123,
            (byte) 165,
            123,
            (byte) 239,
            73,
            (byte) 152,
            23,
            (byte) 172,
            27,
            (byte) 240,
            80,
            (byte) 245,
            17
            });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pointObj);
            this.m_ConnectionPoint = (IConnectionPoint)pointObj;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        event IMICompressionEvents_OnSetLimitationEventHandler IMICompressionEvents_Event.OnSetLimitation
        {
            add { this.add_OnSetLimitation(value); }
            remove { this.remove_OnSetLimitation(value); }
        }

        event IMICompressionEvents_UpdateStreamSettingsEventHandler IMICompressionEvents_Event.UpdateStreamSettings
        {
            add { this.add_UpdateStreamSettings(value); }
            remove { this.remove_UpdateStreamSettings(value); }
        }

        /// <summary>
        /// Creates and advises a helper that carries only the limitation handler.
        /// </summary>
        public void add_OnSetLimitation(IMICompressionEvents_OnSetLimitationEventHandler NewDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint == null)
                    this.Init();
                IMICompressionEvents_SinkHelper helper = new IMICompressionEvents_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_OnSetLimitationDelegate = NewDelegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Skips helpers added for UpdateStreamSettings, because their limitation delegate is null.
        /// </summary>
        public void remove_OnSetLimitation(IMICompressionEvents_OnSetLimitationEventHandler RemovedDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers == null)
                    return;
                int num1 = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 >= num1)
                    return;
                while (true)
                {
                    IMICompressionEvents_SinkHelper aEventSinkHelper = (IMICompressionEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_OnSetLimitationDelegate != null)
                    {
                        bool flag = ((object)aEventSinkHelper.m_OnSetLimitationDelegate).Equals((object)RemovedDelegate);
                        if (flag)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // Tears down only if this was the sole helper of either event kind.
                            if (num1 <= 1)
                            {
                                Marshal.ReleaseComObject((object)this.m_ConnectionPoint);
                                this.m_ConnectionPoint = (IConnectionPoint)null;
                                this.m_aEventSinkHelpers = (System.Collections.ArrayList)null;
                            }
                            break;
                        }
                    }
                    ++index;
                    int num2 = num1;
                    if (index >= num2)
                        break;
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates and advises a helper that carries only the settings-update handler.
        /// </summary>
        public void add_UpdateStreamSettings(IMICompressionEvents_UpdateStreamSettingsEventHandler NewDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint == null)
                    this.Init();
                IMICompressionEvents_SinkHelper helper = new IMICompressionEvents_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_UpdateStreamSettingsDelegate = NewDelegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose settings-update delegate equals the one given, and leaves
        /// any later duplicates advised.
        /// </summary>
        public void remove_UpdateStreamSettings(IMICompressionEvents_UpdateStreamSettingsEventHandler RemovedDelegate)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers == null)
                    return;
                int num1 = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 >= num1)
                    return;
                while (true)
                {
                    IMICompressionEvents_SinkHelper aEventSinkHelper = (IMICompressionEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_UpdateStreamSettingsDelegate != null)
                    {
                        bool flag = ((object)aEventSinkHelper.m_UpdateStreamSettingsDelegate).Equals((object)RemovedDelegate);
                        if (flag)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // A count before removal of 1 means nothing is subscribed any more, so
                            // both fields are cleared and the next add calls Init again.
                            if (num1 <= 1)
                            {
                                Marshal.ReleaseComObject((object)this.m_ConnectionPoint);
                                this.m_ConnectionPoint = (IConnectionPoint)null;
                                this.m_aEventSinkHelpers = (System.Collections.ArrayList)null;
                            }
                            break;
                        }
                    }
                    ++index;
                    int num2 = num1;
                    if (index >= num2)
                        break;
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }
    }
}
