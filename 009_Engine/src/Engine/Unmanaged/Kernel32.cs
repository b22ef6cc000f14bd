/*
 * Declares Win32 interop types and the SetThreadExecutionState import from kernel32.dll.
 * EXECUTION_STATE values are flags and combine with bitwise OR. The function returns the previous
 * state or zero on failure, and because SetLastError is set, the error code is available from
 * Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;

namespace Engine.Unmanaged
{
    public enum BOOL : int
    {
        FALSE = 0,
        TRUE = 1,
    }

    internal struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }

    [Flags]
    public enum EXECUTION_STATE : uint
    {
        ES_AWAYMODE_REQUIRED = 0x00000040,
        ES_CONTINUOUS = 0x80000000,
        ES_DISPLAY_REQUIRED = 0x00000002,
        ES_SYSTEM_REQUIRED = 0x00000001,
    }

    public static class Kernel32
    {
        [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint SetThreadExecutionState(EXECUTION_STATE esFlags);
    }
}
