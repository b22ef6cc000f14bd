/*
 * Stage that runs when ready-file checking is enabled together with extension filtering. It finds
 * files in the source folder that share the source's base name and have a configured ready
 * extension, and copies each one into the output folder of the first transcode profile. Copy
 * errors are reported and skipped, so the stage returns Scucceeded unless it is cancelled.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Engine.Formats;
using Engine.Utility;
using Engine.Utility.Language;
using MI2Database;


namespace Ingest.Services.FolderWatcher.WorkFlow
{
    /// <summary>
    /// Provides a Work Item implementation for copying "ready" file to configured source directory
    /// </summary>
    class ObmenoReadyFileControlWork : ObmenoAsyncWorkItem
    {       
        #region Constructor

        /// <summary>
        /// Limits the queue to one waiting item; a further file that arrives meanwhile is rejected
        /// as queue full.
        /// </summary>
        public ObmenoReadyFileControlWork(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, Engine.Utility.Language.IObmenoLanguageProvider lang, MI2Database.IReportRepository reportRep)
            : base(wtc, place, lang, reportRep) 
        {
            // Only one item may be queued at a time
            m_MaxQueueLength = 1;
        }

        #endregion

        #region Methods

        protected override MtsWorkItemResult doWork(ObmenoFileItem item)
        {
            // Both flags must be on; if either is off, the file passes on untouched.
            if (!FolderWatcher.Settings.SourceFiles.FilterByExtension || !FolderWatcher.Settings.SourceFiles.CheckReadyFile)
                return MtsWorkItemResult.Scucceeded;        // No ready file control

            item.Operation = "Get Ready File";
            item.Message = "Locate \"Ready\" file in same folder";
            string strSourceDir = System.IO.Path.GetDirectoryName(item.FullPath);
            List<string> fileList = MtsFileHelper.FindFilesInFolder(strSourceDir, System.IO.Path.GetFileNameWithoutExtension(item.FullPath),
                FolderWatcher.Settings.SourceFiles.ReadyFileExtensions);
            if (m_CancelRequested)
                return MtsWorkItemResult.Cancelled;

            if (fileList.Count > 0)
            {
                // Only Profiles[0] is read, so the settings need at least one transcode profile.
                string strDestDir = FolderWatcher.Settings.Transcode.Profiles[0].Output.Folder.Folder;
                for (int i = 0; i < fileList.Count; i++)
                {
                    string strReadyFilePath = fileList[i];
                    item.Message = "Copying file " + strReadyFilePath + " To " + strDestDir;
                    try
                    {
                        // Each ready file keeps its own name in the destination folder.
                        copyFile(item, strReadyFilePath, Path.Combine(strDestDir, Path.GetFileName(strReadyFilePath)));
                    }
                    catch (Exception ex)
                    {
                        string strMsg = String.Format(m_Language.GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_MSG_COPYREADY_FAILED),
                            strReadyFilePath, ex.Message);
                        m_Reports.Error(ToString(), strMsg);
                        item.Message = strMsg;
                    }
                    if (m_CancelRequested)
                        return MtsWorkItemResult.Cancelled;
                }
            }

            return MtsWorkItemResult.Scucceeded;
        }

        #endregion
    }
}
