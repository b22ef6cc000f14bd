/*
 * This final work-flow step handles items that completed. It marks the item succeeded, clears its
 * message and, when AddDbRecord is set, stores a folder-watcher record through IFileRepository.
 * All of this is wrapped in started and finished events.
 */
using System;
using System.IO;
using Engine;
using MI2Database;

using Engine.Utility.Language;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
     internal class MtsSucceessfulEndWork: MtsFinalWorkItem
     {
          public MtsSucceessfulEndWork(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, IObmenoLanguageProvider lang, IReportRepository reportRep): base (wtc, place, lang, reportRep)
          {
          }

          public override void Dispose()
          {
          }

        protected override MtsWorkItemResult processItem(ObmenoFileItem item)
          {
			OnItemStarted(item);

			item.IsSucceeded = true;
               // Cleared before the record is built, so LastMessage is always empty for successful
               // records.
               item.Message = "";
               if (AddDbRecord)
               {
                    MI2Database.FWFileRecord rc = new MI2Database.FWFileRecord();
                    rc.FilePath = item.FullPath;
                    rc.LastOperation = item.Operation;
                    rc.LastMessage = item.Message;
                    // A Result of 1 marks a successful record.
                    rc.Result = 1;
                    rc.RecordTime = DateTime.Now;
                    rc.OutputFile = item.ResultFile;
                    // When the source step renamed the file, the record stores the renamed path
                    // instead of the original one.
                    if (!string.IsNullOrEmpty(item.RenamedSourcePath))
                         rc.FilePath = item.RenamedSourcePath;
                    rc.FileSize = item.OriginalFileSize;
                    // OutputFileSize is left unset when there is no result file or the file no
                    // longer exists.
                    if (!string.IsNullOrEmpty(rc.OutputFile) && File.Exists(rc.OutputFile))
                    {
                         FileInfo fi = new FileInfo(rc.OutputFile);
                         rc.OutputFileSize = fi.Length;
                    }

                    // A failed insert is only reported; the item still finishes as Succeeded.
                    if (!ServiceLocator.GetService<MI2Database.IFileRepository>().FW_AddRecord(rc))
                    {
                         string message = string.Format(m_Language.GetStatement(LanguageTerm.Error, "folder watcher: cannot add to database - {0}"), item.FullPath);
                         m_Reports.Error(ToString(), message);
                    }
               }

			OnItemFinished(item, MtsWorkItemResult.Scucceeded);
			return MtsWorkItemResult.Scucceeded;
          }
     }
}
