/*
 * Provides the shared run logic for folder watcher work items. Work hands an ObmenoFileItem to the
 * abstract processItem under a per-instance lock and tries again every 100 ms while processItem
 * returns RejectedQueueFull. Cancel only sets a volatile flag, which Work and the copy callbacks
 * poll, so a cancel takes effect between attempts or inside a copy. Derived classes implement
 * processItem and Dispose, raise ItemStarted and ItemFinished through the protected helpers, and
 * use copyFile to copy files while it updates the item's Progress.
 */
using System;
using System.IO;
using System.Threading;
using MI2Database;
using Engine;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using Engine.Utility.IO;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
    internal abstract class MtsFolderWatcherWorkItem : IMtsWorkItem, IDisposable
    {
        #region Fields

        /// <summary>
        /// Each instance has its own lock object, so concurrent Work calls on the same item run
        /// processItem one at a time.
        /// </summary>
        private Object m_SyncObj;
        protected volatile bool m_CancelRequested;
        protected IObmenoLanguageProvider m_Language;
        protected IReportRepository m_Reports;
        private Object m_CurrentParameters;
        /// <summary>
        /// These links to other work items are set by whoever builds the chain; nothing in this
        /// class reads them.
        /// </summary>
        private IMtsWorkItem m_SuccessWork;
        private IMtsWorkItem m_FailedWork;
        private IMtsWorkItem m_NextWork;
        private MtsWorkItemPlace m_WorkPlace;
        private ObmenoFolderWatcher m_FolderWatcher;

        #endregion

        #region Events

        public event WorkItemStartHandler ItemStarted;
        public event WorkItemFinishtHandler ItemFinished;

        #endregion

        #region Properties

        public Object CurrentParameters
        {
            get { return m_CurrentParameters; }
            private set { m_CurrentParameters = value; }
        }

        public IMtsWorkItem SuccessWork
        {
            get { return m_SuccessWork; }
            set { m_SuccessWork = value; }
        }

        public IMtsWorkItem FailedWork
        {
            get { return m_FailedWork; }
            set { m_FailedWork = value; }
        }

        public IMtsWorkItem NextWork
        {
            get { return m_NextWork; }
            set { m_NextWork = value; }
        }

        public MtsWorkItemPlace WorkPlace
        {
            get { return m_WorkPlace; }
            set { m_WorkPlace = value; }
        }

        protected ObmenoFolderWatcher FolderWatcher
        {
            get { return m_FolderWatcher; }
        }

        #endregion

        #region Constructors

        public MtsFolderWatcherWorkItem(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, IObmenoLanguageProvider lang,IReportRepository reportRep)
        {
            m_Language = lang;
            m_Reports = reportRep;
            
            m_SyncObj = new Object();

            m_FolderWatcher = wtc;
            WorkPlace = place;
        }

        #endregion

        #region Public Methods

        public MtsWorkItemResult Work(Object prms)
        {
            m_CurrentParameters = prms;
            // An argument that is not an ObmenoFileItem throws InvalidCastException here, after
            // CurrentParameters has already been set, while null passes through as a null item.
            ObmenoFileItem prmItm = (ObmenoFileItem)prms;
            // The flag is reset on each run, so a Cancel from an earlier run does not cancel this
            // one.
            m_CancelRequested = false;

            MtsWorkItemResult res = MtsWorkItemResult.Failed;

            do
            {
                
                // processItem runs under the lock; Cancel sets the flag without it, so a running
                // attempt sees the request.
                lock (m_SyncObj)
                {
                    res = processItem(prmItm);
                }

                // A cancel seen after an attempt wins over whatever processItem returned.
                if (m_CancelRequested)
                    return MtsWorkItemResult.Cancelled;

                // Example: if the queue stays full for three attempts, about 300 ms of sleep pass
                // before the fourth attempt, and a sleep also follows the final attempt.
                Thread.Sleep(100);
                if (m_CancelRequested)
                    return MtsWorkItemResult.Cancelled;
            }
            while (res == MtsWorkItemResult.RejectedQueueFull);

            return res;
        }

        public void Cancel()
        {
            // Called from another thread; because the flag is volatile, the Work loop and the copy
            // callbacks see the write without taking m_SyncObj.
            m_CancelRequested = true;
        }

        public abstract void Dispose();

        #endregion

        #region Protected Methods

        protected abstract MtsWorkItemResult processItem(ObmenoFileItem item);

        protected void OnItemStarted(ObmenoFileItem item)
        {
            if (ItemStarted != null)
                ItemStarted(this, item);
        }

        protected void OnItemFinished(ObmenoFileItem item, MtsWorkItemResult result)
        {
            if (ItemFinished != null)
                ItemFinished(this, item, result);
        }

        public override string ToString()
        {
            // Work items print as their watcher, so this needs the watcher passed to the
            // constructor.
            return m_FolderWatcher.ToString();
        }

        /// <summary>
        /// Returns true when the copy finishes without a cancel. Returns false when src is missing
        /// or a cancel was requested. Rethrows any copy exception after the cleanup in finally.
        /// </summary>
        protected bool copyFile(ObmenoFileItem item, String src, String dest)
        {
            bool retVal = true;
            Exception err = null;
            try
            {
                item.Progress = 0;

                if (!File.Exists(src))
                    return false;

                // P2 and DNxHD sources go to format-specific helpers that get only the destination
                // directory, while other files are copied to the exact dest path.
                if (Engine.Formats.P2.P2FileHelper.IsP2(src))
                {
                    ObmenoFileHelper.CopyP2File(src, Path.GetDirectoryName(dest), (val) => item.Progress = val,
                        () => m_CancelRequested);
                }
                else if (Engine.Formats.DNxHDFileHelper.IsDNxHD(src))
                {
                    //This condition is added to handle the DNxHD MXF files copy                
                    MtsFileHelper.CopyDNxHDFile(src, Path.GetDirectoryName(dest), (val) => item.Progress = val, 
                        () => m_CancelRequested);
                }
                else
                {
                    MtsFileHelper.CopyFile(src, dest, (val) => item.Progress = val, () => m_CancelRequested);
                }
                
            }
            catch (Exception exc)
            {
                err = exc;
                retVal = false;
            }
            finally
            {
                // On cancel the partial destination is removed together with its parts, and
                // deletion errors are ignored so they cannot replace the original exception.
                if (m_CancelRequested)
                {
                    retVal = false;
                    try
                    {
                        if (File.Exists(dest))
                            MtsFileHelper.DeleteFileWithParts(dest);
                    }
                    catch
                    {

                    }
                }
            }

            // The exception is rethrown only after the finally block, so a copy that failed while
            // cancelled has its partial file deleted first and still throws.
            if (err != null)
                throw (err);

            return retVal;
        }

        #endregion
    }
}
