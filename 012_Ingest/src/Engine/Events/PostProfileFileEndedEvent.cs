using Engine.Encoding;
using Elnenor.Ingest.Db;
using Ingest.Encoding.Formats;

namespace Engine.Events
{
    /// <summary>
    /// Private setters: the profile, record and output info are fixed when the event is built.
    /// </summary>
    public class PostProfileFileEndedEvent: EventBase
    {
        #region Properties

        /// <summary>
        /// IngestProfile object that generated this event.
        /// </summary>
        public IIngestProfile Profile { get; private set; }

        /// <summary>
        /// Database object of record created for this recording.
        /// </summary>
        public FileRecord RecordItem { get; private set; }
        /// <summary>
        /// Information gathered by the format component. May be null if format does not provide information for 
        /// the recording.
        /// </summary>
        public RecordOutputFilesInfo OutputInfo { get; private set; }
        #endregion

        /// <summary>
        /// outputInfo may be null and is stored as given. Profile and recItem are not checked
        /// either.
        /// </summary>
        public PostProfileFileEndedEvent(IIngestProfile profile, FileRecord recItem, RecordOutputFilesInfo outputInfo)
        {
            base.EventType = ObmenoEventType.Info;
            this.Profile = profile;
            this.RecordItem = recItem;
            this.OutputInfo = outputInfo;
        }
    }
}
