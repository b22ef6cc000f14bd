/*
 * Copies recorded media files from watched folders to configured target file systems and records
 * each copy in the file repository. A background timer thread periodically scans each transfer
 * folder, marks eligible files for transfer, and starts one worker thread per marked file, up to a
 * concurrency limit. Each worker calls transferFile, which copies sub-files such as metadata and
 * index, then the main file, adds database records for the copies, stamps the transfer time and
 * optionally launches an external action. The same transferFile path is also used synchronously by
 * CheckTransferBeforeDelete. A shared cancel flag stops the timer loop and the workers, and it is
 * toggled by Dispose and by settings updates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

using Engine;
using Engine.Events;
using Engine.Formats.P2;
using Engine.Formats;
using Engine.Settings;
using Engine.Threading;
using Engine.Utility;
using Engine.Utility.Language;
using Engine.Utility.IO; 

using Elnenor.Ingest.Db;

using MI2Database;

using Path = System.IO.Path;

namespace Ingest.Services.Transfer
{
    /// <summary>
    /// Implements the transfer service; its timer thread and worker threads share m_CancelOperation
    /// and m_WorkerList.
    /// </summary>
    public class FileTransferService : IFileTransferService, IDisposable
    {
        /// <summary>
        /// Static, so every instance of the service advances the same counter; CheckTransfer does
        /// real work only when it wraps to zero.
        /// </summary>
        private static int m_TimerCount;

        /// <summary>
        /// Created lazily by startThread and reused afterwards; it calls CheckTransfer repeatedly
        /// until CheckTransfer returns State.Exit.
        /// </summary>
        private Thread m_Timer;
        private TransferSettings m_Settings;
        /// <summary>
        /// Raised by Dispose or by disabling the settings, and cleared when the settings are
        /// re-enabled; it is polled by the timer loop, by folder scanning and, through isCancelled,
        /// by every running transfer.
        /// </summary>
        private bool m_CancelOperation;
        /// <summary>
        /// Running jobs keyed by file record id; it also serves as the lock object, so a record is
        /// never transferred by two workers at once and the count enforces MaxConcurrentTransfers.
        /// </summary>
        private Dictionary<long, TransferJob> m_WorkerList;

        private IReportRepository m_Reports;
        private IFileRepository m_Files;
        private IObmenoLanguageProvider m_Language;
        private IEventHub m_EventHub;
        
        static FileTransferService()
        {
            // Starting at 46, the first call to CheckTransfer that does work is the 14th, because
            // the counter steps 47, 48 … 59 and then wraps to 0.
            m_TimerCount = 46;
        }

        /// <summary>
        /// Initializes the FileTransferService
        /// </summary>
        /// <param name="sett">Transfer settings</param>
        /// <param name="lang">Language provider</param>
        /// <param name="reportRep">Report repository</param>
        /// <param name="fileRep">File repository</param>
        /// <param name="eventHub">Event Hub</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileTransferService(TransferSettings sett, IObmenoLanguageProvider lang, IReportRepository reportRep, IFileRepository fileRep, IEventHub eventHub)
        {
            m_Language = lang;
            m_Reports = reportRep;
            m_Files = fileRep;
            m_EventHub = eventHub;

            // When no settings are passed, a default instance is stored first, so the setter below
            // receives a non-null value to subscribe to.
            if (sett == null)
            {
                m_Settings = new TransferSettings();
            }
            // Assigning through the property, not the field, attaches m_Settings_OnUpdate, so
            // later changes to the settings start or stop the timer thread.
            Settings = sett ?? m_Settings;

            // The number passed is only an initial capacity; the real limit comes from
            // m_Settings.MaxConcurrentTransfers.
            m_WorkerList = new Dictionary<long, TransferJob>(10);
        }

        #region "File Transfer Helper Functions"
        /// <summary>
        /// Transfers one file record and returns true only if every step succeeds. It first checks
        /// the source, then builds the target folder, picks a free target name, copies sub-files
        /// (rolling them back on error), copies the main file, adds database records for the copy,
        /// stamps the transfer time and runs the optional action. cancelCheck is polled between
        /// steps, and a cancellation makes the method return false without any event. Failures are
        /// reported through m_Reports and a FileTransferFailedEvent. The target file system is
        /// always disposed in the finally block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool transferFile(long id, string srcFile, string targetDir, TransferFolderSettings sett, MI2Action _action, Function<bool> cancelCheck)
        {
            IFileSystem dstFileSys = null;

            string dstDir = targetDir;

            try {
            #region "Check file before transfer"

                // Cancellation is polled before each costly step, so a shutdown stops the transfer
                // at the next step boundary.
                if (cancelCheck())
                {
                    return false;
                }

                // A missing source also marks the record as lost inside
                // checkFileExistsBeforeTransfer, so only the event is published here.
                if (!checkFileExistsBeforeTransfer(id, srcFile, cancelCheck))
                {
                     m_EventHub.Publish(new FileTransferFailedEvent
                     {
                         SourceFilePath = srcFile,
                         DestinationPath = targetDir,
                         Message = Strings.File_not_found
                     });
                    return false;
                }

                #endregion

                m_Reports.Information(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(Strings.Starting_file_transfer, srcFile));

                // The record supplies the output format, the metadata and index paths, and the
                // fields copied into the new record after the copy.
                FileRecord recSrc = m_Files.FileByID(id);

                // A file is handled as P2 or DNxHD when either its path or its recorded output
                // format says so. This decides both how the main file is copied and whether plain
                // sub-files are skipped.
                bool isP2 = P2FileHelper.IsP2(srcFile) || recSrc.OutputFormat == FileFormats.P2;
                bool isDNxHD = DNxHDFileHelper.IsDNxHD(srcFile) || recSrc.OutputFormat == FileFormats.DNxHD;

                #region "Create folder structure"

                if (cancelCheck())
                {
                    return false;
                }

                // From here on dstDir refers to the target file system rather than to targetDir,
                // so errors below report the resolved folder.
                dstFileSys = getTargetFileSystem(sett, targetDir);

                dstDir = dstFileSys.RootDirectory;

                // Only when folder settings are known is the source's subfolder structure below
                // the watched folder recreated under the target root; otherwise files land
                // directly in the root.
                if (sett != null)
                {
                    string reqFolders = getRequiredFolderStructure(sett.Folder, srcFile);
                    dstDir = dstFileSys.Combine(dstDir, reqFolders);
                }
                if (!dstFileSys.DirectoryExists(dstDir))
                {
                    dstFileSys.CreateDirectory(dstDir);
                }
                #endregion

                #region "Create file name"

                // The target keeps the source file name unless that name is already taken.
                string dst = dstFileSys.Combine(dstDir, Path.GetFileName(srcFile));

                // On a name clash, the version notation from the resource strings is inserted
                // between the base name and the extension and formatted with a counter starting at
                // 1. The counter increases until FileExists reports a free name, and the loop
                // polls cancellation on every try.
                if (dstFileSys.FileExists(dst))
                {
                    int verCount = 1;
                    string dstNameFormat = dstFileSys.Combine(dstDir, Path.GetFileNameWithoutExtension(srcFile) + Strings.Transfer_File_Version_Notation + Path.GetExtension(srcFile));

                    dst = string.Format(dstNameFormat, verCount);

                    while (dstFileSys.FileExists(dst))
                    {
                        if (cancelCheck())
                        {
                            return false;
                        }
                        verCount++;
                        dst = string.Format(dstNameFormat, verCount);
                    }
                }

                #endregion

                m_Reports.Information(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_Transfer_Target), srcFile, dst));

                #region "Copy sub files including metadata and index files"

                if (cancelCheck())
                {
                    return false;
                }

                // Sub-files that were copied successfully are collected so they can be deleted on
                // a later error, or written to the database after the main copy succeeds.
                var copedSubFiles = new List<SubFileRecord>();
                var subFile = m_Files.SubFileGetAll(id);

                if (subFile == null)
                {
                    subFile = new List<SubFileRecord>();
                }

                // Metadata and index paths stored on the main record are treated as extra
                // sub-files. They take the source's record id and record date, so they are copied
                // and re-registered like the others.
                if (!string.IsNullOrWhiteSpace(recSrc.MetadataFile))
                {
                    subFile.Add(new SubFileRecord { FilePath = recSrc.MetadataFile, FileType = (long)OutputFileType.Metadata, RecordID = recSrc.RecordID, CreationDate = recSrc.RecordDate });
                }
                if (!string.IsNullOrWhiteSpace(recSrc.IndexFile))
                {
                    subFile.Add(new SubFileRecord { FilePath = recSrc.IndexFile, FileType = (long)OutputFileType.Index, RecordID = recSrc.RecordID, CreationDate = recSrc.RecordDate });
                }

                bool copyError = false;
                if (subFile.Count > 0)
                {

                    for (int i = 0; i < subFile.Count; i++)
                    {
                        if (cancelCheck())
                        {
                            return false;
                        }

                        SubFileRecord srcSub = subFile[i];
                        try
                        {
                            // A sub-file that is missing on disk is skipped silently and does not
                            // count as an error.
                            if (!File.Exists(srcSub.FilePath))
                            {
                                continue;
                            }
                            string targetDirSub = dstFileSys.GetDirectoryName(dst);
                            string sourceDirSub;
                            // Metadata and snapshot sub-files are renamed after the target main
                            // file plus their own extension. For example, target clip.mxf with
                            // metadata info.xml gives clip.mxf.xml next to the copy.
                            if (srcSub.FileType == (long)OutputFileType.Metadata ||
                                srcSub.FileType == (long)OutputFileType.Snapshot ||
                                srcSub.FileType == (long)OutputFileType.Snapshot)
                            {
                                string ext = Path.GetExtension(srcSub.FilePath);

                                targetDirSub = dstFileSys.Combine(targetDirSub, dstFileSys.GetFileName(dst)) + ext;
                            }
                            else
                            {
                                // For P2 sources, sub-files that are not metadata or snapshots are
                                // not copied separately here.
                                if (isP2)
                                {
                                    continue;
                                }
                                targetDirSub = dstFileSys.Combine(targetDirSub, Path.GetFileName(srcSub.FilePath));
                            }

                            // After the copy, the record's FilePath is switched to the target
                            // path, so the later SubFileAdd stores the location of the copy;
                            // sourceDirSub keeps the old path for the log line.
                            dstFileSys.CopyFile(srcSub.FilePath, targetDirSub, null, cancelCheck);
                            sourceDirSub = srcSub.FilePath;
                            srcSub.FilePath = targetDirSub;
                            copedSubFiles.Add(srcSub);

                            m_Reports.Information(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_File_Copied), sourceDirSub, targetDirSub));
                        }
                        catch (Exception ex)
                        {
                            copyError = true;
                            m_Reports.Error(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_Sub_File_Copy_Error), srcSub.FilePath, ex.Message));

                             m_EventHub.Publish(new FileTransferFailedEvent
                             {
                                 SourceFilePath = srcFile,
                                 SubFilePath = srcSub.FilePath,
                                 DestinationPath = dstDir,
                                 Exception = ex
                             });

                            // The first failed sub-file stops the loop, and the copyError branch
                            // below deletes what was copied so far.
                            break;
                        }

                    }
                }

                // Deletion errors during rollback are swallowed so that every copied sub-file gets
                // a delete attempt; the transfer then reports failure.
                if (copyError)
                {
                    for (int i = 0; i < copedSubFiles.Count; i++)
                    {
                        try
                        {
                            dstFileSys.DeleteFile(copedSubFiles[i].FilePath);
                        }
                        catch { }
                    }

                    return false;
                }

                #endregion

                #region "Copy main files"

                try
                {
                    // P2 copies are given the target folder and DNxHD copies the parent of that
                    // folder, while plain files go to the versioned name in dst. Because of this,
                    // dst is the exact copy path only for plain files.
                    if (isP2)
                    {
                        ObmenoFileHelper.CopyP2File(srcFile, dstDir, null, cancelCheck, dstFileSys);
                    }
                    else if (isDNxHD)
                    {
                        // Note the GetDirectoryName call: DNxHD output is placed one level above
                        // dstDir.
                        ObmenoFileHelper.CopyDNxHDFile(srcFile, dstFileSys.GetDirectoryName(dstDir), null, cancelCheck, dstFileSys);
                    }
                    else
                    {
                        dstFileSys.CopyFile(srcFile, dst, null, cancelCheck);
                    }
                }
                catch (Exception ex)
                {
                    m_Reports.Error(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_File_Copy_Error), ex.Message));

                    m_EventHub.Publish(new FileTransferFailedEvent
                    {
                        SourceFilePath = srcFile,
                        DestinationPath = dstDir,
                        Exception = ex
                    });

                    return false; 
                }

                #endregion

                #region "Copy records to database"

                // The database is updated only after the main copy succeeded, so a failed copy
                // leaves no new file record behind.
                FileRecord newFileRec = addTransferredFileRecord(recSrc, dst);

                for (int i = 0; i < copedSubFiles.Count; i++)
                {
                    SubFileRecord t = copedSubFiles[i];
                    // Resetting ID to 0 lets SubFileAdd insert a new row instead of reusing the
                    // source sub-file's id, and RecordID links the row to the new file record.
                    t.ID = 0; t.RecordID = newFileRec.RecordID;
                    m_Files.SubFileAdd(copedSubFiles[i]);
                }

                #endregion

                #region "Set transfer date and run action"
                if (cancelCheck())
                {
                    return false;
                }

                // The transfer time is stamped on the source record, which is what
                // CheckTransferBeforeDelete checks to skip files that were already transferred.
                m_Files.SetTransferDateTime(id, DateTime.Now);

                m_Reports.Information(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_File_Copied), srcFile, dst));

                if (cancelCheck())
                {
                    return false;
                }

                if (_action != null)
                {
                    m_Reports.Information(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_Running_Action), _action.Program));

                    if (cancelCheck())
                    {
                        return false;
                    }

                    try
                    {
                        // In the action's parameter string, %1 is replaced by the source path and
                        // %2 by the target path, for example "-in %1 -out %2".
                        string param = _action.Parameters.Replace("%1", srcFile);
                        param = param.Replace("%2", dst);

                        // The action process is started but not waited on, so its exit code does
                        // not affect the transfer result.
                        Process.Start(_action.Program, param);
                    }
                    catch (Exception ex)
                    {
                        m_Reports.Error(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_Action_Error), ex.Message));

                        m_EventHub.Publish(new FileTransferFailedEvent
                        {
                            SourceFilePath = srcFile,
                            DestinationPath = dstDir,
                            Exception = ex,
                            Message = Strings.Action_error + _action.Name
                        });

                        return false;
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // An exception raised while cancelling is treated as a cancellation: no error is
                // logged and no event is published.
                if (cancelCheck())
                {
                    return false;
                }
                m_Reports.Error(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_Transfer_Error), srcFile, ex.Message));

                m_EventHub.Publish(new FileTransferFailedEvent
                {
                    SourceFilePath = srcFile,
                    DestinationPath = dstDir,
                    Exception = ex
                });
                    
                return false;
            }
            finally
            {
                // Not every IFileSystem implementation is disposable, so the cast is conditional.
                if (dstFileSys != null)
                {
                    (dstFileSys as IDisposable)?.Dispose();
                }
            }

            // Reached only when every step, including the optional action, has finished without
            // returning false.
            return true;
        }

        /// <summary>
        /// Gets target file system
        /// </summary>
        /// <param name="sett">folder settings</param>
        /// <param name="targetAddress">full address of target location</param>
        /// <returns>target file system object</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IFileSystem getTargetFileSystem(TransferFolderSettings sett, string targetAddress)
        {
            if (sett != null)
            {
                // When folder settings exist, the file system is built from their type name and
                // settings, and targetAddress is not used.
                return ServiceLocator.GetService<IFileSystemFactory>().Create(sett.FileSystemName, sett.FileSystemSettings);
            }

            // Without folder settings, the address itself is parsed as a connection string, such
            // as the TransferPath stored on a record.
            return ServiceLocator.GetService<IFileSystemFactory>().CreateByConnectionString(targetAddress);
        }

        #endregion

        /// <summary>
        /// Gets or sets transfer settings
        /// </summary>
        public TransferSettings Settings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Settings; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The handler is detached from the old instance before the swap, so updates to a
                // replaced settings object no longer start or stop the thread. When the
                // constructor passes its own default instance, this detaches and then reattaches
                // the same object.
                if (m_Settings != null)
                {
                    m_Settings.OnUpdate -= m_Settings_OnUpdate;
                }
                m_Settings = value;
                value.OnUpdate += m_Settings_OnUpdate;
            }
        }
        
        /// <summary>
        /// Disposes the object and releases its resources
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The flag is set first so that the timer callback and running workers see it; the
            // short sleep happens before the timer thread is told to exit.
            m_CancelOperation = true;
            if (m_Timer != null)
            {
                System.Threading.Thread.Sleep(10);
                m_Timer.Exit();
            }
        }

        /// <summary>
        /// Performs the initial operations
        /// </summary>
        /// <returns>Returns true on successful operation</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Run()
        {
            // Run always returns true; a disabled service simply does not start its thread until a
            // settings update enables it.
            if (m_Settings.Enabled)
            {
                startThread();
            }

            return true;
        }

        /// <summary>
        /// Starts the transfer thread
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void startThread()
        {
            // The timer thread object is created only once; later calls, including those from
            // m_Settings_OnUpdate, call Start again on the same instance.
            if (m_Timer == null)
            {
                m_Timer = new Thread(this.CheckTransfer, Strings.Transfer_thread_name, 1000);
            }

            m_Timer.Start();
        }

        #region "Thread Functions"

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isCancelled()
        {
            return m_CancelOperation;
        }
        /// <summary>
        /// CheckTransfer function used by the timer thread
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private State CheckTransfer(Thread.ExitChecker _isExiting)
        {
            // Returning State.Exit ends the timer thread's loop once Dispose or disabled settings
            // have raised the flag.
            if (m_CancelOperation)
            {
                return State.Exit;
            }

            // Because m_TimerCount is static and counts modulo 60, only every 60th call scans the
            // folders and the other calls return immediately.
            m_TimerCount = (m_TimerCount + 1) % 60;
            if (m_TimerCount != 0)
            {
                return State.Continue;
            }

            #region "Checking transfer folders"

            m_Reports.DebugInformation(Tags.MODULE_TRANSFER, Strings.Starting_transfer_processing);

            // Folders are scanned one after another on the timer thread; only the file copies run
            // in parallel, on worker threads.
            for (int i = 0; i < m_Settings.TransferFolders.Count; i++)
            {
                if (m_CancelOperation)
                {
                    return State.Exit;
                }
                CheckTransferFolder(m_Settings.TransferFolders[i], _isExiting);
            }

            m_Reports.DebugInformation(Tags.MODULE_TRANSFER, Strings.Stopping_transfer_processing);

            #endregion

            return State.Continue;
        }

        /// <summary>
        /// Populates the files to be sent in next transfer cycle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckTransferFolder(TransferFolderSettings _transferFolderSettings, Thread.ExitChecker _isExiting)
        {
            //| Skip transfer if time or date does not fit settings

            TimeSpan waitTime = TimeSpan.Zero;

            // With the preferred-times mode, the folder is skipped entirely outside the preferred
            // window, and inside it files qualify without any minimum age. In every other mode,
            // files must be at least MinutesAfterCreation minutes old.
            if (_transferFolderSettings.TransferTimeType == TransferTimeTypes.BetweenThePreferredTransferTimes)
            {
                if (!m_Settings.IsCurrentTimeBetweenPreferedTimes)
                {
                    return;
                }
            }
            else
            {
                waitTime = new TimeSpan(0, _transferFolderSettings.MinutesAfterCreation, 0);
            }

            //| Get files from database
            var markForTran = m_Files.FilesTransferableUnder(_transferFolderSettings.Folder, waitTime);

            if (m_CancelOperation)
            {
                return;
            }

            if (markForTran.Count > 0)
            {
                // The registered file system type whose name matches the folder settings turns
                // those settings into the connection string stored with each marked file.
                var fsType = ServiceLocator.GetService<IFileSystemFactory>().RegisteredTypes.FirstOrDefault(x => x.TypeName == _transferFolderSettings.FileSystemName);

                foreach (var kp in markForTran)
                {
                    // The stored address is what CheckTransferBeforeDelete later reads back as the
                    // record's TransferPath.
                    string add = fsType.GetConnectionString(_transferFolderSettings.FileSystemSettings);
                    m_Files.MarkForTransfer(kp.Key, add);

                    if (m_CancelOperation)
                    {
                        return;
                    }
                    System.Threading.Thread.Sleep(1);
                    if (m_CancelOperation)
                    {
                        return;
                    }
                }
            }

            // This runs even when no new files were marked, so files marked in earlier passes are
            // still picked up.
            checkAndTransferMarkedFiles(_transferFolderSettings, _isExiting);
        }

        /// <summary>
        /// Checks files, which are marked to be transferred.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkAndTransferMarkedFiles(TransferFolderSettings _transferFolderSettings, Thread.ExitChecker _isExiting)
        {
            // Each entry's Key is the file record id and Value.Key is the source file path, as
            // used when building the TransferJob below.
            var markForTransfer = m_Files.FilesMarkedToBeTransferedUnderFolder(_transferFolderSettings.Folder);

            if (m_CancelOperation)
            {
                return;
            }

            #region "Checking files marked for transfer"

            foreach (var fileAddress in markForTransfer)
            {
                if (m_CancelOperation)
                {
                    return;
                }
                System.Threading.Thread.Sleep(1);
                if (m_CancelOperation)
                {
                    return;
                }

                #region "Cancel the transfer process if cancellation confirmed"

                // _isExiting is the timer thread's own exit check, separate from
                // m_CancelOperation, and stops the scheduling of further jobs.
                if (_isExiting())
                {
                    m_Reports.Warning(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_Transfer_Cancelled));
                    return;
                }
                #endregion

                #region "Managing concurrent transfers"

                lock (m_WorkerList)
                {
                    // Once the limit is reached, the rest of the marked files wait for a later
                    // pass.
                    if (m_WorkerList.Count >= m_Settings.MaxConcurrentTransfers)
                    {
                        return;
                    }

                    // A record that already has a running worker is skipped, so it is never copied
                    // twice in parallel.
                    if (m_WorkerList.ContainsKey(fileAddress.Key))
                    {
                        continue;
                    }

                    TransferJob job = new TransferJob()
                    {
                        FileRecordId = fileAddress.Key,
                        FilePath = fileAddress.Value.Key,
                        TargetDir = _transferFolderSettings.Address,
                        FolderSettings = _transferFolderSettings,
                        ExitChecker = _isExiting
                    };
                    // The job is added under the lock before its thread starts, so the worker's
                    // removal in its finally block cannot come before the add.
                    m_WorkerList.Add(job.FileRecordId, job);

                    System.Threading.Thread worker = new System.Threading.Thread(transferWorkerThread);
                    // Background threads do not keep the process alive; a transfer still running
                    // at exit is stopped only through the cancel flag.
                    worker.IsBackground = true;
                    worker.Start(job);
                }

                #endregion

            }
            #endregion
        }

        /// <summary>
        /// Worker thread for parallel file transfer
        /// </summary>
        /// <param name="prm">Transfer job</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void transferWorkerThread(object prm)
        {
            TransferJob job = (TransferJob)prm;

            try
            {
                // isCancelled ties the transfer to m_CancelOperation; the action is passed only
                // when RunAction is set.
                bool isTransferred = transferFile(job.FileRecordId, job.FilePath, job.TargetDir, job.FolderSettings, m_Settings.RunAction ? m_Settings.Action : null, isCancelled);

                if (m_CancelOperation)
                {
                    return;
                }

                if (isTransferred && job.FolderSettings.DeleteAfterTransfer)
                {
                    // The record is re-read after the copy, so a protection flag set during the
                    // transfer still prevents deletion.
                    if (m_Files.FileByID(job.FileRecordId).IsProtected)
                    {
                        m_Reports.Warning(
                            m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER),
                            m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_Protected_File_Not_Deleted));
                    }
                    else
                    {
                        m_Reports.Information(
                            m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER),
                            m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_Deleting_Source_File));

                        // The source is only marked for deletion here; no file is removed by this
                        // method.
                        m_Files.MarkForDeletion(job.FileRecordId);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Reports.Error(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), ex.ToString());
            }
            finally
            {
                // The job is always removed, even after an exception, so its concurrency slot is
                // freed and the record can be scheduled again.
                lock (m_WorkerList)
                {
                    if (m_WorkerList.ContainsKey(job.FileRecordId))
                    {
                        m_WorkerList.Remove(job.FileRecordId);
                    }
                }
            }
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Gets the required folder structure for the destination folder
        /// </summary>
        /// <param name="baseFolder">Watched base folder</param>
        /// <param name="filePath">Source file path</param>
        /// <returns>Relative folder path below the base folder</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getRequiredFolderStructure(string baseFolder, string filePath)
        {
            // Only lengths are compared, so filePath is assumed to lie under baseFolder; a base
            // longer than the path yields no subfolder.
            if (baseFolder.Length > filePath.Length)
            {
                return "";
            }
            // Example: base D:\Watch and file D:\Watch\A\B\clip.mxf give the directory
            // D:\Watch\A\B.
            filePath = Path.GetDirectoryName(filePath);
            if (filePath.Length > baseFolder.Length)
            {
                // The extra character skips the separator when the base lacks a trailing
                // backslash. Base D:\Watch (8 characters) gives Substring(9) = A\B, and D:\Watch\
                // (9 characters) gives the same result; a file directly in the base yields "".
                string res = filePath.Substring(baseFolder.EndsWith(@"\") ? baseFolder.Length : baseFolder.Length + 1);
                return res;
            }
            return "";
        }

        #endregion
        /// <summary>
        /// Transfers the file before deleting it.
        /// </summary>
        /// <param name="_id">File record id</param>
        /// <param name="cancelCheck">Cancellation check</param>
        /// <returns>Returns false if the transfer failed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckTransferBeforeDelete(long _id, Function<bool> cancelCheck)
        {
            FileRecord recMain = m_Files.FileByID(_id);
            // True means there is nothing to do: the record has no transfer target, or it already
            // has a transfer date from an earlier transfer.
            if (recMain.TransferPath == null || recMain.TransferDate.HasValue)
            {
                return true;
            }

            m_Reports.DebugInformation(Tags.MODULE_TRANSFER, Strings.Transf_before_delete);

            TransferFolderSettings sett = null;

            // The trailing backslash is added only to the in-memory record, before it is used as
            // the connection string in the fallback call below.
            if (!recMain.TransferPath.EndsWith(@"\"))
            {
                recMain.TransferPath += @"\";
            }

            for (int i = 0; i < m_Settings.TransferFolders.Count; i++)
            {
                TransferFolderSettings tranSett = m_Settings.TransferFolders[i];
                // The longest watched folder that is a case-insensitive prefix of the file path
                // supplies the settings. Without one, the stored connection string is used as the
                // target.
                if (recMain.FileName.StartsWith(tranSett.Folder, StringComparison.CurrentCultureIgnoreCase)
                    && (sett == null || tranSett.Folder.Length > sett.Folder.Length))
                {
                    sett = tranSett;
                }
            }
  
            // This runs synchronously on the caller's thread with the caller's cancel check, and
            // it does not go through m_WorkerList, so the concurrency limit does not apply.
            if (sett != null)
            {
                if (!transferFile(_id, recMain.FileName, sett.Address, sett, m_Settings.RunAction? m_Settings.Action: null, cancelCheck))
                {
                    return false;
                }
            }
            else if (!transferFile(_id, recMain.FileName, recMain.TransferPath, null, m_Settings.RunAction ? m_Settings.Action : null, cancelCheck))
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FileRecord addTransferredFileRecord(FileRecord sourceFileRecord, string transferredFile)
        {
            // The new record points at the transferred file path and copies the media fields of
            // the source; the short argument is the length of the source's TransferPath, or 0 when
            // there is none.
            FileRecordData data = new FileRecordData(sourceFileRecord.AudioStreamCount, sourceFileRecord.EncoderName, sourceFileRecord.EncoderType, transferredFile, sourceFileRecord.FileSize, sourceFileRecord.FileType, (short)(sourceFileRecord.TransferPath != null ? sourceFileRecord.TransferPath.Length : 0), sourceFileRecord.MediaDuration, sourceFileRecord.RecordMode, sourceFileRecord.VideoStreamCount, false, false, sourceFileRecord.OutputFormat);

            data.RecordDate = sourceFileRecord.RecordDate;
            data.AudioBitrate = sourceFileRecord.AudioBitrate;
            data.VideoBitrate = sourceFileRecord.VideoBitrate;
            data.VideoHeight = sourceFileRecord.VideoHeight;
            data.VideoWidth = sourceFileRecord.VideoWidth;
            // Protection is carried over to the copy, so a protected source yields a protected
            // transferred record.
            data.IsProtected = sourceFileRecord.IsProtected;

            FileRecord newFileRec = m_Files.AddNewRecord(data);

            return newFileRec;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool checkFileExistsBeforeTransfer(long id, string srcFile, Function<bool> cancelCheck)
        {
            // Only the local path is checked, with File.Exists, and not through the target file
            // system.
            if (!File.Exists(srcFile))
            {

                if (cancelCheck())
                {
                    return false;
                }
                // The record is marked as lost only when the check was not cancelled; in both
                // cases false is returned.
                m_Files.MarkAsLost(id);
                m_Reports.Error(m_Language.GetStatement(ApplicationStatements.Information_Title, Tags.MODULE_TRANSFER), string.Format(m_Language.GetStatement(ApplicationStatements.File_Info, ApplicationStatements.Message_File_Not_Found), srcFile));
                return false;
            }
            return true;
        }

        /// <summary>
        /// TransferSettings OnUpdate event handler
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_Settings_OnUpdate(object sender, EventArgs e)
        {
            // Enabling clears the cancel flag before starting the thread, so the timer callback
            // does not immediately return State.Exit.
            if (m_Settings.Enabled)
            {
                m_CancelOperation = false;
                startThread();
            }
            else
            {
                // Disabling sets the flag first, so running workers stop at their next cancel
                // check before the timer thread is stopped.
                m_CancelOperation = true;
                if (m_Timer != null)
                {
                    System.Threading.Thread.Sleep(10);
                    m_Timer.Stop(int.MaxValue);
                }
            }
        }

        /// <summary>
        /// Data of a single file transfer job
        /// </summary>
        private class TransferJob
        {
            /// <summary>
            /// These fields are filled by checkAndTransferMarkedFiles and passed to
            /// transferWorkerThread as its thread start parameter.
            /// </summary>
            public long FileRecordId;
            public string FilePath;
            public string TargetDir;
            public TransferFolderSettings FolderSettings;
            public Thread.ExitChecker ExitChecker;
        }

    }
}
