using Engine.Events;

namespace Elnenor.Ingest.Db
{
    /// <summary>
    /// MainFileRecordAdded for EventBase
    /// </summary>
    public class MainFileRecordAdded : EventBase
    {
        /// <summary>
        /// MainFileRecordAdded
        /// </summary>
        public MainFileRecordAdded(FileRecord rec)
        {
            // The record is handed on as given, so subscribers see the same instance and its later
            // changes.
            this.RecordItem = rec;
        }
        
        /// <summary>
        /// RecordItem
        /// </summary>
        public FileRecord RecordItem { get; private set; }
    }
}
