namespace Engine.Localization
{
    /// <summary>
    /// Fixed texts that settings store as values.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// The deck port of new batch settings: no port chosen yet (SerialPortFactory opens none).
        /// </summary>
        public const string COMAnyAvailable = "Any available";
    }
}
