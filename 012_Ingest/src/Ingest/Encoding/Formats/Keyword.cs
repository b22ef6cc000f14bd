namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// Tag names the format helpers write into a profile's tags.
    /// </summary>
    public static class Keyword
    {
        public const string PLUGIN = "PLUGIN";
        public const string EXT = "FileExt";
        public const string WIDTH = "WIDTH";
        public const string HEIGHT = "HEIGHT";
        public const string GENERIC = "GENERIC";
    }
}
