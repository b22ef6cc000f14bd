using System;

namespace Engine.Events
{
    /// <summary>
    /// Raised per encoder state change. Nothing here sets EventType, so it keeps whatever EventBase
    /// gives it.
    /// </summary>
    public class EncoderStateEvent : EventBase
    {
        #region Properties

        /// <summary>
        /// <para>Object that generated this event. For example, a ElnenorBw object caused the MtsEncoderState event.</para>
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
        /// New state after the change. See MtsEncoderState enumerator for possible values.
        /// </summary>
        public MtsEncoderState State { get; set; }

        #endregion
    }
}
