/*
 * Tells handlers which kind of change a batch record item reported, so they can separate timecode,
 * file, name and status changes.
 */
using System;

namespace Ingest.Batch.BatchRecord
{
    public class RecordItemChangedEventArgs:EventArgs
    {
        public enum EventTypes
        {
            InChanged,
            OutChanged,
            NameChanged,
            FilenameChanged,
            StatusChanged,
            StatusTextChanged
        }

        public EventTypes EventType;

        public RecordItemChangedEventArgs(EventTypes _eventType)
        {
            EventType = _eventType;
        }
    }
}
