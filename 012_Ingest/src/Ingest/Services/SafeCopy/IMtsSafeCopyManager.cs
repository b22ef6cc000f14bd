/*
 * Safe-copy contract: a runnable manager takes settings, accepts files per ingest profile, maps
 * temporary file paths to their real targets and checks old operations. It reports data chunks and
 * finished files through events, and enums give worker states and copy results.
 */
using Engine;
using Engine.Encoding;


namespace Ingest.Services.SafeCopy
{
	/// <summary>
	/// The internal worker delegate below has the same data, length and offset shape, with the
	/// worker in place of the source and target names.
	/// </summary>
	public delegate void SafeCopyDataTransferEventHandler(string sourceFile, string targetFile, byte[] data, int dataLength, long fileOffset);
	public delegate void SafeCopyFileCompletedEventHandler(string sourceFile, string targetFile);
	internal delegate void SafeCopyWorkerDataTransferredEventHandler(ObmenoSafeCopyWorker worker, byte[] data, int dataLength, long fileOffset);

	internal enum MtsSafeCopyWorkerState
	{
		Idle = 0, Running = 1, Stopped = 2, Completed = 3, Ready = 4, Disposed = 5,
	}

	internal enum MtsSafeCopyResult
	{
		None = 0, Succeeded = 1, SourceFileNotFound = 2, Stopped = 3, Cancelled = 4,
		ErrorOccured = 5, Postponed = 6
	}

	public interface IMtsSafeCopyManager : IRunnableService
    {
        event SafeCopyDataTransferEventHandler DataTransferred;
        event SafeCopyFileCompletedEventHandler FileCompleted;

        void UpdateSettings(ObmenoSafeCopyGeneralSettings sett);
        void CheckOldOperations();
        string AddFile(IIngestProfile prof, string filePath);
        string GetRealTargetForTemFile(string tempFilePath);
    }
}
