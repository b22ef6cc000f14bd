/*
 * Watches one directory through a FileSystemWatcher and passes its Changed and Created
 * notifications on as this object's own events, with itself as sender. It can also walk the files
 * already in the tree on a background thread and report each one through FileFound. Start builds
 * the watcher, starts the scan and then turns events on. Stop sets the shared m_StopRequested
 * flag, which the scan checks between steps, and turns events off. When the watcher reports an
 * error, the handler rebuilds it and rescans, so files that arrived while it was down still get
 * reported through FileFound.
 */
using System;
using System.IO;
using System.Threading;


namespace Ingest.Services.FolderWatcher
{
    class ObmenoAutoDirectoryWatcher : IMtsDirectoryWatcher, IDisposable
    {
        /// <summary>
        /// Thread running the existing-file scan; the error handler replaces it with its rescan
        /// thread, so Stop waits on the latest one.
        /// </summary>
        Thread            m_thrInitialScanner;
        FileSystemWatcher m_FileWatcher;


        string            m_DirPath;
        bool              m_IncludeSubFolders;
        bool              m_ScanExistingFilesOnStart;
        /// <summary>
        /// Set by Stop on the caller's thread and read by the scan thread after each blocking call
        /// and each file, so a scan ends soon after Stop.
        /// </summary>
        bool              m_StopRequested = false;


        public event FileSystemEventHandler Changed;
        public event FileSystemEventHandler Created;
        /// <summary>
        /// Raised synchronously on the scanner thread, so handlers can run at the same time as
        /// Changed and Created handlers on watcher threads.
        /// </summary>
        public event MtsFileFoundHandler    FileFound;



        public string DirectoryPath { get => m_DirPath; set => m_DirPath = value; }
        public bool IncludeSubDirectories { get => m_IncludeSubFolders; set => m_IncludeSubFolders = value; }
        public bool ScanExistingFilesOnStart { get => m_ScanExistingFilesOnStart; set => m_ScanExistingFilesOnStart = value; }



        /// <summary>
        /// The scan starts before events are enabled, so a file created in that window can be
        /// reported by FileFound, by Created, or by both; exceptions from building the watcher
        /// (such as a missing directory) propagate.
        /// </summary>
        public bool Start()
        {
            // Cleared so that a Start after an earlier Stop lets the scan run again.
            m_StopRequested = false;

            createFileWatcher();

            if(m_ScanExistingFilesOnStart)
            {
                m_thrInitialScanner = new Thread(scanFolderForExistingFiles);
                m_thrInitialScanner.IsBackground = true;
                m_thrInitialScanner.Priority = ThreadPriority.Normal;
                m_thrInitialScanner.Start();
            }

            m_FileWatcher.EnableRaisingEvents = true;
            return true;
        }
        public void Stop()
        {
            m_StopRequested = true;

            if(m_FileWatcher != null)
            {
                m_FileWatcher.EnableRaisingEvents = false;
            }


            // Waits up to 50 polls of 50 ms (about 2.5 s) for the scan to finish on its own before
            // aborting it; any exception from Abort is swallowed.
            int attempts = 0;
            if(m_thrInitialScanner != null)
            {
                for(; m_thrInitialScanner.IsAlive && attempts < 50; attempts++)
                {
                    Thread.Sleep(50);
                }

                if(m_thrInitialScanner.IsAlive)
                {
                    try
                    {
                        m_thrInitialScanner.Abort();
                    }catch { }
                }

                m_thrInitialScanner = null;
            }
        }
        public void Dispose()
        {
            this.Stop();
            destroyFileWatcher();
        }

        #region Private and protected methods...


        void createFileWatcher()
        {
            m_FileWatcher = new FileSystemWatcher(m_DirPath);
            m_FileWatcher.EnableRaisingEvents     = false;
            // 65536 bytes is the largest buffer FileSystemWatcher accepts, which makes overflow
            // Error events less frequent under bursts of changes.
            m_FileWatcher.InternalBufferSize      = 65536;
            m_FileWatcher.IncludeSubdirectories   = m_IncludeSubFolders;

            // FileName drives Created and renames; Size, LastWrite and CreationTime changes raise
            // Changed.
            m_FileWatcher.NotifyFilter            = (NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime);

            m_FileWatcher.Changed                += new FileSystemEventHandler(m_FileWatcher_Changed);
            m_FileWatcher.Created                += new FileSystemEventHandler(m_FileWatcher_Created);
            m_FileWatcher.Error                  += new ErrorEventHandler(m_FileWatcher_Error);
        }
        /// <summary>
        /// Handlers are detached before Dispose so the old watcher cannot call back; removing a new
        /// delegate works because delegates match by target and method.
        /// </summary>
        void destroyFileWatcher()
        {
            if(m_FileWatcher != null)
            {
                m_FileWatcher.EnableRaisingEvents     = false;
                m_FileWatcher.Changed                -= new FileSystemEventHandler(m_FileWatcher_Changed);
                m_FileWatcher.Created                -= new FileSystemEventHandler(m_FileWatcher_Created);
                m_FileWatcher.Error                  -= new ErrorEventHandler(m_FileWatcher_Error);
                m_FileWatcher.Dispose();
                m_FileWatcher                         = null;
            }
        }

        /// <summary>
        /// Thread entry point that swallows every exception, including aborts and I/O errors, so a
        /// failed scan simply ends instead of taking the process down.
        /// </summary>
        void scanFolderForExistingFiles()
        {
            if(m_StopRequested)
                return;
            try
            {
                scanFolder(m_DirPath);
            }
            catch(ThreadAbortException)
            {
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Depth-first: reports the folder's own files first, then recurses into each subfolder
        /// only when IncludeSubDirectories is set.
        /// </summary>
        void scanFolder(string folderPath)
        {
            if(m_StopRequested)
                return;

            string[] files = Directory.GetFiles(folderPath);

            if(m_StopRequested)
                return;

            for(int i = 0; i < files.Length; i++)
            {
                // The handler runs inline, so a slow FileFound handler slows the scan and
                // lengthens Stop's wait.
                if(FileFound != null)
                    FileFound(this, files[i]);

                if(m_StopRequested)
                    return;
            }

            if(m_IncludeSubFolders)
            {
                string[] subFolders = Directory.GetDirectories(folderPath);

                if(m_StopRequested)
                    return;

                for(int i = 0; i < subFolders.Length; i++)
                {
                    scanFolder(subFolders[i]);

                    if(m_StopRequested)
                        return;
                }
            }
        }

        void m_FileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            if(Changed != null)
                Changed(this, e);
        }
        void m_FileWatcher_Created(object sender, FileSystemEventArgs e)
        {
            if(Created != null)
                Created(this, e);
        }
        /// <summary>
        /// Runs on a watcher event thread; retries the rebuild every 50 ms until it succeeds or
        /// Stop is called, then starts a fresh full scan whether or not ScanExistingFilesOnStart is
        /// set.
        /// </summary>
        void m_FileWatcher_Error(object sender, ErrorEventArgs e)
        {
            while(!m_StopRequested)
            {
                try
                {
                    destroyFileWatcher();
                    createFileWatcher();
                    m_FileWatcher.EnableRaisingEvents = true;
                    break;
                }
                catch(Exception)
                {
                    Thread.Sleep(50);
                }
            }

            if(m_StopRequested)
                return;

            Thread scanner = new Thread(scanFolderForExistingFiles);
            scanner.IsBackground = true;
            scanner.Priority = ThreadPriority.Normal;
            m_thrInitialScanner = scanner;
            scanner.Start();
        }

        #endregion

    }
}
