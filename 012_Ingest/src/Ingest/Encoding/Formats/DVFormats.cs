namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// Values of the DV settings' Format, in the order the DV settings page lists them.
    /// </summary>
    public static class DVFormats
    {
        public const int DV25 = 0;
        public const int DV50 = 1;
        public const int DV100 = 2;
    }

    /// <summary>
    /// Values of the DV settings' VideoStandart: the page lists NTSC first, then PAL.
    /// </summary>
    public static class DVVideoStandarts
    {
        public const int TV = 0;
    }
}
