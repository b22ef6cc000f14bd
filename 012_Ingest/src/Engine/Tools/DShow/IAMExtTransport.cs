/*
 * Declares DirectShow's IAMExtTransport COM interface, the transport control of an external deck:
 * media state, local control, status queries, basic, video and audio parameters, transport mode
 * and rate, chase, bump, anti-clog and edit setup. Because it is an IUnknown-based ComImport
 * interface, calls are dispatched by vtable slot, so the methods must stay in this exact order;
 * reordering, inserting or removing one makes every later call hit the wrong native method.
 * MethodImplOptions.PreserveSig keeps the native HRESULT as the int result instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Engine.Tools.DShow
{
    [ComImport,
     Guid("A03CD5F0-3045-11cf-8C44-00AA006B6814"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMExtTransport
    {
        /// <summary>
        /// Depending on the capability, the answer arrives in the int or in the double; rate
        /// capabilities, for example, are scaled integers.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetCapability([In] ExtTransportCaps Capability,
                                          out int pValue,
                                          out double pdblValue);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int put_MediaState([In] ExtTransportMediaStates State);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int get_MediaState(out ExtTransportMediaStates pState);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int put_LocalControl([In] int State);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int get_LocalControl(out int pState);

        /// <summary>
        /// The int is interpreted per StatusItem; when StatusItem is Mode it holds an
        /// ExtTransportModes value and can be cast back to that enum.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetStatus([In] ExtTransportStatus StatusItem,
                                    out int pValue);

        /// <summary>
        /// ppszData is passed as a raw pointer-sized value and is not marshaled as a string, so any
        /// text the device writes must be read through that pointer by the caller.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetTransportBasicParameters([In] ExtTransportParameters Param,
                                          out int pValue,
              [In, Out, MarshalAs(UnmanagedType.SysUInt)]
                                          IntPtr ppszData);

        /// <summary>
        /// pszData is marshaled as a null-terminated UTF-16 string; Value carries the numeric part
        /// of the parameter.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetTransportBasicParameters([In] ExtTransportParameters Param,
                                          [In] int Value,
              [In, MarshalAs(UnmanagedType.LPWStr)] 
                string pszData);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetTransportVideoParameters([In] ExtTransportParameters Param,
                                          out int pValue);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetTransportVideoParameters([In] ExtTransportParameters Param,
                                          [In] int Value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetTransportAudioParameters([In] ExtTransportParameters Param,
                                          out int pValue);

        /// <summary>
        /// Value is a flags enum, so tracks combine with bitwise OR, e.g. Audio1 | Audio2 gives 0x3
        /// to select the first two tracks.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetTransportAudioParameters([In] ExtTransportParameters Param,
                                          [In] ExtTransportAudio Value);

        /// <summary>
        /// The mode enum is marshaled as a plain 4-byte integer, matching the native long argument.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int put_Mode(
                               [In,
             MarshalAs(UnmanagedType.I4)] ExtTransportModes Mode);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int get_Mode([MarshalAs(UnmanagedType.I4)] out ExtTransportModes pMode);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int put_Rate([In] double dblRate);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int get_Rate(out double pdblRate);

        /// <summary>
        /// phEvent comes back as a raw handle; it is not wrapped, so its lifetime is the caller's
        /// to manage.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetChase(out int pEnabled,
                                          out int pOffset,
                                          out IntPtr phEvent);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetChase([In] int Enable,
                                          [In] int Offset,
                                          [In] IntPtr hEvent);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetBump(out int pSpeed,
                                          out int pDuration);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetBump([In] int Speed,
                                          [In] int Duration);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int get_AntiClogControl(out int pEnabled);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int put_AntiClogControl([In] int Enable);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetEditPropertySet([In] int EditID,
                                             out ExtTransportEdit pState);

        /// <summary>
        /// pEditID is passed by reference in both directions, so the value after the call can
        /// differ from the one passed in; use the returned ID in later GetEditProperty and
        /// SetEditProperty calls.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetEditPropertySet(
              [In, Out] ref int pEditID,
                                             [In] ExtTransportEdit State);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetEditProperty([In] int EditID,
                                          [In] ExtTransportEdit Param,
                                          out int pValue);

        /// <summary>
        /// EditID selects the edit, Param names the edit property and Value is its new setting as
        /// an integer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetEditProperty([In] int EditID,
                                          [In] ExtTransportEdit Param,
                                          [In] int Value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int get_EditStart(out int pValue);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int put_EditStart([In] int Value);
    }
}
