/*
 * Watches one or more configured folders for media files, filters what they report, and feeds each
 * accepted file through a chain of work steps that can copy it, transcode it and clean up
 * afterwards. Start builds the work manager and the file provider, starts a background thread, and
 * then starts the provider. The provider's callback adds new items to m_WaitingItems, and the
 * thread moves each one to m_CurrentItems before handing it to the work manager. The work
 * manager's finish event removes the item again. Both lists are shared across threads under locks
 * that are always taken waiting-first. The nested encoder class runs one ingest encoder for a
 * single file on the ingest manager's invoker thread and tracks its progress with a timer.
 */
using Engine;
using Engine.Encoding;
using Engine.Formats;
using Engine.Formats.P2;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.FolderWatcher.WorkFlow;
using Ingest.Services.UI;
using IngestCoreLib;
using MI2Database;
using MLIntegration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows.Forms;


namespace Ingest.Services.FolderWatcher
{
    public class ObmenoFolderWatcher : IDisposable
    {
        #region Private members

        /// <summary>
        /// Runs watcherThread in the background. It is created in initialize, and Stop waits for it
        /// to end before dropping the reference.
        /// </summary>
        private Thread m_WatcherThread;

        /// <summary>
        /// Backing field for State. Start and Stop read it directly to decide whether they have
        /// anything to do, but writes go through the State setter so that StateChanged is raised.
        /// </summary>
        private MI2FolderWatcherState m_State;

        private MtsFolderWatcherSettings m_Settings;

        /// <summary>
        /// Built fresh on every start by prepareFileProvider and disposed in destroyFileProvider.
        /// Its FileAdded event is the only source of new waiting items.
        /// </summary>
        private ObmenoFileProvider m_FileProvider;

        /// <summary>
        /// Items that have left the waiting queue and been handed to the work manager.
        /// OnFileFinished removes them. While they are here, the provider callback ignores repeat
        /// detections of the item's path, result file or renamed source.
        /// </summary>
        private List<ObmenoFileItem> m_CurrentItems;

        /// <summary>
        /// FIFO queue of detected files. The provider callback appends to it, and watcherThread
        /// always takes index 0.
        /// </summary>
        private List<ObmenoFileItem> m_WaitingItems;
        
        /// <summary>
        /// Built by prepareWorkManager only when null. destroyWorkManager sets it back to null in
        /// Stop, so each start gets a new chain of work items.
        /// </summary>
        private MtsWorkManager m_WorkManager;

        private bool m_IsDisposed;

        /// <summary>
        /// Cooperative stop flag. Start clears it, Stop sets it, and watcherThread and
        /// deleteOldFiles poll it between steps so they can return early.
        /// </summary>
        private bool m_ExitThread;

        /// <summary>
        /// Localized display name. ToString returns it, and it is the source name used in error
        /// reports from this class.
        /// </summary>
        private string m_strName;

        private IObmenoLanguageProvider m_Language;

        private IReportRepository m_Reports;

        private IUserInterfaceService m_UIService;
        #endregion


        #region Public events

        /// <summary>
        /// Raised with null arguments, only when State actually changes value.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Raised synchronously by Start before initialize runs. It is not raised when the watcher
        /// is already running.
        /// </summary>
        public event EventHandler BeforeStart;

        /// <summary>
        /// Raised on the provider's callback thread after the item has been queued, outside the
        /// list lock.
        /// </summary>
        public event MtsFileItemEventHandler FileAdded;

        public event MtsFileItemEventHandler FileStarted;

        /// <summary>
        /// Raised after IsSucceeded has been set and the item has been removed from m_CurrentItems.
        /// </summary>
        public event MtsFileItemEventHandler FileFinished;
        #endregion


        #region Public properties
        public MtsFolderWatcherSettings Settings
        { 
            get { return m_Settings; }
        }

        public MI2FolderWatcherState State
        {
            get{ return m_State;}
            // Assigning the current value again is ignored, so Start failing while already stopped
            // does not raise StateChanged.
            private set
            {
                if (value == m_State) return;
                m_State = value;
                OnStateChanged();
            }
        }

        /// <summary>
        /// Comes from the settings, whereas ToString returns the localized generic name.
        /// </summary>
        public string Name
        {
            get { return m_Settings.General.Name; }
        }

        #endregion


        #region Constructor/Destructor

        /// <summary>
        /// Only stores the dependencies and creates the two lists. No thread, watcher or encoder
        /// pipeline exists until Start is called.
        /// </summary>
        public ObmenoFolderWatcher(MtsFolderWatcherSettings sett, IObmenoLanguageProvider lang, IReportRepository reportRep, IUserInterfaceService uiServ)
        {
            m_strName = Engine.Factory.Static.Language.GetStatement(33256); //Observador de carpetas
            m_Language = lang;
            m_Reports = reportRep;
            m_UIService = uiServ;

            m_Settings = sett;

            m_WaitingItems = new List<ObmenoFileItem>();
            m_CurrentItems = new List<ObmenoFileItem>();
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Returns true at once if the watcher is already running. Otherwise it resets the exit
        /// flag, raises BeforeStart and initializes. The result of initialize decides both the new
        /// State and the return value.
        /// </summary>
        public bool Start()
        {
            if (m_State == MI2FolderWatcherState.Running) return true;

            m_ExitThread = false;

            if (BeforeStart != null)
                BeforeStart(this, null);

            if (initialize())
            {
                State = MI2FolderWatcherState.Running;
                return true;
            }
            else
            {
                State = MI2FolderWatcherState.Stopped;
                return false;
            }
        }

        
        /// <summary>
        /// Shuts down in a fixed order. It raises the exit flag, removes the provider so no new
        /// files arrive, empties the queue, stops the work manager, waits for the thread, empties
        /// the current list, disposes the work manager, and only then reports Stopped. It does
        /// nothing unless the watcher is running.
        /// </summary>
        public void Stop()
        {
            if (m_State != MI2FolderWatcherState.Running) return;

            m_ExitThread = true;

            // The provider is removed before the waiting list is cleared, so its callback cannot
            // add an item after the clear.
            destroyFileProvider();

            lock (m_WaitingItems)
            {
                m_WaitingItems.Clear();
            }

            if (m_WorkManager != null) m_WorkManager.Stop();

            // The thread gets up to 50 polls at 100 ms each, roughly five seconds, to notice
            // m_ExitThread. After that it is aborted.
            int timeout = 0;

            if (m_WatcherThread != null)
            {
                while (m_WatcherThread.IsAlive && timeout < 50)
                {
                    Thread.Sleep(100);
                    ++timeout;
                }
                if (m_WatcherThread.IsAlive)
                {
                    try
                    {
                        // Any exception thrown by Abort is swallowed, and the reference is dropped
                        // either way.
                        m_WatcherThread.Abort();
                    }
                    catch { };
                }
                m_WatcherThread = null;
            }


            lock (m_CurrentItems)
            {
                m_CurrentItems.Clear();
            }

            destroyWorkManager();

            State = MI2FolderWatcherState.Stopped;
        }


        /// <summary>
        /// Guarded by m_IsDisposed so repeated calls do nothing. It stops the watcher, then drops
        /// event subscribers and references to the settings, lists, work manager and provider.
        /// </summary>
        public void Dispose()
        {
            if (m_IsDisposed) return;

            Stop();

            StateChanged = null;
            FileAdded = null;
            FileStarted = null;
            FileFinished = null;
            m_Settings = null;
            m_WaitingItems = null;
            m_CurrentItems = null;
            m_WorkManager = null;
            m_FileProvider = null;

            m_IsDisposed = true;
        }


        public override string ToString()
        {
            return m_strName;
        }

    
        #endregion


        #region Event handlers private methods

        /// <summary>
        /// Runs on whichever thread assigned State, which is the caller of Start or Stop.
        /// </summary>
        private void OnStateChanged()
        {
            if (StateChanged != null)
                StateChanged(this, null);
        }

        private void OnFileAdded(ObmenoFileItem item)
        {
            if (FileAdded != null)
                FileAdded(item);
        }

        private void OnFileStarted(ObmenoFileItem item)
        {
            if (FileStarted != null)
                FileStarted(item);
        }

        /// <summary>
        /// Called from the work manager's ItemFinished handler, on that manager's thread. The item
        /// is removed under the lock before the event fires, so handlers no longer see it as
        /// current.
        /// </summary>
        private void OnFileFinished(ObmenoFileItem item, bool isSucceeded)
        {
            item.IsSucceeded = isSucceeded;
            lock (m_CurrentItems)
            {
                m_CurrentItems.Remove(item);
            }

            if (FileFinished != null)
                FileFinished(item);
        }
        #endregion


        #region Private methods

        /// <summary>
        /// Inicializa el objeto
        /// </summary>
        private bool initialize()
        {
            // Empties both lists and builds the work manager and a new file provider. It then
            // starts the watcher thread before the provider, so the queue already has a consumer
            // when the first files are reported. Any exception is reported and turned into false,
            // and Start then sets State to Stopped.
            try
            {
                m_CurrentItems.Clear();
                m_WaitingItems.Clear();

                prepareWorkManager();

                prepareFileProvider();

                m_WatcherThread = new Thread(watcherThread);
                m_WatcherThread.IsBackground = true;
                m_WatcherThread.Priority = ThreadPriority.Normal;
                m_WatcherThread.Name = "ObmenoFolderWatcherThread";
                m_WatcherThread.Start();

                // The directory watchers are configured with ScanExistingFilesOnStart, so files
                // already in the folders are reported as soon as the provider starts.
                m_FileProvider.Start();
            }
            catch (Exception err)
            {
                m_Reports.Error(ToString(), string.Format(m_Language.GetStatement("750", "33342"), err.Message)); //carpeta de entrada
                return false;
            }
            return true;
        }


        /// <summary>
        /// Wires the pipeline as a graph. Direct copy goes to the successful end when the copy is
        /// taken, and otherwise to the ready-file check. That leads to transcode, then source-file
        /// actions, then extra-file actions, then the successful end. A transcode failure goes
        /// through the failed-file actions. Every other failure goes straight to the failed end.
        /// </summary>
        private void prepareWorkManager()
        {
            if (m_WorkManager == null)
            {
                m_WorkManager = new MtsWorkManager();
                m_WorkManager.ItemStarted += m_WorkManager_ItemStarted;
                m_WorkManager.ItemFinished += m_WorkManager_ItemFinished;

                //Para cada watch folder creo su conjunto de tareas. Cada watch folder tiene sus propios settings
                ObmenoDirectCopyWork directCopyWork = new ObmenoDirectCopyWork(this, MtsWorkItemPlace.First, m_Language, m_Reports);
                ObmenoReadyFileControlWork readyFileControlWork = new ObmenoReadyFileControlWork(this, MtsWorkItemPlace.Intermediate, m_Language, m_Reports);
                MtsTranscodeWork transcodeWork = new MtsTranscodeWork(this, MtsWorkItemPlace.Intermediate, m_Language, m_Reports);
                MtsSourceFileActionsWork sourceFileWork = new MtsSourceFileActionsWork(this, MtsWorkItemPlace.Intermediate, m_Language, m_Reports);
                ObmenoExtraFileActionsWork extraFileWork = new ObmenoExtraFileActionsWork(this, MtsWorkItemPlace.Intermediate, m_Language, m_Reports);
                ObmenoFailedFileActionsWork failedWork = new ObmenoFailedFileActionsWork(this, MtsWorkItemPlace.Intermediate, m_Language, m_Reports);
                MtsSucceessfulEndWork successfulEndWork = new MtsSucceessfulEndWork(this, MtsWorkItemPlace.Last, m_Language, m_Reports);
                ObmenoFailedEndWork failedEndWork = new ObmenoFailedEndWork(this, MtsWorkItemPlace.Last, m_Language, m_Reports);

                //configuramos el paso al siguiente
                directCopyWork.SuccessWork = successfulEndWork;
                directCopyWork.FailedWork = failedEndWork;
                directCopyWork.NextWork = readyFileControlWork;
                readyFileControlWork.SuccessWork = transcodeWork;
                readyFileControlWork.FailedWork = failedEndWork;
                transcodeWork.SuccessWork = sourceFileWork;
                transcodeWork.FailedWork = failedWork;
                sourceFileWork.SuccessWork = extraFileWork;
                sourceFileWork.FailedWork = failedEndWork;
                extraFileWork.SuccessWork = successfulEndWork;
                extraFileWork.FailedWork = failedEndWork;
                failedWork.SuccessWork = failedEndWork;
                failedWork.FailedWork = failedEndWork;

                m_WorkManager.AddWorkItem(directCopyWork);
                m_WorkManager.AddWorkItem(readyFileControlWork);
                m_WorkManager.AddWorkItem(transcodeWork);
                m_WorkManager.AddWorkItem(sourceFileWork);
                m_WorkManager.AddWorkItem(extraFileWork);
                m_WorkManager.AddWorkItem(failedWork);
                m_WorkManager.AddWorkItem(successfulEndWork);
                m_WorkManager.AddWorkItem(failedEndWork);
            }
            // Runs on every start and sets AddDbRecord on each work item that is an
            // MtsFinalWorkItem. When DoNotTrackProcessedFiles is true, AddDbRecord becomes false.
            foreach (MtsFinalWorkItem item in m_WorkManager.WorkItems.Where(x => x is MtsFinalWorkItem))
            {
                item.AddDbRecord = !m_Settings.General.DoNotTrackProcessedFiles;
            }
        }


        /// <summary>
        /// Creates one directory watcher per configured directory, then adds the file filters in
        /// this order: extension, name, direct copy, active file, minimum size, creation date,
        /// processed, incomplete P2 and incomplete DNxHD. The FileAdded subscription is made last,
        /// after every filter is in place.
        /// </summary>
        private void prepareFileProvider()
        {
            m_FileProvider = new ObmenoFileProvider();

            //Directorios
            MtsFolderWatcherSettings.WatcherGeneralSettings generalSettings = m_Settings.General;

            for (int i = 0; i < generalSettings.Directories.Length; ++i)
            {
                IMtsDirectoryWatcher dirWatcher;
                // Any DirWatcherType value other than Automatic produces a manual watcher, which
                // polls at ManualScanInterval.
                if ((WatcherDirectoryType)generalSettings.DirWatcherType == WatcherDirectoryType.Automatic)
                {
                    dirWatcher = new ObmenoAutoDirectoryWatcher();
                }
                else
                {
                    ObmenoManualDirectoryWatcher dwatcher = new ObmenoManualDirectoryWatcher();
                    dwatcher.ScanInterval = generalSettings.ManualScanInterval;
                    dirWatcher = dwatcher;
                }
                dirWatcher.DirectoryPath = generalSettings.Directories[i];
                dirWatcher.ScanExistingFilesOnStart = true; 
                dirWatcher.IncludeSubDirectories = generalSettings.IcludeSubDirectories;
                m_FileProvider.AddWatcher(dirWatcher);
            }

            //Filtro de extensiones
            ObmenoFileExtensionFilter extFilter = new ObmenoFileExtensionFilter();

            // Uses the configured extensions when filtering by extension is on. Otherwise it uses
            // every extension the UI supports plus ".p2".
            if (m_Settings.SourceFiles.FilterByExtension)
                extFilter.ValidExtensions = new List<string>(m_Settings.SourceFiles.AcceptedExtensions);
            else
            {
                extFilter.ValidExtensions = new List<string>(m_UIService.SupportedFileExtensions);
                extFilter.ValidExtensions.Add(".p2");
            }

            m_FileProvider.AddFileFilter(extFilter);

            //Incluidos
            if (m_Settings.SourceFiles.IncludeByName || m_Settings.SourceFiles.ExcludeByName)
            {
                MtsFolderWatcherSettings.WatcherSourceFileOptions op = m_Settings.SourceFiles;
                ObmenoFileNameFileFilter nameFilter = new ObmenoFileNameFileFilter();
                nameFilter.IncludeByName = op.IncludeByName;
                nameFilter.IncludeByNameCondition = op.IncludeByNameCondition;
                nameFilter.IncludeByNameText = op.IncludeByNameText;
                nameFilter.ExcludeByName = op.ExcludeByName;
                nameFilter.ExcludeByNameCondition = op.ExcludeByNameCondition;
                nameFilter.ExcludeByNameText = op.ExcludeByNameText;
                m_FileProvider.AddFileFilter(nameFilter);
            }

            //Link and Transcode
            if (m_Settings.DirectCopy.EnableDirectCopy)
            {
                ObmenoDirectCopyFilesFilter copyFilter = new ObmenoDirectCopyFilesFilter();
                copyFilter.CheckName = m_Settings.DirectCopy.CheckFileName;
                copyFilter.CheckExtraExtension = m_Settings.DirectCopy.CheckExtension;
                copyFilter.NameText = m_Settings.DirectCopy.NameText;
                copyFilter.NameSearchType = m_Settings.DirectCopy.NameSearchType;
                copyFilter.ExtraExtensions = new List<string>(m_Settings.DirectCopy.FileExtensions);
                m_FileProvider.AddFileFilter(copyFilter);
            }

            //Todos los ficheros deben estar completos y libres para lectura
            m_FileProvider.AddFileFilter(new ObmenoActiveFileFilter());

            //Ficheros por tamaño mínimo
            if (m_Settings.SourceFiles.MinFileSize > 0)
            {
                ObmenoMinSizeFileFilter sizeFilter = new ObmenoMinSizeFileFilter();
                // MinFileSize is in kilobytes. It is widened to long before the multiply, so 500
                // becomes 512000 bytes without int overflow.
                sizeFilter.MinSize = (long)m_Settings.SourceFiles.MinFileSize * 1024L;
                m_FileProvider.AddFileFilter(sizeFilter);
            }

            //Ficheros por la fecha de creación
            if (m_Settings.SourceFiles.FilterByFileCreatedDate 
                && !string.IsNullOrWhiteSpace(m_Settings.SourceFiles.MinFileCreatedFile))
            {
                // The date must match yyyy-MM-dd exactly. If parsing fails, the error is reported
                // and only this filter is skipped, so the filters after it are still added.
                try
                {
                    DateTime fecha = DateTime.ParseExact(m_Settings.SourceFiles.MinFileCreatedFile, "yyyy-MM-dd", null);
                    ObmenoMinFileCreatedDateFilter dateCreatedFilter = new ObmenoMinFileCreatedDateFilter();
                    dateCreatedFilter.MinCreatedDate = fecha;
                    m_FileProvider.AddFileFilter(dateCreatedFilter);
                }
                catch (Exception ex)
                {
                    m_Reports.Error(m_strName, string.Format(m_Language.GetStatement("750", "14006"), ex.Message));
                }


            }

            //Ficheros procesados
            ObmenoProcessedFileFilter processedFilter = new ObmenoProcessedFileFilter();
            // With DontRetry set, files recorded as failed are filtered out along with
            // successfully processed ones.
            processedFilter.FilterFailedFiles = m_Settings.FailedFiles.DontRetry;
            m_FileProvider.AddFileFilter(processedFilter);

            //Incompletos P2
            m_FileProvider.AddFileFilter(new ObmenoIncompleteP2Filter());

            //Incompletos DNxHD
            m_FileProvider.AddFileFilter(new ObmenoIncompleteDNxHDFilter());

            m_FileProvider.FileAdded += new MtsFileProviderFileEvent(m_FileProvider_FileAdded);
        }

        private void destroyFileProvider()
        {
            if (m_FileProvider != null)
            {
                m_FileProvider.Stop();
                // Removing a newly built delegate works because delegates compare equal when their
                // target and method match.
                m_FileProvider.FileAdded -= new MtsFileProviderFileEvent(m_FileProvider_FileAdded);
                m_FileProvider.Dispose();
                m_FileProvider = null;
            }
        }


        /// <summary>
        /// Stops and disposes the manager, clears its work items and drops it, so the next
        /// prepareWorkManager builds a new chain.
        /// </summary>
        private void destroyWorkManager()
        {
            if (m_WorkManager != null)
            {
                m_WorkManager.Stop();
                m_WorkManager.Dispose();
                m_WorkManager.ClearWorkItems();
                m_WorkManager = null;
            }
        }



        /// <summary>
        /// Each pass dequeues at most one item, runs the daily auto-deletion check, sleeps 250 ms
        /// when idle, optionally waits for the file to age, and then submits the item until the
        /// work manager accepts it. m_ExitThread is checked between every step so Stop's wait can
        /// end quickly.
        /// </summary>
        private void watcherThread()
        {
            // MinValue means deletion has not run yet since this thread started.
            DateTime lastDeletionDate = DateTime.MinValue;

            while (true)
            {
                if (m_ExitThread) return;

                ObmenoFileItem item = null;
                lock (m_WaitingItems)
                {
                    if (m_WaitingItems.Count > 0)
                    {
                        item = m_WaitingItems[0];
                        // The item is added to m_CurrentItems before it leaves m_WaitingItems,
                        // while both locks are held. This way the provider callback always finds
                        // it in one list or the other.
                        lock (m_CurrentItems)
                        {
                            m_CurrentItems.Add(item);
                        }
                        m_WaitingItems.Remove(item);
                    }
                }

                if (m_ExitThread) return;

                if (m_Settings.AutoDeletion.DeleteOldSourceFiles)
                {
                    DateTime dtNow = DateTime.Now;
                    // Deletion runs at most once per day, during the configured hour, because it
                    // compares the day of month. For example, with CheckHour 3, a run at 03:10 on
                    // the 5th blocks a second run at 03:40. The next run happens at 03:00 on the
                    // 6th. The check is made before the idle check, so it also runs when no files
                    // are waiting.
                    if (dtNow.Hour == m_Settings.AutoDeletion.CheckHour)
                    {
                        if (lastDeletionDate == DateTime.MinValue || lastDeletionDate.Day != dtNow.Day)
                        {
                            deleteOldFiles();
                            lastDeletionDate = dtNow;
                        }
                    }
                }

                if (item == null)
                {
                    Thread.Sleep(250);
                    continue;
                }

                // Holds the item until TranscodeDelayDuration seconds have passed since
                // item.CreationTime. With a 30-second delay and a file created 10 s ago, it polls
                // every 100 ms for about 20 s, and every item behind it waits too.
                if (m_Settings.General.DelayTranscode)
                {
                    while ((DateTime.Now - item.CreationTime).TotalSeconds < m_Settings.General.TranscodeDelayDuration)
                    {
                        if (m_ExitThread) return;
                        Thread.Sleep(100);
                    }
                }

                if (m_ExitThread) return;

                // Only RejectedQueueFull causes a retry, every 100 ms. Any other result moves on,
                // and the item stays in m_CurrentItems until ItemFinished removes it.
                while (m_WorkManager.DoWork(item) == MtsWorkItemResult.RejectedQueueFull)
                {
                    if (m_ExitThread) return;
                    Thread.Sleep(100);
                    if(m_ExitThread) return;
                }
            }
        }

        /// <summary>
        /// The cutoff is midnight today minus MaxAgeInDays. With 7, any file created before
        /// midnight seven days ago is deleted. Only the top-level files of each watched directory
        /// are examined, and files with the System attribute are kept. A failed delete is reported
        /// and the loop moves on to the next file. A failure in one directory is reported and the
        /// next directory is tried.
        /// </summary>
        private void deleteOldFiles()
        {
            try
            {
                DateTime minDate = DateTime.Today;
                minDate = minDate.AddDays(-m_Settings.AutoDeletion.MaxAgeInDays);

                // Works on a copy of the directory array.
                string[] dirs = new string[m_Settings.General.Directories.Length];
                m_Settings.General.Directories.CopyTo(dirs, 0);

                for (int i = 0; i < dirs.Length; i++)
                {
                    if (m_ExitThread) return;
                    try
                    {
                        string dir = dirs[i];

                        if (!Directory.Exists(dir)) continue;

                        string[] files = Directory.GetFiles(dir);
                        if (m_ExitThread) return;

                        if (files == null || files.Length == 0) continue;
                        for (int f = 0; f < files.Length; f++)
                        {
                            if (m_ExitThread) return;
                            // Pausing 10 ms per file spreads a large deletion over time, and the
                            // exit flag is rechecked on both sides of the pause.
                            Thread.Sleep(10);
                            if (m_ExitThread) return;
                            FileInfo info = new FileInfo(files[f]);
                            if ((info.Attributes & FileAttributes.System) != FileAttributes.System && info.CreationTime < minDate)
                            {
                                try
                                {
                                    info.Delete();
                                }
                                catch (Exception dexc)
                                {
                                    m_Reports.Error(m_strName, string.Format(m_Language.GetStatement("750", "33360"), info.FullName, dexc.Message));
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        if (m_ExitThread) return;
                        m_Reports.Error(m_strName, string.Format(m_Language.GetStatement("750", "14006"), exc.Message));
                    }
                }
            }
            catch (Exception pars)
            {
                if (m_ExitThread) return;
                m_Reports.Error(m_strName, string.Format(m_Language.GetStatement("750", "14006"), pars.Message));
            }
        }

        #endregion


        #region Events handlers
        /// <summary>
        /// A file belonging to a P2 structure is mapped to its video file path before any checks.
        /// The path is rejected when it is already waiting, or when it matches an in-progress
        /// item's path, result file or renamed source (the last compared case-insensitively). That
        /// keeps outputs or renamed sources written into a watched folder from being queued again.
        /// </summary>
        private void m_FileProvider_FileAdded(ObmenoFileProvider sender, string filePath)
        {
            ObmenoFileItem newItem = null;
            bool bIsP2 = P2FileHelper.IsPartOfP2(filePath);
            if (bIsP2)
            {
                filePath = P2FileHelper.GetVideoFilePath(filePath);
            }

            lock (m_WaitingItems)
            {
                for (int i = 0; i < m_WaitingItems.Count; ++i)
                {
                    // Returning inside the lock means FileAdded is not raised for duplicates.
                    if (m_WaitingItems[i].FullPath == filePath) return;
                }

                // m_WaitingItems is locked first and m_CurrentItems second. watcherThread moves
                // items between the lists while holding both locks in this order, so any other code
                // that takes both locks must follow this same order.
                lock (m_CurrentItems)
                {
                    for (int i = 0; i < m_CurrentItems.Count; ++i)
                    {
                        ObmenoFileItem it = m_CurrentItems[i];
                        if (it.FullPath == filePath || it.ResultFile == filePath || string.Compare(it.RenamedSourcePath, filePath, true) == 0)
                            return;
                    }
                }

                newItem = new ObmenoFileItem(filePath);

                //Hay que buscar el path sobre el que se ha detectado la entrada para poder mantener la estructura de carpetas
                string[] pathWatchers = m_Settings.General.Directories;
                // The first configured directory that is strictly shorter than the path and is a
                // case-insensitive prefix of it becomes SourceFolder. For example, dir D:\in and
                // file D:\in\a\b.mxf give SourceFolder D:\in. The encoder later uses it to rebuild
                // the subfolder.
                for (int i = 0; i < pathWatchers.Length; ++i)
                {
                    if (pathWatchers[i].Length >= filePath.Length)
                        continue;
                    bool iguales = string.Compare(pathWatchers[i], 0, filePath, 0, pathWatchers[i].Length, true) == 0;
                    if (iguales)
                    {
                        newItem.SourceFolder = pathWatchers[i];
                        break;
                    }
                }

                if (bIsP2)
                {
                    // The resolved P2 video path is also recorded in ExternalAudioFiles, so the
                    // encoder adds it again as an audio source.
                    newItem.ExternalAudioFiles.Add(filePath);
                }

                m_WaitingItems.Add(newItem);
            }

            // Raised outside the lock. newItem is set here because every earlier exit returns from
            // the method.
            OnFileAdded(newItem);
        }

        private void m_WorkManager_ItemStarted(IMtsWorkItem item, object prms)
        {
            // The cast assumes prms is the ObmenoFileItem that watcherThread passed to DoWork.
            OnFileStarted((ObmenoFileItem)prms);
        }


        private void m_WorkManager_ItemFinished(IMtsWorkItem item, object prms, MtsWorkItemResult result)
        {
            // The result argument is not used. Success is taken from the item's IsSucceeded flag
            // as set by the work steps.
            ObmenoFileItem mti = (ObmenoFileItem)prms;
            OnFileFinished(mti, mti.IsSucceeded);
        }
        #endregion


        #region Encoder Class
        /// <summary>
        /// Runs a single ingest encoder for one file at a time. Creation, registration and teardown
        /// go through the ingest manager's invoker. A one-second timer follows progress and stops
        /// the encoder if it stalls, and the encoder's state event records when it has stopped.
        /// </summary>
        internal class ObmenoFolderWatcherEncoder : IDisposable
        {
            #region Private members

            private ObmenoFolderWatcher m_OwnerWatcher;

            /// <summary>
            /// Set just before Run. It is cleared by destroyEncoder or when the encoder reports
            /// ES_Stopped.
            /// </summary>
            private bool m_IsBusy;

            private IIngestEncoder m_Encoder;

            /// <summary>
            /// Set together with m_IsBusy, but cleared only by destroyEncoder. A stopped encoder
            /// that has not been released therefore shows IsBusy false and NeedRelease true.
            /// </summary>
            private bool m_NeedRelease;

            private ObmenoFileItem m_LastFile;

            private bool m_LastOperationSucceeded;

            private object m_SyncObj;

            /// <summary>
            /// Created disabled on the first addAndRunEncoder and reused afterwards. It fires every
            /// second only while an encode is running.
            /// </summary>
            private System.Threading.Timer m_ProgressTimer;

            /// <summary>
            /// Last compression statistics Duration seen. It starts at -1 so the first tick always
            /// counts as progress.
            /// </summary>
            private long m_PrevSampleCount;

            private int m_SameSampleCount;

            /// <summary>
            /// Time of the last change in the statistics. checkProgress measures stalls from it.
            /// </summary>
            private DateTime m_dtLastChangeTime;

            private double m_VideoDuration;

            private double m_AudioDuration;

            /// <summary>
            /// The longer of the video and audio source durations. checkProgress divides elapsed
            /// seconds by it to get a percentage.
            /// </summary>
            private double m_Duration;

            private string m_Name;
            private string m_strIngestObjectName;
            private IObmenoLanguageProvider m_Language;

            private IReportRepository m_Reports;

            private IIngestManager m_IngestManager;
            #endregion


            #region Constructor / Destructor

            /// <summary>
            /// Stores its collaborators only. No encoder or timer exists until Start.
            /// </summary>
            public ObmenoFolderWatcherEncoder(string name, ObmenoFolderWatcher owner, IObmenoLanguageProvider lang, IReportRepository reportRep, IIngestManager mng)
            {
                m_strIngestObjectName = Engine.Factory.Static.Language.GetStatement(37840);
                m_Language = lang;
                m_Reports = reportRep;
                m_IngestManager = mng;
                m_Name = name;
                m_OwnerWatcher = owner;
                m_SyncObj = new object();
                m_strIngestObjectName = m_Language.GetStatement("1540", "37888");//Desconocido : Objeto de ingesta
            }

            #endregion


            #region Public properties

            public bool IsBusy
            {
                get { return m_IsBusy; }
                private set{ m_IsBusy = value; }
            }

            public bool NeedRelease
            {
                get { return m_NeedRelease; }
            }


            public ObmenoFileItem LastFile
            {
                get { return m_LastFile; }
            }

            public bool LastOperationSucceeded
            {
                get { return m_LastOperationSucceeded; }
            }

            #endregion


            #region Public members

            /// <summary>
            /// Runs addAndRunEncoder synchronously through the ingest manager's invoker and unboxes
            /// its result. A failure is also reported with the file path.
            /// </summary>
            public bool Start(ObmenoFileItem file)
            {
                m_LastFile = file;
                bool succeeded = (bool)m_IngestManager.Invoker.Invoke(new Engine.Function<bool, ObmenoFileItem>(addAndRunEncoder), m_LastFile);
                if (!succeeded)
                {
                    m_Reports.Error(ToString(), string.Format(
                        m_Language.GetStatement("750", "37910"), //Fallo al crear el objeto de ingesta
                        m_LastFile.FullPath));
                }
                return succeeded;
            }

            public void Stop()
            {
                ReleaseEncoder();
            }



            /// <summary>
            /// Does nothing when there is no encoder. Otherwise destroyEncoder runs on the
            /// invoker's thread, marshalled there when the caller is on another thread.
            /// </summary>
            public void ReleaseEncoder()
            {
                if (m_Encoder == null) return;

                if (m_IngestManager.Invoker.InvokeRequired)
                    m_IngestManager.Invoker.Invoke(new Function(destroyEncoder));
                else destroyEncoder();
            }


            /// <summary>
            /// Releases the encoder, disables and disposes the timer, and drops the encoder
            /// reference.
            /// </summary>
            public void Dispose()
            {
                Stop();

                if (m_ProgressTimer != null)
                {
                    m_ProgressTimer.Change(-1, -1);
                    m_ProgressTimer.Dispose();
                }
                m_ProgressTimer = null;

                m_Encoder = null;
            }


            public override string ToString()
            {
                return m_strIngestObjectName;
            }
            #endregion
            #region Private methods

            /// <summary>
            /// Builds the encoder and picks its sources from the media info. A file with video and
            /// audio is added as a file source with audio, video alone without audio, audio alone
            /// as an audio source, and a file with neither gets no main source. External audio,
            /// profiles and registration with the ingest manager follow before Run starts the
            /// timer. Failures before registration go through discardEncoder, and exceptions go
            /// through ReleaseEncoder.
            /// </summary>
            private bool addAndRunEncoder(ObmenoFileItem file)
            {
                if (m_ProgressTimer == null)
                    m_ProgressTimer = new System.Threading.Timer(new TimerCallback(checkProgress), null, -1, -1);

                m_Encoder = null;

                try
                {
                    file.Message = m_Language.GetStatement("37932");//Creando objeto de ingesta...
                    m_Encoder = ServiceLocator.GetService<IIngestEncoderFactory>().Create();
                    m_Encoder.IsBackground = true;
                    MediaInformation info = ElnenorMediaInfo.GetMediaInfo(file.FullPath);
                    if (info.VideoStreamCount > 0 && info.AudioStreamCount > 0)
                    {
                        if (!m_Encoder.AddFileSource(file.FullPath, true, false))
                        {
                            file.Message = m_Language.GetStatement("750", "37954"); //Fallo al crear las fuentes
                            return discardEncoder();
                        }
                    }
                    else if (info.VideoStreamCount > 0)
                    {
                        if (!m_Encoder.AddFileSource(file.FullPath, false, false))
                        {
                            file.Message = m_Language.GetStatement("750", "37954");
                            return discardEncoder();
                        }
                    }
                    else if (info.AudioStreamCount > 0)
                    {
                        if (!m_Encoder.AddAudioFileSource(file.FullPath, false))
                        {
                            file.Message = m_Language.GetStatement("750", "37954");
                            return discardEncoder();
                        }
                    }

                    if (file.ExternalAudioFiles.Count > 0)
                    {
                        foreach (string f in file.ExternalAudioFiles)
                        {
                            if (!m_Encoder.AddAudioFileSource(f, false))
                            {
                                file.Message = m_Language.GetStatement("750", "37954");
                                return discardEncoder();
                            }
                        }
                    }
                    m_Encoder.Name = m_Name;
                    m_Encoder.Prepare();
                    m_Encoder.Mute = true;
                    m_Encoder.Preview = false;

                    getVideoDuration();
                    getAudioDuration();
                    m_Duration = Math.Max(m_VideoDuration, m_AudioDuration);

                    foreach (MI2EncoderProfileSettings profSett in m_OwnerWatcher.Settings.Transcode.Profiles)
                    {
                        // Each profile settings object gets a new MLMetadata before it is added.
                        profSett.Metadata = new MLMetadata();
                        if (!m_Encoder.AddProfile(profSett))
                        {
                            file.Message = m_Language.GetStatement("750", "37978");//Fallo al añadir perfiles
                            return discardEncoder();
                        }
                        // The profile just added is the last one in the encoder's list, so its
                        // filters and tags are the ones updated.
                        IIngestProfile p = m_Encoder.Profiles[m_Encoder.ProfileCount - 1];
                        p.UpdateFilters();

                        if (!string.IsNullOrEmpty(file.SourceFolder))
                        {
                            string d = Path.GetDirectoryName(file.FullPath);
                            // Keeps the path below SourceFolder as the subfolder tag. For D:\in
                            // and D:\in\a\b.mxf the directory is D:\in\a, giving \a. A file
                            // directly in D:\in gives an empty tag.
                            d = d.Length > file.SourceFolder.Length ? d.Substring(file.SourceFolder.Length) : string.Empty;
                            p.Tags["subfolder"] = d;
                        }
                    }
                    IIngestEncoder ie;
                    ie = m_IngestManager.AddEncoder(m_Encoder);
                    if (ie != null)
                    {
                        m_Encoder.EncoderStateChanged += new EncoderStateHandler(m_Encoder_EncoderStateChanged);
                    }
                    else
                    {
                        file.Message = m_Language.GetStatement("750", "38030"); //Fallo al añadir el encoder a la lista procesándose
                        return discardEncoder();
                    }
                    // The flags are set before Run so that a state change raised during Run
                    // already sees a busy encoder with a successful operation.
                    m_IsBusy = true;
                    m_NeedRelease = true;
                    m_LastOperationSucceeded = true;

                    // A negative return becomes an exception carrying a localized message for two
                    // specific codes and the raw number for any other. The catch below handles it.
                    int error = m_Encoder.Run();
                    if (error < 0)
                    {
                        string sError;
                        if (error == -2147220220)
                            sError = m_Language.GetStatement("750", "10206");
                        else if (error == -2147220221)
                            sError = m_Language.GetStatement("750", "6614");
                        else sError = error.ToString();
                        throw new Exception("Fallo en MainConcept: " + sError);
                    }
                    
               
                    file.Message = m_Language.GetStatement("38112");//Comenzando

                    // Resets stall tracking so the first timer tick counts as a change.
                    m_PrevSampleCount = -1;
                    m_SameSampleCount = 0;
                    m_dtLastChangeTime = DateTime.Now;

                    m_ProgressTimer.Change(1000, 1000);

                    return true;
                }
                catch (Exception exc)
                {
                    // Marks the operation failed, reports it and releases the encoder, which also
                    // removes it from its manager and clears the busy flags.
                    string message = string.Format(m_Language.GetStatement("750", "38138"), exc.Message);
                    file.Message = message;
                    m_LastOperationSucceeded = false;
                    m_Reports.Error(ToString(), message);
                    ReleaseEncoder();                
                    return false;
                }
            }


            /// <summary>
            /// Returns false so failure paths can return its result directly. The busy and release
            /// flags are not touched because they are only set after registration.
            /// </summary>
            private bool discardEncoder()
            {
                m_Encoder.Suicide();
                m_Encoder = null;
                return false;
            }


            
            /// <summary>
            /// Disables the timer and unsubscribes from state changes first, so no callback touches
            /// an encoder that is being removed. The encoder is stopped only when it is neither
            /// stopped nor just prepared, and a failure to stop is reported. It is then removed
            /// from its manager, and both flags are cleared even when there was no encoder.
            /// </summary>
            private void destroyEncoder()
            {
                if (m_Encoder != null)
                {
                    if (m_ProgressTimer != null)
                    {
                        m_ProgressTimer.Change(-1, -1);
                    }

                    m_Encoder.EncoderStateChanged -= new EncoderStateHandler(m_Encoder_EncoderStateChanged);

                    if (m_Encoder.EncoderState != _MIEncoderState.ES_Stopped && m_Encoder.EncoderState != _MIEncoderState.ES_Prepared)
                    {
                        try
                        {
                            m_Encoder.Stop();
                        }
                        catch (Exception ex)
                        {
                            m_Reports.Error(ToString(), ex.Message);
                        }
                    }
                    m_Encoder.EncoderManager.RemoveEncoder(m_Encoder);
                    m_Encoder = null;
                }

                m_IsBusy = false;
                m_NeedRelease = false;
            }


            /// <summary>
            /// Called from the timer thread, so it calls itself again through the invoker when
            /// marshalling is needed. Any exception from Stop is ignored.
            /// </summary>
            private void stopEncoder()
            {
                if (m_Encoder == null) return;

                if (m_IngestManager.Invoker.InvokeRequired)
                    m_IngestManager.Invoker.Invoke(new Function(stopEncoder));
                else
                {
                    try
                    {
                        m_Encoder.Stop();
                    }
                    catch { }
                }
            }


            /// <summary>
            /// A source ID of zero or less means there is no video source, and the duration stays
            /// 0. Parameters are read until GetNextSourceParameter returns non-zero, the last
            /// Duration wins, and its value is cast to double.
            /// </summary>
            void getVideoDuration()
            {
                m_VideoDuration = 0;

                if (m_Encoder.VideoSourceID <= 0) return;

                IMIEncoder enc = m_Encoder.EncoderPlugin;
                int parCount = enc.StartSourceParameterNavigation((ushort)m_Encoder.VideoSourceID);
                if (parCount < 0) return;



                _MIParameter par = new _MIParameter();
                while (enc.GetNextSourceParameter((ushort)m_Encoder.VideoSourceID, ref par) == 0)
                {
                    if (par.Name == "Duration")
                        m_VideoDuration = (double)par.Value;
                }
            }

            /// <summary>
            /// Same walk as getVideoDuration but over the audio source. It leaves 0 when there is
            /// no audio source or navigation fails.
            /// </summary>
            void getAudioDuration()
            {
                m_AudioDuration = 0;

                if (m_Encoder.AudioSourceID <= 0) return;

                IMIEncoder enc = m_Encoder.EncoderPlugin;
                int parCount = enc.StartSourceParameterNavigation((ushort)m_Encoder.AudioSourceID);
                if (parCount < 0) return;



                _MIParameter par = new _MIParameter();
                while (enc.GetNextSourceParameter((ushort)m_Encoder.AudioSourceID, ref par) == 0)
                {
                    if (par.Name == "Duration")
                        m_AudioDuration = (double)par.Value;
                }
            }

            #endregion


            #region Events handlers

            /// <summary>
            /// Runs on a thread-pool timer once a second. Statistics Duration is divided by
            /// 10,000,000 to give seconds. For example, 450,000,000 gives 45 s, and with m_Duration
            /// 180 that is 25 percent, truncated. If the value has not changed for more than
            /// MaxProgressWait seconds, the timer is disabled, a timeout is reported, the operation
            /// is marked failed and the encoder is stopped. Any exception is ignored.
            /// </summary>
            private void checkProgress(object objState)
            {
                // The timer turns itself off once there is no running encoder to follow.
                if (!m_IsBusy || m_Encoder == null || m_Encoder.EncoderState == _MIEncoderState.ES_Stopped || m_Encoder.EncoderState == _MIEncoderState.ES_Prepared)
                {
                    m_ProgressTimer.Change(-1, -1);
                    return;
                }

                try
                {
                    _MICompressionStatistics stats = m_Encoder.Compression.Statistics;
                    long totalChange = stats.Duration;
                    if (totalChange != m_PrevSampleCount)
                    {
                        m_PrevSampleCount = totalChange;
                        m_dtLastChangeTime = DateTime.Now;

                        double seconds = (totalChange / 10000000.0);
                        int percent = (int)(seconds / m_Duration * 100.0);
                        if (percent != m_LastFile.Progress)
                        {
                            m_LastFile.Progress = percent;
                        }
                    }
                    else if ((DateTime.Now - m_dtLastChangeTime).TotalSeconds > m_OwnerWatcher.Settings.Transcode.MaxProgressWait)
                    {
                        m_ProgressTimer.Change(-1, -1);
                        m_Reports.Error(ToString(), string.Format(m_Language.GetStatement("750", "38176"), m_LastFile.FullPath));//Tiempo de espera excedido
                        m_LastFile.Message = m_Language.GetStatement("750", "38208");//Tiempo de espera excedido
                        m_LastOperationSucceeded = false;
                        stopEncoder();
                    }
                }
                catch { }
            }

            /// <summary>
            /// On ES_Stopped it disables the timer and clears IsBusy but leaves NeedRelease set. If
            /// the operation still counts as successful, the first profile's created file name is
            /// stored as ResultFile. The watcher's duplicate check then recognises that output if
            /// it appears in a watched folder.
            /// </summary>
            void m_Encoder_EncoderStateChanged(IIngestEncoder _sender, _MIEncoderState _encoderState)
            {
                if (_encoderState == _MIEncoderState.ES_Stopped)
                {
                    m_ProgressTimer.Change(-1, -1);
                    if (m_LastOperationSucceeded)
                    {
                        try
                        {
                            this.m_LastFile.ResultFile = _sender.Profiles[0].CreatedFilename;
                        }
                        catch { }
                    }
                    m_IsBusy = false;
                }
            }


            /// <summary>
            /// Copies the reported progress value straight into the current file item.
            /// </summary>
            private void m_FileEncrypter_OnProgress(int progress)
            {
                m_LastFile.Progress = progress;
            }

            #endregion
        #endregion
        }
    }
}
