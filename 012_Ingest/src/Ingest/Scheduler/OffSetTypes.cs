using Elnenor.Common;
using Engine;
using Engine.Scheduler;
using Engine.Timeing;

namespace Ingest.Scheduler
{
    /// <summary>
    /// Indicates that schedule is for daily, weekly, custom or any other reason
    /// </summary>
    public enum OffSetTypes
    {
        Minute,
        Hourly,
        Daily,
        Weekly,
        Custom,
    }
}
