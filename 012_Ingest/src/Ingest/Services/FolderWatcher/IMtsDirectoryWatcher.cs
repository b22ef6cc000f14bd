/*
 * Declares the folder-watcher contract: delegates for found files and file-item progress, enums
 * for text matching, watcher state and source-file handling, a directory watcher that starts,
 * stops and raises change, create and file-found events, and a per-file filter.
 */
using Engine;
using System;
using System.IO;

namespace Ingest.Services.FolderWatcher
{
	internal delegate void MtsFileFoundHandler(IMtsDirectoryWatcher wtc, string filePath);
	delegate void MtsFileProviderFileEvent(ObmenoFileProvider sender, string filePath);
	public delegate void MtsFileItemEventHandler(ObmenoFileItem item);
	public delegate void MtsFileItemProgressEventHandler(ObmenoFileItem item, int val);

	public enum MtsTextSearchType
	{
		Contains = 0,
		StartsWith = 1,
		EndsWith = 2,
	}


	public enum MI2FolderWatcherState
	{
		Stopped = 0,
		Running = 1,
		Disabled = 2
	}

	/// <summary>
	/// The values MtsFolderWatcherSettings.WatcherGeneralSettings.DirWatcherType holds: 0 is the
	/// file-system watcher, 1 the polling one.
	/// </summary>
	public enum WatcherDirectoryType
	{
		Automatic = 0,
		Manual = 1
	}

	public enum MI2SourceFileAction
	{
		Nothing = 0,
		Delete = 1,
		Move = 2,
		Copy = 3
	}

	internal interface IMtsDirectoryWatcher : IDisposable
	{
		event FileSystemEventHandler Changed;
		event FileSystemEventHandler Created;
		event MtsFileFoundHandler FileFound;

		string DirectoryPath { get; set; }
		bool IncludeSubDirectories { get; set; }
		bool ScanExistingFilesOnStart { get; set; }

		/// <summary>
		/// Returns a bool, so a caller can learn whether watching began.
		/// </summary>
		bool Start();
		void Stop();
	}

	internal interface IMtsFileFilter
	{
		bool CheckFile(string filePath);
	}
}
