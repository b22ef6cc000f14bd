/*
 * Runs a pipeline stage's file work on a single background thread. processItem adds the item to
 * m_ItemQueue under a lock on that list and starts a worker if none is alive. workerThread takes
 * items oldest first, calls the subclass's doWork and routes the item to NextWork, SuccessWork or
 * FailedWork according to the result. The queue list is also the lock object shared by both sides.
 * m_CancelRequested is checked at the top of each loop pass and after each doWork, and Dispose
 * waits briefly for the worker before aborting it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Engine.Utility.Language;
using Engine.Utility;
using Engine.Formats;
using MI2Database;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
    /// <summary>
    /// Provides an abstract base class for Work Items to be processed on another thread
    /// </summary>
    abstract class ObmenoAsyncWorkItem : MtsFolderWatcherWorkItem
    {
        #region Fields

        /// <summary>
        /// Worker that drains m_ItemQueue; processItem replaces it with a new thread once it is no
        /// longer alive.
        /// </summary>
        protected System.Threading.Thread m_thrWorker;
        protected System.Collections.Generic.List<ObmenoFileItem> m_ItemQueue;
        /// <summary>
        /// Zero means no limit. A positive value caps the items waiting in the queue, not counting
        /// the one the worker has already taken.
        /// </summary>
        protected Int32 m_MaxQueueLength = 0;
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Runs on the worker thread. None sends the item to NextWork, and Scucceeded and Failed
        /// pick SuccessWork or FailedWork; any other result leaves the item unrouted.
        /// </summary>
        protected abstract MtsWorkItemResult doWork(ObmenoFileItem item);

        #endregion

        #region Constructors

        public ObmenoAsyncWorkItem(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, Engine.Utility.Language.IObmenoLanguageProvider lang, MI2Database.IReportRepository reportRep)
            : base(wtc, place, lang, reportRep)
        {
            m_ItemQueue = new List<ObmenoFileItem>(2);
        }


        #endregion

        #region Destructor

        /// <summary>
        /// Cleans up worker thread and queue
        /// </summary>
        public override void Dispose()
        {
            int iWaitCount = 0;

            // Check for worker process is running or need to be Abort
            if (m_thrWorker != null)
            {
                // Polls at most 50 times at 100 ms, so about five seconds pass before the thread
                // is aborted.
                while ((m_thrWorker.IsAlive) && (iWaitCount < 50))
                {
                    Thread.Sleep(100);
                    iWaitCount++;
                }
                if (m_thrWorker.IsAlive)
                {
                    try { m_thrWorker.Abort(); }
                    catch (Exception) { }
                }
                m_thrWorker = null;
            }

            // Clear queue
            m_ItemQueue.Clear();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add a file to the work queue
        /// </summary>
        protected override MtsWorkItemResult processItem(ObmenoFileItem item)
        {
            lock (m_ItemQueue)
            {
                // The check is made inside the lock, so after a cancel no new item is queued.
                if (m_CancelRequested)
                    return MtsWorkItemResult.Cancelled;
                // With a limit of 1, one item may wait while another is being processed, and a
                // third arrival is rejected.
                if ((m_MaxQueueLength > 0) && (m_ItemQueue.Count >= m_MaxQueueLength))
                    return MtsWorkItemResult.RejectedQueueFull;

                m_ItemQueue.Add(item);

                // Start worker thread if not already running
                if ((m_thrWorker == null) || !m_thrWorker.IsAlive)
                {
                    m_thrWorker = new Thread(new ThreadStart(workerThread));
                    m_thrWorker.IsBackground = true;
                    m_thrWorker.Priority = ThreadPriority.Normal;
                    m_thrWorker.Name = "AsyncWorkItem Worker";
                    m_thrWorker.Start();
                }
            }
            return MtsWorkItemResult.Queued;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Worker thread procedure to process item queue
        /// </summary>
        private void workerThread()
        {
            while (true)
            {
                ObmenoFileItem item = null;

                try
                {
                    if (m_CancelRequested)
                        break;

                    // An empty queue makes the worker sleep one second and poll again instead of
                    // exiting, so it stays alive between items.
                    if (m_ItemQueue.Count == 0)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    lock (m_ItemQueue)
                    {
                        // The oldest item is removed under the lock before processing, so
                        // processItem can keep enqueuing while doWork runs.
                        item = m_ItemQueue[0];
                        m_ItemQueue.RemoveAt(0);
                    }
                    OnItemStarted(item);

                    MtsWorkItemResult iResult = doWork(item);
                    if (m_CancelRequested)
                        break;

                    IMtsWorkItem worknext = null;
                    // None is reported to listeners as Scucceeded, yet the item is forwarded along
                    // NextWork rather than SuccessWork.
                    if (iResult == MtsWorkItemResult.None)
                    {
                        // Just pass item along to next
                        OnItemFinished(item, MtsWorkItemResult.Scucceeded);
                        worknext = NextWork;
                    }
                    else if (iResult == MtsWorkItemResult.Scucceeded)
                    {
                        OnItemFinished(item, MtsWorkItemResult.Scucceeded);
                        worknext = SuccessWork;
                    }
                    else if (iResult == MtsWorkItemResult.Failed)
                    {
                        OnItemFinished(item, MtsWorkItemResult.Failed);
                        worknext = FailedWork;
                    }

                    // For Cancelled or any other result worknext stays null, so no finished event
                    // is raised and the item is not passed on.
                    if (worknext != null)
                        worknext.Work(item);
                }
                catch (ThreadAbortException)
                { }
                catch (Exception ex)
                {
                    // Report processing errors and keep going
                    if (m_CancelRequested)
                        break;

                    // The text comes from the service locator's providers, not from the instance's
                    // own language and report fields.
                    string strMsg = String.Format(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_OP_GENERIC_EXCEPTION), ex.Message);
                    ServiceLocator.GetService<IReportRepository>().Error(ToString(), strMsg);

                    if (item != null)
                    {
                        // The error text replaces the item's message, so the failed path records
                        // why processing stopped.
                        item.Message = strMsg;
                        OnItemFinished(item, MtsWorkItemResult.Failed);

                        // Send on to the next handler to just create the "Failed" record
                        try { if (FailedWork != null) FailedWork.Work(item); }
                        catch (Exception) { }
                    }
                }
            }
        }

        #endregion
    }
}
