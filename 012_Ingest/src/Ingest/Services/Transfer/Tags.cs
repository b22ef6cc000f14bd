namespace Ingest.Services.Transfer
{
    /// <summary>
    /// Module names the transfer service writes to the report log as the source of its lines.
    /// </summary>
    internal static class Tags
    {
        public const string MODULE_TRANSFER = "Transfer";
    }
}
