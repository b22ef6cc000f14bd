namespace Ingest.Services.Transfer
{
    /// <summary>
    /// Values of a file record's OutputFormat, as IngestProfile writes them when it adds the record.
    /// </summary>
    internal static class FileFormats
    {
        public const string P2 = "XDCAM";
        public const string DNxHD = "AVID";
    }
}
