/*
 * Managed mirrors of the native timecode structures exchanged with the timecode generator and
 * reader interfaces.
 */
using System.Runtime.InteropServices;

namespace Engine.Tools.DShow
{
    /// <summary>
    /// Pack = 1 removes padding, giving 2 + 2 + 4 = 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _TimeCode
    {
        public short wFrameRate;
        public short wFrameFract;
        public int dwFrames;
    }

    public struct TimeCodeSample
    {
        public long qwTick;
        public _TimeCode timecode;
        public int dwUser;
        public int dwFlags;
    }
}
