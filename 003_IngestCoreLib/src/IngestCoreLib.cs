/*
 * Declares managed bindings for a native COM ingest library: ComImport interfaces for stream
 * access, for a WebRTC sender and for its dispatch events, plus creatable ComImport classes for
 * allocators, buffers, samples, sample groups and queues, logging, properties, sources and
 * compression. No member here has a managed body, so each extern call goes through the runtime's
 * COM interop to the native object, and the behaviour lives in the native library. The signatures
 * show the data path: an allocator hands out MIBuffer objects, sample classes are initialized from
 * a buffer, samples are added to an MISampleGroup, and groups go either to MISampleGroupQue.Add or
 * to IWebRTC.SendSample. A failing HRESULT from any call is raised as a COMException.
 */
namespace IngestCoreLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Vtable-only binding (IUnknown, not IDispatch), so calls bind by slot position and the
    /// declaration order of the methods below must match the native interface exactly; moving or
    /// removing one shifts every later slot and calls the wrong native method.
    /// </summary>
    [Guid("0000000C-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IStream : ISequentialStream
    {
        /// <summary>
        /// The two ISequentialStream methods are declared again with new because a COM interop
        /// interface does not lay out its base interface's slots; without these lines Seek would
        /// land in the Read slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void RemoteRead(out byte pv, [In] uint cb, out uint pcbRead);
        /// <summary>
        /// The ref byte parameter passes the address of the first byte, so the caller supplies an
        /// array element whose array holds at least cb bytes; the runtime pins it for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void RemoteWrite([In] ref byte pv, [In] uint cb, out uint pcbWritten);
        /// <summary>
        /// _LARGE_INTEGER and _ULARGE_INTEGER carry 64-bit positions by value, so seeks and sizes
        /// beyond 4 GB fit without splitting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void RemoteSeek([In] _LARGE_INTEGER dlibMove, [In] uint dwOrigin, out _ULARGE_INTEGER plibNewPosition);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void SetSize([In] _ULARGE_INTEGER libNewSize);
        /// <summary>
        /// Copies up to cb bytes into another IStream and reports read and written counts
        /// separately, since the two can differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void RemoteCopyTo([In] [MarshalAs(UnmanagedType.Interface)] IStream pstm, [In] _ULARGE_INTEGER cb, out _ULARGE_INTEGER pcbRead, out _ULARGE_INTEGER pcbWritten);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Commit([In] uint grfCommitFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Revert();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void LockRegion([In] _ULARGE_INTEGER libOffset, [In] _ULARGE_INTEGER cb, [In] uint dwLockType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void UnlockRegion([In] _ULARGE_INTEGER libOffset, [In] _ULARGE_INTEGER cb, [In] uint dwLockType);
        /// <summary>
        /// Fills a tagSTATSTG struct provided by the runtime; grfStatFlag is forwarded unchanged to
        /// the native Stat call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Stat(out tagSTATSTG pstatstg, [In] uint grfStatFlag);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Clone([MarshalAs(UnmanagedType.Interface)] out IStream ppstm);
    }

    /// <summary>
    /// Dual interface: FDual with the default interface type lets clients call through the vtable
    /// or late-bound through IDispatch using the DispIds below.
    /// </summary>
    [Guid("5D239823-6DDA-4A51-B892-9631026603E0")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IWebRTC
    {
        /// <summary>
        /// Each bool parameter in these COM signatures is marshaled by default as a VARIANT_BOOL,
        /// so true arrives as -1 and false as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void Initialize([In] ref _WebRTCSettings Settings, [In] bool bIsBlockable);

        /// <summary>
        /// Both info structs are passed by reference as [In], so the native side reads them but
        /// changes are not copied back into the caller's structs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void InputInfo([In] ref _video_info video_props, [In] ref _audio_info audio_props, [In] bool bIsDropTimecode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Run();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Stop();

        /// <summary>
        /// Takes a whole MISampleGroup rather than one sample, so everything grouped by
        /// MISampleGroupClass.AddSample is sent in a single call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void SendSample([In] [MarshalAs(UnmanagedType.Interface)] MISampleGroup pMISampleGroup);
    }

    /// <summary>
    /// Dispatch-only event interface: the native side raises these through IDispatch::Invoke, so
    /// the DispIds, not the declaration order, pick the method.
    /// </summary>
    [Guid("F45C689A-BCB2-42FD-9B63-338E6B7506D1")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWebRTCEvents
    {
        /// <summary>
        /// WND is an in/out VARIANT, so a handler can replace its value and the new value is
        /// marshaled back to the native caller when the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnPeerConnect(
          [In] [MarshalAs(UnmanagedType.BStr)] string id,
          [In] [MarshalAs(UnmanagedType.BStr)] string Name,
          [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object WND);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void OnPeerDisconnect([In] [MarshalAs(UnmanagedType.BStr)] string id);
    }

    /// <summary>
    /// Delegate with the same signature as OnPeerConnect, so a managed handler can be attached to
    /// that event; ComVisible(false) keeps it out of anything exported to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void IWebRTCEvents_OnPeerConnectEventHandler(
      [In] [MarshalAs(UnmanagedType.BStr)] string id,
      [In] [MarshalAs(UnmanagedType.BStr)] string Name,
      [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object WND);

    /// <summary>
    /// Handler shape for OnPeerDisconnect, which receives only the id string.
    /// </summary>
    [ComVisible(false)]
    public delegate void IWebRTCEvents_OnPeerDisconnectEventHandler(
      [In] [MarshalAs(UnmanagedType.BStr)] string id);

    /// <summary>
    /// Because the class is ComImport, new MIAllocatorClass() makes the runtime create the native
    /// object from the class GUID; ClassInterface None means no class interface is generated and
    /// the members are reached through the implemented interfaces.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("CFA8B819-EDC8-4D1A-AFA3-E9BA71AFDB57")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MIAllocatorClass : IMIAllocator, MIAllocator
    {
        /// <summary>
        /// The three arguments are forwarded unchanged to the native Initialize; the size and count
        /// arrive as unsigned 32-bit values and the name as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void Initialize(
          [In] uint _ulSampleSize,
          [In] uint _ulSampleCount,
          [In] [MarshalAs(UnmanagedType.BStr)] string _Name);

        /// <summary>
        /// Returns an MIBuffer interface that the runtime wraps; the native object lives as long as
        /// that wrapper holds its reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(2)]
        public virtual extern MIBuffer GetSample();

        /// <summary>
        /// Returns a buffer through the out parameter and passes ulCopySize bytes read from
        /// pToCopy, which must point into an array holding at least that many bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void GetSampleFill(
          [MarshalAs(UnmanagedType.Interface)] out MIBuffer _pBuffer,
          [In] ref byte pToCopy,
          [In] uint ulCopySize);
    }

    /// <summary>
    /// Audio sample built around an existing MIBuffer and the _audio_info passed to Initialize;
    /// these members carry no DispIds, so they are reached through the vtable.
    /// </summary>
    [ComImport]
    [Guid("F303341F-8157-45D6-A873-17D601FAEEFF")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class MIAudioSampleClass : IMIAudioSample, MIAudioSample
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize(
          [In] [MarshalAs(UnmanagedType.Interface)] MIBuffer pBuffer,
          [In] ref _audio_info pAudioInfo);

        /// <summary>
        /// Same pointer rule as GetSampleFill: pBuffer is the first element of an array of at least
        /// ulLength bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Append(
          [In] bool bFront,
          [In] ref byte pBuffer,
          [In] uint ulLength);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Trim([In] bool bFront, [In] uint ulLength);
    }

    /// <summary>
    /// Creatable buffer class; only Clone is declared here, which returns a new MIBuffer interface
    /// rather than the same reference.
    /// </summary>
    [ComConversionLoss]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [Guid("6FFE1AEE-D812-4AF2-B3CB-8163E1E475B8")]
    public class MIBufferClass : IMIBuffer, MIBuffer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MIBuffer Clone();
    }

    /// <summary>
    /// Closed-caption style sample initialized from a buffer and a _MICCFlags value passed by
    /// value.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("DDAA616C-63C0-4551-926F-61E45BDEE1BA")]
    public class MICCSampleClass : IMICCSample, MICCSample
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize(
          [In] [MarshalAs(UnmanagedType.Interface)] MIBuffer pBuffer,
          [In] _MICCFlags CCFlags);
    }

    /// <summary>
    /// Unlike the byte-by-ref input of Initialize, GetMetadata takes a raw IntPtr, so managed code
    /// must manage that memory itself.
    /// </summary>
    [ComConversionLoss]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [Guid("CBB1D4D8-4FC7-4F96-B10A-FB4D0C39B007")]
    public class MIHDRMetadataClass : IMIHDRMetadata, MIHDRMetadata
    {
        /// <summary>
        /// Reads ulLength bytes starting at pBuffer, which must point into an array at least that
        /// long.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize([In] ref byte pBuffer, [In] uint ulLength);

        /// <summary>
        /// The IntPtr is passed by value, so the native side can only write into memory the caller
        /// already allocated and must keep alive during the call; the count comes back through
        /// ulLength.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetadata([Out] IntPtr pBuffer, out uint ulLength);
    }

    /// <summary>
    /// KLV sample wrapping an existing MIBuffer; Initialize is its only declared member.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("56673870-808D-41EF-8355-CAD87AC64179")]
    [ComImport]
    public class MIKLVSampleClass : IMIKLVSample, MIKLVSample
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize(
          [In] [MarshalAs(UnmanagedType.Interface)] MIBuffer pBuffer);
    }

    /// <summary>
    /// Logging object set up with a folder path; its DispIds jump from 1 to 3, and late-bound calls
    /// must use these exact ids.
    /// </summary>
    [Guid("7602E5DA-D7FC-4699-9552-19DA2454DF81")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class MILoggingClass : IMILogging, MILogging
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void Initialize([In] [MarshalAs(UnmanagedType.BStr)] string LogFolder);

        /// <summary>
        /// Both the _LogLevel value and the text are passed as inputs only; nothing is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Log([In] _LogLevel Level, [In] [MarshalAs(UnmanagedType.BStr)] string Log);
    }

    /// <summary>
    /// A single configurable property; apart from Value, every property declares only a getter, so
    /// managed code can read those but not assign them.
    /// </summary>
    [ComImport]
    [Guid("963BBED2-87BE-4FA8-A13D-2D0303E2D13A")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class MIPropertyClass : IMIProperty, MIProperty
    {
        [DispId(1)]
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Value and DefaultValue are VARIANTs marshaled as object, so a caller must cast to the
        /// type the native side stored.
        /// </summary>
        [DispId(2)]
        public virtual extern object Value { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(3)]
        public virtual extern object DefaultValue { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(4)]
        public virtual extern _MIPropertyVisualTemplate VisualTemplate { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(5)]
        public virtual extern _MIPropertyUpdatePolicy UpdatePolicy { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(6)]
        public virtual extern bool IsEnable { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(7)]
        public virtual extern bool IsVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Points back to the containing group, which gives a property and a group the same Owner
        /// shape for walking up a tree.
        /// </summary>
        [DispId(8)]
        public virtual extern MIPropertyGroup Owner { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(9)]
        public virtual extern bool Serializable { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void ResetValue();

        [DispId(12)]
        public virtual extern int Row { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(13)]
        public virtual extern int Column { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(14)]
        public virtual extern int RowSpan { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(15)]
        public virtual extern int ColumnSpan { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Group of properties with its own name, layout and grid size; Owner lets groups nest inside
    /// other groups.
    /// </summary>
    [Guid("0F4174AD-2B28-417F-AAB3-A92C820F8F77")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class MIPropertyGroupClass : IMIPropertyGroup, MIPropertyGroup
    {
        [DispId(1)]
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// StartConfiguration and CompleteConfiguration are separate native calls, and the bool
        /// given to CompleteConfiguration is forwarded as the vbCommitChanges flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void StartConfiguration();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void CompleteConfiguration([In] bool vbCommitChanges);

        /// <summary>
        /// Properties is exposed as a bare VARIANT, so its collection type is fixed by the native
        /// side and the caller must cast it.
        /// </summary>
        [DispId(4)]
        public virtual extern object Properties { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(5)]
        public virtual extern _MIGroupLayoutType Layout { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(6)]
        public virtual extern bool IsEnable { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(7)]
        public virtual extern bool IsVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(8)]
        public virtual extern MIPropertyGroup Owner { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(9)]
        public virtual extern int Row { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(10)]
        public virtual extern int Column { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(11)]
        public virtual extern int RowSpan { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(12)]
        public virtual extern int ColumnSpan { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(13)]
        public virtual extern int RowCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(14)]
        public virtual extern int ColumnCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Collects samples by index so a group can be queued or sent as one unit.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("EE5BD467-4178-490F-910E-7A2039AC36FD")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class MISampleGroupClass : IMISampleGroup, MISampleGroup
    {
        /// <summary>
        /// CloneIt is a 32-bit int, not a bool, so a caller passes a number here rather than true
        /// or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSample(
          [In] [MarshalAs(UnmanagedType.Interface)] IMISample pSample,
          [In] int CloneIt);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IMISample GetSample([In] uint ulIndex);
    }

    /// <summary>
    /// Queue of sample groups: Add puts a group in, Get returns one, Clear empties it, and
    /// StartDrop and EndDrop are separate calls on the same object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E80A4C68-5E0F-4163-8482-4A4FCF609223")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class MISampleGroupQueClass : IMISampleGroupQue, MISampleGroupQue
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add([In] [MarshalAs(UnmanagedType.Interface)] MISampleGroup pGroup);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MISampleGroup Get();
        /// <summary>
        /// Takes a signed 32-bit count in lBlockAfter, forwarded as is; negative values are not
        /// rejected on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize([In] int lBlockAfter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();

        /// <summary>
        /// StartDrop and EndDrop take no arguments, so the native queue alone keeps any state
        /// between the two calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartDrop();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EndDrop();
    }

    /// <summary>
    /// The ComSourceInterfaces string lists the four outgoing interfaces separated by null
    /// characters and ends with a double null; this is the format the attribute requires, and
    /// changing it breaks event hookup for the events declared at the end of the class.
    /// </summary>
    [ComImport]
    [Guid("D4E308C7-1913-4A95-BCD8-9E4E64BF24CE")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("IngestCoreLib.IMICompressionEvents\0IngestCoreLib.IMICompressionOutput\0IngestCoreLib.IMIWebRTCEvents\0IngestCoreLib.IMIAnalyzerEvents\0\0")]
    public class MISourceCompressionClass :
      IMISourceCompression,
      MISourceCompression,
      IMICompressionEvents_Event,
      IMICompressionOutput_Event,
      IMIWebRTCEvents_Event,
      IMIAnalyzerEvents_Event
    {
        /// <summary>
        /// Returns an IMICompression for the file name given; GetCompression and RemoveCompression
        /// then take an int index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IMICompression AddCompression([In] [MarshalAs(UnmanagedType.BStr)] string sFileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(3)]
        public virtual extern IMICompression GetCompression([In] int lIndex);

        /// <summary>
        /// A method declared with an int return and no PreserveSig has the native [out, retval]
        /// value as its result, while a failing HRESULT throws instead of being returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern int RemoveCompression([In] int lIndex);

        /// <summary>
        /// These properties declare both get and set, so they are writable from managed code,
        /// unlike the read-only members of MIPropertyClass.
        /// </summary>
        [DispId(5)]
        public virtual extern bool Mute { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(6)]
        public virtual extern bool PreviewEnable { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(7)]
        public virtual extern string AudioPreviewChannels { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern int RefreshPreview();

        /// <summary>
        /// The four edges are passed as separate ints in the order left, top, right, bottom.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void SetPreviewRect(
          [In] int lLeft,
          [In] int lTop,
          [In] int lRight,
          [In] int lBottom);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void CreateSnapShot(
          [In] [MarshalAs(UnmanagedType.BStr)] string strFilePath,
          [In] uint ulWidth,
          [In] uint ulHeight,
          [In] [MarshalAs(UnmanagedType.BStr)] string strDeInterlaceMode);

        /// <summary>
        /// StartAt, StopAt, SplitAt and PauseAt share one signature: a time-source flag and an
        /// _MITime, both passed by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern int StartAt(
          [In] _MIEncoderTimeSourcesFlags TimeSource,
          [In] _MITime TimeCode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern int StopAt(
          [In] _MIEncoderTimeSourcesFlags TimeSource,
          [In] _MITime TimeCode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern int SplitAt(
          [In] _MIEncoderTimeSourcesFlags TimeSource,
          [In] _MITime TimeCode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern int PauseAt(
          [In] _MIEncoderTimeSourcesFlags TimeSource,
          [In] _MITime TimeCode);

        /// <summary>
        /// The image comes back in an out VARIANT, so its managed type depends on what the native
        /// side stores and needs a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern void GetThumbnail(
          [In] uint ulWidth,
          [In] uint ulHeight,
          [In] [MarshalAs(UnmanagedType.BStr)] string Format,
          [MarshalAs(UnmanagedType.Struct)] out object pImage);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void Prepare([In] bool vbPrepare);

        /// <summary>
        /// _MIParameter is passed in and out by reference, so the native side's changes, such as a
        /// value written by GetProperty, are copied back into the caller's struct.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern int SetProperty([In] [Out] ref _MIParameter pParam);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern int GetProperty([In] [Out] ref _MIParameter pParam);

        /// <summary>
        /// Both values are out parameters filled by one native call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void GetVideoBufferStatus(
          out uint ulpPercentage,
          out uint ulpDropped);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void InitializeRtpRtmpStream(
          [In] [MarshalAs(UnmanagedType.BStr)] string PresetFile);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern void EnableRtpRtmpStream(
          [In] bool Enable);

        /// <summary>
        /// Takes the same _WebRTCSettings struct by reference as IWebRTC.Initialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void InitializeWebRTCStream([In] ref _WebRTCSettings Settings);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern void EnableWebRTCStream([In] bool Enable);

        // The events of the four source interfaces, reached through their event providers.
        public virtual extern event IMICompressionEvents_OnSetLimitationEventHandler OnSetLimitation;
        public virtual extern event IMICompressionEvents_UpdateStreamSettingsEventHandler UpdateStreamSettings;
        public virtual extern event IMICompressionOutput_OnSetFilenameEventHandler OnSetFilename;
        public virtual extern event IMICompressionOutput_FileCreatedEventHandler FileCreated;
        public virtual extern event IMICompressionOutput_FileCompletedEventHandler FileCompleted;
        public virtual extern event IMICompressionOutput_FileRenamedEventHandler FileRenamed;
        /// <summary>
        /// The three WebRTC events use handler types from IMIWebRTCEvents, which are not the
        /// IWebRTCEvents delegates declared earlier in this namespace.
        /// </summary>
        public virtual extern event IMIWebRTCEvents_OnPeerConnectEventHandler OnPeerConnect;
        public virtual extern event IMIWebRTCEvents_OnPeerDisconnectEventHandler OnPeerDisconnect;
        public virtual extern event IMIWebRTCEvents_OnResultEventHandler OnResult;
        public virtual extern event IMIAnalyzerEvents_OnEventEventHandler OnEvent;
    }

    /// <summary>
    /// Registry of capture sources: counts and index lookups per kind, and add, set, get, register
    /// and remove calls that exchange a _MISource struct.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [Guid("3CD8BD8E-F32E-4580-98B0-33C5C975A68A")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class MISourcesClass : IMISources, MISources
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int LoadDefaultSystemDevices();

        /// <summary>
        /// The counts are ushort, matching the ushort index taken by GetVideoSource and
        /// GetAudioSource.
        /// </summary>
        [DispId(2)]
        public virtual extern ushort VideoSourceCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(3)]
        public virtual extern ushort AudioSourceCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// pSource is in/out, so the caller passes a struct and receives the native side's filled
        /// copy back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void GetVideoSource(
          [In] ushort wIndex,
          [In] [Out] ref _MISource pSource);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void GetAudioSource(
          [In] ushort wIndex,
          [In] [Out] ref _MISource pSource);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetSource([In] [Out] ref _MISource pSource);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int AddSource([In] [Out] ref _MISource pSource);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int SetSource([In] [Out] ref _MISource pSource);

        /// <summary>
        /// Takes a source id, wSourceID, while the Get calls above take a position, wIndex.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int RemoveSource([In] ushort wSourceID);

        /// <summary>
        /// Dispose here is a COM method invoked through interop; releasing the runtime wrapper's
        /// reference is a separate step.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Dispose();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern int RegisterSource([In] [Out] ref _MISource pSource);
    }

    /// <summary>
    /// Creates a system clock sample from an _MIMicroSeconds value passed by value.
    /// </summary>
    [Guid("3310397B-B7AE-416E-86FA-099F1F6B583D")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class MISystemClockSampleClass : IMISystemClockSample, MISystemClockSample
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Create([In] _MIMicroSeconds Time);
    }
}
