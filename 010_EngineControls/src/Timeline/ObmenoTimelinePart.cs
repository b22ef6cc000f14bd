/*
 * Base data for every timeline element: start and end times, a duration in seconds, and pixel
 * positions in unscrolled timeline coordinates that the control computes. Width is derived from
 * those positions.
 */
using System;
using System.Drawing;

namespace Engine.Controls.Timeline
{
    public class ObmenoTimelinePart
    {
        public DateTime StartTime;
        public DateTime EndTime;
        internal int Duration;
        internal int StartPos;
        internal int EndPos;
        internal ObmenoTimeLineBand Band;
        public Color BackColor;
        public string Text;
        public string Details;

        #region Constants
        internal const int DurationPerMinute = 60;
        internal const int DurationPerHour = 3600;
        internal const int DurationPerDay = 24 * 3600;
        #endregion Constants

        internal int Width
        {
            get { return EndPos - StartPos; }
        }
    }
}
