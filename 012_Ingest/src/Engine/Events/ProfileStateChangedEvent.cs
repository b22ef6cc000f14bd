using Engine.Encoding;
using Engine.IngestService;
using Engine.Security;

namespace Engine.Events
{
    public class ProfileStateChangedEvent: EventBase
    {
        #region Properties

        public IIngestProfile Profile { get; private set; }

        public ObmenoEncoderState State { get; private set; }

        #endregion

        public ProfileStateChangedEvent(IIngestProfile profile, ObmenoEncoderState newState)
        {
            base.EventType = ObmenoEventType.Info;
            this.Profile = profile;
            this.State = newState;
        }
    }
}
