using Engine;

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
