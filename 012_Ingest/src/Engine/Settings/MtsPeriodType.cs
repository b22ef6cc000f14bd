namespace Engine.Settings
{
    /// <summary>
    /// <see cref="MtsPeriodType"/>
    /// </summary>
    public enum MtsPeriodType
    {
        /// <summary>
        /// None.
        /// </summary>
        None,
        /// <summary>
        /// Hourly.
        /// </summary>
        Hourly,
        /// <summary>
        /// Daily.
        /// </summary>
        Daily,
        /// <summary>
        /// Weekly.
        /// </summary>
        Weekly,
        /// <summary>
        /// Monthly.
        /// </summary>
        Monthly,
        /// <summary>
        /// Yearly.
        /// </summary>
        Yearly,
        /// <summary>
        /// None or one of the above.
        /// </summary>
        Custom
    }

    #region MI2EncoderSettings and sub settings

    #region MI2EncoderRecordingMode
    /// <summary>
    /// Explicit values keep stored settings stable if members are reordered.
    /// </summary>
    public enum MI2EncoderRecordingMode
    {
        Quick = 0,
        Scheduler = 1,
        BatchCapture = 2,
        MotionDetection = 3,
    }
    #endregion

    #endregion

}
