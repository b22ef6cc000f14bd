using System;
using Engine.Encoding;
using Engine.Events;

namespace Ingest.Scheduler
{
    /// <summary>
    /// Published when a scheduled start or split fails; EventTime is the time the task was due.
    /// </summary>
    public class SchedulerTaskFailedEvent : EventBase
    {
        public SchedulerTaskFailedEvent(DateTime triggeredTime)
        {
            EventTime = triggeredTime;
            EventType = ObmenoEventType.Error;
        }

        public IIngestEncoder Encoder { get; set; }

        public string TaskName { get; set; }

        public string Message { get; set; }
    }
}
