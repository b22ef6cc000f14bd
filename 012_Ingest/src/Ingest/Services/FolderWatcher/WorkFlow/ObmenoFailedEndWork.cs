/*
 * Final stage on the failed path. It marks the item as not succeeded, optionally writes a log
 * record for it, and raises the finished event with Failed. The work is done directly in
 * processItem rather than through a worker queue, and Dispose has nothing to release.
 */
using System;
using System.Collections;

using MI2Database;
using Engine.Utility;
using Engine.Utility.Language;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
    /// <summary>
    /// Provides a Last Stage Work Item implementation for Failed Queue
    /// </summary>
    class ObmenoFailedEndWork : MtsFinalWorkItem
    {
        #region Constructor

        public ObmenoFailedEndWork(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, Engine.Utility.Language.IObmenoLanguageProvider lang, MI2Database.IReportRepository reportRep)
            : base(wtc, place, lang, reportRep)
        {
        }

        #endregion

        #region Destructor

        public override void Dispose()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Process the item
        /// </summary>
        protected override MtsWorkItemResult processItem(ObmenoFileItem item)
        {
            item.IsSucceeded = false;
            OnItemStarted(item);

            // A record is written only when AddDbRecord is set.
            if (AddDbRecord)
            {
                // Add FW Log Entry
                FWFileRecord rec = new FWFileRecord();
                rec.FilePath = item.FullPath;
                rec.LastOperation = item.Operation;
                rec.LastMessage = item.Message;
                rec.Result = 2;
                rec.RecordTime = DateTime.Now;
                rec.OutputFile = item.ResultFile;
                // When a renamed source path is set, it replaces the original path in the record.
                if (!String.IsNullOrEmpty(item.RenamedSourcePath))
                    rec.FilePath = item.RenamedSourcePath;
                rec.FileSize = item.OriginalFileSize;
                // A failed insert is only reported; the item still ends as Failed.
                if (!ServiceLocator.GetService<IFileRepository>().FW_AddRecord(rec))
                {
                    string strMsg = String.Format(m_Language.GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_MSG_FWLOG_FAILED),
                        item.FullPath);
                    m_Reports.Error(ToString(), strMsg);                    
                }
            }
            OnItemFinished(item, MtsWorkItemResult.Failed);
            // The stage returns Scucceeded, while the item's own outcome was reported as Failed
            // above.
            return MtsWorkItemResult.Scucceeded;
        }

        #endregion
    }
}
