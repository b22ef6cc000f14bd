/*
 * Adds a weekday test to the scheduler's TaskDays flags, so a schedule can be checked against a
 * DayOfWeek value.
 */
using System;

namespace Ingest.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// All and None are settled before any bit test. Otherwise the flag for the given weekday
        /// must be set: Monday|Friday tested with Friday gives true, and tested with Sunday gives
        /// false.
        /// </summary>
        public static bool IsDaySet(this Scheduler.TaskDays taskDay, DayOfWeek dayOfWeek)
        {
            if (taskDay == Scheduler.TaskDays.All)
                return true;
            if (taskDay == Scheduler.TaskDays.None)
                return false;

            if (dayOfWeek == DayOfWeek.Monday)
                return (taskDay & Scheduler.TaskDays.Monday) == Scheduler.TaskDays.Monday;
            if (dayOfWeek == DayOfWeek.Tuesday)
                return (taskDay & Scheduler.TaskDays.Tuesday) == Scheduler.TaskDays.Tuesday;
            if (dayOfWeek == DayOfWeek.Wednesday)
                return (taskDay & Scheduler.TaskDays.Wednesday) == Scheduler.TaskDays.Wednesday;
            if (dayOfWeek == DayOfWeek.Thursday)
                return (taskDay & Scheduler.TaskDays.Thursday) == Scheduler.TaskDays.Thursday;
            if (dayOfWeek == DayOfWeek.Friday)
                return (taskDay & Scheduler.TaskDays.Friday) == Scheduler.TaskDays.Friday;
            if (dayOfWeek == DayOfWeek.Saturday)
                return (taskDay & Scheduler.TaskDays.Saturday) == Scheduler.TaskDays.Saturday;
            if (dayOfWeek == DayOfWeek.Sunday)
                return (taskDay & Scheduler.TaskDays.Sunday) == Scheduler.TaskDays.Sunday;

            // Reached only for a DayOfWeek value outside Sunday to Saturday, such as an
            // out-of-range cast.
            return false;
         }
    }
}
