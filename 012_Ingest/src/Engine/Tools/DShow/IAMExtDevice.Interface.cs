/*
 * Declares DirectShow's external-device COM interface so managed code can query a deck's
 * capabilities, ID and version, and get or set its power mode and control port. Every method keeps
 * PreserveSig, so failures come back as HRESULT ints rather than exceptions and each return must
 * be checked.
 */
using System;
using System.Runtime.InteropServices;

namespace Engine.Tools.DShow
{
    [ComImport,
    Guid("B5730A90-1A2C-11cf-8C23-00AA006B6814"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMExtDevice
    {
        [PreserveSig]
        int GetCapability(
                              [In] ExtDeviceCaps Capability,
                                  out ExtDeviceCaps pValue,
                                  out double pdblValue);

        [PreserveSig]
        int get_ExternalDeviceID(
            [Out, MarshalAs(UnmanagedType.LPWStr)] out string ppszData);

        [PreserveSig]
        int get_ExternalDeviceVersion(
            [Out, MarshalAs(UnmanagedType.LPWStr)] out string ppszData);

        [PreserveSig]
        int put_DevicePower([In] ExtDeviceCaps PowerMode);

        [PreserveSig]
        int get_DevicePower(out ExtDeviceCaps pPowerMode);

        [PreserveSig]
        int Calibrate([In] IntPtr hEvent,
                          [In] ExtTransportEdit Mode,
                          out int pStatus);

        [PreserveSig]
        int put_DevicePort([In] ExtDevicePort DevicePort);

        [PreserveSig]
        int get_DevicePort(out ExtDevicePort pDevicePort);
    }
}
