/*
 * Watches newly created output files whose compression settings request an "xfc" real-time index
 * with SpecificLength 1, and keeps one EDIUSEditFile per file up to date. Files written directly
 * are polled by a single background thread. Safe-copy files are instead fed from the safe copy
 * manager's DataTransferred events and closed on FileCompleted. The shared m_Files list is guarded
 * by locking the list itself. Stop sets m_EndingAll, which makes the worker exit and blocks new
 * watches. checkItemErrors drops any item whose error counters exceed their limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Engine.Encoding;
using System.Security.Cryptography;
using Engine.Utility;
using Engine.Settings;
using Ingest.Services.SafeCopy;


namespace Ingest.Services.EDIUSEditSupport
{
	public class EDIUSEditSupportImp : IEDIUSEditSupport, IRunnableService
	{
		#region Private Properties

		List<EDIUSEditFile> m_Files;
		Thread m_thrWorker;
		bool m_EndingAll;
		bool m_registeredToSafeCopy;
		Provider<IMtsSafeCopyManager> m_SafeCopyManager;

		#endregion Private Properties

		#region Constructors

		public EDIUSEditSupportImp(Engine.Events.IEventHub evHub, Provider<IMtsSafeCopyManager> safeCopyMng)
		{
			m_SafeCopyManager = safeCopyMng;

			m_Files = new List<EDIUSEditFile>(6);

			evHub.Subscribe<Engine.Events.ProfileFileCreatedEvent>(OnProfileFileCreated);
			evHub.Subscribe<Engine.Events.PreProfileFileEndedEvent>(OnProfileFileEnded);
		}

		#endregion Constructors


		#region Public Methods

		public bool Run()
		{
			return true;
		}


		public void Stop()
		{
			m_EndingAll = true;

			lock (m_Files)
			{
				// Every item is disposed under the lock before the worker is stopped, so the
				// worker finds an empty list or m_EndingAll on its next check.
				while (m_Files.Count > 0)
				{
					var item = m_Files[0];
					item.Dispose();
					m_Files.Remove(item);
				}
			}

			try
			{
				if (m_thrWorker != null)
				{
					if (m_thrWorker.IsAlive)
					{
						// Gives the worker one short chance to notice m_EndingAll before it is
						// aborted; the catch also absorbs any exception from Abort.
						Thread.Sleep(10);
						if (m_thrWorker.IsAlive)
						{
							m_thrWorker.Abort();
						}
						m_thrWorker = null;
					}
				}
			}
			catch { }
		}

		#endregion Public Methods


		#region Private Methods

		private void OnProfileFileCreated(Engine.Events.ProfileFileCreatedEvent ev)
		{
			if (isWatchNeeded(ev.Profile.Compression))
			{
				startWatchFile(ev.Profile, ev.FilePath);
			}
		}

		private void OnProfileFileEnded(Engine.Events.PreProfileFileEndedEvent ev)
		{
			if (isWatchingFile(ev.OutputInfo.MainFile))
			{
				stopWatchFile(ev.OutputInfo.MainFile);
			}
		}

		private bool isWatchNeeded(Engine.Settings.MI2EncoderCompressionSettings compSett)
		{
			try
			{
				MIConfigurableSettings settings = compSett.FormatSettings as MIConfigurableSettings;
				if (settings == null)
				{
					return false;
				}
				string active = (string)settings.GetValue("RealtimeIndexPath", "Active");
				if (active != "xfc")
				{
					return false;
				}
				string slVal = (string)settings.GetValue("RealtimeIndexPath", "SpecificLength");
				if (string.IsNullOrEmpty(slVal))
				{
					return false;
				}
				// A non-numeric value throws and is caught, so it returns false; for example "1"
				// enables watching and "0" does not.
				int val = int.Parse(slVal);
				return val == 1;
			}
			catch (Exception ex)
			{
				return false;
			}
		}

		private void startWatchFile(IIngestProfile prof, string filePath)
		{
			lock (m_Files)
			{
				if (m_EndingAll)
				{
					return;
				}
				EDIUSEditFile newItem = null;
				if (!prof.Output.Settings.UseSafeCopy)
				{
					newItem = new EDIUSEditFile(filePath);
				}
				else
				{
					// The event path is the temporary file; the item's SourceFilePath becomes the
					// real target and TempFile keeps the event path, so later lookups can match
					// either one. A null target means the file is not watched.
					string targetFile = m_SafeCopyManager.Value.GetRealTargetForTemFile(filePath);
					if (targetFile == null)
					{
						return;
					}

					newItem = new EDIUSEditFile(targetFile, filePath);
					newItem.SafeCopyEnabled = true;

					// The handlers are attached only once, for the first safe-copy file, and they
					// serve all later ones by matching the target path.
					if (!m_registeredToSafeCopy)
					{
						m_SafeCopyManager.Value.DataTransferred += SafeCopy_DataTransferred;
						m_SafeCopyManager.Value.FileCompleted += SafeCopy_FileCompleted;
						m_registeredToSafeCopy = true;
					}
				}
				m_Files.Add(newItem);

				// The worker is created lazily on the first watch and only once, because Stop sets
				// m_EndingAll and that blocks any further watches.
				if (m_thrWorker == null)
				{
					m_thrWorker = new Thread(workerThread);
					m_thrWorker.IsBackground = true;
					m_thrWorker.Name = "EDIUSIndexWriter";
					m_thrWorker.Start();
				}
			}
		}

		private bool isWatchingFile(string filePath)
		{
			EDIUSEditFile fItem = null;
			lock (m_Files)
			{
				// Matching is case-insensitive and tries SourceFilePath before TempFile; items
				// without safe copy have a null TempFile, which never matches a non-null path.
				fItem = m_Files.FirstOrDefault(x => (string.Compare(x.SourceFilePath, filePath, true) == 0));

				if (fItem == null)
				{
					fItem = m_Files.FirstOrDefault(x => (string.Compare(x.TempFile, filePath, true) == 0));
				}
			}
			return fItem != null;
		}

		private void stopWatchFile(string filePath)
		{
			if (isWatchingFile(filePath))
			{
				if (m_EndingAll)
				{
					return;
				}
				// This lookup runs under the lock, but the list can change between it and
				// isWatchingFile, so the item may be gone.
				lock (m_Files)
				{
					EDIUSEditFile fItem = m_Files.FirstOrDefault(x => (string.Compare(x.SourceFilePath, filePath, true) == 0));
					if (fItem == null)
					{
						fItem = m_Files.FirstOrDefault(x => (string.Compare(x.TempFile, filePath, true) == 0));
					}

					if (fItem != null)
					{
						// Only marks the item as closed; the worker does the final flush, removal
						// and disposal on a later pass.
						fItem.SetFileClosed();
					}
				}
			}
		}

		private void workerThread()
		{
			EDIUSEditFile lastItem = null;
			while (true)
			{
				if(m_EndingAll)
				{
					break;
				}
				System.Threading.Thread.Sleep(5);
				if (m_EndingAll)
				{
					break;
				}

				EDIUSEditFile fItem = null;
				try
				{
					lock (m_Files)
					{
						if (m_Files.Count == 0)
						{
							lastItem = null;
							continue;
						}

						// A closed non-safe-copy item takes priority so it gets flushed. Otherwise
						// the item after lastItem is chosen, wrapping round: in [A,B,C] B leads to
						// C, C leads to A, and a removed lastItem leads to A.
						fItem = m_Files.FirstOrDefault(x => x.IsFileClosed && !x.SafeCopyEnabled);
						if (fItem == null)
						{
							if (lastItem != null && m_Files.Contains(lastItem))
							{
								int idx = m_Files.IndexOf(lastItem);
								if (idx < m_Files.Count - 1)
								{
									fItem = m_Files[idx + 1];
								}
								else
								{
									fItem = m_Files[0];
								}
							}
							else
							{
								fItem = m_Files[0];
							}
						}
					}

					if (m_EndingAll)
					{
						break;
					}

					if (fItem == null)
					{
						continue;
					}

					lastItem = fItem;
					// Safe-copy items are fed by events, so they are skipped here; the continue
					// also skips checkItemErrors for them.
					if(lastItem.SafeCopyEnabled)
					{
						continue;
					}

					if (fItem.IsFileClosed)
					{
						fItem.UpdateToEnd(1, 3145728);
						if (m_EndingAll)
						{
							break;
						}
						lock (m_Files)
						{
							if (m_Files.Contains(fItem))
							{
								m_Files.Remove(fItem);
							}
						}
						fItem.Dispose();

						// Clearing lastItem keeps checkItemErrors away from the item just disposed
						// and restarts the rotation at the head of the list.
						lastItem = null;
					}
					else
					{
						if (!fItem.IsInitialized)
						{
							fItem.CreateIndexFile();
						}

						// Reads only when more than 1 MiB is unread, at most 3,145,728 bytes per
						// pass. For example, with size 5,000,000 and position 3,145,728, 1,854,272
						// bytes are unread, so a chunk is read.
						if (fItem.IsInitialized && (fItem.CurrentFileSize - fItem.LastPosition) > (1024 * 1024 * 1.0))
						{
							fItem.UpdateIndexFile(3145728);
						}
					}
				}
				catch (Exception ex)
				{
					if (m_EndingAll)
					{
						break;
					}
				}

				if (lastItem != null)
				{
					checkItemErrors(lastItem);
				}
			}
		}

		private void checkItemErrors(EDIUSEditFile item)
		{
			bool forDispose = false;
			// InitErrorCount and UpdateErrorCount reset on success, so their limits count
			// consecutive failures; ReadErrorCount is never reset here. A closed file with any
			// pending init failure is dropped at once.
			if (item.InitErrorCount > 200)
			{
				forDispose = true;
			}
			else if (item.ReadErrorCount > 100)
			{
				forDispose = true;
			}
			else if (item.UpdateErrorCount > 20)
			{
				forDispose = true;
			}
			else if (item.IsFileClosed && item.InitErrorCount > 0)
			{
				forDispose = true;
			}

			if (forDispose)
			{
				try
				{
					item.Dispose();
				}
				catch { }

				lock (m_Files)
				{
					if (m_Files.Contains(item))
					{
						m_Files.Remove(item);
					}
				}
			}
		}

		void SafeCopy_DataTransferred(string sourceFile, string targetFile, byte[] data, int dataLength, long fileOffset)
		{
			EDIUSEditFile item = null;
			lock (m_Files)
			{
				// Runs on whatever thread raises the event; the item's own lock serialises its
				// calls against the worker thread.
				item = m_Files.FirstOrDefault(x => x.SafeCopyEnabled && (string.Compare(x.SourceFilePath, targetFile, true) == 0));
			}

			if (item != null)
			{
				if (!item.IsInitialized)
				{
					item.CreateIndexFile();
				}

				if (item.IsInitialized)
				{
					item.UpdateIndexFile(data, dataLength);
				}

				checkItemErrors(item);
			}
		}

		void SafeCopy_FileCompleted(string sourceFile, string targetFile)
		{
			EDIUSEditFile item = null;
			lock (m_Files)
			{
				item = m_Files.FirstOrDefault(x => x.SafeCopyEnabled && (string.Compare(x.SourceFilePath, targetFile, true) == 0));
			}

			if (item != null)
			{
				// Closes the native index and removes the item, so neither the worker nor later
				// events touch it again.
				item.SetFileClosed();
				item.CloseIndexFile();
				lock (m_Files)
				{
					if (m_Files.Contains(item))
					{
						m_Files.Remove(item);
					}
				}
			}
		}

		#endregion Private Methods

	}

}
