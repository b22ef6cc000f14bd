/*
 * Queues finished output files for video index creation and processes them one at a time on a
 * background worker thread. When settings enable the service, Run subscribes to the post-profile
 * file-ended event and starts the worker. Each qualifying event calls Add, which opens the source
 * file to hold it and appends a job to m_Jobs. The worker takes jobs from the front, hands each to
 * a new ObmenoRemoteIndexer, reports the outcome, records a sub file entry for the index and then
 * releases the file. The m_Jobs list is also the lock that guards the queue, the worker reference
 * and start/stop. Stop clears the queue, releases held files, cancels the active indexer and waits
 * briefly before aborting the worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using MI2Database;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using Engine.Events;

namespace Ingest.Services.Indexer
{
    public class ObmenoIndexManager : IMtsIndexManager, IDisposable
    {
        /// <summary>
        /// Pending jobs in arrival order; the list object is also the lock used by Run, Stop, Add
        /// and the worker when it takes a job.
        /// </summary>
        List<ObmenoIndexManager.IndexJob> m_Jobs;
        Thread m_thrWorker;
        /// <summary>
        /// Indexer for the job now being processed, set and cleared by the worker thread; Stop
        /// cancels it so that a running Start call can end.
        /// </summary>
        ObmenoRemoteIndexer m_RemoteIndexer;
        /// <summary>
        /// Set by Stop and reset by Run; the worker polls it between jobs and during idle waits.
        /// </summary>
        bool m_ExitThreadRequested;

        MIIndexSettings m_Settings;

        IObmenoLanguageProvider m_Language;
        IReportRepository m_Reports;
        IFileRepository m_Files;
        IEventHub m_EventHub;

        public ObmenoIndexManager(
            MIIndexSettings sett,
            IObmenoLanguageProvider lang,
            IReportRepository reportRep,
            IFileRepository fileRep,
            IEventHub evHub)
        {
            m_Language = lang;

            m_Reports = reportRep;
            m_Files = fileRep;
            m_EventHub = evHub;

            // A null settings argument falls back to a default instance, so applyEnabledState can
            // always read EnableVideoIndexCreation.
            if (sett == null) sett = new MIIndexSettings();
            m_Settings = sett;

            m_Jobs = new List<IndexJob>();
        }

        public void Dispose()
        {
            // Calling this when the service never ran is harmless: Stop only reports the stopped
            // message when a worker thread existed.
            Stop(GetType().FullName + " disposed");
        }

        public void Initialize()
        {
            //Turn ON / OFF the service according to Settings state.
            applyEnabledState();
        }

        public void UpdateSettings(MIIndexSettings sett)
        {
            // Stored as given and then re-applied, so toggling EnableVideoIndexCreation starts or
            // stops the worker at once.
            m_Settings = sett;

            //Turn ON / OFF the service according to Settings state.
            applyEnabledState();
        }

        //Turn ON / OFF the service according to Settings state.
        private void applyEnabledState()
        {
            if (m_Settings.EnableVideoIndexCreation)
            {
                Run();//Start the indexing service.
            }
            else
            {
                Stop("Index Creation service disabled by user!");
            }
        }

        //Service control
        private bool Run()
        {
            lock (m_Jobs)
            {
                // A second Run while the worker exists does nothing, so repeated settings updates
                // neither subscribe the handler twice nor start a second thread.
                if (m_thrWorker != null) return true;

                m_ExitThreadRequested = false;
                // The handler is subscribed only while the service runs and is invoked on the
                // thread pool, so Add can run at the same time as the worker and relies on the
                // m_Jobs lock.
                m_EventHub.Subscribe<PostProfileFileEndedEvent>(OnPostProfileFileEndedEvent, InvokeOption.ThreadPool);

                m_thrWorker = new Thread(workerThreadMethod);
                // Background thread, so it does not keep the process alive on exit.
                m_thrWorker.IsBackground = true;
                m_thrWorker.Priority = ThreadPriority.Normal;
                m_thrWorker.Name = "ObmenoIndexManager_workerThread";
                m_thrWorker.Start();

                m_Reports.Information(m_Language.GetStatement("Index", "Caption"), m_Language.GetStatement("Common", "IndexingServiceStarted"));
                return true;
            }
        }
        private void Stop(string strReason)
        {
            lock (m_Jobs)
            {
                //Release / delete all job for workerthread to finish
                IndexJob[] jobs = m_Jobs.ToArray();
                // Emptying the queue means the worker finds no more work and exits at its next
                // flag check.
                m_Jobs.Clear();
                m_ExitThreadRequested = true;
                m_EventHub.Unsubscribe<PostProfileFileEndedEvent>(OnPostProfileFileEndedEvent);

                //Release all files
                for (int i = 0; i < jobs.Length; i++)
                {
                    try
                    {
                        // Each job opened its source file in Add; releasing closes those handles.
                        // Errors are ignored so every job gets a release attempt.
                        jobs[i].ReleaseFile();
                    }
                    catch
                    {
                    }
                }

                //Cancel del / cancel remote indexer
                try
                {
                    if (m_RemoteIndexer != null)
                    {
                        m_RemoteIndexer.Cancel();
                        // The handler is detached here for a cancelled job; after a normal finish
                        // the worker detaches it itself.
                        m_RemoteIndexer.ReleaseFileCommand -= new EventHandler(m_RemoteIndexer_ReleaseFileCommand);
                    }
                }
                catch
                {
                }

                // Captured before the thread reference is cleared, so the stopped message appears
                // only if a worker had been started.
                bool bShowBeenStoppedMsg = m_thrWorker != null;
                try
                {
                    if (m_thrWorker != null && m_thrWorker.IsAlive)
                    {
                        //Wait for the thread to finish, if it will not finish by cancelled indexer
                        for (int i = 0; i < 20; i++)
                        {
                            // Polls up to 20 times at 100 ms, which gives the worker about two
                            // seconds to exit on its own after the indexer is cancelled.
                            Thread.Sleep(100);
                            if (!m_thrWorker.IsAlive)
                            {
                                break;
                            }
                        }

                        // If the worker is still alive after the wait it is aborted; the worker
                        // catches ThreadAbortException and returns.
                        if (m_thrWorker != null && m_thrWorker.IsAlive) //Force abort
                            m_thrWorker.Abort();
                    }
                }
                catch
                {
                }
                // Cleared in every case, so a later Run creates a fresh worker.
                m_thrWorker = null;

                if (bShowBeenStoppedMsg)
                {
                    m_Reports.Information(
                        m_Language.GetStatement("Index", "Caption"), string.Format(m_Language.GetStatement("Common", "IndexingServiceStopped"), strReason));
                }
            }
        }

        //Add job
        public void Add(long frecID, string filePath)
        {
            lock (m_Jobs)
            {
                IndexJob job = new IndexJob();
                job.FileRecordID = frecID;
                job.SourceFilePath = filePath;
                int cnt = 0;
                // Retries opening the file up to 100 times with a 1 ms sleep, for example while
                // the producer still has it open for writing.
                while (!job.ProtectFile() && cnt < 100)
                {
                    cnt++;
                    Thread.Sleep(1);
                }

                // After 100 failures the error is reported, but the job is still queued, and the
                // worker then runs it without holding the file.
                if(cnt >= 100)
                {
                    m_Reports.Error(
                        m_Language.GetStatement("Index", "Caption"),
                        string.Format(m_Language.GetStatement("Common", "ERR_FileOpen"), job.SourceFilePath));

                }

                m_Reports.Information(
                    m_Language.GetStatement("Index", "Caption"),
                    string.Format(m_Language.GetStatement("Common", "JobAdded"), job.SourceFilePath));
                // Appended at the end; the worker takes from index 0, so jobs run first in, first
                // out.
                m_Jobs.Add(job);
            }
        }



        //Event handler
        private void OnPostProfileFileEndedEvent(PostProfileFileEndedEvent e)
        {
            // Queues a job only when indexing is enabled globally and in the profile, the profile
            // is not preparing a safe copy, and a database record exists to attach the index to.
            if (m_Settings.EnableVideoIndexCreation && //index ON
                e.Profile.Output.Settings.CreateVideoIndex && //index enabled in the profile settings
                !e.Profile.Output.Settings.UseSafeCopy && //dont prepare for cd/dvd
                e.RecordItem != null)  //record exist
            {
                this.Add(e.RecordItem.RecordID, e.OutputInfo.MainFile);
            }
        }


        //Worker thread - indexer
        private void workerThreadMethod()
        {
            // Declared outside the try so that the catch block can release the job's file after a
            // failure.
            IndexJob currJob = null;

            while (true)
            {
                try
                {
                    currJob = null;

                    // Checked at the top of every iteration, so a stop request ends the loop
                    // before the next job is taken.
                    if (m_ExitThreadRequested) break;

                    //Try to get job
                    lock (m_Jobs)
                    {
                        // Only the dequeue runs under the lock; indexing runs outside it, so Add
                        // and Stop are not blocked while a job is processed.
                        if (m_Jobs.Count > 0)
                        {
                            currJob = m_Jobs[0];
                            m_Jobs.RemoveAt(0);
                        }
                    }

                    //Check job num
                    if (currJob == null)
                    {
                        if (m_ExitThreadRequested) break;

                        // Idle poll: with an empty queue the worker wakes once a second and checks
                        // the exit flag both before and after the sleep.
                        Thread.Sleep(1000);

                        if (m_ExitThreadRequested) break;
                        continue;
                    }

                    //Note the target file path. If it points to local one, it gets busy and fails
                    if (m_Settings.SaveToCommonIndexFolder)
                    {
                        // With a common folder, only the file name is kept: a source path ending
                        // in clip.mxf targets clip.mxf inside CommonIndexFolderPath.
                        string strFN = Path.GetFileName(currJob.SourceFilePath);
                        strFN = Path.Combine(m_Settings.CommonIndexFolderPath, strFN);
                        currJob.TargetFilePath = strFN;
                    }
                    else
                    {
                        // Otherwise the index is written beside the source file.
                        currJob.TargetFilePath = currJob.SourceFilePath;
                    }

                    //Make the indexting job
                    m_RemoteIndexer = new ObmenoRemoteIndexer();
                    // The event lets the indexer ask for the source file to be released during its
                    // run; Tag carries the job so the handler can find which file to release.
                    m_RemoteIndexer.ReleaseFileCommand += new EventHandler(m_RemoteIndexer_ReleaseFileCommand);
                    m_RemoteIndexer.Tag = currJob;

                    m_Reports.Information(
                        m_Language.GetStatement("Index", "Caption"),
                        string.Format(m_Language.GetStatement("Common", "IndexingStarted"), currJob.SourceFilePath));

                    // Blocks this thread until the indexer returns. A null result gives neither a
                    // success nor a failure report; true means the index was created and false is
                    // reported as an error.
                    object res = m_RemoteIndexer.Start(currJob.SourceFilePath, currJob.TargetFilePath);

                    if (res != null)
                    {
                        if ((bool)res)
                        {
                            m_Reports.Information(
                                m_Language.GetStatement("Index", "Caption"),
                                string.Format(m_Language.GetStatement("Common", "IndexingCreated"), currJob.SourceFilePath));

                            if (m_RemoteIndexer.IndexFilePath != null)
                            {
                                // When the indexer reports its own output path, that path replaces
                                // the computed target before the extension is added.
                                currJob.TargetFilePath = m_RemoteIndexer.IndexFilePath;
                            }

                            // The recorded sub file path is the target path with .tii1 appended.
                            currJob.TargetFilePath += @".tii1";

                            // A record ID of zero or less has no file record, so no sub file row
                            // is added.
                            if (currJob.FileRecordID > 0)
                            {
                                //Add output to the sub file table
                                Elnenor.Ingest.Db.SubFileRecord sfile = new Elnenor.Ingest.Db.SubFileRecord();
                                sfile.RecordID = currJob.FileRecordID;
                                sfile.FileType = 6;
                                sfile.FilePath = currJob.TargetFilePath;
                                // The rows added here always have size 0 and file type 6.
                                sfile.FileSize = 0;
                                m_Files.SubFileAdd(sfile);
                            }
                        }
                        else
                        {
                            m_Reports.Error(
                                m_Language.GetStatement("Index", "Caption"),
                                string.Format(m_Language.GetStatement("Common", "IndexingErr"), currJob.SourceFilePath));
                        }
                    }

                    // Released after every completed job, whether indexing succeeded or not, so
                    // the file lock does not outlive its job.
                    currJob.ReleaseFile();

                    // Detached and cleared so that Stop does not cancel an indexer that has
                    // already finished.
                    m_RemoteIndexer.ReleaseFileCommand -= new EventHandler(m_RemoteIndexer_ReleaseFileCommand);
                    m_RemoteIndexer.Tag = null;
                    m_RemoteIndexer = null;
                }
                catch (ThreadAbortException)
                {
                    // The abort comes from Stop after the grace period; returning ends the thread
                    // without a report.
                    return;
                }
                catch (Exception ex)
                {
                    // Any other failure is reported and the loop goes on with the next job, so one
                    // bad file does not stop the service.
                    m_Reports.Error(
                        m_Language.GetStatement("Index", "Caption"),
                        string.Format(m_Language.GetStatement("Common", "InternalError"), ex.Message));

                    if (currJob != null)
                    {
                        try
                        {
                            // Releases the file held by the failed job; errors from the release
                            // itself are ignored.
                            currJob.ReleaseFile();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        private void m_RemoteIndexer_ReleaseFileCommand(object sender, EventArgs e)
        {
            //Release file from being locked for every indexing process

            ObmenoRemoteIndexer indexer = (ObmenoRemoteIndexer)sender;

            // The Tag set by the worker identifies the job whose file the indexer needs released.
            IndexJob ij = (IndexJob)indexer.Tag;
            // ReleaseFile tolerates repeated calls, so the worker's release after the job then has
            // nothing left to close.
            ij.ReleaseFile();
        }



        #region Private class - preparation jobs
        /// <summary>
        /// One queued file: its stream holds the source file open from Add until the indexer asks
        /// for it or the job ends.
        /// </summary>
        private class IndexJob
        {
            public string SourceFilePath;
            public string TargetFilePath;
            private FileStream m_Stream;
            public long FileRecordID;

            /// <summary>
            /// Returns true when the file is already held. The stream is opened for writing while
            /// others may only read, which keeps other writers out until ReleaseFile. Any open
            /// failure, such as a missing file or an existing writer, returns false.
            /// </summary>
            public bool ProtectFile()
            {
                if (m_Stream != null) return true;

                try
                {
                    m_Stream = new FileStream(SourceFilePath, FileMode.Open, FileAccess.Write, FileShare.Read);
                }
                catch (Exception)
                {
                    return false;
                }

                return true;
            }

            public void ReleaseFile()
            {
                try
                {
                    if (m_Stream != null)
                        m_Stream.Dispose();

                }
                catch
                {

                }
                // Cleared even if disposing threw, so a later ProtectFile call would open the file
                // again.
                m_Stream = null;
            }

            ~IndexJob()
            {
                // Closes a stream that is still held if the job is garbage collected without
                // ReleaseFile.
                if (m_Stream != null) m_Stream.Dispose();
                m_Stream = null;
            }
        }
        #endregion
    }
}
