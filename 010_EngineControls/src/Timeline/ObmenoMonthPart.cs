/*
 * Groups one month's consecutive day parts; Prepare must run after every day is added, since it
 * takes the end time from the last day and the duration as days times one day.
 */
using System;
using System.Collections.Generic;

namespace Engine.Controls.Timeline
{
    internal class ObmenoMonthPart : ObmenoTimelinePart
    {
        public List<ObmenoDayPart> Days;

        public ObmenoMonthPart(int year, int month, int startDay, string text)
        {
            this.StartTime = new DateTime(year, month, startDay);
            this.Days = new List<ObmenoDayPart>();
            this.Text = text;
        }

        public void Prepare()
        {
            this.EndTime = this.Days[this.Days.Count - 1].EndTime;
            this.Duration = ObmenoMonthPart.DurationPerDay * this.Days.Count;
        }
    }
}
