/*
 * An Info-type event that pairs an ingest profile with the MtsEncoderState it has just moved to;
 * both values are set once in the constructor.
 */
using Engine.Encoding;
using Engine.Security;

namespace Engine.Events
{
    public class ProfileStateChangedEvent: EventBase
    {
        #region Properties

        public IIngestProfile Profile { get; private set; }

        public MtsEncoderState State { get; private set; }

        #endregion

        public ProfileStateChangedEvent(IIngestProfile profile, MtsEncoderState newState)
        {
            base.EventType = ObmenoEventType.Info;
            this.Profile = profile;
            this.State = newState;
        }
    }
}
