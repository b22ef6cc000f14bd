/*
 * This work-flow step disposes of a processed source file according to the watcher's
 * SourceFileAction. It can delete the file, leave it in place (optionally renamed after the result
 * file), or copy it to the target directories. For Copy with DeleteAfterCopy, exactly one target
 * and the same drive root as the result file, the step first tries a single move. If that move
 * fails, it falls back to copying to each target and deleting the source after at least one copy
 * succeeds. Cancellation is checked between stages. Only a failed delete returns Failed; other
 * errors are reported and stored in item.Message while the step still ends Succeeded.
 */
using System;
using System.IO;
using Engine;
using MI2Database;
using Engine.Formats.P2;
using Engine.Formats;
using Engine.Utility;
using Engine.Utility.Language;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
     internal class MtsSourceFileActionsWork: ObmenoAsyncWorkItem
     {
          public MtsSourceFileActionsWork(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, IObmenoLanguageProvider lang, IReportRepository reportRep): base (wtc, place, lang, reportRep)
          {
          }

          protected override MtsWorkItemResult doWork(ObmenoFileItem item)
          {
               MI2SourceFileAction action = FolderWatcher.Settings.SourceFiles.SourceFileAction;
               item.Operation = "Manage source file...";

               // The Delete action removes the file together with its parts and ends the step
               // here, before any cancellation check.
               if ( action == MI2SourceFileAction.Delete )
			{
                    item.Message = "Deleting source file...";
                    try
                    {
                         MtsFileHelper.DeleteFileWithParts(item.FullPath, null);
                    }
                    catch (Exception ex)
                    {
                         string message = string.Format(m_Language.GetStatement(LanguageTerm.Error, "folder watcher: deleting \"{0}\" - {1}"), item.FullPath, ex.Message);
                         m_Reports.Error(ToString(), message);
                         item.Message = message;
                         return MtsWorkItemResult.Failed;
                    }

                    return MtsWorkItemResult.Scucceeded;
               }

			if (m_CancelRequested)
				return MtsWorkItemResult.Cancelled;

               MtsFolderWatcherSettings.WatcherSourceFileOptions opts = FolderWatcher.Settings.SourceFiles;
               string fullPath = item.FullPath;
               // Renaming happens only for the Nothing action. For example, D:\in\clip.mxf with
               // ResultFile E:\out\Show_01.mp4 becomes D:\in\Show_01.mxf.
               if (opts.RenameAsResultFile && action == MI2SourceFileAction.Nothing)
               {
                    item.Message = "Renaming source file...";
                    try
                    {
                         string dir = Path.GetDirectoryName(fullPath);
                         string sfile = Path.GetFileNameWithoutExtension(item.ResultFile);
                         string srcfile = Path.Combine(dir, sfile+Path.GetExtension(fullPath));
                         // Set before the move so the path is known; the catch clears it again if
                         // the move fails.
                         item.RenamedSourcePath = srcfile;
                         File.Move(fullPath, srcfile);
                         fullPath = srcfile;
                    }
                    catch (Exception ex)
                    {
                         // Cleared so that later steps, such as the database record, keep the
                         // original path.
                         item.RenamedSourcePath = null;
                         string msg = string.Format(m_Language.GetStatement(LanguageTerm.Error, "folder watcher: renaming \"{0}\" - {1}"), item.FullPath, ex.Message);
                         m_Reports.Error(ToString(), msg);
                         item.Message = msg;
                    }
               }

			if (m_CancelRequested)
				return MtsWorkItemResult.Cancelled;
			
			// Nothing returns Succeeded even when the rename above failed.
			if (action == MI2SourceFileAction.Nothing)
                    return MtsWorkItemResult.Scucceeded;

			if (action == MI2SourceFileAction.Copy)
               {
                    // The result file's drive root, compared below with the single target's root
                    // to decide whether a move can replace copy plus delete.
                    string prgDrv = Path.GetPathRoot(item.ResultFile);
                    string fileName = Path.GetFileName(fullPath);
                    // For Copy the source file itself is never renamed on disk; the result-based
                    // name is used only for the destination file.
                    if (opts.RenameAsResultFile)
                         fileName = Path.GetFileNameWithoutExtension(item.ResultFile) + Path.GetExtension(fullPath);
                    // The roots are compared case-insensitively. For example, a ResultFile on
                    // E:\out and a single target e:\archive give "E:\" and "e:\", which match, so
                    // the file is moved.
                    if (opts.DeleteAfterCopy && opts.TargetDirectories.Length == 1 && string.Compare(prgDrv, Path.GetPathRoot(opts.TargetDirectories[0]), true) == 0 )
				{
                         item.Message = $"Moving file to { opts.TargetDirectories[0] }...";
					try
					{
						// The P2 and DNxHD helpers receive only the target directory and a
						// callback that returns m_CancelRequested; fileName is used only by the
						// plain File.Move.
						if (P2FileHelper.IsP2(fullPath))
							ObmenoFileHelper.MoveP2File(fullPath, opts.TargetDirectories[0], () => { return m_CancelRequested; });
						else if (DNxHDFileHelper.IsDNxHD(fullPath))
							MtsFileHelper.MoveDNxHDFile(fullPath, opts.TargetDirectories[0], () => { return m_CancelRequested; });
						else
                                   File.Move(fullPath, Path.Combine(opts.TargetDirectories[0], fileName));
							
						return MtsWorkItemResult.Scucceeded;
					}
					catch (Exception ex)
					{
                         // After a failed move, control falls through to the copy loop below.
                         string message = string.Format(m_Language.GetStatement(LanguageTerm.Error, "folder watcher: moving \"{0}\" - {1}"), fullPath, ex.Message);
                         m_Reports.Error(ToString(), message);
                         item.Message = message;
                    }
                }

				{    
					if (m_CancelRequested)
						return MtsWorkItemResult.Cancelled;

                    bool copied = false;
                    // Each target is tried independently; a failure is logged and the loop moves
                    // on to the next target. With no targets, copied stays false and nothing is
                    // deleted.
                    for (int i=0; i<opts.TargetDirectories.Length; i++)
                    {
                         item.Message = $"Copying source file to { opts.TargetDirectories[i] }...";
                         try
                         {
                              copyFile(item, fullPath, Path.Combine(opts.TargetDirectories[i], fileName));
                              copied = true;
                         }
                         catch (Exception ex)
                         {
                              string message = string.Format(m_Language.GetStatement(LanguageTerm.Error, "folder watcher: copying \"{0}\" - {1}"), fullPath, ex.Message);
                              m_Reports.Error(ToString(), message);
                              item.Message = message;
                         }

						// Checked after each target, so cancelling can leave only some targets
						// copied, and the source is not deleted.
						if (m_CancelRequested)
							return MtsWorkItemResult.Cancelled;
                    }

                    // Runs only when at least one of the copies above succeeded.
                    if (opts.DeleteAfterCopy && copied)
                    {
                         item.Message = "Deleting source file...";
                         try
                         {
                              MtsFileHelper.DeleteFileWithParts(fullPath, null);
                         }
                         catch (Exception ex)
                         {
                              string message = string.Format(m_Language.GetStatement(LanguageTerm.Error, "folder watcher: deleting \"{0}\" - {1}"), fullPath, ex.Message);
                              m_Reports.Error(ToString(), message);
                              item.Message = message;
                         }
                    }
               }
			}

               // Returned after copying even when some or all copies failed.
               return MtsWorkItemResult.Scucceeded;
          }
     }
}
