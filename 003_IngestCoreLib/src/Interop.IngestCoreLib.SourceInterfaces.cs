/*
 * Declares managed views of COM interfaces so .NET code can call native ingest components and
 * receive their events. None of the types has a body, so all behavior lives in the COM objects
 * behind them. The interfaces cover source listing and editing, sample creation, timeline editing,
 * a WebRTC event sink and a writer hook. They sit beside redeclared OLE interfaces for monikers,
 * persistence, the running object table and sequential streams, some of which refer to each other.
 * For IUnknown-based interfaces the declaration order is the vtable order, while dual and dispatch
 * interfaces are also reached by their DispId values.
 */
namespace IngestCoreLib
{
    using System;
  using System.Runtime.InteropServices;
 
  /// <summary>
  /// Being dual, it is bound through the vtable in declaration order by early-bound callers and
  /// through DispIds 1 to 11 by late-bound ones. Reordering members or renumbering DispIds breaks
  /// one path or the other.
  /// </summary>
  [ComImport]
    [Guid("8E7F5652-91B7-4EF6-AFDC-E36C3EFDE806")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IMISources
    {
        /// <summary>
        /// No PreserveSig is applied, so this int is the method's retval, not the HRESULT. A
        /// failing HRESULT surfaces as a COMException, and the same holds for every int-returning
        /// member here.
        /// </summary>
        [DispId(1)]
        int LoadDefaultSystemDevices();
        
        // The two counts bound the indexes GetVideoSource and GetAudioSource take.
        [DispId(2)]
        ushort VideoSourceCount { get; }

        [DispId(3)]
        ushort AudioSourceCount { get; }

        /// <summary>
        /// The callee fills the caller's _MISource through the ref parameter, so the struct the
        /// caller passes in is also where the result lands.
        /// </summary>
        [DispId(4)]
        void GetVideoSource([In] ushort wIndex, [In, Out] ref _MISource pSource);
        
        [DispId(5)]
        void GetAudioSource([In] ushort wIndex, [In, Out] ref _MISource pSource);
        
        /// <summary>
        /// GetSource, AddSource and SetSource all take the source struct by ref, so each one both
        /// reads fields from it and can write fields back.
        /// </summary>
        [DispId(6)]
        int GetSource([In, Out] ref _MISource pSource);
        
        [DispId(7)]
        int AddSource([In, Out] ref _MISource pSource);
        
        [DispId(8)]
        int SetSource([In, Out] ref _MISource pSource);
        
        /// <summary>
        /// Unlike the getters, which take a position, this takes a ushort source id.
        /// </summary>
        [DispId(9)]
        int RemoveSource([In] ushort wSourceID);
        
        /// <summary>
        /// This is an ordinary COM method at DispId 10. The interface does not derive from
        /// IDisposable, so a using block will not call it and callers must invoke it explicitly.
        /// </summary>
        [DispId(10)]
        void Dispose();
        
        [DispId(11)]
        int RegisterSource([In, Out] ref _MISource pSource);
    }

    /// <summary>
    /// IUnknown-only, so its single method is reached purely by vtable slot.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F33CA81F-3853-43E0-81F5-4AEDFC5B7FB2")]
    public interface IMISystemClockSample
    {
        void Create([In] _MIMicroSeconds Time);

    }


    /// <summary>
    /// As with the clock sample, Create is the only entry point, taking a timecode and a sample
    /// type.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("554F00A1-3D15-4438-952C-C2AA11BB322B")]
    public interface IMITCSample
    {
        void Create([In] _MITime TimeCode, [In] _MISampleTypes TCType);

    }

    /// <summary>
    /// Every member returns void and hands results back through out parameters, with failures
    /// raised as exceptions. Tracks are addressed by index, and clips by a track index plus a clip
    /// index.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("92388541-61E6-4900-8C83-A3100D2A17B6")]
    public interface IMITimeline
    {
        void SetFrameRate([In] double pFrameRate);
        
        void GetFrameRate(out double pFrameRate);

        void SetOutputFrameInfo([In] int lWidth, [In] int lHeight, [In] int lARNum, [In] int lARDen);

        void SetOutputAudioInfo([In] int lChannelCount, [In] int lSampleRate, [In] int lBitsPerSample);

        void GetVideoTrackCount(out int pCount);

        void GetAudioTrackCount(out int pCount);

        /// <summary>
        /// The int track type selects which family of tracks lTrackIndex indexes. ClearTrack and
        /// GetClip use the same pairing.
        /// </summary>
        void GetClipCountOfTrack([In] int lTrackType, [In] int lTrackIndex, out int pClipCount);

        void RemoveVideoClip([In] int lTrackIndex, [In] int lClipIndex);

        void RemoveAudioClip([In] int lTrackIndex, [In] int lClipIndex);

        /// <summary>
        /// File paths cross as BSTRs, and the clip is placed on the track given by lTrackIndex.
        /// </summary>
        void AddVideoClipToTrack([In] int lTrackIndex, [In, MarshalAs(UnmanagedType.BStr)] string sVideoFilePath, [In] double dInMs, [In] double dOutMs, [In] int lARNum, [In] int lARDen, [In] _MIARConversionMethod eMethod);

        void AddAudioClipToTrack([In] int lTrackIndex, [In, MarshalAs(UnmanagedType.BStr)] string sAudioFilePath, [In] int lChannelIndex, [In] double dInMs, [In] double dOutMs, [In] _MIFadeParams fadeIn, [In] _MIFadeParams fadeOut);

        void AddStillImageToTrack([In] int lTrackIndex, [In, MarshalAs(UnmanagedType.BStr)] string sImageFilePath, [In] double dDurationMs, [In] int ulARNum, [In] int lARDen, [In] _MIARConversionMethod eMethod);

        void AddSilenceToTrack([In] int lTrackIndex, [In] double dDurationMs);

        void AddBlackScreenToTrack([In] int lTrackIndex, [In] double dDurationMs);

        void ClearTrack([In] int lTrackType, [In] int lTrackIndex);

        /// <summary>
        /// Takes a path and fills a _TimelineFileInfo without adding anything to a track.
        /// </summary>
        void GetFileInfo([In, MarshalAs(UnmanagedType.BStr)] string sFilePath, out _TimelineFileInfo pFileInfo);
        
        /// <summary>
        /// Reads a clip back through five out parameters, including its type, path, in and out
        /// times and channel index.
        /// </summary>
        void GetClip([In] int lTrackType, [In] int lTrackIndex, [In] int lClipIndex, out _TIMELINECLIPTYPE pClipType, [MarshalAs(UnmanagedType.BStr)] out string spFilePath, out double pInMs, out double pOutMS, out int pChannelIndex);

    }
    
  /// <summary>
  /// Pure IDispatch, so the event source calls it through Invoke keyed by DispId. A managed sink
  /// must keep DispIds 1 to 3 on the matching methods, because method order plays no part here.
  /// </summary>
  [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("3B3A431A-4942-45E9-B621-5B8C1972E308")]
    public interface IMIWebRTCEvents
    {
        /// <summary>
        /// Because of UnmanagedType.Struct, WND crosses as a VARIANT by reference, so the handler
        /// can both read it and assign a new value that flows back to the caller.
        /// </summary>
        [DispId(1)]
        void OnPeerConnect(
          [In, MarshalAs(UnmanagedType.BStr)] string id,
          [In, MarshalAs(UnmanagedType.BStr)] string Name, 
          [Out, In, MarshalAs(UnmanagedType.Struct)] ref object WND);

        [DispId(2)]
        void OnPeerDisconnect([In, MarshalAs(UnmanagedType.BStr)] string id);

        [DispId(3)]
        void OnResult([In] uint Result);
    }

    /// <summary>
    /// The three delegates match the event methods' signatures exactly, including ref on WND.
    /// ComVisible(false) keeps them out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void IMIWebRTCEvents_OnPeerConnectEventHandler([In, MarshalAs(UnmanagedType.BStr)] string id, [In, MarshalAs(UnmanagedType.BStr)] string Name, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object WND);

    [ComVisible(false)]
    public delegate void IMIWebRTCEvents_OnPeerDisconnectEventHandler([In, MarshalAs(UnmanagedType.BStr)] string id);

    [ComVisible(false)]
    public delegate void IMIWebRTCEvents_OnResultEventHandler([In] uint Result);

    /// <summary>
    /// ComImport interfaces do not inherit base-interface vtable slots, so IPersistStream's methods
    /// are redeclared with new in their original order. Dropping or reordering them would shift
    /// every later slot.
    /// </summary>
    [ComImport]
    [Guid("0000000F-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMoniker : IPersistStream
    {
        new void GetClassID(out Guid pClassID);

        new void IsDirty();

        new void Load([In, MarshalAs(UnmanagedType.Interface)] IStream pstm);

        new void Save([In, MarshalAs(UnmanagedType.Interface)] IStream pstm, [In] int fClearDirty);

        new void GetSizeMax(out _ULARGE_INTEGER pcbSize);

        void RemoteBindToObject([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [In] ref Guid riidResult, [MarshalAs(UnmanagedType.IUnknown)] out object ppvResult);

        void RemoteBindToStorage([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObj);

        void Reduce([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In] uint dwReduceHowFar, [In, Out, MarshalAs(UnmanagedType.Interface)] ref IMoniker ppmkToLeft, [MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkReduced);

        void ComposeWith([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkRight, [In] int fOnlyIfNotGeneric, [MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkComposite);

        void Enum([In] int fForward, [MarshalAs(UnmanagedType.Interface)] out IEnumMoniker ppenumMoniker);

        void IsEqual([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkOtherMoniker);

        void Hash(out uint pdwHash);

        void IsRunning([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkNewlyRunning);

        void GetTimeOfLastChange([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, out _FILETIME pfiletime);

        void Inverse([MarshalAs(UnmanagedType.Interface)] out IMoniker ppmk);

        void CommonPrefixWith([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkOther, [MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkPrefix);

        void RelativePathTo([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkOther, [MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkRelPath);

        void GetDisplayName([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [MarshalAs(UnmanagedType.LPWStr)] out string ppszDisplayName);

        void ParseDisplayName([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [In, MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, out uint pchEaten, [MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkOut);

        void IsSystemMoniker(out uint pdwMksys);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000010C-0000-0000-C000-000000000046")]
    public interface IPersist
    {
        void GetClassID(out Guid pClassID);
    }

    /// <summary>
    /// GetClassID is repeated here for the same slot-layout reason as in IMoniker.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000109-0000-0000-C000-000000000046")]
    public interface IPersistStream : IPersist
    {
        new void GetClassID(out Guid pClassID);

        void IsDirty();

        void Load([In, MarshalAs(UnmanagedType.Interface)] IStream pstm);

        void Save([In, MarshalAs(UnmanagedType.Interface)] IStream pstm, [In] int fClearDirty);

        void GetSizeMax(out _ULARGE_INTEGER pcbSize);
    }
    /// <summary>
    /// Register hands back a cookie in pdwRegister. Revoke and NoteChangeTime identify the
    /// registration by that cookie.
    /// </summary>
    [ComImport]
    [Guid("00000010-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRunningObjectTable
    {
        void Register([In] uint grfFlags, [In, MarshalAs(UnmanagedType.IUnknown)] object punkObject, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkObjectName, out uint pdwRegister);

        void Revoke([In] uint dwRegister);

        void IsRunning([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkObjectName);

        void GetObject([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkObjectName, [MarshalAs(UnmanagedType.IUnknown)] out object ppunkObject);

        void NoteChangeTime([In] uint dwRegister, [In] ref _FILETIME pfiletime);

        void GetTimeOfLastChange([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkObjectName, out _FILETIME pfiletime);

        void EnumRunning([MarshalAs(UnmanagedType.Interface)] out IEnumMoniker ppenumMoniker);
    }
    /// <summary>
    /// cb gives the requested byte count, and pcbRead or pcbWritten reports how many bytes were
    /// actually moved.
    /// </summary>
    [ComImport]
    [Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISequentialStream
    {
        void RemoteRead(out byte pv, [In] uint cb, out uint pcbRead);

        void RemoteWrite([In] ref byte pv, [In] uint cb, out uint pcbWritten);
    }

    /// <summary>
    /// ComConversionLoss marks that a signature here carries less type detail than the native one.
    /// GetLine accordingly hands back a bare IntPtr.
    /// </summary>
    [ComImport]
    [Guid("F0247865-29B1-4511-9E66-05219E8A5B83")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [ComConversionLoss]
    public interface IMIVANCSample
    {
      /// <summary>
      /// Lines crosses as a VARIANT, so any line description the callee accepts travels in an
      /// untyped object.
      /// </summary>
      [DispId(1)]
      void Initialize([In, MarshalAs(UnmanagedType.Interface)] MIBuffer pBuffer, [In] uint ulStride, [MarshalAs(UnmanagedType.Struct), In] object Lines);

      /// <summary>
      /// The returned pointer carries no length, so the caller must know the line layout to read
      /// past it safely.
      /// </summary>
      [DispId(3)]
      IntPtr GetLine([In] uint ulLineNumber);
    }

   [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3CEA5524-87CC-42E4-A70C-816229E142EC")]
    [ComConversionLoss]
    public interface IMIVideoSample
    {
        /// <summary>
        /// The video info struct is passed by ref and marked In, so it describes the buffer being
        /// attached.
        /// </summary>
        void Initialize([In, MarshalAs(UnmanagedType.Interface)] MIBuffer pBuffer, [In] ref _video_info pVideoInfo);
    }

    [ComImport]
    [Guid("E1D04499-54E3-4F9F-A880-C3D00C3EC764")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IMIWMCompSim
    {
      /// <summary>
      /// The writer is passed as a plain IUnknown, so any COM object can be supplied and the callee
      /// decides what it queries for.
      /// </summary>
      [DispId(1)]
      void SetWriter([MarshalAs(UnmanagedType.IUnknown), In] object pWriter);
    }
}
