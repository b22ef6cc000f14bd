/*
 * A caller-supplied interval for the item band; Duration is its span in seconds, truncated, and
 * parts sharing a RelatedObject can form one periodic group.
 */
using System;

namespace Engine.Controls.Timeline
{
    public class ObmenoIntervalPart : ObmenoTimelinePart
    {
        public bool IsPeriodic;
        public object RelatedObject;

        public ObmenoIntervalPart(DateTime start, DateTime end, bool isPeriodic, object relObj)
        {
            this.IsPeriodic = isPeriodic;
            this.RelatedObject = relObj;
            this.StartTime = start;
            this.EndTime = end;
            this.Duration = (int)((this.EndTime - this.StartTime).TotalMinutes * 60);
        }
    }
}
