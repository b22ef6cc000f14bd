/*
 * Gathers file paths reported by the registered directory watchers, whether found, created or
 * changed, and raises FileAdded for each path that every registered file filter accepts. Start
 * first hooks this provider's handlers onto each watcher's Changed, Created and FileFound events,
 * then starts the watchers. Stop stops, unhooks and disposes every watcher in turn. A watcher is
 * only hooked if it is added before Start.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Ingest.Services.FolderWatcher
{
    /// <summary>
    /// Provides operation and event triggering about file and folders.
    /// </summary>
    internal class ObmenoFileProvider : IDisposable
    {
        #region Members

        /// <summary>
        /// Checked in list order by processFile; the first filter that rejects a path ends the
        /// check.
        /// </summary>
        private List<IMtsFileFilter> m_FileFilters;
        private List<IMtsDirectoryWatcher> m_DirectoryWatchers;

        #endregion

        #region Multicast Events

        /// <summary>
        /// Occurs when a new media is found.
        /// </summary>
        public event MtsFileProviderFileEvent FileAdded;

        #endregion

        #region Constructor

        /// <summary>
        /// Initiates a file service object.
        /// </summary>
        public ObmenoFileProvider()
        {
            m_FileFilters = new List<IMtsFileFilter>();
            m_DirectoryWatchers = new List<IMtsDirectoryWatcher>(2);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Registers directory watcher.
        /// </summary>
        /// <param name="wtc"></param>
        public void AddWatcher(IMtsDirectoryWatcher wtc)
        {
            m_DirectoryWatchers.Add(wtc);
        }
        /// <summary>
        /// Adds file filter.
        /// </summary>
        /// <param name="filter"></param>
        public void AddFileFilter(IMtsFileFilter filter)
        {
            m_FileFilters.Add(filter);
        }
        /// <summary>
        /// Removes a file filter.
        /// </summary>
        /// <param name="filter"></param>
        public void RemoveFileFilter(IMtsFileFilter filter)
        {
            m_FileFilters.Remove(filter);
        }
        /// <summary>
        /// Clears all file filters.
        /// </summary>
        public void ClearFileFilters()
        {
            m_FileFilters.Clear();
        }
        /// <summary>
        /// Starts operation of component.
        /// </summary>
        public bool Start()
        {
            // Hooking the handlers before any watcher starts means events raised while a watcher
            // is starting still reach processFile.
            prepareWatchers();
            bool rs = true;
            for (int i = 0; i < m_DirectoryWatchers.Count; i++)
            {
                // Using &= keeps starting the remaining watchers after one fails, so rs is true
                // only if all of them started; with no watchers it stays true.
                rs &= m_DirectoryWatchers[i].Start();
            }
            return rs;
        }
        /// <summary>
        /// Stops operation of component.
        /// </summary>
        public void Stop()
        {
            destroyWatchers();
        }

        #region IDisposable Members

        /// <summary>
        /// Destroys object and frees allocated resources.
        /// </summary>
        public void Dispose()
        {
            // Disposing does exactly what Stop does.
            Stop();
        }

        #endregion

        #endregion

        #region Private Methods

        private void prepareWatchers()
        {
            for (int i = 0; i < m_DirectoryWatchers.Count; i++)
            {
                IMtsDirectoryWatcher wtc = m_DirectoryWatchers[i];
                wtc.Changed += m_FileWatcher_Changed;
                wtc.Created += m_FileWatcher_Created;
                wtc.FileFound += m_DirectoryWatcher_FileFound;
            }
        }
        private void destroyWatchers()
        {
            for (int i = 0; i < m_DirectoryWatchers.Count; i++)
            {
                IMtsDirectoryWatcher wtc = m_DirectoryWatchers[i];
                // Each watcher is stopped before its handlers are removed and it is disposed.
                wtc.Stop();
                wtc.Changed -= m_FileWatcher_Changed;
                wtc.Created -= m_FileWatcher_Created;
                wtc.FileFound -= m_DirectoryWatcher_FileFound;
                wtc.Dispose();
            }
        }
        /// <summary>
        /// With an empty filter list every path passes and FileAdded is raised.
        /// </summary>
        private void processFile(string filePath)
        {
            for (int i = 0; i < m_FileFilters.Count; i++)
            {
                if (!(m_FileFilters[i].CheckFile(filePath)))
                    return;
            }

            // Nothing here removes duplicates, so one path can be reported several times, for
            // example once by Created and again by each Changed event.
            FileAdded?.Invoke(this, filePath);
        }

        private void m_DirectoryWatcher_FileFound(IMtsDirectoryWatcher wtc, string filePath)
        {
            processFile(filePath);
        }
        private void m_FileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Deletions are not reported as added files, so only other change types reach
            // processFile.
            if (e.ChangeType == WatcherChangeTypes.Deleted)
                return;
            processFile(e.FullPath);
        }
        private void m_FileWatcher_Created(object sender, FileSystemEventArgs e)
        {
            processFile(e.FullPath);
        }

        #endregion
    }
}
