/*
 * Declares the managed faces of the ingest engine's COM objects. Each coclass interface pairs a
 * default interface with the class its [CoClass] names, so `new MIAllocator()` creates that class
 * and returns the interface. The event interfaces let handlers attach through the provider classes
 * named in their attributes. The two signal status interfaces share one event source and differ
 * only in type. Two OLE structures follow, whose sequential layout with 8-byte packing must match
 * the native structures field for field.
 */
namespace IngestCoreLib
{
    using System;
    using System.Runtime.InteropServices;

    // The coclass interfaces: each carries the IID of its class's default interface, so a cast of
    // the engine object reaches the same vtable, and [CoClass] names the class that new creates.

    [ComImport, Guid("93217438-7C6A-4400-9FF7-7CF999706818"), CoClass(typeof(MIAllocatorClass))]
    public interface MIAllocator : IMIAllocator { }

    /// <summary>
    /// Each of these interfaces adds no members; it only joins its base interface to the class new
    /// creates, so engine methods are called through the base interface's vtable.
    /// </summary>
    [ComImport, Guid("80680C0C-582B-436E-8E76-C9754C13E9CB"), CoClass(typeof(MIAudioSampleClass))]
    public interface MIAudioSample : IMIAudioSample { }

    [ComImport, Guid("6FF63822-1AAC-41DE-BC56-BE0D445AC99C"), CoClass(typeof(MIBufferClass))]
    public interface MIBuffer : IMIBuffer { }

    [ComImport, Guid("507051BE-F86E-4D53-A813-279B828FFBC6"), CoClass(typeof(MICCSampleClass))]
    public interface MICCSample : IMICCSample { }

    [ComImport, Guid("B33D2358-283D-4C28-8C4C-A26019AC6B50"), CoClass(typeof(MIHDRMetadataClass))]
    public interface MIHDRMetadata : IMIHDRMetadata { }

    [ComImport, Guid("7B717E88-A31E-4625-91B4-3214EBF8675F"), CoClass(typeof(MIKLVSampleClass))]
    public interface MIKLVSample : IMIKLVSample { }

    [ComImport, Guid("7A522C2F-BD83-4C90-BD3B-2C562D4C0831"), CoClass(typeof(MILoggingClass))]
    public interface MILogging : IMILogging { }

    [ComImport, Guid("0FE2CDD8-9064-4BA4-8EA6-954B9CC3E566"), CoClass(typeof(MIPropertyClass))]
    public interface MIProperty : IMIProperty { }

    [ComImport, Guid("599E4C6B-C125-40EC-90BA-A1D9E0A1DBE2"), CoClass(typeof(MIPropertyGroupClass))]
    public interface MIPropertyGroup : IMIPropertyGroup { }

    [ComImport, Guid("C38CBF1C-004B-44F8-836B-312946EB2904"), CoClass(typeof(MISampleGroupClass))]
    public interface MISampleGroup : IMISampleGroup { }

    [ComImport, Guid("324EA17C-EB9A-4C4A-99B4-6114F6FDFA7E"), CoClass(typeof(MISampleGroupQueClass))]
    public interface MISampleGroupQue : IMISampleGroupQue { }

    /// <summary>
    /// Also inherits IMICompressionEvents_Event, so OnSetLimitation and UpdateStreamSettings
    /// handlers can be attached to the same reference without a cast.
    /// </summary>
    [ComImport, Guid("0E103EB5-F6F4-4DE2-AF35-C953FEFCA24D"), CoClass(typeof(MISourceCompressionClass))]
    public interface MISourceCompression : IMISourceCompression, IMICompressionEvents_Event { }

    [ComImport, Guid("8E7F5652-91B7-4EF6-AFDC-E36C3EFDE806"), CoClass(typeof(MISourcesClass))]
    public interface MISources : IMISources { }

    [ComImport, Guid("F33CA81F-3853-43E0-81F5-4AEDFC5B7FB2"), CoClass(typeof(MISystemClockSampleClass))]
    public interface MISystemClockSample : IMISystemClockSample { }

    [ComImport, Guid("554F00A1-3D15-4438-952C-C2AA11BB322B"), CoClass(typeof(MITCSampleClass))]
    public interface MITCSample : IMITCSample { }

    [ComImport, Guid("F0247865-29B1-4511-9E66-05219E8A5B83"), CoClass(typeof(MIVANCSampleClass))]
    public interface MIVANCSample : IMIVANCSample { }

    [ComImport, Guid("3CEA5524-87CC-42E4-A70C-816229E142EC"), CoClass(typeof(MIVideoSampleClass))]
    public interface MIVideoSample : IMIVideoSample { }

    [ComImport, Guid("E1D04499-54E3-4F9F-A880-C3D00C3EC764"), CoClass(typeof(MIWMCompSimClass))]
    public interface MIWMCompSim : IMIWMCompSim { }

    /// <summary>
    /// Its events come through IWebRTCEvents_Event, not through IMIWebRTCEvents_Event declared
    /// below.
    /// </summary>
    [ComImport, Guid("5D239823-6DDA-4A51-B892-9631026603E0"), CoClass(typeof(WebRTCClass))]
    public interface WebRTC : IWebRTC, IWebRTCEvents_Event { }

    /// <summary>
    /// The signal status objects an encoder hands out (IMIEncoder.VideoSignalStatus and
    /// AudioSignalStatus): the current status, and its changes as events. Their IIDs are not
    /// known here, so they are plain interfaces.
    /// </summary>
    public interface MIVideoSignalStatus : IMISignalStatusEvents_Event
    {
        /// <summary>
        /// Returns the status at the moment of the read; changes after that arrive only through
        /// OnSignalStatusChanged.
        /// </summary>
        _MISignalStatus SignalStatus { get; }
    }

    /// <summary>
    /// Has the same members as MIVideoSignalStatus but is a separate type, so neither can be
    /// assigned to the other without a cast.
    /// </summary>
    public interface MIAudioSignalStatus : IMISignalStatusEvents_Event
    {
        _MISignalStatus SignalStatus { get; }
    }

    // The .NET event forms of the engine's outgoing interfaces; each provider class advises the
    // engine's connection point when a handler is added.

    [ComVisible(false), ComEventInterface(typeof(IMICompressionEvents), typeof(IMICompressionEvents_EventProvider))]
    public interface IMICompressionEvents_Event
    {
        /// <summary>
        /// Adding the first handler is what makes the provider advise the engine.
        /// </summary>
        event IMICompressionEvents_OnSetLimitationEventHandler OnSetLimitation;
        event IMICompressionEvents_UpdateStreamSettingsEventHandler UpdateStreamSettings;
    }

    [ComVisible(false), ComEventInterface(typeof(IMICompressionOutput), typeof(IMICompressionOutput_EventProvider))]
    public interface IMICompressionOutput_Event
    {
        event IMICompressionOutput_OnSetFilenameEventHandler OnSetFilename;
        event IMICompressionOutput_FileCreatedEventHandler FileCreated;
        event IMICompressionOutput_FileCompletedEventHandler FileCompleted;
        event IMICompressionOutput_FileRenamedEventHandler FileRenamed;
    }

    [ComVisible(false), ComEventInterface(typeof(IMIWebRTCEvents), typeof(IMIWebRTCEvents_EventProvider))]
    public interface IMIWebRTCEvents_Event
    {
        event IMIWebRTCEvents_OnPeerConnectEventHandler OnPeerConnect;
        event IMIWebRTCEvents_OnPeerDisconnectEventHandler OnPeerDisconnect;
        event IMIWebRTCEvents_OnResultEventHandler OnResult;
    }

    /// <summary>
    /// Both MIVideoSignalStatus and MIAudioSignalStatus inherit this single event.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IMISignalStatusEvents), typeof(IMISignalStatusEvents_EventProvider))]
    public interface IMISignalStatusEvents_Event
    {
        event IMISignalStatusEvents_OnSignalStatusChangedEventHandler OnSignalStatusChanged;
    }

    [ComVisible(false), ComEventInterface(typeof(IMIEncoderEvents), typeof(IMIEncoderEvents_EventProvider))]
    public interface IMIEncoderEvents_Event
    {
        event IMIEncoderEvents_OnSourceParameterUpdateEventHandler OnSourceParameterUpdate;
        event IMIEncoderEvents_OnEncoderStateEventHandler OnEncoderState;
    }

    // Standard OLE structures used by IStream.Stat and IBindCtx's bind options.

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct tagSTATSTG
    {
        /// <summary>
        /// Marshaled as a pointer to a null-terminated UTF-16 string; fields must keep this order,
        /// because the native STATSTG is read by offset.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwcsName;
        public uint type;
        /// <summary>
        /// The stream or storage size as a 64-bit unsigned value.
        /// </summary>
        public _ULARGE_INTEGER cbSize;
        /// <summary>
        /// Modification, creation and access times, in that order, as STATSTG defines them.
        /// </summary>
        public _FILETIME mtime;
        public _FILETIME ctime;
        public _FILETIME atime;
        public uint grfMode;
        public uint grfLocksSupported;
        public Guid clsid;
        public uint grfStateBits;
        public uint reserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct tagBIND_OPTS2
    {
        /// <summary>
        /// Must hold the structure's size before the call, as BIND_OPTS convention requires: seven
        /// uints fill 28 bytes, then the pointer aligns to 32, giving 40 bytes on 64-bit and 32 on
        /// 32-bit.
        /// </summary>
        public uint cbStruct;
        public uint grfFlags;
        public uint grfMode;
        /// <summary>
        /// Zero means no deadline, per the BIND_OPTS definition.
        /// </summary>
        public uint dwTickCountDeadline;
        public uint dwTrackFlags;
        public uint dwClassContext;
        public uint locale;
        /// <summary>
        /// The COSERVERINFO pointer is kept as a raw IntPtr, so the runtime marshals nothing
        /// through it; IntPtr.Zero passes none.
        /// </summary>
        [ComConversionLoss]
        public IntPtr pServerInfo;
    }
}
