using System;
using System.IO;

using Engine.Utility;
using Engine.Utility.Language;
using MI2Database;
using Engine.Formats;
using Engine.Formats.P2;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
    /// <summary>
    /// Provides a Fifth Stage Work Item implementation for processing source files that have issues during ingest.
    /// Copy/move the source file to a configured "failed" directory
    /// </summary>
    class ObmenoFailedFileActionsWork : ObmenoAsyncWorkItem
    {
        #region Constructor

        public ObmenoFailedFileActionsWork(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, Engine.Utility.Language.IObmenoLanguageProvider lang, MI2Database.IReportRepository reportRep)
            : base(wtc, place, lang, reportRep)
        { 
        }

        #endregion

        #region Methods

        protected override MtsWorkItemResult doWork(ObmenoFileItem item)
        {
            // Set first so the item stays flagged as failed even if this stage exits early.
            item.IsSucceeded = false;

            MI2SourceFileAction FailedOperation = FolderWatcher.Settings.FailedFiles.FailedFileAction;
            MtsFolderWatcherSettings.WatcherFailedFileOptions opts = FolderWatcher.Settings.FailedFiles;

            // Just return success if no failed file action set
            if (FailedOperation == MI2SourceFileAction.Nothing)
                return MtsWorkItemResult.Scucceeded;

            item.Operation = "Failed File Copy/Move";

            // copy to failed folder
            if (FailedOperation == MI2SourceFileAction.Copy)
            {
                // Check whether we are moving between drives, if so copy and delete regardless of rename/move flag setting
                string strSourcePath = System.IO.Path.GetPathRoot(item.FullPath);
                string strFailedPath = System.IO.Path.GetPathRoot(opts.CopyToFolderPath);

                try
                {
                    string strDestPath = System.IO.Path.Combine(opts.CopyToFolderPath, System.IO.Path.GetFileName(item.FullPath));
                    if (m_CancelRequested)
                        return MtsWorkItemResult.Cancelled;

                    // Moves only when the source and failed folders share a root; across roots the
                    // file is copied and the source deleted further down.
                    if (opts.DeleteAfterCopy && (String.Compare(strSourcePath, strFailedPath, true) == 0))
                    {
                        item.Message = "Moving Source File to " + strDestPath;
                        // P2 and DNxHD sources go through their own helpers so that related parts
                        // move together; each aborts when a cancel is requested.
                        if (P2FileHelper.IsP2(item.FullPath))
                        {
                            MtsFileHelper.MoveP2File(item.FullPath, strDestPath, () =>
                              {
                                  return m_CancelRequested;
                              });
                        }
                        else if (DNxHDFileHelper.IsDNxHD(item.FullPath))
                        {
                            MtsFileHelper.MoveDNxHDFile(item.FullPath, strDestPath, () =>
                              {
                                  return m_CancelRequested;
                              });
                        }
                        else
                        {
                            File.Move(item.FullPath, strDestPath);
                        }
                    }
                    else
                    {
                        // Copy Only
                        item.Message = "Copying Source File to " + strDestPath;
                        copyFile(item, item.FullPath, strDestPath);
                    }
                }
                catch (Exception ex)
                {
                    string strMsg = String.Format(m_Language.GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_MSG_COPYFILE_FAILED),
                        item.FullPath, ex.Message);
                    m_Reports.Error(ToString(), strMsg);
                    item.Message = strMsg;
                    // A copy or move error sends the item to FailedWork of this stage and skips
                    // the delete below.
                    return MtsWorkItemResult.Failed;
                }
            }

            if (m_CancelRequested)
                return MtsWorkItemResult.Cancelled;

            // Delete the failed source file if requested
            if (opts.DeleteAfterCopy)
            {
                try 
                {
                    // After a move the source no longer exists, so the existence check stops a
                    // second delete.
                    if (File.Exists(item.FullPath))
                    {
                        MtsFileHelper.DeleteFileWithParts(item.FullPath);
                    }
                }
                catch (Exception ex)
                {
                    string strMsg = String.Format(m_Language.GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_MSG_DEL_FILE_FAILED),
                        item.FullPath, ex.Message);
                    m_Reports.Error(ToString(), strMsg);
                    item.Message = strMsg;
                }
            }

            return MtsWorkItemResult.Scucceeded;
        }

        #endregion
    }
}
