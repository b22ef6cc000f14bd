/*
 * Polls a directory on a background thread and reports every file it finds through the FileFound
 * event. Start launches watcherThread, which walks DirectoryPath through scanFolder, recursing
 * into subfolders if asked. It then raises FileFound for each collected path and waits
 * ScanInterval seconds before the next full scan. Stop and Dispose set m_StopRequested, which both
 * the thread and the recursive scan check between steps, and then wait for the thread to end. Each
 * scan reports every file again, so handlers see the same path on every pass.
 */
namespace Ingest.Services.FolderWatcher
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;


    internal class ObmenoManualDirectoryWatcher : IMtsDirectoryWatcher, IDisposable
    {
        private Thread m_thrWatcher;
        private string m_DirPath;
        private bool m_IncludeSubFolders;
        private bool m_ScanExistingFilesOnStart;
        private int m_ScanInterval;
        /// <summary>
        /// This flag is written by Start, Stop or Dispose on the caller's thread and read by
        /// watcherThread and scanFolder. Setting it is the only way the polling loop is asked to
        /// finish.
        /// </summary>
        private bool m_StopRequested;

        // Event handlers
        public event FileSystemEventHandler Changed;
        public event FileSystemEventHandler Created;
        public event MtsFileFoundHandler FileFound;

        // Properties
        public string DirectoryPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_DirPath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_DirPath = value;
        }

        public bool IncludeSubDirectories
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_IncludeSubFolders;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_IncludeSubFolders = value;
        }

        public bool ScanExistingFilesOnStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_ScanExistingFilesOnStart;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_ScanExistingFilesOnStart = value;
        }

        public int ScanInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_ScanInterval;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_ScanInterval = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObmenoManualDirectoryWatcher()
        {
            // ScanInterval is in seconds, because watcherThread compares it against TotalSeconds,
            // so the default is one minute between scans.
            m_ScanInterval = 60;
        }

        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Start()
        {
                // Clearing the stop flag lets a watcher that was stopped be started again on a new
                // thread.
                m_StopRequested = false;
                m_thrWatcher = new Thread(watcherThread);
                m_thrWatcher.IsBackground = true;
                m_thrWatcher.Priority = ThreadPriority.Normal;
                m_thrWatcher.Start();

                return true;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
                Dispose();
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
                m_StopRequested = true;

                int x = 0;
                if (m_thrWatcher != null)
                {
                    // Dispose waits up to 50 polls of 50 ms, about 2.5 seconds, for the thread to
                    // notice the flag, and only then forces it with Abort. Any exception thrown by
                    // Abort is swallowed.
                    while (m_thrWatcher.IsAlive && x < 50)
                    {
                        Thread.Sleep(50);
                        x++;
                    }

                    if (m_thrWatcher.IsAlive)
                    {
                        try
                        {
                            m_thrWatcher.Abort();
                        }
                        catch
                        {
                        }
                    }
                    m_thrWatcher = null;
                }
            }

        // Thread
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void watcherThread()
        {
            // MinValue marks that no scan has run yet, so the first pass scans at once instead of
            // waiting out the interval.
            DateTime dLastScan = DateTime.MinValue;
            List<string> list;

            while (true)
            {
                try
                {
                    if (m_StopRequested)
                        break;

                    // Check scan interval
                    if (dLastScan != DateTime.MinValue)
                    {
                        if ((DateTime.Now - dLastScan).TotalSeconds < m_ScanInterval)
                        {
                            // Sleeping in 100 ms steps rather than for the whole interval means a
                            // stop request waits only about a tenth of a second.
                            Thread.Sleep(100);
                            continue;
                        }
                    }

                    // Scan folders
                    list = new List<string>(512);
                    scanFolder(list, m_DirPath);
                    dLastScan = DateTime.Now;
                    if (m_StopRequested)
                        break;
                        
                    for (int x = 0; x < list.Count; x++)
                    {
                        if (m_StopRequested)
                            return;

                        // FileFound runs on the watcher thread. The 3 ms pause per file means 1000
                        // files take at least 3 seconds to report.
                        FileFound(this, list[x]);
                        Thread.Sleep(3);
                    }
                    // The timestamp is taken again after reporting, so the interval runs from the
                    // end of the last FileFound call. With 60 seconds, the next scan starts a
                    // minute after reporting finishes.
                    dLastScan = DateTime.Now;
                }
                catch (ThreadAbortException)
                {
                    // Ignore
                }
                catch
                {
                    // Other exceptions end only the current pass. If the scan itself throws,
                    // dLastScan keeps its earlier value, which is already at least an interval
                    // old, so the next pass scans again at once.
                    if (m_StopRequested)
                        break;
                }
            }
        }

        /// <summary>
        /// Collects paths depth first: a folder's own files are added before any of its subfolders
        /// is visited. Subfolders are visited in the order Directory.GetDirectories returns them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void scanFolder(List<string> fileList, string folderPath)
        {
            // Scan files
            string[] FP = Directory.GetFiles(folderPath);
            Thread.Sleep(10);
            if (m_StopRequested)
                return;

            fileList.AddRange(FP);
            if (m_StopRequested)
                return;

            // Scan subfolders
            if (m_IncludeSubFolders)
            {
                string[] FD = Directory.GetDirectories(folderPath);
                for (int x = 0; x < FD.Length; x++)
                {
                    // The stop flag is checked before each subfolder, so a stop abandons the walk
                    // partway through. watcherThread then breaks before raising any event for the
                    // partial list.
                    if (m_StopRequested)
                        return;

                    Thread.Sleep(1);
                    scanFolder(fileList, FD[x]);
                }
            }
        }
    }
}
