using System;

namespace Engine.Events
{
    /// <summary>
    /// A black or freeze frame detected on an encoder's input; the e-mail alerter sends it.
    /// </summary>
    public class EncoderBlackOrFreezeFrameEvent : EventBase
    {
        /// <summary>
        /// The engine plug-in of the encoder.
        /// </summary>
        public Object RecorderEncoder { get; set; } = null;

        public String EncoderName { get; set; } = null;

        public String EncoderID { get; set; } = null;

        /// <summary>
        /// The detection as the engine reports it (JSON).
        /// </summary>
        public String EventData { get; set; } = null;
    }
}
