namespace Engine.Factory
{
    /// <summary>
    /// Process-wide accessors. Language.GetStatement(id) is the hidden-strings lookup under the
    /// name the folder watcher uses.
    /// </summary>
    public static class Static
    {
        public static class Language
        {
            public static string GetStatement(int id)
            {
                return Resources2.CryptoHelper.DecryptPayloadText(id);
            }
        }
    }
}
