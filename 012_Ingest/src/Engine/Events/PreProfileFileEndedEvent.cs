using Engine.Encoding;
using Ingest.Encoding.Formats;

namespace Engine.Events
{
    /// <summary>
    /// Carries no FileRecord, unlike PostProfileFileEndedEvent. Values are fixed at construction.
    /// </summary>
    public class PreProfileFileEndedEvent: EventBase
    {
        #region Properties

        /// <summary>
        /// IngestProfile object that generated this event.
        /// </summary>
        public IIngestProfile Profile { get; private set; }

        /// <summary>
        /// Information gathered by the format component. May be null if format does not provide information for 
        /// the recording.
        /// </summary>
        public RecordOutputFilesInfo OutputInfo { get; private set; }
        #endregion

        /// <summary>
        /// outputInfo may be null when the format reports nothing.
        /// </summary>
        public PreProfileFileEndedEvent(IIngestProfile profile, RecordOutputFilesInfo outputInfo)
        {
            base.EventType = ObmenoEventType.Info;
            this.Profile = profile;
            this.OutputInfo = outputInfo;
        }
    }
}
