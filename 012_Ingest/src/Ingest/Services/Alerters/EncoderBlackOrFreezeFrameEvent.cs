using IngestCoreLib;

namespace Engine.Events
{
    /// <summary>
    /// Published by an encoder when its analyser reports a black or frozen picture; EventData is
    /// the analyser's JSON text.
    /// </summary>
    public class EncoderBlackOrFreezeFrameEvent : EventBase
    {
        public IMIEncoder RecorderEncoder { get; set; }
        public string EncoderName { get; set; }
        public string EncoderID { get; set; }
        public string EventData { get; set; }

        public EncoderBlackOrFreezeFrameEvent()
        {
            base.EventType = ObmenoEventType.Warning;
        }
    }
}
