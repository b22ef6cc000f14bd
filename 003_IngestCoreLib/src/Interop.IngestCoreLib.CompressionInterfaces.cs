/*
 * Declares managed views of native COM interfaces for a compression engine, its encoder, the host
 * and output objects it calls back, and a configuration interface. IMICompression is driven by the
 * caller (sample groups, stream info, filters, settings, run, pause, stop, split), and SetHost
 * gives it an IMICompressionHost that later receives state changes together with the calling
 * IMICompression. IMICompressionOutput and the two event interfaces are IDispatch-only, so calls
 * reach them by DispId through Invoke. The IUnknown and dual interfaces are called by vtable slot
 * in declaration order. The delegates mirror the event and output methods parameter for parameter
 * and are hidden from COM.
 */
namespace IngestCoreLib {

    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    /// IMICCSample Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("507051BE-F86E-4D53-A813-279B828FFBC6")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMICCSample {
        
        /// <summary>
        /// This is the interface's only member, so it sits in vtable slot 3, right after
        /// QueryInterface, AddRef and Release. The buffer travels as an interface pointer and the
        /// flags value is passed by value.
        /// </summary>
        void Initialize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] MIBuffer pBuffer, [System.Runtime.InteropServices.InAttribute()] _MICCFlags CCFlags);
    }
    
    /// <summary>
    /// IMICompression Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("5E9C57D9-25D2-4B00-A8FD-CC011CB45748")]
    public interface IMICompression {
        
        /// <summary>
        /// IMICompression is dual, so its vtable starts after IUnknown's three and IDispatch's four
        /// methods. This getter lands in slot 7, the setter in 8, the Name getter in 9 and Run in
        /// 10. Adding, removing or reordering any member or accessor shifts every later slot and
        /// makes early-bound calls reach the wrong native method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string Filename {
            
            // The getter and setter share DispId 1 and are told apart by the invoke kind. The
            // returned BSTR is copied into a managed string and then freed by the marshaler.
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            
            // The managed string is converted to a BSTR for the call and released by the marshaler
            // after it returns, so the native side must copy it if it keeps the name.
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// This property is read-only, so it takes a single vtable slot, right after the two
        /// Filename accessors.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The result is returned as a BSTR, which the marshaler converts and frees as it does
            // for Filename.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// There is no PreserveSig, so a failure HRESULT raises a COMException, and the int
        /// returned is the method's retval rather than the HRESULT. The same holds for every
        /// int-returning member in this file.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int Run();
        
        /// <summary>
        /// The bool is marshaled by default as a VARIANT_BOOL (true as -1, false as 0), which is
        /// the form dual and IDispatch callers expect.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int Stop([System.Runtime.InteropServices.InAttribute()] bool vbImmediate);
        
        /// <summary>
        /// Takes no arguments. As with Run, only the native retval comes back, and failures arrive
        /// as exceptions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int Pause();
        
        /// <summary>
        /// Takes the same vbImmediate flag as Stop. IMIEncoder's Split and Stop take no argument,
        /// so the two interfaces are not interchangeable at call sites.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int Split([System.Runtime.InteropServices.InAttribute()] bool vbImmediate);
        
        /// <summary>
        /// The sample group crosses as a COM interface pointer, so the native object receives a
        /// reference it can hold beyond this call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void AddSampleGroup([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MISampleGroup pMISampleGroup);
        
        /// <summary>
        /// The struct is passed by reference, so the native side receives a pointer to a marshaled
        /// copy of the caller's _video_info, not a value copy on the stack.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void SetVideoInfo(ref _video_info v_info_p);
        
        /// <summary>
        /// Mirrors SetVideoInfo for the audio description and is also passed by reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void SetAudioInfo(ref _audio_info a_info_p);
        
        /// <summary>
        /// The host passed here is the object the compression later calls through
        /// IMICompressionHost, for example OnCompressionState with this same IMICompression. If a
        /// managed object is passed, COM sees it through a CCW.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void SetHost([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompressionHost pCompressionHost);
        
        /// <summary>
        /// This is a COM method named Dispose. The interface does not derive from IDisposable, so a
        /// using statement will not call it. Calling it also does not release the runtime callable
        /// wrapper, whose lifetime still follows the CLR or Marshal.ReleaseComObject.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void Dispose();
        
        /// <summary>
        /// The file name is sent as a BSTR, and the int is the native retval, as with Run.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int SetPresetFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFileName);
        
        /// <summary>
        /// This struct comes back by value from a read-only property, so each read fetches a fresh
        /// snapshot from the native side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        _MICompressionStatistics Statistics {
            // Shares DispId 13 with the property, and it is the only accessor, so the property
            // occupies one slot.
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            get;
        }
        
        /// <summary>
        /// Read-only. Each get queries the native object's current encoder state, the same enum
        /// type that OnCompressionState and OnEncoderState deliver.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        _MIEncoderState CompressionState {
            // This is the getter slot for DispId 14.
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            get;
        }
        
        /// <summary>
        /// The int lIndex is a 32-bit value sent as is, and the filter name is sent as a BSTR. The
        /// int result is the native retval.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        int AddVideoFilter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFilterName, [System.Runtime.InteropServices.InAttribute()] int lIndex);
        
        /// <summary>
        /// Uses the same lIndex scheme as AddVideoFilter. How indexes shift after a removal is up
        /// to the native side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void RemoveVideoFilter([System.Runtime.InteropServices.InAttribute()] int lIndex);
        
        /// <summary>
        /// Pairs an existing filter index with a file name, and both are passed in by value or as a
        /// BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void SetVideoFilter([System.Runtime.InteropServices.InAttribute()] int lIndex, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFileName);
        
        /// <summary>
        /// Takes no arguments, unlike RemoveVideoFilter, which removes a single index.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        void RemoveVideoFilters();
        
        /// <summary>
        /// The enum is passed by value as its underlying integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        void SetSourceType([System.Runtime.InteropServices.InAttribute()] _MISourceType eSourceType);
        
        /// <summary>
        /// The get and put accessors both use DispId 20. On the vtable the getter comes before the
        /// setter, in declaration order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        _MICompressionSettings Settings {
            // Returns the settings struct by value, so changing the returned copy does not affect
            // the native object until it is assigned back through the setter.
            [System.Runtime.InteropServices.DispIdAttribute(20)]
            get;
            
            // Assigning Settings sends the whole struct to the native side in a single call.
            [System.Runtime.InteropServices.DispIdAttribute(20)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Both strings are marshaled as BSTRs. IMIEncoder declares a method with the same
        /// parameters under DispId 26, so late-bound callers must use the DispId of the interface
        /// they hold.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        void UpdateOverlayText([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sOverlayItemName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sNewText);
        
        /// <summary>
        /// The _MITime value is passed by value alongside the item name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        void ResetOSD([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sItemName, [System.Runtime.InteropServices.InAttribute()] _MITime ResetTime);
        
        /// <summary>
        /// Passes a single _MITime by value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        void SetFileTC([System.Runtime.InteropServices.InAttribute()] _MITime TC);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so failures can only surface as exceptions from
        /// the HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        void StartProcess();
        
        /// <summary>
        /// Matches StartProcess in shape and is the next slot after it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        void StopProcess();
        
        /// <summary>
        /// This is the last member of the dual interface, so its two accessors occupy the final two
        /// vtable slots. New members belong below them, not above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        bool UseSafeCopy {
            // The bool is returned as a VARIANT_BOOL and converted to a managed bool.
            [System.Runtime.InteropServices.DispIdAttribute(26)]
            get;
            
            // The setter follows the getter in the vtable, and both share DispId 26.
            [System.Runtime.InteropServices.DispIdAttribute(26)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }
    
    /// <summary>
    /// _IMICompressionEvents Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("7BC9D6D3-7BA5-49EF-9817-AC1BF050F511")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMICompressionEvents {
        
        /// <summary>
        /// This interface is IDispatch-only, so the native side calls it through Invoke by DispId.
        /// Member order does not matter here, but DispIds 1 and 2 must stay as declared. The
        /// delegate of the same name has the same parameter list.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OnSetLimitation([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression);
        
        /// <summary>
        /// Takes no arguments, so it carries no data beyond the fact that it was invoked.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void UpdateStreamSettings();
    }

    /// <summary>
    /// IMICompressionEvents_OnSetLimitationEventHandler Delegate
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IMICompressionEvents_OnSetLimitationEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression);

    /// <summary>
    /// IMICompressionEvents_UpdateStreamSettingsEventHandler Delegate
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IMICompressionEvents_UpdateStreamSettingsEventHandler();
    
    /// <summary>
    /// IMICompressionHost Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("B14663DE-87AC-49F5-8A86-7D6A1B8DE02B")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IMICompressionHost {
        
        /// <summary>
        /// Dual interface, so this first method sits at vtable slot 7. Implementers receive both
        /// the IMICompression that changed state and the new state value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OnCompressionState([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression, [System.Runtime.InteropServices.InAttribute()] _MIEncoderState eState);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so any count it keeps lives in the implementing
        /// host object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void IncrementRawSampleRef();
        
        /// <summary>
        /// Follows IncrementRawSampleRef in both DispId and vtable order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void DecrementRawSampleRef();
    }
    
    /// <summary>
    /// IMICompressionOutput Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("B5BF29CA-0B0B-4378-9158-BE4D38ABEA25")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMICompressionOutput {
        
        /// <summary>
        /// IDispatch-only like the events interface, so the native caller binds by DispIds 1 to 4.
        /// Each method passes the originating IMICompression first, so one output object can serve
        /// several compressions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OnSetFilename([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression);
        
        /// <summary>
        /// Delivers the file name as a BSTR, converted to a managed string for the implementer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void FileCreated([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFileName);
        
        /// <summary>
        /// Each of the four long values is a 64-bit integer passed by value. The matching delegate
        /// lists them in the same order, so swapping any two would silently mix them up.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void FileCompleted([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFileName, [System.Runtime.InteropServices.InAttribute()] long llDuration, [System.Runtime.InteropServices.InAttribute()] long llSize, [System.Runtime.InteropServices.InAttribute()] long llVideoDuration, [System.Runtime.InteropServices.InAttribute()] long llAudioDuration);
        
        /// <summary>
        /// Carries only the new name. The earlier name must be tracked by the implementer, for
        /// example from FileCreated.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void FileRenamed([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sNewFileName);
    }

    /// <summary>
    /// IMICompressionOutput_FileCompletedEventHandler Delegate
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IMICompressionOutput_FileCompletedEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFileName, [System.Runtime.InteropServices.InAttribute()] long llDuration, [System.Runtime.InteropServices.InAttribute()] long llSize, [System.Runtime.InteropServices.InAttribute()] long llVideoDuration, [System.Runtime.InteropServices.InAttribute()] long llAudioDuration);

    /// <summary>
    /// IMICompressionOutput_FileCreatedEventHandler Delegate
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IMICompressionOutput_FileCreatedEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFileName);

    /// <summary>
    /// IMICompressionOutput_FileRenamedEventHandler Delegate
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IMICompressionOutput_FileRenamedEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sNewFileName);

    /// <summary>
    /// IMICompressionOutput_OnSetFilenameEventHandler Delegate
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IMICompressionOutput_OnSetFilenameEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IMICompression pCompression);
    
    /// <summary>
    /// IMIConfigurable Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible)]
    [System.Runtime.InteropServices.GuidAttribute("0221DC90-C76D-4A08-9DCC-1ED3AC368F8A")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMIConfigurable {
        
        /// <summary>
        /// This interface uses IUnknown only, so calls go by vtable slot. This method is slot 3,
        /// CompleteConfiguration is 4, the Properties getter 5, the CustomSerialization getter 6
        /// and Serialize 7.
        /// </summary>
        void StartConfiguration();
        
        /// <summary>
        /// The flag crosses as a VARIANT_BOOL, and its value is what the native object receives to
        /// decide on the changes.
        /// </summary>
        void CompleteConfiguration([System.Runtime.InteropServices.InAttribute()] bool vbCommitChanges);
        
        /// <summary>
        /// Read-only property whose value crosses as a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        object Properties {
            // UnmanagedType.Struct on an object return means VARIANT. The managed type is whatever
            // the VARIANT holds, for example an array for a SAFEARRAY or null for VT_EMPTY.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Read-only flag, which occupies a single vtable slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        bool CustomSerialization {
            // Returned as a VARIANT_BOOL and converted to a managed bool.
            get;
        }
        
        /// <summary>
        /// The returned BSTR is copied into a managed string and freed by the marshaler.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Serialize();
    }
    
    /// <summary>
    /// IMIEncoder Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("F4EF2E45-8CAC-4659-8B4C-DC87C4052F67")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IMIEncoder {
        
        /// <summary>
        /// IMIEncoder is dual, so this is vtable slot 7 and every later member follows in
        /// declaration order. The struct is marked In and Out, so the caller's fields are sent in
        /// and the native side's changes are copied back into the same variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int GetProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref _MIParameter pParam);
        
        /// <summary>
        /// Uses the same In/Out struct as GetProperty, so the native side can write back into the
        /// parameter it was given.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int SetProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref _MIParameter pParam);
        
        /// <summary>
        /// Returns the native retval. Failure HRESULTs become exceptions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int Prepare();
        
        /// <summary>
        /// Unlike IMICompression.Run, this runs on the encoder interface, and its slot is fixed by
        /// this declaration order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int Run();
        
        /// <summary>
        /// Takes no arguments and returns the native retval.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int Pause();
        
        /// <summary>
        /// Takes no immediacy flag, unlike IMICompression.Stop.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int Stop();
        
        /// <summary>
        /// Takes no flag either, unlike IMICompression.Split.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int Split();
        
        /// <summary>
        /// This is a COM method, not IDisposable.Dispose, so a using statement will not reach it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void Dispose();
        
        /// <summary>
        /// Read-only property of the same enum type carried by OnEncoderState.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        _MIEncoderState EncoderState {
            // This is the getter slot for DispId 9.
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            get;
        }
        
        /// <summary>
        /// The source is passed as a raw IUnknown pointer, so any COM object can be given, and the
        /// flag crosses as a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int SetCommonSourcePool([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pSource, [System.Runtime.InteropServices.InAttribute()] bool vbSet);
        
        /// <summary>
        /// Source IDs are 16-bit unsigned values, 0 to 65535.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        int AddSource([System.Runtime.InteropServices.InAttribute()] ushort wSourceID);
        
        /// <summary>
        /// Takes the same ushort ID space as AddSource.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int RemoveSource([System.Runtime.InteropServices.InAttribute()] ushort wSourceID);
        
        /// <summary>
        /// Read-only. The ushort uses the same ID space as AddSource.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        ushort VideoSourceID {
            // This is the getter slot for DispId 13.
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            get;
        }
        
        /// <summary>
        /// Read-only, and uses the same ID space as VideoSourceID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        ushort AudioSourceID {
            // This is the getter slot for DispId 14.
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            get;
        }
        
        /// <summary>
        /// Takes the same source ID as GetNextSourceParameter, which returns its results through an
        /// In/Out struct.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        int StartSourceParameterNavigation([System.Runtime.InteropServices.InAttribute()] ushort wSourceID);
        
        /// <summary>
        /// The struct is In/Out, so each call can both send the caller's fields and receive the
        /// next parameter's fields in the same variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        int GetNextSourceParameter([System.Runtime.InteropServices.InAttribute()] ushort wSourceID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref _MIParameter pParam);
        
        /// <summary>
        /// Same shape as GetNextSourceParameter, but it lives at DispId 17 and in its own slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int GetSourceParameter([System.Runtime.InteropServices.InAttribute()] ushort wSourceID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref _MIParameter pParam);
        
        /// <summary>
        /// Sends the struct in and copies the native side's changes back into it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        int SetSourceParameter([System.Runtime.InteropServices.InAttribute()] ushort wSourceID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref _MIParameter pParam);
        
        /// <summary>
        /// Identifies the parameter by group and name strings, sent as BSTRs, in addition to the
        /// source ID. The result still comes back through the In/Out struct.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        int GetSourceParameter2([System.Runtime.InteropServices.InAttribute()] ushort wSourceID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sGroupName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref _MIParameter pParam);
        
        /// <summary>
        /// Returns an interface pointer wrapped as an IMICompression RCW. This is the same
        /// interface type that IMICompressionHost and IMICompressionOutput receive.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        IMICompression compression {
            [System.Runtime.InteropServices.DispIdAttribute(20)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Takes no arguments. Its position at DispId 21 sits just before
        /// EndLoadSerializedParameters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        void BeginLoadSerializedParameters();
        
        /// <summary>
        /// This is DispId 22 and the slot directly after BeginLoadSerializedParameters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        void EndLoadSerializedParameters();
        
        /// <summary>
        /// Width and height are unsigned 32-bit values, and the path and mode travel as BSTRs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        void CreateSnapShot([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strFilePath, [System.Runtime.InteropServices.InAttribute()] uint ulWidth, [System.Runtime.InteropServices.InAttribute()] uint ulHeight, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strDeInterlaceMode);
        
        /// <summary>
        /// Returns the native retval and throws on a failure HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        int Initialize();
        
        /// <summary>
        /// This property is read-write, so it takes two vtable slots: the getter first, then the
        /// setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        bool PreviewEnable {
            // Returns a VARIANT_BOOL converted to bool.
            [System.Runtime.InteropServices.DispIdAttribute(25)]
            get;
            // The setter shares DispId 25 with the getter.
            [System.Runtime.InteropServices.DispIdAttribute(25)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Same parameters as IMICompression.UpdateOverlayText, but here it has DispId 26.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        void UpdateOverlayText([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sOverlayItemName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sNewText);
        
        /// <summary>
        /// Returns an interface pointer wrapped in an RCW on each get.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        MIVideoSignalStatus VideoSignalStatus {
            // This is the getter slot for DispId 27.
            [System.Runtime.InteropServices.DispIdAttribute(27)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Mirrors VideoSignalStatus for audio, with DispId 28.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        MIAudioSignalStatus AudioSignalStatus {
            // This is the getter slot for DispId 28.
            [System.Runtime.InteropServices.DispIdAttribute(28)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// pImage is an In/Out VARIANT, so a null object goes in as VT_EMPTY, and the managed type
        /// that comes back depends on what the native side stores in the VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        void GetThumbnail([System.Runtime.InteropServices.InAttribute()] uint ulWidth, [System.Runtime.InteropServices.InAttribute()] uint ulHeight, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Format, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pImage);
        
        /// <summary>
        /// This property is set-only, so its value cannot be read back through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        _PreviewOptions PreviewSettings {
            // This is the final slot of IMIEncoder. Any new member must be added after it to keep
            // earlier slots stable.
            [System.Runtime.InteropServices.DispIdAttribute(30)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }
    
    /// <summary>
    /// _IMIEncoderEvents Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("EC911076-4A74-4FFA-A1E3-AC347B04E2A0")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMIEncoderEvents {
        
        /// <summary>
        /// IDispatch-only event interface, so the native side binds by DispIds 1 and 2. Both
        /// arguments are 16-bit unsigned and passed by value, matching the delegate of the same
        /// name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OnSourceParameterUpdate(ushort wSourceID, ushort wParameterKeyID);
        
        /// <summary>
        /// Carries the same enum as IMIEncoder.EncoderState, passed by value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void OnEncoderState([System.Runtime.InteropServices.InAttribute()] _MIEncoderState eEncoderState);
    }

    /// <summary>
    /// IMIEncoderEvents_OnEncoderStateEventHandler Delegate
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IMIEncoderEvents_OnEncoderStateEventHandler([System.Runtime.InteropServices.InAttribute()] _MIEncoderState eEncoderState);

    /// <summary>
    /// IMIEncoderEvents_OnSourceParameterUpdateEventHandler Delegate
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IMIEncoderEvents_OnSourceParameterUpdateEventHandler(ushort wSourceID, ushort wParameterKeyID);
}
