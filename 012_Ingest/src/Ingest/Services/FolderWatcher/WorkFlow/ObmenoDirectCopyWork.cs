/*
 * First stage that copies the watched file into every configured target directory when its base
 * name or its extension matches the direct-copy settings, and then optionally deletes the source.
 * Items that don't qualify return None, as does every item when direct copy is off, so they go to
 * the next stage unchanged. A qualifying file returns Scucceeded even when some copies fail; a
 * failed copy only prevents the source from being deleted.
 */
using System;
using System.IO;

using Engine.Utility;
using Engine.Utility.Language;
using MI2Database;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
    /// <summary>
    /// Provides a First Stage Work Item implementation for copying a source file to
    /// one or more configured directories (if meeting certain criteria)
    /// </summary>
    class ObmenoDirectCopyWork : ObmenoAsyncWorkItem
    {
        #region Constructor

        /// <summary>
        /// Caps the queue at one waiting item, so a second file that arrives while one is waiting
        /// is rejected as queue full.
        /// </summary>
        public ObmenoDirectCopyWork(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, Engine.Utility.Language.IObmenoLanguageProvider lang, MI2Database.IReportRepository reportRep)
            : base(wtc, place, lang, reportRep) 
        {
            // Only one item may be queued at a time
            m_MaxQueueLength = 1;
        }

        #endregion

        #region Methods

        protected override MtsWorkItemResult doWork(ObmenoFileItem item)
        {
            // Just return success if no direct copy is to be done
            if (!FolderWatcher.Settings.DirectCopy.EnableDirectCopy)
                return MtsWorkItemResult.None;

            MtsFolderWatcherSettings.WatcherDirectCopyOptions Opt = FolderWatcher.Settings.DirectCopy;
            // With both checks off, no file can qualify, so the file passes through.
            if (!Opt.CheckFileName && !Opt.CheckExtension)
            {
                // No condition to copy file
                return MtsWorkItemResult.None;
            }

            // Check for file name match
            bool bNameMatch = false;
            if (Opt.CheckFileName)
            {
                string strBaseFilename = System.IO.Path.GetFileNameWithoutExtension(item.FullPath);
                // All three modes compare without case using the current culture. For example,
                // base name "Clip_HD" with NameText "hd" matches Contains and EndsWith but not
                // StartsWith. Any other mode leaves bNameMatch false.
                if (Opt.NameSearchType == MtsTextSearchType.Contains)
                {
                    if (strBaseFilename.IndexOf(Opt.NameText, StringComparison.CurrentCultureIgnoreCase) > -1)
                        bNameMatch = true;
                }
                else if (Opt.NameSearchType == MtsTextSearchType.StartsWith)
                {
                    bNameMatch = strBaseFilename.StartsWith(Opt.NameText, StringComparison.CurrentCultureIgnoreCase);
                }
                else if (Opt.NameSearchType == MtsTextSearchType.EndsWith)
                {
                    bNameMatch = strBaseFilename.EndsWith(Opt.NameText, StringComparison.CurrentCultureIgnoreCase);
                }
            }
            else
                bNameMatch = false;

            // Check for file extension match
            bool bExtMatch = false;
            if (Opt.CheckExtension)
            {
                if (Opt.FileExtensions != null)
                {
                    // GetExtension returns ".mxf" with its dot. The dot is removed, so either
                    // "mxf" or "MXF" in the list matches, and a file with no extension never
                    // matches.
                    string strExt = System.IO.Path.GetExtension(item.FullPath);
                    if (!String.IsNullOrEmpty(strExt))
                    {
                        strExt = strExt.Remove(0, 1);
                        for (int i = 0; i < Opt.FileExtensions.Length; i++)
                        {
                            if (String.Compare(Opt.FileExtensions[i], strExt, true) == 0)
                            {
                                bExtMatch = true;
                                break;
                            }
                            // This is reached only for a non-matching entry, so cancellation is
                            // checked between extension comparisons.
                            if (m_CancelRequested)
                                return MtsWorkItemResult.Cancelled;
                        }
                    }
                }
            }
            else
                bExtMatch = false;

            // Name and extension are alternatives: either match alone qualifies the file.
            if (!bNameMatch && !bExtMatch)
            {
                // Not qualified for direct copy, just return
                return MtsWorkItemResult.None;
            }

            // Ok to do direct copy
            bool bCopyFailed = false;
            // Each target gets the source's file name. A failure is reported and the loop goes on
            // to the remaining targets. With an empty target list nothing is copied and
            // bCopyFailed stays false.
            for (int i = 0; i < Opt.TargetDirectories.Length; i++)
            {
                item.Message = "Copying Source File to " + Opt.TargetDirectories[i];
                try
                {
                    copyFile(item, item.FullPath, System.IO.Path.Combine(Opt.TargetDirectories[i],
                        System.IO.Path.GetFileName(item.FullPath)));
                }
                catch (Exception ex)
                {
                    string strMsg = String.Format(m_Language.GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_MSG_COPYFILE_FAILED),
                        item.FullPath, ex.Message);
                    bCopyFailed = true;
                    m_Reports.Error(ToString(), strMsg);
                    item.Message = strMsg;
                }
                // A cancel after any target returns before the source can be deleted.
                if (m_CancelRequested)
                    return MtsWorkItemResult.Cancelled;
            }

            // Delete source file if configured to do so and every copy succeeded
            if (Opt.DeleteAfterCopy && !bCopyFailed)
            {
                item.Message = "Direct copy end, deleting source file";
                try
                {
                    // A delete failure is only reported, and the result is still Scucceeded.
                    MtsFileHelper.DeleteFileWithParts(item.FullPath);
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
