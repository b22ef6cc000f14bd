namespace Ingest.Services.Transfer
{
    /// <summary>
    /// Describes the way of what should be run before trandsfer time
    /// </summary>
    public enum TransferTimeTypes
    {
        /// <summary>
        /// BetweenThePreferredTransferTimes is pinned to 0, so a default value reads as this mode.
        /// </summary>
        BetweenThePreferredTransferTimes = 0,
        AfterXMinutesAfterCreation = 1,
    }

    public enum TransferReportTypes
    {
        TransferingStarted = 0,
        TransferingFinished = 1,
        TransferingError = 2,
        TransferingWarning = 3,
        /// <summary>
        /// Error is a separate value from TransferingError.
        /// </summary>
        Error = 4,
    }

}
