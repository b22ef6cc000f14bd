using System;

namespace Engine.Events
{
    /// <summary>
    /// Same payload as EncoderDropStartedEvent plus two signal flags. No constructor sets EventType
    /// here.
    /// </summary>
    public class EncoderSignalStatusEvent : EventBase
    {
        #region Properties

        /// <summary>
        /// <para>Object that generated this event. For example, a ElnenorBw object caused the ObmenoEncoderSignalStatus event.</para>
        /// <para>This property can be tested agains the base category of the RecorderEncoder object.</para>
        /// <para>IElnenorEncoder - ElnenorCsf, ElnenorIp, ElnenorIpClient</para>
        /// <para>IBlackmagicEncoder - Blackmagic</para>
        /// </summary>
        public Object RecorderEncoder { get; set; } = null;

        /// <summary>
        /// Name of the profile recording that triggered this event.
        /// </summary>
        public String EncoderName { get; set; } = null;

        /// <summary>
        /// ID of the profile recording that triggered this event.
        /// </summary>
        public String EncoderID { get; set; } = null;

        /// <summary>
        /// Both flags default to false, so a handler cannot tell an unset flag from a reported
        /// false.
        /// </summary>
        public bool IsVideo { get; set; } = false;

        public bool IsSignalExists { get; set; } = false;

        #endregion
    }
}
