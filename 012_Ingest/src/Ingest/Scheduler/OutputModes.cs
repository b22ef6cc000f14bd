using System;
using Engine;
using System.Windows.Forms;
using Engine.Settings;

namespace Ingest.Scheduler
{
    /// <summary>
    /// Bit flags so several days combine into one value; for example Monday | Friday is 0x11.
    /// </summary>
    [Flags]
    public enum TaskDays
    {
        None = 0,
        Monday = 0x1,
        Tuesday = 0x2,
        Wednesday = 0x4,
        Thursday = 0x8,
        Friday = 0x10,
        Saturday = 0x20,
        Sunday = 0x40,
        /// <summary>
        /// All is the OR of the seven day bits, which is 0x7F; None (0) selects no day.
        /// </summary>
        All = Monday | Tuesday | Wednesday | Thursday | Friday | Saturday | Sunday,
    }

    /// <summary>
    /// Describes what kind of operation will be performed in schedule item
    /// </summary>
    public enum SchedulerEventActionType
    {
        Start,
        Stop,
        Split
    }

    /// <summary>
    /// Describes if operation is late or not due to timecode problems
    /// </summary>
    public enum SchedulerEventTimingType
    {
        OnTime,
        Late
    }

    /// <summary>
    /// Length is pinned to 0, so a default-initialised value reads as Length.
    /// </summary>
    public enum RecordTimeOptionTypes
    {
        Length = 0,
        Interval,
    }

    /// <summary>
    /// Count is pinned to 0, so a default-initialised value reads as Count.
    /// </summary>
    public enum RecordEndOptionTypes
    {
        Count = 0,
        Date,
    }

    /// <summary>
    /// NotSet comes first, so a default-initialised value reads as NotSet rather than Once.
    /// </summary>
    public enum TaskRepetitionType
    {
        NotSet,
        Once,
        Periodic
    }

}
