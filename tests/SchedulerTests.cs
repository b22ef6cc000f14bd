/*
 * Checks the capture schedule. One group of tests covers a repeating item: how its stop time is
 * worked out, how Update moves its next start and stop as time passes, and how its enabled days
 * filter its runs. Another group covers overlap checks in CaptureScheduler, drawing an item on the
 * scheduler's timeline control, and a real timed run in which the scheduler fires a start and a
 * stop event. Fixtures count from the Monday constant. The scheduler's encoder, language and
 * report dependencies are stubs that answer by method name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Engine;
using Engine.Controls.Timeline;
using Engine.Encoding;
using Engine.Utility.Language;
using Ingest.Extensions;
using Ingest.Scheduler;
using Ingest.Services;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    public class SchedulerTests
    {
        // 7 January 2030 is a Monday.
        static readonly DateTime Monday = new DateTime(2030, 1, 7, 10, 0, 0);

        /// <summary>
        /// Builds a recording one hour long, repeated once a day count times. Its stop comes from
        /// CalculateEndTime: from Monday 10:00 with count 3 it is Wednesday 11:00, as the first
        /// test asserts.
        /// </summary>
        static ScheduleItem Daily(DateTime start, int count, TaskDays days)
        {
            TimeSpan hour = TimeSpan.FromHours(1), day = TimeSpan.FromDays(1);
            DateTime stop = ScheduleItem.CalculateEndTime(start, day, hour, count, days, RecordTimeOptionTypes.Interval);
            // The duration (hour) is passed before the repeat offset (day).
            ScheduleItem item = new ScheduleItem("daily", start, stop, hour, day, count, new EncoderParameters());
            item.RepetitionType = TaskRepetitionType.Periodic;
            item.EnabledDays = days;
            return item;
        }

        static ScheduleItem Once(string name, DateTime start, DateTime stop)
        {
            return new ScheduleItem(name, start, stop);
        }

        [Fact]
        public void ItemIsDueUntilItsStopThenRepeatsByItsOffsetUntilItsLifeEnds()
        {
            ScheduleItem item = Daily(Monday, 3, TaskDays.All);
            Assert.Equal(Monday.AddDays(2).AddHours(1), item.Stop);

            // At 10:30 Monday the first run is due: 10:00 to 11:00. At 11:30 that run has ended,
            // so Update moves on to Tuesday 10:00 to 11:00. At Wednesday 12:00 the item is past
            // its Stop of 11:00, so Update returns false and the item's life is over.
            Assert.True(item.Update(false, Monday.AddMinutes(30)));
            Assert.Equal(Monday, item.NextStart);
            Assert.Equal(Monday.AddHours(1), item.NextStop);

            Assert.True(item.Update(false, Monday.AddMinutes(90)));
            Assert.Equal(Monday.AddDays(1), item.NextStart);
            Assert.Equal(Monday.AddDays(1).AddHours(1), item.NextStop);

            Assert.False(item.Update(false, Monday.AddDays(2).AddHours(2)));
            Assert.True(item.IsLifeOver);
        }

        [Fact]
        public void ItemRunsOnlyOnItsDays()
        {
            ScheduleItem item = Daily(Monday, 3, TaskDays.Monday | TaskDays.Wednesday);

            // From Monday to the Tuesday after next, a Monday and Wednesday item runs on this
            // Monday, Wednesday, and next Monday.
            List<ObmenoTaskOccurence> runs = item.GetOccurences(Monday, Monday.AddDays(8));

            Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Wednesday, DayOfWeek.Monday }, runs.Select(r => r.StartTime.DayOfWeek).ToArray());
            // At 12:00 Monday the first run is over, and the next start skips Tuesday to
            // Wednesday.
            Assert.True(item.Update(false, Monday.AddHours(2)));
            Assert.Equal(Monday.AddDays(2), item.NextStart);
            Assert.True(TaskDays.All.IsDaySet(DayOfWeek.Sunday));
            Assert.False((TaskDays.Monday | TaskDays.Friday).IsDaySet(DayOfWeek.Sunday));
        }

        static ICaptureScheduler NewScheduler(out List<string> reports)
        {
            List<string> log = reports = new List<string>();
            // GetStatement answers with "{0}", so formatted messages carry just their argument.
            IIngestEncoder encoder = Answering.Create<IIngestEncoder>((m, a) => m == "get_Name" ? "Encoder 1" : null);
            IObmenoLanguageProvider language = Answering.Create<IObmenoLanguageProvider>((m, a) => m == "GetStatement" ? "{0}" : null);
            // The report stub logs the name of each method called on it. The lock guards the list,
            // which the last test reads after the scheduler's timer has written to it.
            IReportRepository report = Answering.Create<IReportRepository>((m, a) => { lock (log) log.Add(m); return null; });
            // Behind the licence check: the factory makes a scheduler only for a licensed product.
            return new CaptureScheduler(encoder, language, report);
        }

        [Fact]
        public void OverlappingItemsAreFoundAndTouchingOnesAreNot()
        {
            List<string> reports;
            ICaptureScheduler scheduler = NewScheduler(out reports);
            ScheduleItem morning = Once("morning", Monday, Monday.AddHours(1));
            scheduler.ItemList.Add(new KeyValuePair<ScheduleItem, string>(morning, morning.Name));

            // The morning item runs 10:00 to 11:00. A run from 10:30 to 11:30, or from 10:10 to
            // 10:20, overlaps it. A run starting at exactly 11:00 only touches it. An item with
            // the same times is no overlap when morning itself is passed as the item being edited.
            Assert.Same(morning, scheduler.CheckOverlap(Once("late", Monday.AddMinutes(30), Monday.AddMinutes(90)), null));
            Assert.Same(morning, scheduler.CheckOverlap(Once("inside", Monday.AddMinutes(10), Monday.AddMinutes(20)), null));
            Assert.Null(scheduler.CheckOverlap(Once("next", Monday.AddHours(1), Monday.AddHours(2)), null));
            Assert.Null(scheduler.CheckOverlap(Once("edited", Monday, Monday.AddHours(1)), morning));
            // A daily item from Saturday 10:30 for three days has its Monday run at 10:30 to
            // 11:30, which overlaps morning.
            Assert.Same(morning, scheduler.CheckOverlap(Daily(Monday.AddDays(-2).AddMinutes(30), 3, TaskDays.All), null));
        }

        [Fact]
        public void TimelineDrawsTheOccurrencesInItsRangeOfADailyItemThatBeganBeforeIt()
        {
            List<string> reports;
            ICaptureScheduler scheduler = NewScheduler(out reports);
            // The timeline shows today and the seven days after it; the item runs six days from three days before.
            ScheduleItem item = Daily(DateTime.Today.AddDays(-3).AddHours(10), 6, TaskDays.All);
            scheduler.ItemList.Add(new KeyValuePair<ScheduleItem, string>(item, item.Name));
            IIngestEncoder encoder = Answering.Create<IIngestEncoder>((m, a) => m == "get_Scheduler" ? scheduler : null);

            using (var control = new SyvoRix.Forms.Scheduler.CtrlTimeLine())
            {
                control.SetEncoder(encoder);
                // The timeline control sits two levels down in the control's children; Single
                // fails unless there is exactly one.
                ObmenoTimeLineControl timeLine = control.Controls.Cast<System.Windows.Forms.Control>()
                    .SelectMany(panel => panel.Controls.Cast<System.Windows.Forms.Control>()).OfType<ObmenoTimeLineControl>().Single();

                List<ObmenoIntervalPart> parts = timeLine.GetAllPartsFromObject(item);
                Assert.Equal(Enumerable.Range(0, 3).Select(d => DateTime.Today.AddDays(d).AddHours(10)).ToArray(), parts.Select(p => p.StartTime).OrderBy(t => t).ToArray());
            }
        }

        [Fact]
        public void SchedulerStartsAndStopsTheItemWhenItsTimeComes()
        {
            List<string> reports;
            ICaptureScheduler scheduler = NewScheduler(out reports);
            // The start is 300 ms ahead, so the scheduler is enabled before the item falls due.
            DateTime start = DateTime.Now.AddMilliseconds(300);
            ScheduleItem item = Once("news", start, start.AddSeconds(1));
            scheduler.ItemList.Add(new KeyValuePair<ScheduleItem, string>(item, item.Name));
            List<SchedulerEventArgs> fired = new List<SchedulerEventArgs>();
            ManualResetEvent stopped = new ManualResetEvent(false);
            scheduler.TimeIsUp += (sender, e) =>
            {
                lock (fired) fired.Add(e);
                if (e.Action == SchedulerEventActionType.Stop) stopped.Set();
            };

            scheduler.Enabled = true;
            try
            {
                Assert.True(stopped.WaitOne(5000));
            }
            finally
            {
                // Disabling in finally stops the scheduler's timer even when the wait fails.
                scheduler.Enabled = false;
            }

            // Exactly one start and then one stop must fire. The start carries the item's own
            // start time and the item's own StartParameters object. The run counts as one success
            // and writes an Information report.
            Assert.Equal(new[] { SchedulerEventActionType.Start, SchedulerEventActionType.Stop }, fired.Select(e => e.Action).ToArray());
            Assert.Equal(item.Start, fired[0].TriggeredTime);
            Assert.Same(item.StartParameters, fired[0].Params);
            Assert.Equal(1, item.SuccessCount);
            Assert.Contains("Information", reports);
        }
    }
}
