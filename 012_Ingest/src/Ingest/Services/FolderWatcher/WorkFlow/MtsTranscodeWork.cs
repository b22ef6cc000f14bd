/*
 * This work-flow step feeds items to a fixed pool of encoders through a one-slot queue and a
 * background dispatcher thread. processItem accepts an item only while the queue is empty, and
 * starts the dispatcher if none is alive. On each pass, the dispatcher first collects encoders
 * that have finished and routes their files to SuccessWork or FailedWork. It then dequeues the
 * pending item once an encoder is free and starts encoding it. Dispose waits briefly for the
 * dispatcher, then releases and disposes every encoder.
 */
using System;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using Engine;
using MI2Database;

using Engine.Utility.Language;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
     internal class MtsTranscodeWork: MtsFolderWatcherWorkItem
     {
          List<ObmenoFolderWatcher.ObmenoFolderWatcherEncoder> m_Encoders;
          Thread m_thrTranscoder;
          List<ObmenoFileItem> m_TranscodeQueue;

          public MtsTranscodeWork(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, IObmenoLanguageProvider lang, IReportRepository reportRep): base (wtc, place, lang, reportRep)
          {
               // The capacity is 6, but processItem never lets more than one item wait.
               m_TranscodeQueue = new List<ObmenoFileItem>(6);
               // Creates MaxEncoders encoders, named from the watcher name, e.g. "Watch1Encoder0",
               // "Watch1Encoder1".
               m_Encoders = new List<ObmenoFolderWatcher.ObmenoFolderWatcherEncoder>(wtc.Settings.Transcode.MaxEncoders);
               for (int i = 0; i < wtc.Settings.Transcode.MaxEncoders; i++)
               {
                    m_Encoders.Add(new ObmenoFolderWatcher.ObmenoFolderWatcherEncoder(wtc.Settings.General.Name + "Encoder" + i.ToString(), wtc, m_Language, m_Reports, ServiceLocator.GetService<Engine.IIngestManager>()));
               }
          }

          public override void Dispose()
          {
               // Waits up to 50 × 100 ms = 5 s for the dispatcher to see m_CancelRequested and
               // exit before aborting it.
               int terminateTimes = 0;
               if (m_thrTranscoder != null)
               {
                    while (m_thrTranscoder.IsAlive && terminateTimes < 50)
                    {
                         Thread.Sleep(100);
                         terminateTimes++;
                    }

                    if (m_thrTranscoder.IsAlive)
                    {
                         try
                         {
                              m_thrTranscoder.Abort();
                         }
                         catch { }
                    }
                    m_thrTranscoder = null;
               }

               // All encoders are released before any of them is disposed.
               for (int i=0; i<m_Encoders.Count; i++)
               {
                    if (m_Encoders[i].NeedRelease)
                         m_Encoders[i].ReleaseEncoder();
               }

               for (int i=0; i<m_Encoders.Count; i++)
               {
                    m_Encoders[i].Dispose();
               }
               m_Encoders.Clear();
               m_TranscodeQueue.Clear();
          }

        protected override MtsWorkItemResult processItem(ObmenoFileItem item)
          {
               // The same lock guards the dispatcher's dequeue.
               lock (m_TranscodeQueue)
               {
				if (m_CancelRequested)
					return MtsWorkItemResult.Cancelled;

				// At most one item waits at a time; the caller gets RejectedQueueFull and has to
				// offer the item again later.
				if (m_TranscodeQueue.Count > 0)
                         return MtsWorkItemResult.RejectedQueueFull;
                    m_TranscodeQueue.Add(item);
                    // A new dispatcher is created when none exists or the previous one has exited
                    // after a cancellation.
                    if (m_thrTranscoder == null || !m_thrTranscoder.IsAlive)
                    {
                         m_thrTranscoder = new Thread(transcoderThread);
                         m_thrTranscoder.IsBackground = true;
                         m_thrTranscoder.Priority = ThreadPriority.Normal;
                         m_thrTranscoder.Name = "62347";
                         m_thrTranscoder.Start();
                    }
               }

               return MtsWorkItemResult.Queued;
          }

          private void transcoderThread()
          {
               // The loop ends only through a cancellation check (break or return); other
               // exceptions are handled and the loop continues.
               while (true)
               {
				ObmenoFileItem item = null;
				try
				{
					if (m_CancelRequested)
						break;

					for (int i = 0; i < m_Encoders.Count; i++)
					{
						var enc = m_Encoders[i];
						if (m_CancelRequested)
							return;
						// An encoder that is idle but still needs release has finished a file. It
						// is released, and its LastFile is routed by LastOperationSucceeded.
						if (!enc.IsBusy && enc.NeedRelease)
						{
							Thread.Sleep(100);
							enc.ReleaseEncoder();
							if (enc.LastOperationSucceeded)
							{
								OnItemFinished(enc.LastFile, MtsWorkItemResult.Scucceeded);
								SuccessWork.Work(enc.LastFile);
							}
							else
							{
								OnItemFinished(enc.LastFile, MtsWorkItemResult.Failed);
								FailedWork.Work(enc.LastFile);
							}
						}
					}

					if (m_CancelRequested)
						break;

					// Read outside the lock. Only this thread removes items, so a nonzero count
					// stays nonzero until the dequeue below.
					if (m_TranscodeQueue.Count == 0)
					{
						Thread.Sleep(1000);
						continue;
					}
					ObmenoFolderWatcher.ObmenoFolderWatcherEncoder encoder = null;
					for (int i = 0; i < m_Encoders.Count; i++)
					{
						var enc = m_Encoders[i];
						if (!enc.IsBusy && !enc.NeedRelease)
						{
							encoder = enc;
							break;
						}
					}
					// No free encoder, so the item stays queued and processItem keeps rejecting
					// new items.
					if (encoder == null)
					{
						Thread.Sleep(100);
						continue;
					}

					lock (m_TranscodeQueue)
					{
						item = m_TranscodeQueue[0];
						m_TranscodeQueue.RemoveAt(0);
					}

					OnItemStarted(item);

					// The file may have vanished between queuing and dequeuing.
					if (!File.Exists(item.FullPath))
					{
                              item.Message = m_Language.GetStatement(LanguageTerm.Error, "file not exists");
                              OnItemFinished(item, MtsWorkItemResult.Failed);
                              FailedWork.Work(item);
                              continue;
                         }

					// An item that already has a result file is passed on as succeeded without
					// encoding.
					if (item.ResultFile != null)
					{
						OnItemFinished(item, MtsWorkItemResult.Scucceeded);
						SuccessWork.Work(item);
						continue;
					}

					item.Operation = "Preparing...";
					Thread.Sleep(100);

					if (m_CancelRequested)
						break;

					// On a true return, the outcome is collected on a later pass by the release
					// loop above. On false, the item fails unless the thread is cancelling.
					if (!encoder.Start(item))
					{
						if (m_CancelRequested)
							break;

						OnItemFinished(item, MtsWorkItemResult.Failed);
						FailedWork.Work(item);
					}
				}
				catch (ThreadAbortException)
				{
				}
				catch (Exception ex)
				{
					if (m_CancelRequested)
						break;

					string lastMsg = string.Format(m_Language.GetStatement(LanguageTerm.Error, "folder watcher: {0}"), ex.Message);
                         m_Reports.Error(ToString(), lastMsg);
					// item is still null when the exception happened before the dequeue; in that
					// case the error is only reported.
					if (item != null)
					{
						item.Message = lastMsg;
						OnItemFinished(item, MtsWorkItemResult.Failed);
						FailedWork.Work(item);
					}
				}
			}
		}
	}
}
