/*
 * Declares three DirectShow timecode COM interfaces: one toggles and configures on-screen timecode
 * display, one drives a timecode generator, and one reads timecode from a source. All keep
 * PreserveSig and return HRESULT ints; Param values select which mode setting is read or written.
 */
using System;
using System.Runtime.InteropServices;

namespace Engine.Tools.DShow
{
    [ComImport,
    Guid("9B496CE2-811B-11cf-8C77-00AA006B6814"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMTimecodeDisplay
    {
        [PreserveSig]
        int GetTCDisplayEnable(out int pState);

        [PreserveSig]
        int SetTCDisplayEnable([In] int State);

        [PreserveSig]
        int GetTCDisplay([In] int Param, out int pValue);

        [PreserveSig]
        int SetTCDisplay([In] int Param, [In] int Value);

    }

    [ComImport,
    Guid("9B496CE0-811B-11cf-8C77-00AA006B6814"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMTimecodeGenerator
    {
        [PreserveSig]
        int GetTCGMode([In] int Param, out int pValue);

        [PreserveSig]
        int SetTCGMode([In] int Param, [In] int Value);

        /// <summary>
        /// Sets the video line the generator uses for VITC; get_VITCLine reads it back.
        /// </summary>
        [PreserveSig]
        int put_VITCLine([In] int Line);

        [PreserveSig]
        int get_VITCLine(out int pLine);

        /// <summary>
        /// The sample is passed by value as input, so the generator sees a copy of the caller's
        /// TimeCodeSample.
        /// </summary>
        [PreserveSig]
        int SetTimecode([In] TimeCodeSample pTimecodeSample);

        [PreserveSig]
        int GetTimecode([Out] TimeCodeSample pTimecodeSample);
    }

    [ComImport,
    Guid("9B496CE1-811B-11cf-8C77-00AA006B6814"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMTimecodeReader
    {
        [PreserveSig]
        int GetTCRMode([In] int Param, out int pValue);

        [PreserveSig]
        int SetTCRMode([In] int Param, [In] int Value);

        [PreserveSig]
        int put_VITCLine([In] int Line);

        [PreserveSig]
        int get_VITCLine(out int pLine);

        /// <summary>
        /// Declared with out, so the reader's TimeCodeSample is marshaled back into the caller's
        /// variable.
        /// </summary>
        [PreserveSig]
        int GetTimecode(out TimeCodeSample pTimecodeSample);
    }
}
