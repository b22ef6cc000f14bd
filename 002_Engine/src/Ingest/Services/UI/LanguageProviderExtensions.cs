namespace Engine.Utility.Language
{
    /// <summary>
    /// GetStatement by the hidden-string ids of the group and the key, as the folder watcher's
    /// settings tabs call it.
    /// </summary>
    public static class LanguageProviderExtensions
    {
        public static string GetStatement(this IObmenoLanguageProvider lang, int grp, int key)
        {
            return lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(grp), Resources2.CryptoHelper.DecryptPayloadText(key));
        }
    }
}
