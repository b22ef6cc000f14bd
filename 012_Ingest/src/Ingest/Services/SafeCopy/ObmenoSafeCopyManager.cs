/*
 * Runs a safe-copy service for ingest output: encoders write to a temporary file and workers copy
 * it to the requested destination. AddFile picks a unique temp path and final name, stores a
 * temp-file record and starts one worker per target, and an optional second copy shares the same
 * temp file. Ingest events attach the file record, mark jobs as ended and follow renames of the
 * temp file. Worker state changes drive cleanup: temp files are deleted on success, postponed jobs
 * are retried by one background thread, and finished workers are disposed and removed. Run must be
 * called before AddFile does anything, and records left over from an earlier run are requeued
 * after start.
 */
using Engine;
using Engine.Encoding;
using Engine.Events;
using Engine.Utility.Language;
using System;
using System.Collections.Generic;
using System.Linq;
using Elnenor.Ingest.Db;
using System.Text;
using System.Threading;
using System.IO;
using System.Collections.Concurrent;
using Ingest.Services.Indexer;

namespace Ingest.Services.SafeCopy
{
	public class ObmenoSafeCopyManager : IMtsSafeCopyManager, IRunnableService
	{
		#region fields

		/// <summary>
		/// Guards m_Running, m_Settings and job creation; m_Jobs, m_Workers and m_PostponedJobs are
		/// each also locked on themselves for list access.
		/// </summary>
		object m_SyncObj;
		ObmenoSafeCopyGeneralSettings m_Settings;
		/// <summary>
		/// Active jobs, searched by temp name, requested name, profile and added GUID.
		/// </summary>
		List<ObmenoSafeCopyJob> m_Jobs;
		List<ObmenoSafeCopyWorker> m_Workers;
		/// <summary>
		/// Jobs whose worker ended with a Postponed result, waiting for postponedJobThread to retry
		/// them.
		/// </summary>
		List<ObmenoSafeCopyJob> m_PostponedJobs;
		bool m_Running;

		IObmenoLanguageProvider m_Language;
		MI2Database.IReportRepository m_Reports;
		MI2Database.IFileRepository m_Files;
		IIngestManager m_IngestManager;
		Engine.Events.IEventHub m_EventHub;

		#endregion

		#region events

		/// <summary>
		/// Forwarded from every worker with the job's temp and requested file names added.
		/// </summary>
		public event SafeCopyDataTransferEventHandler DataTransferred;
		public event SafeCopyFileCompletedEventHandler FileCompleted;

		#endregion

		#region ctors

		public ObmenoSafeCopyManager(ObmenoSafeCopyGeneralSettings sett, IObmenoLanguageProvider lang, MI2Database.IReportRepository reportRep, 
			MI2Database.IFileRepository fileRep, IIngestManager mng, IEventHub evHub)
		{
			m_Language = lang;
			m_Reports = reportRep;
			m_Files = fileRep;
			m_IngestManager = mng;
			m_EventHub = evHub;

			m_SyncObj = new object();
			m_Jobs = new List<ObmenoSafeCopyJob>();
			m_PostponedJobs = new List<ObmenoSafeCopyJob>();
			m_Workers = new List<ObmenoSafeCopyWorker>();

			if (sett == null) sett = new ObmenoSafeCopyGeneralSettings(true);
			// Copies into a private instance so the caller's object can change without affecting
			// this manager; a null argument falls back to the defaults.
			sett.CopyTo(m_Settings = new ObmenoSafeCopyGeneralSettings(true));
		}

		#endregion

		#region methods

		public bool Run()
		{
			// Both handlers run on the thread pool, so they take the locks themselves.
			m_EventHub.Subscribe<PostProfileFileEndedEvent>(OnPostProfileFileEndedEvent, InvokeOption.ThreadPool);
			m_EventHub.Subscribe<ProfileFileCreatedEvent>(OnProfileFileCreatedEvent, InvokeOption.ThreadPool);

			// Leftover records are checked asynchronously so Run returns at once.
			Engine.Function del = CheckOldOperations;
			del.BeginInvoke(null, null);

			m_Running = true;
			return true;
		}

		public void Stop()
		{
			// Clearing m_Running under m_SyncObj makes every later lock holder and every polling
			// loop see the stop.
			lock (m_SyncObj)
			{
				m_Running = false;
				m_EventHub.Unsubscribe<PostProfileFileEndedEvent>(OnPostProfileFileEndedEvent);
				m_EventHub.Unsubscribe<ProfileFileCreatedEvent>(OnProfileFileCreatedEvent);

				lock (m_Workers)
				{
					for (int a = 0; a < m_Workers.Count; a++)
					{
						m_Workers[a].Stop();
					}
				}

				try 
				{
					// The loop ends only as workers leave m_Workers, which happens in removeWroker
					// when Worker_StateChanged sees the Disposed state.
					while (m_Workers.Count > 0)
						m_Workers[0].Dispose();
				}
				catch
				{
					// sonda hata olursa geç gitsin
				};
			}
		}

		public void UpdateSettings(ObmenoSafeCopyGeneralSettings sett)
		{
			// Only TempFilePath is taken over; running jobs keep the paths they were given.
			lock (m_SyncObj)
			{
				if (m_Settings == null) m_Settings = new ObmenoSafeCopyGeneralSettings(true);
				sett.CopyTo(m_Settings);
			}
		}

		#endregion

		#region old operations

		public void CheckOldOperations()
		{
			// Run sets m_Running only after starting this call, so the delay lets that flag be set
			// before it is read.
			Thread.Sleep(1000);

			if (!m_Running) return;

			// Active temp-file records are those left unfinished, typically by an earlier run.
			List<MI2Database.TempFileRecord> records = m_Files.TempFileGetActives();

			if (records == null || records.Count == 0) return;

			if (!m_Running) return;

			// A dedicated thread is used because processOldJobs blocks while it waits on each
			// worker in turn.
			Thread th = new Thread(processOldJobs);
			th.Name = "SafeCopy Process Old Jobs Thread";
			th.Start(records);
		}

		private void processOldJobs(object recList)
		{
			List<MI2Database.TempFileRecord> records = (List<MI2Database.TempFileRecord>)recList;

			if (!m_Running) return;

			// Records started more than seven days ago are marked Expired and finished instead of
			// being copied again.
			DateTime limit = DateTime.Now.AddDays(-7);

			while (records.Count > 0)
			{
				ObmenoSafeCopyWorker w = null;
				ObmenoSafeCopyJob j = null;
				MI2Database.TempFileRecord record = records[0];
				records.RemoveAt(0);

				lock (m_SyncObj)
				{
					if (!m_Running) break;

					if (record.StartTime < limit)
					{
						record.Status = MI2Database.ObmenoTempFileOpStatus.Expired;
						record.IsFinished = 1;
						m_Files.TempFileUpdate(record);
						records.Remove(record);
						continue;
					}

					record.Status = MI2Database.ObmenoTempFileOpStatus.ReQueued;

					// Old jobs have no profile and no GUID, and FileEnded is set at once because
					// the recording has already ended.
					j = new ObmenoSafeCopyJob(null, record, null);
					j.FileEnded = true;

					w = processNewFile(j);

					if (!m_Running) break;
				}

				// Waits until the worker is Completed or Disposed, or until its LastAliveTime is
				// more than a minute old, so one record is processed at a time.
				while (true)
				{
					if (!m_Running) return;

					if (w.State == MtsSafeCopyWorkerState.Completed || w.State == MtsSafeCopyWorkerState.Disposed) break;

					if (w.LastAliveTime < DateTime.Now.AddMinutes(-1)) break;

					Thread.Sleep(250);
				}

				// Jobs without a profile are never added to m_PostponedJobs by
				// Worker_StateChanged, so a postponed old job is retried here by appending it to
				// the end of the list.
				if (j.Result == MtsSafeCopyResult.Postponed)
					records.Add(record);
			}
		}

		#endregion

		#region temp file handling

		/// <summary>
		/// Returns the temp path the caller should write to, or the original filePath unchanged
		/// when the service is stopped, has no usable temp folder, or the record cannot be stored.
		/// </summary>
		public string AddFile(IIngestProfile prof, string filePath)
		{
			lock (m_SyncObj)
			{
				if (!m_Running || m_Settings == null) return filePath;

				string tempFilePath = null;
				string guid = null;
				// A profile-specific folder overrides the general TempFilePath; a failed directory
				// creation is caught and then reported as an undefined path below.
				string tempDir = prof.Output.Settings.UseCustomSafeCopyFolder ? prof.Output.Settings.CustomSafeCopyFolder : m_Settings.TempFilePath;
				if (!string.IsNullOrEmpty(tempDir))
				{
					if (!Directory.Exists(tempDir))
					{
						try
						{
							Directory.CreateDirectory(tempDir);
						}
						catch
						{
						}
					}
				}

				if (!string.IsNullOrEmpty(tempDir) && Directory.Exists(tempDir))
				{
					string tempFileName = Path.GetFileNameWithoutExtension(filePath);
					guid = Guid.NewGuid().ToString();
					// The GUID keeps temp names unique and is later matched in
					// OnProfileFileCreatedEvent when the file is renamed.
					tempFileName = tempFileName + "_" + guid + Path.GetExtension(filePath);
					tempFilePath = Path.Combine(tempDir, tempFileName);

					// Keeps the full path within 259 characters by cutting the overflow from the
					// start of the file name; e.g. a 265-character path gives dif 6, and removing
					// the first six characters brings it back to 259.
					if (tempFilePath.Length > 259)
					{
						int dif = tempFilePath.Length - 259;
						tempFileName = Path.GetFileNameWithoutExtension(filePath) + "_" + guid + Path.GetExtension(filePath);

						if (dif < tempFileName.Length)
							tempFileName = tempFileName.Remove(0, dif);
						else
							m_Reports.Error(m_Language.GetStatement("ERROR", "SAFECOPY ERROR"), m_Language.GetStatement("ERR_TMP_PATH_TOO_LONG", "Unacceptable temporary file name."));

						tempFilePath = Path.Combine(tempDir, tempFileName);
					}
				}
				else
				{
					m_Reports.Error(m_Language.GetStatement("ERROR", "SAFECOPY ERROR"), m_Language.GetStatement("SAFECOPY_TEMP_FILE_PATH_NOT_DEFINED", "Safecopy temporary file path is not defined."));
					return filePath;
				}

				// The final name is chosen before the record is stored so that two jobs never get
				// the same target.
				string finalFilePath = getNextFileName(filePath);

				if (!addTempFileRecordAndCreateJob(prof, tempFilePath, finalFilePath, guid, false))
					return filePath;

				string secondPath = "";

				// The second copy reads the same temp file and GUID but gets its own record, job
				// and worker; a failure here is reported and does not change the returned temp
				// path.
				if (prof.Output.Settings.EnableSecondCopy && !string.IsNullOrEmpty(prof.Output.Settings.SecondCopyDir))
				{
					// The directory setting may hold profile tags, which are decoded before use.
					string dir = prof.Tags.GetDecodedText(prof.Output.Settings.SecondCopyDir);

					secondPath = Path.Combine(dir, Path.GetFileName(filePath));
					secondPath = getNextFileName(secondPath);

					string secondDir = Path.GetDirectoryName(secondPath);

					try
					{
						if (!Directory.Exists(secondDir))
							Directory.CreateDirectory(secondDir);

						addTempFileRecordAndCreateJob(prof, tempFilePath, secondPath, guid, true);
					}
					catch (Exception x)
					{
						m_Reports.Error(m_Language.GetStatement("ERROR", "SAFECOPY ERROR"), "Second copy could not be created. Reason: " + x.Message);
					}
				}

				return tempFilePath;
			} 
		}

		private bool addTempFileRecordAndCreateJob(IIngestProfile prof, string tempFilePath, string finalFilePath, string addedGuid, bool isSecondCopy)
		{
			try
			{
				// Creates an empty file at the target with CreateNew to reserve the name; an
				// existing file or any other failure is ignored.
				File.Open(finalFilePath, FileMode.CreateNew, FileAccess.Write).Close();
			}
			catch
			{
			}

			MI2Database.TempFileRecord t = new MI2Database.TempFileRecord(prof.Encoder.Name, finalFilePath, tempFilePath, DateTime.Now);
			t.FileFormat = prof.Compression.Format;
			t.CreateIndex = prof.Output.Settings.CreateVideoIndex;

			// When the repository rejects the record no job is created and false is returned.
			if (!m_Files.TempFileAdd(t))
				return false;

			ObmenoSafeCopyJob job = new ObmenoSafeCopyJob(prof, t, addedGuid);
			job.IsSecondCopy = isSecondCopy;

			processNewFile(job);

			return true;
		}

		/// <summary>
		/// Tries the given name, then numbered variants from ObmenoFileHelper with counters 1, 2, 3
		/// and so on, until a name exists neither on disk nor as a requested name of an active job.
		/// </summary>
		private string getNextFileName(string filePath)
		{
			bool file = false;
			string newName = filePath;
			int cnt = 1;

			while (true)
			{
				#region check if file or temp record exists

				try
				{
					// If File.Exists throws, the name is treated as free.
					file = File.Exists(newName);
				}
				catch
				{
				}

				if (!file)
				{
					lock (m_Jobs)
					{
						for (int a = 0; a < m_Jobs.Count; a++)
						{
							if (m_Jobs[a].TempFileItem.RequestedFileName == newName)
							{
								file = true;
								break;
							}
						}
					}
				}

				if (!file)
					break;

				file = false;
				newName = Engine.Utility.ObmenoFileHelper.AddNumberToFileName(filePath, cnt, "_");
				cnt++;

				#endregion
			}

			return newName;
		}

		/// <summary>
		/// Maps a temp path to its requested target, comparing without regard to case; returns null
		/// when stopped or when no active job matches.
		/// </summary>
		public string GetRealTargetForTemFile(string tempFilePath)
		{
			lock (m_SyncObj)
			{
				if (!m_Running) return null;

				lock (m_Jobs)
				{
					ObmenoSafeCopyJob job = m_Jobs.FirstOrDefault(x => string.Compare(x.TempFileItem.TempFileName, tempFilePath, true) == 0);

					if (job != null)
						return job.TempFileItem.RequestedFileName;
				}
			}

			return null;
		}

		#endregion

		#region postpone handling

		/// <summary>
		/// Starts the retry thread only when none is marked as running; the flag is set under the
		/// same lock the thread uses when it decides to exit.
		/// </summary>
		private void addToPostponedJobs(ObmenoSafeCopyJob job)
		{
			lock (m_PostponedJobs)
			{
				if (!m_PostponedJobs.Contains(job))
					m_PostponedJobs.Add(job);

				if (!m_PostponedThreadExists)
				{
					m_PostponedThreadExists = true;
					startPostponedJobThread();
				}
			}
		}

		private void removeFromPostponedJobs(ObmenoSafeCopyJob job)
		{
			lock (m_PostponedJobs)
			{
				if (m_PostponedJobs.Contains(job))
					m_PostponedJobs.Remove(job);
			}
		}

		private void startPostponedJobThread()
		{
			Thread th = new Thread(postponedJobThread);
			th.Name = "SafeCopy Postponed Job Thread";
			th.Start();
		}

		private bool m_PostponedThreadExists = false;

		/// <summary>
		/// Retries postponed jobs one at a time, each with a new worker, and waits on each one the
		/// same way processOldJobs does.
		/// </summary>
		private void postponedJobThread()
		{
			try
			{
				int notFoundCnt = 0;

				while (true)
				{
					if (!m_Running) return;

					ObmenoSafeCopyJob postponedJob = null;

					lock (m_PostponedJobs)
					{
						if (m_PostponedJobs.Count > 0)
						{
							notFoundCnt = 0;
							postponedJob = m_PostponedJobs[0];
							m_PostponedJobs.Remove(postponedJob);
						}
						else
						{
							notFoundCnt++;
						}
					}

					if (postponedJob == null)
					{
						Thread.Sleep(500);

						if (!m_Running) return;
						// After 20 empty polls of 500 ms, about ten seconds with no work, the
						// thread clears its flag and ends; addToPostponedJobs starts a new one
						// when needed.
						if (notFoundCnt != 20) continue;
						lock (m_PostponedJobs)
						{
							m_PostponedThreadExists = false;
							return;
						}
					}

					ObmenoSafeCopyWorker w = null;

					lock (m_SyncObj)
					{
						if (!m_Running) return;

						w = new ObmenoSafeCopyWorker(m_Language, m_Reports, m_Files, m_IngestManager, new Provider<IMtsIndexManager>());
						w.SetJob(postponedJob);
						addWorker(w);
					}

					w.Start();

					while (true)
					{
						if (!m_Running) return;

						if (w.State == MtsSafeCopyWorkerState.Completed || w.State == MtsSafeCopyWorkerState.Disposed) break;

						if (w.LastAliveTime < DateTime.Now.AddMinutes(-1)) break;

						Thread.Sleep(250);
					}

					// A job that is postponed again is requeued; when it is the only one waiting,
					// a one-second pause keeps it from being retried at once.
					if (postponedJob.Result == MtsSafeCopyResult.Postponed)
					{
						bool justNow = false;

						lock (m_PostponedJobs)
						{
							if (!m_PostponedJobs.Contains(postponedJob))
								m_PostponedJobs.Add(postponedJob);
							justNow = m_PostponedJobs.Count == 1;
						}

						if (!m_Running) return;

						if (justNow)
							Thread.Sleep(1000);
					}
				}
			}
			catch
			{
			}
			finally
			{
				m_PostponedThreadExists = false;
			}
		}

		#endregion

		#region event handling

		private void OnPostProfileFileEndedEvent(PostProfileFileEndedEvent e)
		{
			// Only single-file formats with safe copy enabled are handled; the ended file is
			// matched by its main output path.
			if (!e.Profile.CurrentFormatHelper.IsMultiFile)
				if (e.Profile.Output.Settings.UseSafeCopy)
					OnProfileFileEnded(e.Profile, e.OutputInfo.MainFile, e.RecordItem);
		}

		private void OnProfileFileCreatedEvent(ProfileFileCreatedEvent e)
		{
			// Only renames matter: jobs whose GUID ends the new file name, without extension, get
			// their temp name and record updated.
			if (!e.IsFileRenamed) return;
			if (!m_Running) return;

			ObmenoSafeCopyJob[] jobsNeedsChange = null;

			lock (m_SyncObj)
			{
				if (!m_Running) return;

				string fileNameWithoutExt = Path.GetFileNameWithoutExtension(e.FilePath);

				lock (m_Jobs)
				{
					jobsNeedsChange = m_Jobs.Where(x =>
						x.AddedGuid != null && x.Profile == e.Profile && fileNameWithoutExt.EndsWith(x.AddedGuid)).ToArray();
				}
			}

			if (jobsNeedsChange == null || jobsNeedsChange.Length == 0) return;

			for (int a = 0; a < jobsNeedsChange.Length; a++)
			{
				ObmenoSafeCopyJob j = jobsNeedsChange[a];
				if (j.TempFileItem.TempFileName != e.FilePath)
				{
					j.TempFileItem.TempFileName = e.FilePath;
					m_Files.TempFileUpdate(j.TempFileItem);
				}
			}
		}

		/// <summary>
		/// Every job for this profile and temp file, including a second copy, gets the file record
		/// and its ID stored and is marked FileEnded.
		/// </summary>
		private void OnProfileFileEnded(IIngestProfile prof, string tempFilePath, FileRecord frec)
		{
			List<ObmenoSafeCopyJob> endedJobs = new List<ObmenoSafeCopyJob>();
			lock (m_Jobs)
			{
				for (int a = 0; a < m_Jobs.Count; a++)
				{
					if (m_Jobs[a].Profile == prof && m_Jobs[a].TempFileItem.TempFileName == tempFilePath)
						endedJobs.Add(m_Jobs[a]);
				}
			}

			if (endedJobs.Count > 0)
			{
				for (int a = 0; a < endedJobs.Count; a++)
				{
					ObmenoSafeCopyJob j = endedJobs[a];
					j.RelatedFileRecord = frec;
					if (frec != null)
						j.TempFileItem.FileRecordID = frec.RecordID;
					m_Files.TempFileUpdate(j.TempFileItem);
					j.FileEnded = true;
				}
			}
		}

		#endregion

		#region worker management

		/// <summary>
		/// Registers the job and its worker under m_SyncObj, but starts the worker outside the
		/// lock; returns null and adds nothing when stopped.
		/// </summary>
		private ObmenoSafeCopyWorker processNewFile(ObmenoSafeCopyJob job)
		{
			ObmenoSafeCopyWorker wrk = null;

			lock (m_SyncObj)
			{
				if (!m_Running) return null;

				lock (m_Jobs)
				{
					m_Jobs.Add(job);
				}

				wrk = new ObmenoSafeCopyWorker(m_Language, m_Reports, m_Files, m_IngestManager, new Provider<IMtsIndexManager>());
				wrk.SetJob(job);
				addWorker(wrk);
			}

			wrk.Start();

			return wrk;
		}

		private void addWorker(ObmenoSafeCopyWorker wrk)
		{
			lock (m_Workers)
			{
				m_Workers.Add(wrk);
				// The manager subscribes here and unsubscribes in removeWroker, so each worker is
				// handled until it is disposed.
				wrk.StateChanged += Worker_StateChanged;
				wrk.DataTransferred += Worker_DataTransferred;
			}
		}

		private void removeWroker(ObmenoSafeCopyWorker wrk)
		{
			lock (m_Workers)
			{
				m_Workers.Remove(wrk);
				wrk.StateChanged -= Worker_StateChanged;
				wrk.DataTransferred -= Worker_DataTransferred;
			}
		}

		/// <summary>
		/// Completed cleans up the job, Idle disposes the worker, and Disposed removes it from
		/// m_Workers.
		/// </summary>
		private void Worker_StateChanged(ObmenoSafeCopyWorker worker, MtsSafeCopyWorkerState state)
		{
			if (state == MtsSafeCopyWorkerState.Completed)
			{
				ObmenoSafeCopyJob job = worker.CurrentJob;

				try
				{
					if (job.Result == MtsSafeCopyResult.Succeeded)
					{
						// The temp file is deleted only after a successful copy, when the
						// repository reports no pending jobs left for it, and unless the job asks
						// to keep it.
						int cnt = m_Files.TempFileGetPendingJobCountFor(job.TempFileItem.TempFileName);

						if (cnt <= 0)
						{
							if (!job.PreserveSafeCopyTempFile)
							{
								if (File.Exists(job.TempFileItem.TempFileName))
								{
									if (!Engine.Utility.ObmenoFileHelper.DeleteFile(job.TempFileItem.TempFileName))
									{
										if (File.Exists(job.TempFileItem.TempFileName))
											m_Reports.Error(m_Language.GetStatement("ERROR", "SAFECOPY ERROR"), string.Format(m_Language.GetStatement("SAFECOPY_ERR_DELETE_TMP", "{0} file is unable to delete."), job.TempFileItem.TempFileName));
									}
								}
							}
						}
					}
				}
				catch (Exception x)
				{
					if (File.Exists(job.TempFileItem.TempFileName))
						m_Reports.Error(m_Language.GetStatement("ERROR", "SAFECOPY ERROR"), string.Format(m_Language.GetStatement("SAFECOPY_ERR_DELETE_TMP", "{0} file is unable to delete."), job.TempFileItem.TempFileName) + Environment.NewLine + x.Message);
				}

				if (FileCompleted != null)
				{
					// Postponed jobs are not reported as completed, since they will run again.
					if (worker.CurrentJob.Result != MtsSafeCopyResult.Postponed)
						FileCompleted(worker.CurrentJob.TempFileItem.TempFileName, worker.CurrentJob.TempFileItem.RequestedFileName);
				}

				if (job.Result == MtsSafeCopyResult.Postponed)
				{
					if(job.Profile != null)
					    addToPostponedJobs(job);
				}

				// The job leaves m_Jobs even when postponed; the retry thread keeps it only in
				// m_PostponedJobs.
				lock (m_Jobs)
				{
					if (m_Jobs.Contains(job))
						m_Jobs.Remove(job);
				}
			}
			else if (state == MtsSafeCopyWorkerState.Idle)
			{
				worker.Dispose();
			}
			else if (state == MtsSafeCopyWorkerState.Disposed)
			{
				removeWroker(worker);
			}
		}

		private void Worker_DataTransferred(ObmenoSafeCopyWorker worker, byte[] data, int dataLength, long fileOffset)
		{
			// The handler is read into a local so it cannot become null between the check and the
			// call.
			SafeCopyDataTransferEventHandler handler = DataTransferred;
			if (handler != null)
			{
				handler(worker.CurrentJob.TempFileItem.TempFileName, worker.CurrentJob.TempFileItem.RequestedFileName, data, dataLength, fileOffset);
			}
		}

		#endregion
	}

	/// <summary>
	/// Holds the general temp folder used when a profile has no custom safe-copy folder.
	/// </summary>
	public class ObmenoSafeCopyGeneralSettings
	{
		public string TempFilePath;

		public ObmenoSafeCopyGeneralSettings() { }

		/// <summary>
		/// With true, TempFilePath defaults to the module's media folder; the parameterless
		/// constructor leaves it null.
		/// </summary>
		public ObmenoSafeCopyGeneralSettings(bool setDefTemp)
		{
			if (setDefTemp) TempFilePath = ModuleSettings.SyvoRixMediaFolder;
		}

		public ObmenoSafeCopyGeneralSettings Clone()
		{
			return (ObmenoSafeCopyGeneralSettings)this.MemberwiseClone();
		}

		/// <summary>
		/// Copies only TempFilePath into an existing instance, so the manager's settings object is
		/// updated in place instead of replaced.
		/// </summary>
		public void CopyTo(ObmenoSafeCopyGeneralSettings dest)
		{
			dest.TempFilePath = this.TempFilePath;
		}
	}
}
