/*
 * Stage that finds sidecar files next to the source, matching its base name or a prefix of it and
 * having a configured extension. It then deletes them, renames them in place after the result
 * file, or copies them to target directories with an optional source delete. The Delete action
 * ends the stage once deleting is done. Renaming in place happens only when the action is Nothing;
 * with Copy, the result-based name is given to the copies instead. Per-file errors are reported
 * and skipped, so the stage returns Scucceeded unless it is cancelled.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Engine.Utility;
using Engine.Utility.Language;
using MI2Database;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
    /// <summary>
    /// Provides a First Stage Work Item implementation for processing additional source files (sidecar)
    /// to be copied to configured target directories.  Also these additional source files may be deleted after
    /// copy flag is set.
    /// </summary>
    class ObmenoExtraFileActionsWork : ObmenoAsyncWorkItem
    {
        #region Constructor

        public ObmenoExtraFileActionsWork(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, Engine.Utility.Language.IObmenoLanguageProvider lang, MI2Database.IReportRepository reportRep)
            : base(wtc, place, lang, reportRep)
        {
        }

        #endregion

        #region Methods

        protected override MtsWorkItemResult doWork(ObmenoFileItem item)
        {
            MI2SourceFileAction AddlFileOperation = FolderWatcher.Settings.ExtraFiles.AdditionalFileAction;
            MtsFolderWatcherSettings.WatcherExtraFileOptions matchOpts = FolderWatcher.Settings.ExtraFiles;

            // Just return success if nothing need to be done
            if ((AddlFileOperation == MI2SourceFileAction.Nothing) && (matchOpts.RenameAsResultFile == false))
                return MtsWorkItemResult.Scucceeded;

            item.Operation = "Extra Files";

            // Build filename match pattern
            string strMatchPat = System.IO.Path.GetFileNameWithoutExtension(item.FullPath);
            // Example: "Clip0001.mxf" with MatchCharCount 4 gives "Clip", which becomes "Clip."
            // below. A base name no longer than the count is kept whole.
            if (!matchOpts.MatchWholeFileName)
            {
                if (strMatchPat.Length > matchOpts.MatchCharCount)
                    strMatchPat = strMatchPat.Substring(0, matchOpts.MatchCharCount);
            }
            strMatchPat += ".";     // Do not find file that have base as some other file's extra file name

            item.Message = "Locate extra file (sidecar)";

            // The search looks only in the source file's own folder.
            List<string> fileList = MtsFileHelper.FindFilesInFolder(System.IO.Path.GetDirectoryName(item.FullPath), strMatchPat, matchOpts.FileExtensions);
            // Finding no sidecar counts as success with nothing done.
            if (fileList.Count == 0)
                return MtsWorkItemResult.Scucceeded;    // No extra file found

            if (m_CancelRequested)
                return MtsWorkItemResult.Cancelled;

            // Delete the extra files if requested
            if (AddlFileOperation == MI2SourceFileAction.Delete)
            {
                // Each sidecar is deleted on its own; a failure is reported and the remaining
                // files are still tried.
                for (int i = 0; i < fileList.Count; i++)
                {
                    item.Message = "Deleting file " + fileList[i];
                    try
                    {
                        MtsFileHelper.DeleteFileWithParts(fileList[i]);
                    }
                    catch (Exception ex)
                    {
                        string strMsg = String.Format(m_Language.GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_MSG_DEL_FILE_FAILED),
                            fileList[i], ex.Message);
                        m_Reports.Error(ToString(), strMsg);
                        item.Message = strMsg;
                    }

                    if (m_CancelRequested)
                        return MtsWorkItemResult.Cancelled;
                }
                // Operation completed, no other file options
                return MtsWorkItemResult.Scucceeded;
            }

            string strSourceDir = System.IO.Path.GetDirectoryName(item.FullPath);
            // The result file's base name supplies the new name for renames and for renamed
            // copies. For example, ResultFile "Out.mov" and sidecar "Clip0001.xml" give "Out.xml".
            string strNewFilename = System.IO.Path.GetFileNameWithoutExtension(item.ResultFile);

            // Rename extra files if supposed to do so (renames existing file)
            if (matchOpts.RenameAsResultFile && (AddlFileOperation == MI2SourceFileAction.Nothing))
            {
                for (int i = 0; i < fileList.Count; i++)
                {
                    // The renamed file stays in the source folder and keeps its own extension.
                    string strNewPath = Path.Combine(strSourceDir, strNewFilename + System.IO.Path.GetExtension(fileList[i]));
                    item.Message = "Renaming additional file: " + fileList[i];
                    try
                    {
                        File.Move(fileList[i], strNewPath);
                        // The list entry changes only after a successful move, so it keeps the
                        // file's current path.
                        fileList[i] = strNewPath;
                    }
                    catch (Exception ex)
                    {
                        string strMsg = String.Format(m_Language.GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_MSG_RESULT_RENAME_FAILED),
                            fileList[i], ex.Message);
                        m_Reports.Error(ToString(), strMsg);
                        item.Message = strMsg;
                    }

                    if (m_CancelRequested)
                        return MtsWorkItemResult.Cancelled;
                }
            }

            // Additional file action is copy
            if (AddlFileOperation == MI2SourceFileAction.Copy)
            {
                // Each sidecar is copied to every target directory before it can be deleted.
                for (int i = 0; i < fileList.Count; i++)
                {
                    string strSrcFilePath = fileList[i];
                    string strTargetFilename = Path.GetFileName(strSrcFilePath);
                    // Under Copy the source sidecar keeps its name, and only the copy is named
                    // after the result file.
                    if (matchOpts.RenameAsResultFile)
                        strTargetFilename = Path.GetFileNameWithoutExtension(item.ResultFile) +
                            Path.GetExtension(strSrcFilePath);
                    // Reset for each sidecar, so one sidecar's copy failure blocks deleting only
                    // that sidecar.
                    bool bCopyFailed = false;
                    for (int n = 0; n < matchOpts.TargetDirectories.Length; n++)
                    {
                        item.Message = "Copying file " + strSrcFilePath + " To " + matchOpts.TargetDirectories[n];
                        try
                        {
                            // File.Copy without overwrite throws if the target already exists, and
                            // that is reported as a copy failure.
                            copyFile(strSrcFilePath, Path.Combine(matchOpts.TargetDirectories[n],
                                      strTargetFilename));
                        }
                        catch (Exception ex)
                        {
                            bCopyFailed = true;
                            string strMsg = String.Format(m_Language.GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_MSG_COPYFILE_FAILED),
                                fileList[i], ex.Message);
                            m_Reports.Error(ToString(), strMsg);
                            item.Message = strMsg;
                        }
                        if (m_CancelRequested)
                            return MtsWorkItemResult.Cancelled;
                    }

                    // Delete source file after copying if configured to do so
                    if (matchOpts.DeleteAfterCopy && !bCopyFailed)
                    {
                        item.Message = "Deleting file " + strSrcFilePath;
                        try 
                        { 
                            MtsFileHelper.DeleteFileWithParts(strSrcFilePath); 
                        }
                        catch (Exception ex)
                        {
                            string strMsg = String.Format(m_Language.GetStatement(LanguageStrings.STMT_ERROR_CUSTOM, LanguageStrings.STMT_MSG_DEL_FILE_FAILED),
                                strSrcFilePath, ex.Message);
                            m_Reports.Error(ToString(), strMsg);
                            item.Message = strMsg;
                        }
                    }
                    if (m_CancelRequested)
                        return MtsWorkItemResult.Cancelled;
                }
            }

            return MtsWorkItemResult.Scucceeded;
        }

        #endregion

        /// <summary>
        /// Copies with File.Copy without overwrite, so an existing dest makes it throw. It either
        /// returns true or throws, and never returns false.
        /// </summary>
        bool copyFile(string src, string dest)
        {
            File.Copy(src, dest);
            return true;
        }

    }
}
