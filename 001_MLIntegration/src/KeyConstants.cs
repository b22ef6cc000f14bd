namespace Engine
{
    /// <summary>
    /// Keys of the fields the program fills itself.
    /// </summary>
    public static class KeyConstants
    {
        /// <summary>
        /// GUID of the field that holds the recording machine's name.
        /// </summary>
        public const string FIELDID_MACHINENAME = "ML_MACHINENAME";
    }
}
