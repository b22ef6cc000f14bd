/*
 * Declares managed COM-import views of the native ingest SDK's interfaces, so .NET code can reach
 * its encoder timing, encryption, properties and property groups, logging, RS-422 serial control,
 * samples and sample queues, signal-status events, source handling, compression, preview,
 * streaming and seeking. None of these members has a body: the runtime builds a wrapper and
 * forwards each call to the native object. Managed calls go through the vtable in declaration
 * order, while the dispatch-only event interface is invoked by the native side through IDispatch
 * by DispId. The MarshalAs attributes convert parameters: object to VARIANT, string to BSTR and
 * bool to VARIANT_BOOL where marked. Casting a COM object to one of these interfaces makes the
 * runtime issue QueryInterface with that interface's Guid.
 */
namespace IngestCoreLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("EFBE5146-099A-4A18-9369-CA8AF0C39991")]
    [TypeLibType((short)0x10c0)]
    [ComImport]
    public interface IMIEncoderTimedOperations
    {
        /// <summary>
        /// The property returns a raw uint, and nothing here converts it to the
        /// _MIEncoderTimeSourcesFlags enum that the scheduling calls take.
        /// </summary>
        [DispId(1)]
        uint AvailableTimeSources { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1)] get; }
        /// <summary>
        /// The returned _MITime comes back wrapped in a runtime callable wrapper, which holds a
        /// native reference until the wrapper is collected or released with
        /// Marshal.ReleaseComObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        _MITime GetLastSampleTime([MarshalAs(UnmanagedType.I4), In] _MIEncoderTimeSourcesFlags TimeSource);
        /// <summary>
        /// StartAt, StopAt, SplitAt and PauseAt share one signature. Their vtable slots follow
        /// declaration order, so reordering them would reach a different native method even though
        /// the DispIds stay the same. PreserveSig is not set, so a failing HRESULT throws
        /// COMException, and the int returned is the native retval rather than the HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        int StartAt([MarshalAs(UnmanagedType.I4), In] _MIEncoderTimeSourcesFlags TimeSource, [In, MarshalAs(UnmanagedType.Interface)] _MITime TimeCode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        int StopAt([MarshalAs(UnmanagedType.I4), In] _MIEncoderTimeSourcesFlags TimeSource, [In, MarshalAs(UnmanagedType.Interface)] _MITime TimeCode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        int SplitAt([MarshalAs(UnmanagedType.I4), In] _MIEncoderTimeSourcesFlags TimeSource, [In, MarshalAs(UnmanagedType.Interface)] _MITime TimeCode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        int PauseAt([MarshalAs(UnmanagedType.I4), In] _MIEncoderTimeSourcesFlags TimeSource, [In, MarshalAs(UnmanagedType.Interface)] _MITime TimeCode);
    }

    [Guid("C5DA9CCB-9E86-47A7-BA66-46E1D0D3F018")]
    [TypeLibType((short)0x10c0)]
    [ComImport]
    public interface IMIEncryptedOutput
    {
        /// <summary>
        /// The key travels as a VARIANT whose type follows the managed object. A byte[] becomes a
        /// SAFEARRAY of unsigned bytes, and a string becomes a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void SetEncryptionKey([MarshalAs(UnmanagedType.Struct)] object vKey);
    }

    [Guid("D7CB7B36-5EC8-4B31-A320-8517B1CCF0B7")]
    [TypeLibType((short)0x80)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMIFreePropertyValue
    {
        /// <summary>
        /// Value is a VARIANT in both directions. The getter yields whatever managed type matches
        /// the VARIANT type the native side stores, so callers must check or cast it.
        /// </summary>
        [DispId(1)]
        object Value
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    [Guid("B33D2358-283D-4C28-8C4C-A26019AC6B50"), ComConversionLoss, InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport]
    public interface IMIHDRMetadata
    {
        /// <summary>
        /// A ref byte passes the address of one byte, so callers pass ref data[0] together with the
        /// array length. For a 64-byte array that is ref data[0] and 64. The runtime pins the array
        /// for the call, and ulLength must not exceed the array's size. An empty array has no
        /// element 0, so the call throws IndexOutOfRangeException before it reaches native code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Initialize([In] ref byte pBuffer, [In] uint ulLength);
        /// <summary>
        /// pBuffer is a raw address passed by value, so the marshaler neither allocates nor copies
        /// anything. The caller supplies memory that stays fixed for the call, either pinned or
        /// unmanaged, and ulLength comes back as an out value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetMetadata([Out] nint pBuffer, out uint ulLength);
    }

    [Guid("7B717E88-A31E-4625-91B4-3214EBF8675F"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport]
    public interface IMIKLVSample
    {
        /// <summary>
        /// MIBuffer goes across as an interface pointer. If a plain managed object is passed
        /// instead of a COM wrapper, the runtime exposes it through a COM callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Initialize([In, MarshalAs(UnmanagedType.Interface)] MIBuffer pBuffer);
    }

    [Guid("7BAE10AD-06A0-451E-93E4-136C87EF280C"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport]
    public interface IMIPropertyGroupCreator
    {
        /// <summary>
        /// This is the usual COM factory shape: riid names the interface wanted, and ppStuff
        /// returns the object as IUnknown, which the caller casts to the managed interface carrying
        /// that Guid. Because riid is by ref, it must be a variable, for example a local copied
        /// from a Type's GUID property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CreateMIPropertyGroup([In] uint ulConfigurableID, [In, MarshalAs(UnmanagedType.BStr)] string sGroupName, [In, MarshalAs(UnmanagedType.Interface)] MIPropertyGroup pOwner, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppStuff);
    }

    [Guid("E26A2D02-3939-4051-98B0-47B7848D9A10"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport]
    public interface IMIPropertyCreator
    {
        /// <summary>
        /// This uses the same factory shape, with the group and property names sent as separate
        /// BSTRs and the owner sent as an MIPropertyGroup interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CreateMIProperty([In] uint ulConfigurableID, [In, MarshalAs(UnmanagedType.BStr)] string sGroupName, [In, MarshalAs(UnmanagedType.BStr)] string sPropertyName, [In, MarshalAs(UnmanagedType.Interface)] MIPropertyGroup pOwner, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppStuff);
    }

    [Guid("E0F99B2D-8CE6-4684-B50A-E8CA18FB99B6")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType((short)0x80)]
    public interface IMIListOnlyPropertyValue
    {
        /// <summary>
        /// List is read-only and arrives as a VARIANT, so a SAFEARRAY comes back as a managed
        /// array. The getter repeats the property's DispId, and the two must stay equal for
        /// late-bound calls.
        /// </summary>
        [DispId(1610678272)]
        object List { [DispId(1610678272), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    [Guid("7A522C2F-BD83-4C90-BD3B-2C562D4C0831")]
    [ComImport]
    [TypeLibType((short)0x10c0)]
    public interface IMILogging
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Initialize([In, MarshalAs(UnmanagedType.BStr)] string LogFolder);
        /// <summary>
        /// Only declaration order sets vtable slots, so the jump from DispId 1 to 3 adds no slot
        /// between Initialize and Log. The level enum is sent as a 32-bit integer.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Log([MarshalAs(UnmanagedType.I4), In] _LogLevel Level, [In, MarshalAs(UnmanagedType.BStr)] string Log);
    }

    [Guid("0FE2CDD8-9064-4BA4-8EA6-954B9CC3E566")]
    [ComImport]
    [TypeLibType((short)0x10c0)]
    public interface IMIProperty
    {
        // The members before ResetValue are written from the program's calls; their DispIds fill
        // the numbers the type library left free below ResetValue's 11 and the ones after it.
        [DispId(1)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Setting Value builds a VARIANT from the managed object's runtime type. An int therefore
        /// arrives as VT_I4 and a long as VT_I8, and the native side sees the two differently.
        /// </summary>
        [DispId(2)]
        object Value { [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(3)]
        object DefaultValue { [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// The enum is read as its underlying integer, so a value that no enum member declares
        /// still converts without error.
        /// </summary>
        [DispId(4)]
        _MIPropertyVisualTemplate VisualTemplate { get; }
        [DispId(5)]
        _MIPropertyUpdatePolicy UpdatePolicy { get; }
        /// <summary>
        /// On COM interfaces an unmarked bool marshals as VARIANT_BOOL by default, the same as the
        /// parameters marked VariantBool elsewhere in this file.
        /// </summary>
        [DispId(6)]
        bool IsEnable { get; }
        [DispId(7)]
        bool IsVisible { get; }
        [DispId(8)]
        MIPropertyGroup Owner { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(9)]
        bool Serializable { get; }
        /// <summary>
        /// ResetValue's vtable slot comes after every accessor declared above it. Adding, removing
        /// or moving a property above it shifts the native method this call reaches.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ResetValue();
        /// <summary>
        /// Row, Column, RowSpan and ColumnSpan are read as plain ints. Nothing here checks them
        /// against the owner group's RowCount or ColumnCount.
        /// </summary>
        [DispId(12)]
        int Row { get; }
        [DispId(13)]
        int Column { get; }
        [DispId(14)]
        int RowSpan { get; }
        [DispId(15)]
        int ColumnSpan { get; }
    }

    [Guid("599E4C6B-C125-40EC-90BA-A1D9E0A1DBE2")]
    [ComImport]
    [TypeLibType((short)0x10c0)]
    public interface IMIPropertyGroup
    {
        // Name is 1, beside the two configuration calls; the layout members after them are
        // written from the program's calls.
        [DispId(1)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void StartConfiguration();
        /// <summary>
        /// vbCommitChanges travels as VARIANT_BOOL, with true sent as -1 and false as 0.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CompleteConfiguration([In, MarshalAs(UnmanagedType.VariantBool)] bool vbCommitChanges);
        /// <summary>
        /// Properties is a read-only VARIANT, converted to the managed type that matches what the
        /// native side returns.
        /// </summary>
        [DispId(4)]
        object Properties { [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// The layout enum is returned as its integer value, unchecked against the declared
        /// members.
        /// </summary>
        [DispId(5)]
        _MIGroupLayoutType Layout { get; }
        [DispId(6)]
        bool IsEnable { get; }
        [DispId(7)]
        bool IsVisible { get; }
        [DispId(8)]
        MIPropertyGroup Owner { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(9)]
        int Row { get; }
        [DispId(10)]
        int Column { get; }
        [DispId(11)]
        int RowSpan { get; }
        [DispId(12)]
        int ColumnSpan { get; }
        /// <summary>
        /// RowCount and ColumnCount sit last in declaration order, so their vtable slots follow
        /// every layout accessor above them.
        /// </summary>
        [DispId(13)]
        int RowCount { get; }
        [DispId(14)]
        int ColumnCount { get; }
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType((short)0xc0)]
    [Guid("56ADFE26-ED4E-4D6A-8ED8-6AC6E9053F63")]
    public interface IMIRS422SerialControl
    {
        /// <summary>
        /// Both enums are marshaled as 32-bit integers, so any integer cast to them reaches the
        /// native side unchanged.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Initialize([MarshalAs(UnmanagedType.I4), In] _MIRS422BoudRate BoudRate, [MarshalAs(UnmanagedType.I4), In] _MIRS422Parity Parity);
        /// <summary>
        /// SendBuffer is a VARIANT, so a managed byte[] goes across as a SAFEARRAY of unsigned
        /// bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void Send([MarshalAs(UnmanagedType.Struct), In] object SendBuffer);
        /// <summary>
        /// ReceiveBuffer is passed in and copied back out as a VARIANT. After the call, the
        /// caller's variable holds whatever object the native side wrote, which can be of another
        /// type than the one passed in. The int result is the native retval.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int Receive([In, Out, MarshalAs(UnmanagedType.Struct)] ref object ReceiveBuffer, [In] int MaxSize);
        /// <summary>
        /// This takes no arguments and returns nothing. Any failure surfaces only as a COMException
        /// raised from the HRESULT.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void WaitForReceiveInterruptMax50ms();
    }

    [Guid("2D392502-D133-42DF-BF36-7216BA28C7F0"), ComConversionLoss, InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport]
    public interface IMISample
    {
        /// <summary>
        /// Buffer returns a raw native address rather than managed data. Reading it needs
        /// Marshal.Copy or unsafe code.
        /// </summary>
        [DispId(1)]
        nint Buffer { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
        [DispId(2)]
        uint Length { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
        /// <summary>
        /// StartTime and EndTime are 64-bit values read and written unchanged. The setter's [param:
        /// In] sends the value without copying anything back.
        /// </summary>
        [DispId(3)]
        long StartTime
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(4)]
        long EndTime
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(5)]
        _MISampleTypes Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Clone's vtable slot comes from its place between Type and Flags in declaration order.
        /// The call returns a new wrapper around the interface pointer the native side hands back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IMISample Clone();
        /// <summary>
        /// Flags is a raw uint, so any bit meaning belongs to the native side.
        /// </summary>
        [DispId(7)]
        uint Flags { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("C38CBF1C-004B-44F8-836B-312946EB2904")]
    public interface IMISampleGroup
    {
        /// <summary>
        /// CloneIt is a 32-bit int, not a bool, so the caller passes the integer itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AddSample([In, MarshalAs(UnmanagedType.Interface)] IMISample pSample, [In] int CloneIt);
        /// <summary>
        /// The index is unsigned, so a negative int cast to uint arrives as a large value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IMISample GetSample([In] uint ulIndex);
    }

    [Guid("324EA17C-EB9A-4C4A-99B4-6114F6FDFA7E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport]
    public interface IMISampleGroupQue
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] MISampleGroup pGroup);
        /// <summary>
        /// Get returns an MISampleGroup interface pointer wrapped as a runtime callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MISampleGroup Get();
        /// <summary>
        /// The explicit I4 on an int matches the default marshaling, so the value crosses
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Initialize([MarshalAs(UnmanagedType.I4), In] int lBlockAfter);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Clear();
        /// <summary>
        /// StartDrop and EndDrop take no arguments, and their vtable slots follow Clear in
        /// declaration order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void StartDrop();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void EndDrop();
    }

    [Guid("4E4E5E8A-9173-483B-90AF-AA8A5E155E10")]
    [TypeLibType((short)0x1000)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMISignalStatusEvents
    {
        /// <summary>
        /// This is a dispatch-only interface, so the native side calls the handler through
        /// IDispatch::Invoke with DispId 1. The DispId, not the member order, binds the call, and
        /// changing it would stop the event from arriving.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnSignalStatusChanged([In, MarshalAs(UnmanagedType.Interface)] IMIEncoder pEncoder, [MarshalAs(UnmanagedType.I4), In] _MISignalStatus eStatus);
    }

    /// <summary>
    /// The delegate mirrors OnSignalStatusChanged parameter for parameter, and the two signatures
    /// must stay identical. ComVisible(false) keeps the delegate itself out of what is exposed to
    /// COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void IMISignalStatusEvents_OnSignalStatusChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IMIEncoder pEncoder, [MarshalAs(UnmanagedType.I4), In] _MISignalStatus eStatus);

    [ComImport, Guid("BEDF4A26-9B52-4F33-B863-82D30F6FFD29")]
    [TypeLibType((short)0x10c0)]
    public interface IMISourceUser
    {
        /// <summary>
        /// pSource is sent as a bare IUnknown, and vbSet as VARIANT_BOOL (-1 or 0).
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int SetCommonSourcePool([In, MarshalAs(UnmanagedType.IUnknown)] object pSource, [In, MarshalAs(UnmanagedType.VariantBool)] bool vbSet);
        /// <summary>
        /// Source IDs are unsigned 16-bit values, from 0 to 65535.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int AddSource([In] ushort wSourceID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        int RemoveSource([In] ushort wSourceID);
        /// <summary>
        /// The DispId sits on both the property and its getter, and both must stay equal.
        /// </summary>
        [DispId(4)]
        ushort VideoSourceID
        { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(4)]get; }
        [DispId(5)]
        ushort AudioSourceID
        { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(5)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        int StartSourceParameterNavigation([In] ushort wSourceID);
        /// <summary>
        /// The _MIParameter struct is copied to native code and then copied back because of In,
        /// Out. The caller's variable holds the native side's changes after the call.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int GetNextSourceParameter([In] ushort wSourceID, [In, Out] ref _MIParameter pParam);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        int GetSourceParameter([In] ushort wSourceID, [In, Out] ref _MIParameter pParam);
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int SetSourceParameter([In] ushort wSourceID, [In, Out] ref _MIParameter pParam);
        /// <summary>
        /// This takes the same struct as GetSourceParameter, with a group name and a parameter name
        /// added as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        int GetSourceParameter2([In] ushort wSourceID, [In, MarshalAs(UnmanagedType.BStr)] string sGroupName, [In, MarshalAs(UnmanagedType.BStr)] string sName, [In, Out] ref _MIParameter pParam);
    }

    [ComImport]
    [TypeLibType((short)0x10c0)]
    [Guid("0E103EB5-F6F4-4DE2-AF35-C953FEFCA24D")]
    public interface IMISourceCompression
    {
        /// <summary>
        /// The file name goes as a BSTR, and the returned IMICompression is a runtime callable
        /// wrapper around the native object.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IMICompression AddCompression([In, MarshalAs(UnmanagedType.BStr)] string sFileName);
        /// <summary>
        /// The index is a signed 32-bit int, and the same type is used by RemoveCompression.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IMICompression GetCompression([In] int lIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        int RemoveCompression([In] int lIndex);
        // Mute, PreviewEnable and AudioPreviewChannels are written from the program's calls, at
        // DispIds the type library leaves free between RemoveCompression and RefreshPreview.
        [DispId(5)]
        bool Mute { get; [param: In] set; }
        [DispId(6)]
        bool PreviewEnable { get; [param: In] set; }
        [DispId(7)]
        string AudioPreviewChannels { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        int RefreshPreview();
        /// <summary>
        /// The four edge coordinates are passed in the order left, top, right, bottom.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetPreviewRect([In] int lLeft, [In] int lTop, [In] int lRight, [In] int lBottom);
        /// <summary>
        /// Width and height are unsigned, and the deinterlace mode is sent as a BSTR.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CreateSnapShot([In, MarshalAs(UnmanagedType.BStr)] string strFilePath, [In] uint ulWidth, [In] uint ulHeight, [In, MarshalAs(UnmanagedType.BStr)] string strDeInterlaceMode);
        /// <summary>
        /// These four calls repeat the signatures of IMIEncoderTimedOperations, but as separate
        /// slots on this interface. A call uses whichever interface the object was cast to.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        int StartAt([In, MarshalAs(UnmanagedType.I4)] _MIEncoderTimeSourcesFlags TimeSource, [In, MarshalAs(UnmanagedType.Interface)] _MITime TimeCode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        int StopAt([In, MarshalAs(UnmanagedType.I4)] _MIEncoderTimeSourcesFlags TimeSource, [In, MarshalAs(UnmanagedType.Interface)] _MITime TimeCode);
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int SplitAt([In, MarshalAs(UnmanagedType.I4)] _MIEncoderTimeSourcesFlags TimeSource, [In, MarshalAs(UnmanagedType.Interface)] _MITime TimeCode);
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int PauseAt([In, MarshalAs(UnmanagedType.I4)] _MIEncoderTimeSourcesFlags TimeSource, [In, MarshalAs(UnmanagedType.Interface)] _MITime TimeCode);
        /// <summary>
        /// pImage comes back as a VARIANT, and its managed type depends on what the native side
        /// writes.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetThumbnail([In] uint ulWidth, [In] uint ulHeight, [In, MarshalAs(UnmanagedType.BStr)] string Format, [MarshalAs(UnmanagedType.Struct)] out object pImage);
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Prepare([MarshalAs(UnmanagedType.VariantBool), In] bool vbPrepare);
        /// <summary>
        /// SetProperty and GetProperty both copy the _MIParameter struct in and back out, so the
        /// caller's variable reflects any native changes.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int SetProperty([In, Out] ref _MIParameter pParam);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(19)]
        int GetProperty([In, Out] ref _MIParameter pParam);
        /// <summary>
        /// Both outputs are unsigned 32-bit values written by the native side.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetVideoBufferStatus(out uint ulpPercentage, out uint ulpDropped);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(21)]
        void InitializeRtpRtmpStream([In, MarshalAs(UnmanagedType.BStr)] string PresetFile);
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void EnableRtpRtmpStream([In, MarshalAs(UnmanagedType.VariantBool)] bool Enable);
        /// <summary>
        /// [In] on a by-ref struct tells the marshaler not to copy the struct back after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(23)]
        void InitializeWebRTCStream([In] ref _WebRTCSettings Settings);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(24)]
        void EnableWebRTCStream([In, MarshalAs(UnmanagedType.VariantBool)] bool Enable);
    }
    [Guid("4B0AF7DB-8552-474D-BD47-4FA75161F45A")]
    [ComImport]
    [TypeLibType((short)0x10c0)]
    public interface IMISourceSeek
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void SetPosition([In] int lTotalFrames);
        /// <summary>
        /// lpTotalFrames is copied both ways, so the caller's initial value is sent and then
        /// replaced by the native side's result.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPosition([In, Out] ref int lpTotalFrames);
        /// <summary>
        /// ppDevice is an IUnknown VARIANT-free reference passed both ways. Whatever object the
        /// native side writes replaces the caller's variable.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetSourceDevice([MarshalAs(UnmanagedType.IUnknown), In, Out] ref object ppDevice);
    }
}
