/*
 * Keeps the list of folder watchers, builds each from a settings object, and raises WatcherAdded
 * and WatcherRemoved as the list changes. CreateWatchers passes each settings entry to AddWatcher,
 * which adds nothing when the ingest manager reports the Agent main type. StartAll, StopAll and
 * IsRunningExists walk the same list. GetAllWatcherSettings collects each watcher's Settings in
 * list order. Dispose detaches both events before it disposes and clears every watcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MI2Database;
using Engine;
using Engine.Settings;
using Engine.Utility.Language;

namespace Ingest.Services.FolderWatcher
{
    public delegate void MtsFolderWatcherEventHandler(Object sender,ObmenoFolderWatcher wtc);

    public class MtsFolderWatcherManager
    {
        #region Fields

        private List<ObmenoFolderWatcher> m_Watchers;
        /// <summary>
        /// Read-only view over m_Watchers, made once in the constructor, so it shows later adds and
        /// removes; writing through it throws NotSupportedException.
        /// </summary>
        private ReadOnlyCollection<ObmenoFolderWatcher> m_roWatchers;
        private IIngestManager m_IngestManager;
        private IObmenoLanguageProvider m_Language;
        private IReportRepository m_Reports;
        private Ingest.Services.UI.IUserInterfaceService m_UIService;

        #endregion

        #region Events

        public event MtsFolderWatcherEventHandler WatcherAdded;
        public event MtsFolderWatcherEventHandler WatcherRemoved;

        #endregion

        #region Properties

        public IList<ObmenoFolderWatcher> FolderWatchers
        {
            get { return m_roWatchers; }
        }

        #endregion

        #region Constructors

        public MtsFolderWatcherManager(IIngestManager mng, IObmenoLanguageProvider lang, IReportRepository reportRep, Ingest.Services.UI.IUserInterfaceService uiServ)
        {
            m_IngestManager = mng;
            m_Language = lang;
            m_Reports = reportRep;
            m_UIService = uiServ;

            m_Watchers = new List<ObmenoFolderWatcher>();
            m_roWatchers = m_Watchers.AsReadOnly();
        }

        #endregion

        #region Public Methods

        public void CreateWatchers(MtsFolderWatcherSettings[] sett)
        {
            if (sett == null || sett.Length == 0)
                return;

            for (int i = 0; i < sett.Length; i++)
                AddWatcher(sett[i]);
        }

        public void AddWatcher(MtsFolderWatcherSettings sett)
        {
            // In Agent mode no watcher is built and WatcherAdded is not raised, so CreateWatchers
            // leaves the list empty.
            if (m_IngestManager.GetMainType() == (int)Engine.MainType.Agent)
                return;

            ObmenoFolderWatcher wtc = new ObmenoFolderWatcher(sett, m_Language, m_Reports, m_UIService);
            m_Watchers.Add(wtc);
            if (WatcherAdded != null)
                WatcherAdded(this, wtc);
        }

        public void RemoveWatcher(ObmenoFolderWatcher wtc)
        {
            // A watcher this manager does not hold, including null, is ignored, so a second call
            // for the same watcher does nothing.
            if (!m_Watchers.Contains(wtc))
                return;

            // The watcher is stopped before it is removed, and WatcherRemoved fires before
            // Dispose, so handlers still get a live object.
            wtc.Stop();
            m_Watchers.Remove(wtc);
            if (WatcherRemoved != null)
                WatcherRemoved(this, wtc);

            wtc.Dispose();
        }

        public void StartAll()
        {
            for (int i = 0; i < m_Watchers.Count; i++)
                m_Watchers[i].Start();
        }

        public void StopAll()
        {
            for (int i = 0; i < m_Watchers.Count; i++)
                m_Watchers[i].Stop();
        }

        public bool IsRunningExists()
        {
            for (int i = 0; i < m_Watchers.Count; i++)
                if (m_Watchers[i].State == MI2FolderWatcherState.Running)
                    return true;
            return false;
        }

        public MtsFolderWatcherSettings[] GetAllWatcherSettings()
        {
            // An empty list gives null rather than an empty array, so callers must check for null.
            if (m_Watchers.Count == 0)
                return null;

            MtsFolderWatcherSettings[] s = new MtsFolderWatcherSettings[m_Watchers.Count];
            for (int i = 0; i < m_Watchers.Count; i++)
                s[i] = m_Watchers[i].Settings;

            return s;
        }

        public void Dispose()
        {
            // Handlers are dropped first; unlike RemoveWatcher, this path raises no WatcherRemoved
            // and does not call Stop on the watchers itself.
            WatcherAdded = null;
            WatcherRemoved = null;
            disposeWatchers();
        }

        #endregion   

        #region Private Methods

        private void disposeWatchers()
        {
            for (int i = 0; i < m_Watchers.Count; i++)
                m_Watchers[i].Dispose();            
            m_Watchers.Clear();
        }

        #endregion
    }
}
