/*
 * Represents one calendar day on the timeline, from midnight to 23:59:59, with a fixed duration of
 * one day in seconds; without text it shows the long date.
 */
using System;

namespace Engine.Controls.Timeline
{
    internal class ObmenoDayPart : ObmenoTimelinePart
    {
        public ObmenoDayPart(int year, int month, int day, string text)
        {
            this.StartTime = new DateTime(year, month, day);
            this.EndTime = new DateTime(year, month, day, 23, 59, 59);
            this.Duration = ObmenoTimelinePart.DurationPerDay;
            this.Text = text;
        }

        public ObmenoDayPart(int year, int month, int day)
            : this(year, month, day, null)
        {
            this.Text = this.StartTime.ToLongDateString();
        }
    }
}
