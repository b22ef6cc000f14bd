namespace Ingest.Services.GarbageCollection
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Engine;
    using Engine.Threading;
    using Engine.Unmanaged.Storage;
    using Engine.Utility;
    using Engine.Utility.Language;
    using Ingest.Services.Transfer;
    using MI2Database;
    using Elnenor.Ingest.Db;
    using System.Runtime.CompilerServices;

    public class GarbageCollectionService : IGarbageCollectionService, IDisposable
    {
        private GCSettings m_Settings = null;
        public GCSettings Settings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Settings;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                // The old settings object is unhooked so that a replaced instance can no longer
                // restart or stop this service.
                if (null != m_Settings)
                    m_Settings.OnUpdate -= m_Settings_OnUpdate;

                m_Settings = value;
                // A null value throws here. The constructor passes new defaults whenever it is
                // given no settings.
                value.OnUpdate += m_Settings_OnUpdate;
            }
        }

        private bool m_CancelOperation = false;

        private DateTime? m_CheckManuallyWarned = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GarbageCollectionService(GCSettings sett, IObmenoLanguageProvider lang, IReportRepository reportRep, IFileRepository fileRep, IFileTransferService fileTransfer)
        {
            m_Language = lang;
            m_Reports = reportRep;
            m_Files = fileRep;
            m_FileTransfer = fileTransfer;

            if (null == sett)
                sett = new GCSettings();

            Settings = sett;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The flag is set before the thread exits, so every loop in progress sees it at its
            // next check and returns early.
            m_CancelOperation = true;

            if (null != m_Timer)
            {
                System.Threading.Thread.Sleep(10);
                m_Timer.Exit();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Run()
        {
            if (m_Settings.Enabled)
                startThread();

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void startThread()
        {
            // The thread object is created once and is started again when the service is
            // re-enabled.
            if (m_Timer == null)
                m_Timer = new Thread(checkGarbage, "IngestServer.GarbageCollectionService", 1000);

            m_Timer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isCancelled()
        {
            return m_CancelOperation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private State checkGarbage(Thread.ExitChecker _isExiting)
        {
            if (m_CancelOperation)
                return State.Exit;

            // The thread callback fires often, but the collection pass runs only when the counter
            // wraps to zero, so once every 60 ticks. Because the counter is static and starts at
            // 46, the first pass comes after 14 ticks, and every instance of this service shares
            // one count.
            m_TimerCount = (m_TimerCount + 1) % 60;

            if (0 != m_TimerCount)
                return State.Continue;

            try
            {
                // Files left marked by an earlier pass are removed first, so their freed space
                // counts before any folder is judged to need more.
                long removeSizeFiles = collectMarkedFiles(_isExiting);

                Dictionary<GCFolderItemSettings, bool> statuses = new Dictionary<GCFolderItemSettings, bool>();

                foreach (GCFolderItemSettings item in m_Settings.GCFolders)
                {
                    statuses.Add(item, true);
                }

                // Each round marks at most one file per folder that still needs space, then
                // deletes what was marked. A folder drops out once it has enough space, has
                // nothing left to mark, or throws.
                while (statuses.ContainsValue(true))
                {
                    if (m_CancelOperation)
                        return State.Exit;

                    foreach (GCFolderItemSettings item in m_Settings.GCFolders)
                    {
                        if (m_CancelOperation)
                            return State.Exit;

                        try
                        {
                            if (statuses[item])
                            {
                                if (item.NeedsSpace)
                                {
                                    // When the thread is asked to exit, the folder is taken out of
                                    // later rounds, but this round still marks one more file.
                                    if (_isExiting())
                                    {
                                        m_Reports.Warning(m_Language.GetStatement("GarbageCollector", "Title"), m_Language.GetStatement("FolderWasNotEmpty", "Description"));
                                        statuses[item] = false;
                                    }

                                    if (!findFileForDeletion(item))
                                    {
                                        // A Value of 0 makes NeedsSpace always true, so running
                                        // out of files is expected then and is not reported as an
                                        // error.
                                        if (0 != item.Value)
                                            m_Reports.Error(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("NoFilesFoundToMarkForDeletion", "Format"), item.Folder));

                                        statuses[item] = false;
                                    }
                                }
                                else
                                {
                                    statuses[item] = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_Reports.Error(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("CollectFilesErrorFormat", "Format"), item.Folder) + "[Source: " + ex.Source + "] " + ex.Message + "\n\n" + ex.StackTrace);
                            statuses[item] = false;
                        }
                    }

                    if (m_CancelOperation)
                        return State.Exit;

                    long tmp = collectMarkedFiles(_isExiting);

                    if (m_CancelOperation)
                        return State.Exit;

                    removeSizeFiles += tmp;

                    // If folders still need space but this round freed no bytes, looping again
                    // would only mark and fail on the same files. The loop stops here instead, and
                    // the manual-check error is raised at most once per ten minutes.
                    if (statuses.ContainsValue(true) && 0 == tmp)
                    {
                        if ((false == m_CheckManuallyWarned.HasValue) || (m_CheckManuallyWarned.Value < DateTime.Now - new TimeSpan(0, 10, 0)))
                        {
                            m_Reports.Error(m_Language.GetStatement("GarbageCollector", "Title"), m_Language.GetStatement("PleaseCheckManually", "Message"));
                            m_CheckManuallyWarned = DateTime.Now;
                        }

                        break;
                    }
                }

                if (removeSizeFiles > 0)
                {
                    // The total is in bytes until here. After this it is in KB and the GB and MB
                    // labels divide by further powers of 1024. For example, 3,221,225,472 bytes
                    // becomes 3,145,728 KB, which is shown as "3GB".
                    removeSizeFiles /= 1024;
                    string formatedSize;

                    if (removeSizeFiles > 1024 * 1024)
                        formatedSize = (Math.Round((decimal)removeSizeFiles / (1024 * 1024), 2)).ToString() + "GB";
                    else if (removeSizeFiles > 1024)
                        formatedSize = (Math.Round((decimal)removeSizeFiles / 1024, 2)).ToString() + "MB";
                    else
                        formatedSize = (removeSizeFiles).ToString() + "KB";

                    m_Reports.Information(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("TotalFormat", "Format"), formatedSize));
                }
            }
            catch (Exception ex)
            {
                m_Reports.Error(m_Language.GetStatement("GarbageCollector", "Title"), "f1:" + ex.Message);
            }

            if (m_CancelOperation)
                return State.Exit;

            return State.Continue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private long collectMarkedFiles(Thread.ExitChecker _isExiting)
        {
            var markedFiles = m_Files.FilesMarkedToBeDeleted();

            if (m_CancelOperation)
                return 0;

            long removedBytes = 0;

            foreach (KeyValuePair<long, string> pair in markedFiles)
            {
                if (m_CancelOperation)
                    return removedBytes;

                System.Threading.Thread.Sleep(1);

                if (m_CancelOperation)
                    return removedBytes;

                if (_isExiting())
                    return removedBytes;

                m_Reports.Information(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("InformationFormate", "Format"), pair.Value));

                if (!File.Exists(pair.Value))
                {
                    m_Files.MarkAsLost(pair.Key);
                    continue;
                }

                var fInfo = new System.IO.FileInfo(pair.Value);

                if (m_CancelOperation)
                    return removedBytes;

                // A file whose transfer is not yet confirmed keeps its mark and is tried again on
                // a later pass. It is never deleted before the move completes.
                if (!m_FileTransfer.CheckTransferBeforeDelete(pair.Key, isCancelled))
                {
                    if (m_CancelOperation)
                        return removedBytes;

                    m_Reports.Error(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("FileNotDeleatedMoveIsNotConfirmedFormat", "Format"), pair.Value));
                    continue;
                }

                if (m_CancelOperation)
                    return removedBytes;

                try
                {
                    // The length is read before deletion because the file cannot be measured
                    // afterwards. It is added to the total only after Refresh shows the file is
                    // really gone.
                    long removeSize = fInfo.Length;
                    FileRecord formatInfo = m_Files.FileByID(pair.Key);

                    // A marked file with no record is skipped without deletion, so it stays marked
                    // and comes back on every pass.
                    if (null == formatInfo)
                        continue;

                    MtsFileHelper.DeleteFileWithParts(fInfo.FullName, formatInfo.OutputFormat);

                    // FileInfo caches its state, so without Refresh, Exists would still report the
                    // value from before the delete.
                    fInfo.Refresh();
                    if (fInfo.Exists)
                        throw new Exception(string.Format(m_Language.GetStatement("FailedToDeleteFormat", "Format"), pair.Value));

                    removedBytes += removeSize;
                    m_Files.SetDeletionDateTime(pair.Key, DateTime.Now);
                    m_Reports.Information(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("FileDeletedAccordingToSettingFormat", "Format"), pair.Value));

                    if (m_CancelOperation)
                        return removedBytes;

                    var relatedFiles = m_Files.SubFileGetAll(pair.Key);

                    // The metadata and index files are deleted together with the stored sub-files.
                    // Entries added here have no database ID, so the ID > 0 checks skip database
                    // updates for them.
                    if (null == relatedFiles)
                        relatedFiles = new List<SubFileRecord>();

                    if (!string.IsNullOrWhiteSpace(formatInfo.MetadataFile))
                        relatedFiles.Add(new SubFileRecord() { FilePath = formatInfo.MetadataFile, FileType = (long)ObmenoSubFileType.Metadata, RecordID = formatInfo.RecordID, CreationDate = formatInfo.RecordDate });

                    if (!string.IsNullOrWhiteSpace(formatInfo.IndexFile))
                        relatedFiles.Add(new SubFileRecord() { FilePath = formatInfo.IndexFile, FileType = (long)ObmenoSubFileType.Index, RecordID = formatInfo.RecordID, CreationDate = formatInfo.RecordDate });

                    if (relatedFiles.Count > 0)
                    {
                        for (int i = 0; i < relatedFiles.Count; i++)
                        {
                            if (m_CancelOperation)
                                return removedBytes;

                            SubFileRecord record = relatedFiles[i];

                            try
                            {
                                if (!File.Exists(record.FilePath))
                                {
                                    // A missing sub-file is flagged as lost once, and only if it
                                    // has a database row and is not flagged already.
                                    if (!record.IsLost && record.ID > 0)
                                        m_Files.SubFileSetLostState(record.ID, true);

                                    continue;
                                }

                                long removeSizeRelated = new FileInfo(record.FilePath).Length;

                                File.Delete(record.FilePath);
                                removedBytes += removeSizeRelated;

                                m_Reports.Information(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("FileDeletedAccordingToSettingFormat", "Format"), record.FilePath));

                                if (record.ID > 0)
                                    m_Files.SubFileSetDeleted(record.ID, DateTime.Now);
                            }
                            catch (Exception subEx)
                            {
                                m_Reports.Error(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("FailedToDeleteWithErrorFormat", "Format"), record.FilePath, subEx.Message));
                            }
                        }
                    }

                    if (m_Settings.DeleteEmptyFolders)
                    {
                        try
                        {
                            // This runs after the main file and its side files are gone, so their
                            // folders can already be empty.
                            MtsFileHelper.DeleteFilesEmptyParents(fInfo.FullName, formatInfo.OutputFormat);
                        }
                        catch (Exception subEx2)
                        {
                            m_Reports.Warning(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("ErrorDeleteingEmptyFolderFormat", "Format"), subEx2.Message));
                        }
                    }

                    if (m_CancelOperation)
                        return removedBytes;

                    // RECORD AND FILE INFO EXTERNALLY
                    if (m_Settings.RunAction && null != m_Settings.Action)
                    {
                        m_Reports.Information(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("RunningExternalProgramFormat", "Format"), m_Settings.Action.Program));

                        try
                        {
                            // $(FilePath) in the configured parameters is replaced with the path
                            // of the deleted file. The program is started without waiting for it
                            // to finish.
                            string arguments = m_Settings.Action.Parameters.Replace("$(FilePath)", fInfo.FullName);
                            System.Diagnostics.Process.Start(m_Settings.Action.Program, arguments);
                        }
                        catch (Exception extEx)
                        {
                            m_Reports.Error(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("RunningExternalProgramFailedFormat", "Format"), extEx.Message));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors that come from cancellation are not reported, and the bytes freed so
                    // far are returned.
                    if (m_CancelOperation)
                        return removedBytes;

                    m_Reports.Error(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("FileDeleteErrorFormat", "format"), ex.Message));
                }
            }

            return removedBytes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool findFileForDeletion(GCFolderItemSettings setting)
        {
            KeyValuePair<long, string>? oldestFile = null;
            FileInfo fInfo = null;

            // Records whose files no longer exist are marked lost and the query repeats, so each
            // loop moves on to the next oldest record until an existing file is found or none
            // remain.
            do
            {
                if (m_CancelOperation)
                    return false;

                oldestFile = m_Files.OldestFileUnder(setting.Folder);

                if (m_CancelOperation)
                    return false;

                if (null == oldestFile)
                {
                    if (0 != setting.Value)
                        m_Reports.DebugWarning("GarbageCollectionService", string.Format(m_Language.GetStatement("NoFilesFoundToMarkForDeletionUnderFormat", "Format"), setting.Folder));

                    return false;
                }

                if (System.IO.File.Exists(oldestFile.Value.Value))
                {
                    fInfo = new FileInfo(oldestFile.Value.Value);
                    break;
                }

                m_Files.MarkAsLost(oldestFile.Value.Key);
            }
            while (null != oldestFile);

            // Age protection applies only to the oldest file. If that one is too new, every other
            // file under the folder is newer still, so nothing is marked in this round.
            if (setting.ProtectByAge && (DateTime.Now - fInfo.LastWriteTime < new TimeSpan(setting.LifeTimeInDays, 0, 0, 0)))
            {
                if (0 != setting.Value)
                    m_Reports.Warning(m_Language.GetStatement("GarbageCollector", "Title"), string.Format(m_Language.GetStatement("FolderYetOneFileProtectedFormat", "Format"), setting.Folder, (setting.LifeTimeInDays).ToString()));

                return false;
            }

            // A file with a move folder is marked both for transfer and for deletion. Deletion
            // then waits until CheckTransferBeforeDelete confirms the transfer.
            if (null != setting.MoveFolder)
            {
                m_Files.MarkForTransfer(oldestFile.Value.Key, setting.MoveFolder);
                m_Reports.DebugInformation("GarbageCollectionService", string.Format("The file ({0}) marked for moving.", oldestFile.Value.Value));
            }

            if (m_CancelOperation)
                return false;

            m_Files.MarkForDeletion(oldestFile.Value.Key);
            m_Reports.DebugInformation("GarbageCollectionService", string.Format("The file ({0}) marked for deletion.", oldestFile.Value.Value));

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_Settings_OnUpdate(object sender, EventArgs e)
        {
            if (m_Settings.Enabled)
            {
                // Re-enabling clears the cancel flag before the thread is started. Otherwise
                // checkGarbage would return Stop at once.
                m_CancelOperation = false;
                startThread();
            }
            else
            {
                m_CancelOperation = true;

                if (null != m_Timer)
                {
                    System.Threading.Thread.Sleep(10);
                    // Disabling waits without a time limit for the thread to stop, after the flag
                    // has had a short time to take effect.
                    m_Timer.Stop(int.MaxValue);
                }
            }
        }

        private static int m_TimerCount = 46;
        private Thread m_Timer = null;
        private IObmenoLanguageProvider m_Language = null;
        private IReportRepository m_Reports = null;
        private IFileRepository m_Files = null;
        private IFileTransferService m_FileTransfer = null;
    }

    public class GCFolderItemSettings
    {
        public string Folder;
        public bool ProtectByAge;
        public bool IsPercentage;
        public string MoveFolder;
        public uint Value;
        public int LifeTimeInDays;

        private Information m_FolderInformation = new Information();

        [System.Xml.Serialization.XmlIgnore]
        public Information FolderInformation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Update();
                return m_FolderInformation;
            }
        }

        public struct Information
        {
            public int FreeSpacePercentage;
            public ulong FreeSpaceMB;
            public ulong Capacity;
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool NeedsSpace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A Value of 0 means always collect. The folder is then treated as needing space
                // without reading the disk.
                if (0 == Value)
                    return true;

                Update();

                if (IsPercentage)
                {
                    // The percentage is compared as a whole number, so 9.9% free counts as 9,
                    // which is below a Value of 10.
                    if (m_FolderInformation.FreeSpacePercentage < Value)
                    {
                        ServiceLocator.GetService<IReportRepository>().DebugInformation("GCFolderItemSettings.NeedsSpace", m_FolderInformation.FreeSpacePercentage.ToString() + " is smaller than " + Value.ToString());
                        return true;
                    }
                }
                else
                {
                    if (m_FolderInformation.FreeSpaceMB < Value)
                    {
                        // The comparison uses Value itself, but the logged number is Value divided
                        // by 1024.
                        ServiceLocator.GetService<IReportRepository>().DebugInformation("GCFolderItemSettings.NeedsSpace", m_FolderInformation.FreeSpaceMB.ToString() + " is smaller than " + (Value / 1024).ToString());
                        return true;
                    }
                }

                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            try
            {
                var res = MI2StorageAPI.GetDiskFreeSpaceValues(Folder);

                m_FolderInformation.FreeSpaceMB = res.Key;
                m_FolderInformation.Capacity = res.Value;
                // The percentage is truncated toward zero, so 5 free out of 60 capacity gives 8. A
                // zero capacity throws DivideByZeroException, which the catch reports as an error
                // while keeping the old values.
                m_FolderInformation.FreeSpacePercentage = (int)((100 * res.Key) / res.Value);
            }
            catch (Exception ex)
            {
                ServiceLocator.GetService<IReportRepository>().Error(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("GarbageCollector", "Title"), ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GCFolderItemSettings()
        {
            // By default a folder is collected when it has less than 10% free space, and files
            // younger than 10 days are protected.
            ProtectByAge = true;
            IsPercentage = true;
            Value = 10;
            LifeTimeInDays = 10;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(GCFolderItemSettings _dest)
        {
            _dest.Folder = Folder;
            _dest.MoveFolder = MoveFolder;
            _dest.ProtectByAge = ProtectByAge;
            _dest.IsPercentage = IsPercentage;
            _dest.Value = Value;
            _dest.LifeTimeInDays = LifeTimeInDays;
        }
    }
}
