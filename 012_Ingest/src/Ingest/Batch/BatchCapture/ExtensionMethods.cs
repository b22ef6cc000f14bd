/*
 * Converts a TimeCode into the _MITime structure from IngestCoreLib. It copies the hours, minutes,
 * seconds and frames and sets a rational frame rate.
 */
using Engine.Utility;
using System.Runtime.CompilerServices;
using IngestCoreLib;

namespace Ingest.Batch.BatchCapture
{
    internal static class ExtensionMethods
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static _MITime ConvertToMI2Time(this TimeCode tc, double FPS)
        {
            _MITime t = new _MITime();
            t.Hours = tc.Hour;
            t.Minutes = tc.Minute;
            t.Seconds = tc.Second;
            t.Frames = tc.Frame;

            // FPS is matched exactly. 25 gives 25000/1000, 29.97 or 30 gives 30000/1001 (about
            // 29.97), and 23.98 or 24 gives 24000/1001. Any other value leaves the rate fields as
            // new _MITime() set them.
            if (FPS == 25)
            {
                t.FrameRateNum = 25000;
                t.FrameRateDen = 1000;
            }
            else if (FPS == 29.97 || FPS == 30)
            {
                t.FrameRateNum = 30000;
                t.FrameRateDen = 1001;
            }
            else if (FPS == 23.98 || FPS == 24)
            {
                t.FrameRateNum = 24000;
                t.FrameRateDen = 1001;
            }

            return t;
        }
    }
}
