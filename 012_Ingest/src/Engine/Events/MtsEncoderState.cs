namespace Engine.Events
{
    /// <summary>
    /// <see cref="MtsEncoderState"/>
    /// </summary>
    public enum MtsEncoderState
    {
        /// <summary>
        ///  The encoder in a stopped state.
        /// </summary>
        Stopped,
        /// <summary>
        /// The encoder in a paused state.
        /// </summary>
        Paused,
        /// <summary>
        /// The encoder in a running state.
        /// </summary>
        Running,
    }
}
