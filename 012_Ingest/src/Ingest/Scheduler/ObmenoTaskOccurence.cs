using System;

namespace Ingest.Scheduler
{
    /// <summary>
    /// Stores the start time and the end time of a scheduled task occurrence.
    /// </summary>
    public struct ObmenoTaskOccurence
    {
        /// <summary>
        /// Public mutable fields on a struct, so copies are independent and changing a copy leaves
        /// the original unchanged.
        /// </summary>
        public DateTime StartTime;
        public DateTime EndTime;

        public ObmenoTaskOccurence(DateTime start, DateTime end)
        {
            this.StartTime = start;
            this.EndTime = end;
        }
    }
}
