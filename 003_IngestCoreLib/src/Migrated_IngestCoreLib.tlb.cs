/*
 * Declares the managed side of a COM type library: creatable classes that wrap native objects,
 * plus the structs and enums their methods exchange with native code. Constructing one of the
 * classes creates the native object named by its Guid. Every method and event is an extern that
 * the runtime forwards to that object through the interfaces the class implements, so no managed
 * logic runs here. The structs use sequential layout with explicit packing so their bytes match
 * the native definitions. The enums carry explicit numbers, because the number and not the name
 * crosses the boundary. The suppressed warning is the one for public members without XML
 * documentation, and it is restored at the end.
 */
#pragma warning disable CS1591


namespace IngestCoreLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so callers reach Create
    /// through IMITCSample or MITCSample. Using new on this type creates the native object
    /// registered under the Guid, and it throws a COMException if that class is not registered.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4DE56B7D-74AC-43C1-A09F-E26FB2A9505F")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class MITCSampleClass : IngestCoreLib.IMITCSample, IngestCoreLib.MITCSample
    {
        /// <summary>
        /// Both arguments are passed by value, so the native object gets its own copy of the time,
        /// and later changes to the caller's _MITime do not reach it. A number outside
        /// _MISampleTypes still compiles as TCType and passes through this declaration unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Create(
            [In] IngestCoreLib._MITime TimeCode,
            [In] IngestCoreLib._MISampleTypes TCType);
    }
    
    /// <summary>
    /// ComConversionLoss marks that the import could not express some type exactly; here GetLine's
    /// result is left as a bare IntPtr.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [ComConversionLoss]
    [Guid("63F477C6-D37B-4981-8F87-C2814753C43D")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class MIVANCSampleClass : IngestCoreLib.IMIVANCSample, IngestCoreLib.MIVANCSample
    {
        /// <summary>
        /// pBuffer crosses as an interface pointer and Lines as a VARIANT, so Lines may be any
        /// value the marshaler can wrap in one. DispId 1 is the number late-bound callers use to
        /// reach this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public extern virtual void Initialize(
            [MarshalAs(UnmanagedType.Interface)] [In] IngestCoreLib.MIBuffer pBuffer,
            [In] uint ulStride,
            [MarshalAs(UnmanagedType.Struct)] [In] object Lines);
        
        /// <summary>
        /// The result is a raw unmanaged address that the marshaler neither copies nor tracks, so
        /// it must be read with Marshal methods or unsafe code. Check it against IntPtr.Zero first,
        /// since the signature does not rule that out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public extern virtual System.IntPtr GetLine([In] uint ulLineNumber);
    }
    
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComConversionLoss]
    [Guid("C825A8EE-188F-414F-B7BB-44EFC50622E0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MIVideoSampleClass : IngestCoreLib.IMIVideoSample, IngestCoreLib.MIVideoSample
    {
        /// <summary>
        /// pVideoInfo is declared ref even though it is marked [In], so the caller must pass a
        /// variable rather than a computed value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Initialize(
            [MarshalAs(UnmanagedType.Interface)] [In] IngestCoreLib.MIBuffer pBuffer,
            [In] ref IngestCoreLib._video_info pVideoInfo);
    }
    
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("DDAD4076-CE56-418C-8AA7-82EB084AABA3")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MIWMCompSimClass : IngestCoreLib.IMIWMCompSim, IngestCoreLib.MIWMCompSim
    {
        /// <summary>
        /// pWriter crosses as a plain IUnknown pointer, so any COM object type-checks here,
        /// including a managed object through its COM callable wrapper. Only the native side
        /// decides whether the object suits it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public extern virtual void SetWriter([MarshalAs(UnmanagedType.IUnknown)] [In] object pWriter);
    }
    
    /// <summary>
    /// ComSourceInterfaces names IWebRTCEvents as the event interface, written as a list that ends
    /// in two null characters. Implementing IWebRTCEvents_Event is what makes C# += and -= work on
    /// the two events declared below.
    /// </summary>
    [ComImport]
    [Guid("F05564D0-64D6-4647-97C1-39B57120BDE6")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("IngestCoreLib.IWebRTCEvents\0\0")]
    public class WebRTCClass : IngestCoreLib.IWebRTC, IngestCoreLib.WebRTC, IngestCoreLib.IWebRTCEvents_Event
    {
        /// <summary>
        /// The settings struct holds strings, so it is not blittable, and the marshaler converts it
        /// to native form for the call. Because the parameter is [In] only, changes the native side
        /// makes are not copied back into the caller's struct.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public extern virtual void Initialize([In] ref IngestCoreLib._WebRTCSettings Settings, [In] bool bIsBlockable);
        
        /// <summary>
        /// The two info structs are ref but marked [In], so both must be variables the caller owns.
        /// The drop-timecode choice travels here as a separate bool, not as a bit inside the
        /// structs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public extern virtual void InputInfo(
            [In] ref IngestCoreLib._video_info video_props,
            [In] ref IngestCoreLib._audio_info audio_props,
            [In] bool bIsDropTimecode);
        
        /// <summary>
        /// Run and Stop take no arguments. Their dispatch ids follow Initialize and InputInfo in
        /// declared order, but nothing in these declarations enforces a call order, so any such
        /// rule lives in the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public extern virtual void Run();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public extern virtual void Stop();
        
        /// <summary>
        /// The sample group crosses as an interface pointer, so the native side receives a
        /// reference to the caller's object, not a copy of its samples.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public extern virtual void SendSample(
            [MarshalAs(UnmanagedType.Interface)] [In] IngestCoreLib.MISampleGroup pMISampleGroup);
        
        /// <summary>
        /// Handlers are hooked through the connection point for IWebRTCEvents: adding one with +=
        /// advises the native object, and removing it with -= unadvises. A handler left attached
        /// stays reachable from the native side.
        /// </summary>
        public extern virtual event IngestCoreLib.IWebRTCEvents_OnPeerConnectEventHandler OnPeerConnect;
        
        public extern virtual event IngestCoreLib.IWebRTCEvents_OnPeerDisconnectEventHandler OnPeerDisconnect;
    }
    
    /// <summary>
    /// With Pack=8 on a 64-bit process, User sits at 0, UserLength at 8, Domain at 16 after 4 bytes
    /// of padding, DomainLength at 24, Password at 32, PasswordLength at 40 and Flags at 44, giving
    /// 48 bytes. In a 32-bit process the pointers are 4 bytes, so the offsets run 0, 4, 8 … 24 and
    /// the total is 28 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [ComConversionLoss()]
    public struct _COAUTHIDENTITY
    {
        [ComConversionLoss()]
        public System.IntPtr User;
        
        /// <summary>
        /// Each length pairs with the pointer just above it. The marshaler does not relate the two,
        /// so the caller must keep them in step with the buffers it allocates.
        /// </summary>
        public uint UserLength;
        
        [ComConversionLoss()]
        public System.IntPtr Domain;
        
        public uint DomainLength;
        
        [ComConversionLoss()]
        public System.IntPtr Password;
        
        public uint PasswordLength;
        
        public uint Flags;
    }
    
    /// <summary>
    /// pwszServerPrincName is marshaled as a pointer to a null-terminated UTF-16 copy of the
    /// string, and a null string becomes a null pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [ComConversionLoss()]
    public struct _COAUTHINFO
    {
        public uint dwAuthnSvc;
        
        public uint dwAuthzSvc;
        
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwszServerPrincName;
        
        public uint dwAuthnLevel;
        
        public uint dwImpersonationLevel;
        
        /// <summary>
        /// This field is left as an IntPtr, so the caller must write a _COAUTHIDENTITY to unmanaged
        /// memory itself, for example with Marshal.StructureToPtr, and free that memory after the
        /// call. IntPtr.Zero passes no identity.
        /// </summary>
        [ComConversionLoss()]
        public System.IntPtr pAuthIdentityData;
        
        public uint dwCapabilities;
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [ComConversionLoss()]
    public struct _COSERVERINFO
    {
        public uint dwReserved1;
        
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwszName;
        
        /// <summary>
        /// pAuthInfo is a raw pointer to a _COAUTHINFO. That struct contains a string, so
        /// Marshal.StructureToPtr allocates a native copy of the string as well, and
        /// Marshal.DestroyStructure must release it before the block itself is freed.
        /// </summary>
        [ComConversionLoss()]
        public System.IntPtr pAuthInfo;
        
        public uint dwReserved2;
    }
    
    /// <summary>
    /// The two halves form one unsigned 64-bit count, ((ulong)dwHighDateTime &lt;&lt; 32) |
    /// dwLowDateTime. For example, high 1 and low 0 give 4294967296. With Pack=4 the struct needs
    /// only 4-byte alignment, unlike a single long field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _FILETIME
    {
        public uint dwLowDateTime;
        
        public uint dwHighDateTime;
    }
    
    /// <summary>
    /// The signed twin of _ULARGE_INTEGER: the same eight bytes of all ones read as -1 here and as
    /// 18446744073709551615 there.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _LARGE_INTEGER
    {
        public long QuadPart;
    }
    
    /// <summary>
    /// The engine's preview modes as the program stores them, by name (the registry's video
    /// preview mode): capture modes and play modes.
    /// </summary>
    public enum _CaptureMode
    {
        
        captureExtended = 0,
        
        captureOnly = 1,
    }
    
    /// <summary>
    /// Only 0 has a name here, so any other number cast to _PlayMode prints as its digits.
    /// </summary>
    public enum _PlayMode
    {
        
        playExtended = 0,
    }
    
    /// <summary>
    /// Values rise from info to error, so a test of level &gt;= MILOG_WARNING keeps both warnings
    /// and errors.
    /// </summary>
    public enum _LogLevel
    {
        
        MILOG_INFO = 0,
        
        MILOG_WARNING = 1,
        
        MILOG_ERROR = 2,
    }
    
    /// <summary>
    /// Each value equals the number of channels its name lists. AAC_FL_FR_FC_BL_BR_LF names six
    /// positions and is 6. Contrast _MIPCMChannels, which is offset by one.
    /// </summary>
    public enum _MIAACChannels
    {
        
        AAC_MONO = 1,
        
        AAC_STEREO = 2,
        
        AAC_FL_FR_FC = 3,
        
        AAC_FL_FR_FC_BC = 4,
        
        AAC_FL_FR_FC_BL_BR = 5,
        
        AAC_FL_FR_FC_BL_BR_LF = 6,
    }
    
    public enum _MIARConversionMethod
    {
        
        ARCONV_DO_NOTHING = 0,
        
        ARCONV_LETTER_BOX = 1,
        
        ARCONV_CROP = 2,
        
        ARCONV_UNKNOWN = 3,
    }
    
    public enum _MIAudioMode
    {
        
        AudioMode_Stereo = 0,
        
        AudioMode_JointStereo = 1,
        
        AudioMode_DualChannel = 2,
        
        AudioMode_SingleChannel = 3,
    }
    
    public enum _MIAudioUsing
    {
        /// <summary>
        /// Use is 0, so a zeroed or default field means Use, not DontUse.
        /// </summary>
        AudioUsing_Use = 0,
        AudioUsing_IfExists = 1,
        AudioUsing_DontUse = 2,
    }
    
    /// <summary>
    /// Apart from NO_CC, every member is its own bit, so members combine with |. The enum has no
    /// [Flags] attribute, so ATSC_CC | DVB_CC gives 34, and ToString on it prints "34".
    /// </summary>
    public enum _MICCFlags
    {
        NO_CC = 0,
        CDP = 1,
        ATSC_CC = 2,
        NTSC_CC = 4,
        DVD_CC = 8,
        SCTE_CC = 16,
        DVB_CC = 32,
    }
    
    /// <summary>
    /// With Pack=8, the three shorts occupy offsets 0, 2 and 4. Duration must align to 8, so 2
    /// bytes of padding come first and it lands at 8. Size follows at 16, for 24 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _MICompressionSettings
    {
        public short ContinuousIsActive;
        
        public short LimitationIsActive;
        
        public short SizeIsActive;
        
        public long Duration;
        
        public long Size;
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _MICompressionStatistics
    {
        public long Duration;
        
        public long VideoDuration;
        
        public long AudioDuration;
        
        public long Size;
        
        public uint Buffer;
        
        public uint Dropped;
        
        /// <summary>
        /// PPM crosses as a VARIANT, so it arrives as whatever boxed type the native side stores
        /// and must be type-checked before use.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public object PPM;
        
        public int VideoSampleCounter;
    }
    
    public enum _MIDVFormat
    {
        
        DVFormat_DV = 0,
        
        DVFormat_DVCPro25 = 1,
        
        DVFormat_DVCPro50 = 2,
    }
    
    /// <summary>
    /// Numbering starts at 1, so default(_MIEncoderState) and any zeroed field hold 0, which names
    /// no state.
    /// </summary>
    public enum _MIEncoderState
    {
        
        ES_None = 1,
        
        ES_Running = 2,
        
        ES_Runned = 3,
        
        ES_Stopping = 4,
        
        ES_Stopped = 5,
        
        ES_Pausing = 6,
        
        ES_Paused = 7,
        
        ES_Preparing = 8,
        
        ES_Prepared = 9,
        
        ES_Splitting = 10,
        
        ES_Splitted = 11,
        
        ES_Resetting = 12,
        
        ES_Reset = 13,
        
        ES_Error = 14,
    }
    
    /// <summary>
    /// Each member is a separate bit: TC_Embedded | TC_SystemClock is 5. No member is 0, so an
    /// empty set is an unnamed value.
    /// </summary>
    public enum _MIEncoderTimeSourcesFlags
    {
        
        TC_Embedded = 1,
        
        TC_External = 2,
        
        TC_SystemClock = 4,
    }
    
    /// <summary>
    /// Four doubles with no padding, 32 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _MIFadeParams
    {
        public double fadeBeginInMs;
        
        public double fadeEndInMs;
        
        public double fadeBeginGainInPercent;
        
        public double fadeEndGainInPercent;
    }
    
    /// <summary>
    /// Every member carries an explicit number, so the value, not the position in the list, is what
    /// crosses the COM boundary. The numbers run without gaps from 0 to 61.
    /// </summary>
    public enum _MIFormat
    {
        
        Format_DV = 0,
        
        Format_MPEG = 1,
        
        Format_WindowsMedia = 2,
        
        Format_H264 = 3,
        
        Format_MPEG4 = 4,
        
        Format_MP3 = 5,
        
        Format_PCM = 6,
        
        Format_QuickTime = 7,
        
        Format_DivX = 8,
        
        Format_ReelMedia = 9,
        
        Format_MJPEG = 10,
        
        Format_Uncompressed = 11,
        
        Format_StreamCopy = 12,
        
        Format_DecklinkOutput = 13,
        
        Format_AAC = 14,
        
        Format_XDCAM = 15,
        
        Format_QTExport = 16,
        
        Format_SmoothStream = 17,
        
        Format_X264 = 18,
        
        Format_DV100 = 19,
        
        Format_IntelAVC = 20,
        
        Format_AVID_DNxHD = 21,
        
        Format_NvidiaCudaAVC = 22,
        
        Format_Prores_QT = 23,
        
        Format_NvidiaNVENCAVC = 24,
        
        Format_Prores_FFMPEG = 25,
        
        Format_AVID_XDCAM_HD = 26,
        
        Format_AVID_XDCAM_EX = 27,
        
        Format_AVID_IMX = 28,
        
        Format_AVID_DV = 29,
        
        Format_AVID_JFIF = 30,
        
        Format_AVID_XAVC = 31,
        
        Format_AVID_AVCIntra = 32,
        
        Format_NvidiaNVENCHEVC = 33,
        
        Format_AVID_DNxHR = 34,
        
        Format_DNxHD_OP1a = 35,
        
        Format_DNxHD_QT = 36,
        
        Format_DNxHD_FFMPEG_QT = 37,
        
        Format_WebM = 38,
        
        Format_AVID_H264 = 39,
        
        Format_Comprimato_J2K = 40,
        
        Format_Generic = 41,
        
        Format_FFV1 = 42,
        
        Format_AVID_NVENC = 43,
        
        Format_MLOOKS_UDP = 44,
        
        Format_MLOOKS_RTMP = 45,
        
        Format_MLOOKS_RTSP = 46,
        
        Format_MLOOKS_HLS = 47,
        
        Format_NDI = 48,
        
        Format_MatroxM264 = 49,
        
        Format_AS10 = 50,
        
        Format_MatroxPanasonicUltra = 51,
        
        Format_MFormatsOutput = 52,
        
        Format_NvidiaNVENCAV1 = 53,
        
        Format_XAVC = 54,
        
        Format_AVC_INTRA = 55,
        
        Format_AVC_LONGGOP = 56,
        
        Format_MFormatsCodec = 57,
        
        // Generic stream-copy outputs the program maps to a file helper of their own (the
        // XAVC and Sony XDCAM MXF copies and the Colr stream); the list above has no member
        // for them.
        Format_GenericStreamCopy_XAVC_MXF = 58,
        
        Format_GenericStreamCopy_XDCAM_MXF = 59,
        
        Format_GenericStream_Colr = 60,
        
        Format_Petrol = 61,
    }
    
    public enum _MIGroupLayoutType
    {
        
        MILAYOUT_FLOW = 0,
        
        MILAYOUT_TABLE = 1,
    }
    
    public enum _MIHardwareCategory
    {
        
        Hardware_None = 0,
        
        Hardware_Generic = 1,
        
        Hardware_DRC = 2,
        
        Hardware_Decklink = 3,
        
        Hardware_Osprey = 4,
        
        Hardware_Satellite = 5,
        
        Hardware_VCR = 6,
        
        Hardware_DeltacastSDI = 7,
        
        Hardware_Decklink_WDM = 8,
        
        Hardware_Barco = 9,
        
        Hardware_SigmaXG = 10,
        
        Hardware_Magewell = 11,
        
        Hardware_Yuan = 12,
    }
    
    public enum _MIInterlacing
    {
        
        /// <summary>
        /// The zero value is lower-field-first, so a default or zeroed field means that mode, not
        /// progressive.
        /// </summary>
        Interlacing_LowerBottomFirstField = 0,
        
        Interlacing_UpperTopFirstField = 1,
        
        Interlacing_ProgressiveFrame = 2,
    }
    
    public enum _MIMPEGAudioTypes
    {
        
        /// <summary>
        /// Numbering starts at 1, so 0 names no audio type.
        /// </summary>
        MPEGAudioType_MPEG1Layer1 = 1,
        
        MPEGAudioType_MPEG1Layer2 = 2,
        
        MPEGAudioType_MPEG1Layer3 = 3,
        
        MPEGAudioType_PCM_Audio = 4,
        
        MPEGAudioType_AC3_Audio = 5,
        
        MPEGAudioType_MPEG2_AAC_Audio = 6,
        
        MPEGAudioType_MPEG4_AAC_Audio = 7,
        
        MPEGAudioType_DTS_Audio = 8,
        
        MPEGAudioType_SDDS_Audio = 9,
    }
    
    public enum _MIMPEGTypes
    {
        
        /// <summary>
        /// MpegType_NONE is 7, not 0, so a zeroed field reads as MpegType_MPEG1 rather than as no
        /// type.
        /// </summary>
        MpegType_MPEG1 = 0,
        
        MpegType_VCD = 1,
        
        MpegType_MPEG2 = 2,
        
        MpegType_SVCD = 3,
        
        MpegType_DVD = 4,
        
        MpegType_TS = 5,
        
        MpegType_PVA = 6,
        
        MpegType_NONE = 7,
        
        MpegType_DVB = 8,
        
        MpegType_MMV = 9,
        
        MpegType_DVHS = 10,
        
        MpegType_ATSC = 11,
        
        MpegType_ATSCHI = 12,
        
        MpegType_DVD_MPEG1 = 13,
        
        MpegType_DVD_DVR = 14,
        
        MpegType_DVD_DVR_MPEG1 = 15,
        
        MpegType_DVD_PVR = 16,
        
        MpegType_DVD_PVR_MPEG1 = 17,
        
        MpegType_HDV_HD1 = 18,
        
        MpegType_HDV_HD2 = 19,
        
        MpegType_D10_25 = 20,
        
        MpegType_D10_30 = 21,
        
        MpegType_D10_40 = 22,
        
        MpegType_D10_50 = 23,
        
        MpegType_MPEG_CABLELABS = 24,
        
        MpegType_MPEG_HD_DVD = 25,
        
        MpegType_MPEG_BD = 26,
        
        MpegType_MPEG_BD_HDMV = 27,
        
        MpegType_MPEG_XDCAM_IMX_25 = 28,
        
        MpegType_MPEG_XDCAM_IMX_30 = 29,
        
        MpegType_MPEG_XDCAM_IMX_40 = 30,
        
        MpegType_MPEG_XDCAM_IMX_50 = 31,
        
        MpegType_MPEG_XDCAM_1080_CBR_25 = 32,
        
        MpegType_MPEG_XDCAM_1080_VBR_17_5 = 33,
        
        MpegType_MPEG_XDCAM_1080_VBR_35 = 34,
        
        MpegType_MPEG_XDCAM_540_CBR_12_5 = 35,
        
        MpegType_MPEG_XDCAM_540_VBR_8_75 = 36,
        
        MpegType_MPEG_XDCAM_540_VBR_17_5 = 37,
        
        MpegType_MPEG_XDCAM_HD_420_1280 = 38,
        
        MpegType_MPEG_XDCAM_HD_422_1920 = 39,
        
        MpegType_MPEG_XDCAM_HD_422_1280 = 40,
        
        MpegType_MPEG_XDCAM_EX_1920 = 41,
        
        MpegType_MPEG_XDCAM_EX_1440 = 42,
        
        MpegType_MPEG_XDCAM_EX_1280 = 43,
        
        MpegType_MPEG_AVCHD = 44,
        
        MpegType_MPEG_1SEG = 45,
        
        MpegType_MPEG_XDCAM_HD_422_1920_540 = 46,
        
        MpegType_MPEG_ATT = 47,
        
        MPEG_CABLELABS_HD1 = 48,
        
        MPEG_CABLELABS_HD2 = 49,
        
        MPEG_ATSC_C = 50,
        
        MPEG_DTV = 51,
        
        MPEG_HLS = 52,
    }
    
    /// <summary>
    /// Kept as a separate type from _MIMilliSeconds, so assigning one to the other does not
    /// compile. Any scaling between them is done by the caller.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _MIMicroSeconds
    {
        public long Value;
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _MIMilliSeconds
    {
        public long Value;
    }
    
    /// <summary>
    /// Values jump from 4 to 10 and then run to 13, so casting an arbitrary small number rarely
    /// lands on a member.
    /// </summary>
    public enum _MIPCMAudioLayer
    {
        
        PCM_AudioLayer = 4,
        
        AES3_302M_AudioLayer = 10,
        
        AES3_331M_AudioLayer = 11,
        
        AES3_382M_AudioLayer = 12,
        
        HDMV_LPCM_AudioLayer = 13,
    }
    
    /// <summary>
    /// Each value is the channel count minus one: PCM_8Channel is 7 and PCM_1Channel is 0. Add one
    /// to get the count.
    /// </summary>
    public enum _MIPCMChannels
    {
        
        PCM_1Channel = 0,
        
        PCM_2Channel = 1,
        
        PCM_3Channel = 2,
        
        PCM_4Channel = 3,
        
        PCM_5Channel = 4,
        
        PCM_6Channel = 5,
        
        PCM_7Channel = 6,
        
        PCM_8Channel = 7,
    }
    
    /// <summary>
    /// These are indexes, not bit depths: (int)PCM_24Bits is 2, not 24.
    /// </summary>
    public enum _MIPCMQuantization
    {
        
        PCM_16Bits = 0,
        
        PCM_20Bits = 1,
        
        PCM_24Bits = 2,
    }
    
    /// <summary>
    /// Value, FriendlyValue, MaxValue, MinValue and SteppingDelta each cross as a VARIANT and come
    /// back as boxed objects of whatever type the native side chose. ReadOnly and Serialize are
    /// 16-bit shorts, so test them against zero rather than against a particular true value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _MIParameter
    {
        public IngestCoreLib._MIParameterType Type;
        
        public ushort OwnerID;
        
        public ushort KeyID;
        
        public short ReadOnly;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string GroupName;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        
        [MarshalAs(UnmanagedType.Struct)]
        public object Value;
        
        [MarshalAs(UnmanagedType.Struct)]
        public object FriendlyValue;

        public System.Array ValueList;
        
        [MarshalAs(UnmanagedType.Struct)]
        public object MaxValue;
        
        [MarshalAs(UnmanagedType.Struct)]
        public object MinValue;
        
        [MarshalAs(UnmanagedType.Struct)]
        public object SteppingDelta;
        
        public short DialogID;
        
        public int reserved;
        
        public short Serialize;
        
        public IngestCoreLib._MIParameterGUIType GUIType;
    }
    
    /// <summary>
    /// This enum and _MIPropertyVisualTemplate number the same controls differently: a button is 1
    /// here and 9 there, so the two cannot be cast into each other.
    /// </summary>
    public enum _MIParameterGUIType
    {
        MIParameterNone = 0,
        MIParameterButton = 1,
        MIParameterComboBox = 2,
        MIParameterTextBox = 3,
        MIParameterNumericUpDown = 4,
        MIParameterSlider = 5,
        MIParameterCheckBox = 6,
        MIParameterMultiSelectCombo = 7,
        MIParameterBusyIndicator = 8,
    }
    
    public enum _MIParameterType
    {
        PT_MultiValue = 0,
        PT_OptionalValue = 1,
        PT_Value = 2,
    }
    
    public enum _MIPropertyType
    {
        PROP_FREE = 0,
        PROP_BOUNDED = 1,
        PROP_LIST_ONLY = 2,
        PROP_ADVICE_LIST = 3,
        PROP_ACTION = 4,
    }
    
    public enum _MIPropertyUpdatePolicy
    {
        PROP_RECREATE_ALL = 0,
        PROP_RECREATE_GROUP = 1,
        PROP_UPDATE_ALL = 2,
        PROP_UPDATE_GROUP = 3,
        PROP_UPDATE_SELF = 4,
        PROP_NO_UPDATE = 5,
    }
    
    public enum _MIPropertyVisualTemplate
    {
        PROP_NO_VIEW = 0,
        PROP_TEXT_BLOCK = 1,
        PROP_CHECK_BOX = 2,
        PROP_TEXT_BOX = 3,
        PROP_COMBO_BOX = 4,
        PROP_COMBOBOX_FREE = 5,
        PROP_FILE_OPEN = 6,
        PROP_NUMERIC_UP_DOWN = 7,
        PROP_SLIDER = 8,
        PROP_BUTTON = 9,
        PROP_LIST_BOX = 10,
        PROP_TIME_CODE = 11,
        PROP_STACK_VERTICAL = 12,
        PROP_STACK_HORIZONTAL = 13,
        PROP_TAB_VERTICAL = 14,
        PROP_TAB_HORIZONTAL = 15,
        PROP_GROUP = 16,
        PROP_TREEVIEW = 17,
    }
    
    public enum _MIRS422BoudRate
    {
        /// <summary>
        /// Each value equals the rate in its name, so (int)MI_BAUD_RATE_9600 is 9600. The numbers
        /// fall, rather than rise, in declared order.
        /// </summary>
        MI_BAUD_RATE_38400 = 38400,
        MI_BAUD_RATE_19200 = 19200,
        MI_BAUD_RATE_9600 = 9600,
    }
    
    public enum _MIRS422Parity
    {
        MI_PARITY_NONE = 0,
        MI_PARITY_ODD = 1,
        MI_PARITY_EVEN = 2,
    }
    
    public enum _MISampleTypes
    {
        VideoSample = 0,
        AudioSample = 1,
        TimeCodeEmbedded = 2,
        TimeCodeExternal = 3,
        SystemClock = 4,
        ClosedCaptionSample = 5,
        VANCSample = 6,
        KLVSample = 7,
        HDRMetadata = 8,
    }
    
    public enum _MISignalStatus
    {
        MISignalActive = 0,
        MISignalLost = 1,
        MISignalRecovered = 2,
        MISignalUnknown = 3,
    }
    
    /// <summary>
    /// The string, interface and VARIANT fields make this struct non-blittable, so every call
    /// converts it. The three object fields come back as boxed values or COM objects whose types
    /// the native side decides.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _MISource
    {
        public _MIHardwareCategory HardwareCategory;
        public ushort RootID;
        public _MISourceType Type;
        public short Inherited;
        public ushort SourceID;
        public short VideoSource;
        [MarshalAs(UnmanagedType.BStr)]
        public string RegisteredPlugins;
        [MarshalAs(UnmanagedType.BStr)]
        public string FriendlyName;
        [MarshalAs(UnmanagedType.BStr)]
        public string DisplayName;
        public uint SerialNumber;
        public short HardwareEncodingFile;
        public short HardwareEncodingLive;
        public short HardwareEncodingNetwork;
        public short AVCanBeSeperate;
        public short ReferenceCount;
        public short MaxReference;
        [MarshalAs(UnmanagedType.BStr)]
        public string Extensions;
        [MarshalAs(UnmanagedType.Interface)]
        public IMoniker Moniker;
        [MarshalAs(UnmanagedType.Struct)]
        public object PreviewHandle;
        [MarshalAs(UnmanagedType.IUnknown)]
        public object Crossbar;
        [MarshalAs(UnmanagedType.Struct)]
        public object Context;
    }
    
    public enum _MISourceType
    {
        
        ST_PreDefined = 0,
        
        ST_System = 1,
        
        ST_Network = 2,
        
        ST_FileSrc = 3,
        
        ST_LiveSrc = 4,
        
        ST_MCNetwork = 5,
        
        ST_ImageSrc = 6,
        
        ST_TimeLineSrc = 7,
        
        ST_NDISrc = 8,
        
        ST_MLNetwork = 9,
    }
    
    public enum _MITCSource
    {
        TC_Custom = 0,
        TC_VTR = 1,
        TC_System = 2,
        TC_TimeCode = 3,
    }
    
    /// <summary>
    /// Seven ints with Pack=4, 28 bytes and no padding. The frame rate is FrameRateNum divided by
    /// FrameRateDen: 30000 and 1001 give about 29.97, and 25 and 1 give 25. Check for a zero
    /// FrameRateDen before dividing.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _MITime
    {
        public int Hours;
        public int Minutes;
        public int Seconds;
        public int Frames;
        public int TimeFlags;
        public int FrameRateNum;
        public int FrameRateDen;
    }
    
    public enum _MITimeFlags
    {
        /// <summary>
        /// The one member is the single bit 0x100, so test it with a mask, (flags &amp; 256) != 0,
        /// since other bits may be set alongside it.
        /// </summary>
        DropTimeCode = 256,
    }
    
    public enum _MIVideoProcAmpProperty
    {
        VPA_Brightness = 0,
        VPA_Contrast = 1,
        VPA_Hue = 2,
        VPA_Saturation = 3,
        VPA_Sharpness = 4,
        VPA_Gamma = 5,
        VPA_ColorEnable = 6,
        VPA_WhiteBalance = 7,
        VPA_BacklightCompensation = 8,
        VPA_Gain = 9,
    }

    /// <summary>
    /// Most members are single bits that can be ORed together. 8 and 64 have no member, and 0 is
    /// VS_None.
    /// </summary>
    public enum _MIVideoStandard
    {
        
        VS_None = 0,
        
        VS_NTSC_M = 1,
        
        VS_NTSC_M_J = 2,
        
        VS_NTSC_433 = 4,
        
        VS_PAL_B = 16,
        
        VS_PAL_D = 32,
        
        VS_PAL_H = 128,
        
        VS_PAL_I = 256,
        
        VS_PAL_M = 512,
        
        VS_PAL_N = 1024,
        
        VS_PAL_60 = 2048,
        
        VS_SECAM_B = 4096,
        
        VS_SECAM_D = 8192,
        
        VS_SECAM_G = 16384,
        
        VS_SECAM_H = 32768,
        
        VS_SECAM_K = 65536,
        
        VS_SECAM_K1 = 131072,
        
        VS_SECAM_L = 262144,
        
        VS_SECAM_L1 = 524288,
        
        VS_PAL_N_COMBO = 1048576,
    }
    
    /// <summary>
    /// A separate two-value enum despite the similar name. Casting between it and _MIVideoStandard
    /// does not translate: PAL is 1, which as _MIVideoStandard reads as VS_NTSC_M.
    /// </summary>
    public enum _MIVideoStandart
    {
        NTSC = 0,
        PAL = 1,
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _PreviewOptions
    {
        public int MosaicSize;
    }
    
    public enum _TIMELINECLIPTYPE
    {
        
        TIMELINE_AUDIO = 0,
        
        TIMELINE_VIDEO = 1,
        
        TIMELINE_IMAGE = 2,
        
        TIMELINE_SILENCE = 3,
        
        TIMELINE_BLACKSCREEN = 4,
    }
    
    /// <summary>
    /// The two ints sit at 0 and 4, and VideoStream follows at 8. Each _TimelineStreamInfo is 16
    /// bytes, because its double aligns to 8 after the int. The eight inline audio entries take 128
    /// bytes from offset 24, so the struct is 152 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _TimelineFileInfo
    {
        public int lAudioStreamCount;
        public int lVideoStreamCount;
        public IngestCoreLib._TimelineStreamInfo VideoStream;
        /// <summary>
        /// The audio entries are stored inline as exactly eight slots, so give the managed array
        /// eight elements when marshaling to native code. lAudioStreamCount is a separate field and
        /// does not change the slot count.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8, ArraySubType=(UnmanagedType)80)]
        public IngestCoreLib._TimelineStreamInfo[] AudioStreams;
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _TimelineStreamInfo
    {
        public int lChannelCount;
        public double dLengthInMiliSeconds;
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _ULARGE_INTEGER
    {
        public ulong QuadPart;
    }
    
    public enum _WebRTCAudioBalance
    {
        WebRTC_LEFT = 0,
        WebRTC_RIGHT = 1,
        WebRTC_LEFT_RIGHT = 2,
    }
    
    public enum _WebRTCAudioCodec
    {
        WebRTC_OPUS = 0,
        WebRTC_ISAC16 = 1,
        WebRTC_ISAC32 = 2,
    }
    
    public enum _WebRTCMode
    {
        WebRTC_TRANSMIT = 0,
        WebRTC_TRANSMIT_AND_RECEIVE = 1,
    }
    
    /// <summary>
    /// The bitrates, servers and credentials are all BSTR strings, so the native side receives text
    /// and does its own parsing. The b-prefixed fields and HandlePeerPreview are shorts, not bools,
    /// so test them against zero.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _WebRTCSettings
    {
        public IngestCoreLib._WebRTCMode Mode;
        public short bEnableVideo;
        public IngestCoreLib._WebRTCVideoCodec VideoCodec;
        [MarshalAs(UnmanagedType.BStr)]
        public string VideoBitrate;
        [MarshalAs(UnmanagedType.BStr)]
        public string VideoBitrateMin;
        public short bEnableAudio;
        public IngestCoreLib._WebRTCAudioCodec AudioCodec;
        [MarshalAs(UnmanagedType.BStr)]
        public string AudioBitrate;
        /// <summary>
        /// lConnectionTimeout is a plain int, and these declarations fix no unit for it.
        /// </summary>
        public int lConnectionTimeout;
        [MarshalAs(UnmanagedType.BStr)]
        public string SignallingServer;
        [MarshalAs(UnmanagedType.BStr)]
        public string Room;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.BStr)]
        public string StunServer;
        [MarshalAs(UnmanagedType.BStr)]
        public string TurnServer;
        [MarshalAs(UnmanagedType.BStr)]
        public string TurnServerUserName;
        [MarshalAs(UnmanagedType.BStr)]
        public string TurnServerPassword;
        [MarshalAs(UnmanagedType.BStr)]
        public string MulticastType;
        [MarshalAs(UnmanagedType.BStr)]
        public string MulticastServer;
        public short HandlePeerPreview;
        public short bEnablePeerAudio;
        public IngestCoreLib._WebRTCAudioBalance PeerBalance;
        public short bEnablePeerVideo;
        /// <summary>
        /// lWidth and lHeight are signed ints, so nothing here stops a negative or zero size from
        /// being passed.
        /// </summary>
        public int lWidth;
        public int lHeight;
    }
    
    public enum _WebRTCVideoCodec
    {
        WebRTC_VP8 = 0,
        WebRTC_VP9 = 1,
        WebRTC_H264 = 2,
        WebRTC_GPU_H264 = 3,
        WebRTC_CPU_H264 = 4,
    }
}
#pragma warning restore CS1591
