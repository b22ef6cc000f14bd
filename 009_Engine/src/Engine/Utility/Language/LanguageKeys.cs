namespace Engine.Utility.Language
{
    /// <summary>
    /// Language packs the texts are grouped in.
    /// </summary>
    public static class MtsLanguageLayer
    {
        public const string APPLICATION = "APPLICATION";
    }

    /// <summary>
    /// Keys of texts in the language packs.
    /// </summary>
    public static class MtsLcId
    {
        public const string LBL_SHOW_REMINDER_MESSAGE = "LBL_SHOW_REMINDER_MESSAGE";
    }
}
