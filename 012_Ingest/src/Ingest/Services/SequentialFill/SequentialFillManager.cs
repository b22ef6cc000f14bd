/*
 * Keeps one target drive selected from the ordered drive list in the settings and moves capture
 * onward when that drive fills. A background thread rechecks the current drive about once a
 * second. When the drive reaches the free-space limit, the thread picks the next drive with room
 * and tells every encoder to split onto it, or to stop when no drive has room. Run applies the
 * stored settings, which starts the thread when they are enabled, and assigning Settings starts,
 * stops or retargets it. m_DriveSync guards the current drive and the drive checks, while
 * lock(this) serialises start, stop and settings changes.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Engine.Encoding;
using Engine.Events;
using Engine.Utility;
using Engine.Utility.Language;

using MI2Database;


namespace Ingest.Services.SequentialFill
{
    public class SequentialFillManager : ISequentialFillService, IDisposable 
    {
        MISequentialFillSettings  m_Settings;
        Thread                m_thrManager;
        bool                  m_IsRunning;
        bool                  m_ExitThread;
        //drive selection must be sync all time
        object                m_DriveSync;
        string                m_strIngestObjectName;

        /// <summary>
        /// The drive that captures currently go to. It is null when no drive has room or the
        /// manager is stopped, and it is read and replaced under m_DriveSync.
        /// </summary>
        MISequentialFillSettings.DriveItem m_CurrentDrive;

        IObmenoLanguageProvider m_Language;
        IReportRepository m_Reports;
        Engine.IIngestManager m_IngestManager;

        #region Public members
        /// <summary>
        /// The getter returns a clone, so edits to it take effect only when the object is assigned
        /// back through the setter.
        /// </summary>
        public MISequentialFillSettings Settings { get { return m_Settings.Clone(); } set { changeSettings(value); } }
        public bool IsRunning { get { lock(this) {return m_IsRunning;} } private set { m_IsRunning = value;  } }
        #endregion

        #region ctor & dtor
        public SequentialFillManager
        (
            MISequentialFillSettings sett,
            IObmenoLanguageProvider lang,
            IReportRepository reportRep,
            Engine.IIngestManager mng
        )
        {
            m_strIngestObjectName = "Ingest.Managers.Sfill.SequentialFillMgr";

            m_Language = lang;
            m_Reports = reportRep;
            m_IngestManager = mng;

            if (sett == null) sett = new MISequentialFillSettings();

            // A null argument falls back to default settings. Either way the manager keeps its own
            // copy, not the caller's object.
            sett.CopyTo(m_Settings = new MISequentialFillSettings());

            m_DriveSync  = new object();

            // ToString and the thread's error reports use this localized name as their source.
            m_strIngestObjectName = m_Language.GetStatement("GEN_INGEST", "INGEST.MANAGERS.SFILLMGR");
        }
        #endregion
        #region "IDisposable" Implementation
        public void Dispose()
        {
            stop();
        }
       #endregion

        #region "IIngestService" Implementation
        /// <summary>
        /// Applying the stored settings starts the thread when they are enabled and stops it
        /// otherwise. The method always returns true.
        /// </summary>
        public bool Run()
        {
            changeSettings(m_Settings);
            return true;
        }
        #endregion

        #region Public Methods
        public String GetAvailableFolder()
        {
            lock (m_DriveSync)
            {
                // Returns null while no drive is selected.
                if (m_CurrentDrive != null)
                    return m_CurrentDrive.DriveLetter;
            }
            return null;
        }
        #endregion

        #region Private methods
        private void start()
        {
            lock (this)
            {
                // Only one thread runs at a time; calling start while one exists does nothing.
                if (m_thrManager == null)
                {
                    m_ExitThread = false;


                    lock (m_DriveSync)
                    {
                        // Every drive's full flag is refreshed, and the first drive from the top
                        // with room becomes current. This happens before the thread starts, and
                        // the thread's first act is to split all channels.
                        checkDrives();
                        m_CurrentDrive = findAvailableDrive(null);
                    }

                    //after initing settings 
                    m_thrManager = new Thread(new ThreadStart(managerThread));
                    m_thrManager.IsBackground = true;
                    m_thrManager.Name = "SfillThr";
                    m_thrManager.Start();

                    m_IsRunning = true;
                }
            }
        }
        private void stop()
        {
            lock (this)
            {
                if (!m_IsRunning) return;

                // The thread gets about 150 ms to notice this flag: 100 ms while this method holds
                // m_DriveSync, then 50 ms more. After that it is aborted. Errors during the wait
                // are ignored.
                m_ExitThread = true;
                try
                {
                    lock (m_DriveSync)
                    {
                        if (m_thrManager.IsAlive)
                            Thread.Sleep(100);
                    }
                    if (m_thrManager.IsAlive)
                        Thread.Sleep(50);
                    if (m_thrManager.IsAlive)
                        m_thrManager.Abort();

                }
                catch (Exception)
                { }
                // The thread reference and the current drive are cleared, so a later start creates
                // a fresh thread and searches again from the top.
                m_thrManager = null;
                lock (m_DriveSync) m_CurrentDrive = null;
                m_IsRunning = false;
            }
        }
        #region Overriden Methods
        public override String ToString()
        {
            return m_strIngestObjectName;
        }
        #endregion
        private void changeSettings(MISequentialFillSettings newSettings)
        {

            lock (this)
            {
                // Disabled settings stop the thread, and they are stored unless they match the
                // current ones.
                if (!newSettings.Enabled)
                {
                    stop();

                    if (this.Settings.IsSame(newSettings))
                        return;

                    newSettings.CopyTo(m_Settings = new MISequentialFillSettings());
                    return;
                }
                else
                {
                    //if empty settings, assigne, and run
                    if (!m_IsRunning)
                    {
                        // Enabled settings arriving while stopped are stored, and then the thread
                        // is started.
                        newSettings.CopyTo(m_Settings = new MISequentialFillSettings());
                        start();
                        return;
                    }

                    bool IAmAlive = false;
                    lock (m_DriveSync)//sync drive selection
                    {
                        //do not update if same
                        if (this.Settings.IsSame(newSettings))
                            return;

                        //if no current drive, just refresh drivelist
                        newSettings.CopyTo(m_Settings = new MISequentialFillSettings());

                        // With no current drive, only the settings change here, and the thread
                        // searches the new list on its next pass. If the current drive is still
                        // listed, it is swapped for the equal item in the new list, so later full
                        // checks update the object stored in m_Settings.
                        if (m_CurrentDrive != null)
                        {
                            //refresh drive list when not dealing with a sync operation
                            if (!m_Settings.Drives.Contains(m_CurrentDrive))
                            {
                                // The current drive is missing from the new list. All drives are
                                // refreshed, and the search starts from the top because IndexOf
                                // returns -1 for the missing drive.
                                checkDrives();
                                m_CurrentDrive = findAvailableDrive(m_CurrentDrive);

                                IAmAlive = true;
                            }
                            else
                                m_CurrentDrive = m_Settings.Drives[m_Settings.Drives.IndexOf(m_CurrentDrive)];
                        }
                    }
                    // Channels are split or stopped only after m_DriveSync is released, and only
                    // when the drive was reselected.
                    if (IAmAlive)
                    {
                        if (m_CurrentDrive != null)
                            splitAllChannels();
                        else
                            stopAllChannels();
                    }
                }
            }
        }
        private void managerThread()
        {
            // Once set, this flag is never cleared, so the drive problem is reported only the
            // first time during this thread's run.
            bool m_bLastTimeNull = false;

            splitAllChannels();

            while (true)
            {
                //for slow sync and split
                bool IAmAlive = false;

                try
                {
                    //sync drive selection
                    lock (m_DriveSync)
                    {
                        if (m_ExitThread)
                            break;

                        if (m_CurrentDrive != null)
                        {
                            // The current drive's limit is rechecked on every pass. When the drive
                            // is full, the search starts at that drive, which fails the check
                            // again, so the next drive with room is chosen, or one found after
                            // wrapping to the top.
                            checkLimitsForDrive(m_CurrentDrive);
                            //thr may exit if target done with the drive
                            if (m_ExitThread)
                                break;

                            if (m_CurrentDrive.IsFull)
                            {
                                m_CurrentDrive = findAvailableDrive(m_CurrentDrive);
                                IAmAlive = true;
                            }
                        }
                        else
                        {
                            // With no drive selected, each pass searches again from the top.
                            // Finding a drive means one regained space or was added.
                            m_CurrentDrive = findAvailableDrive(m_CurrentDrive);

                            //was stopped, now new is available
                            if (m_CurrentDrive != null)
                                IAmAlive = true;
                        }
                    }

                    if (m_ExitThread)
                        break;

                    // IAmAlive marks a change of drive, including a change to none. A new drive
                    // splits every encoder onto it, and no drive stops them all.
                    if (IAmAlive)
                    {
                        if (m_CurrentDrive != null)
                        {
                            splitAllChannels();
                        }
                        else
                        {
                            stopAllChannels();
                        }
                    }
                    if (m_CurrentDrive == null && !m_bLastTimeNull)
                    {
                        m_bLastTimeNull = true;
                        //pop eventlog, once
                        m_Reports.Error(this.ToString(), m_Language.GetStatement("GEN_MSG", "GEN_MSG_SFILLDRIVEPROBLEM"));
                    }
                }
                catch (ThreadAbortException)
                { }
                catch (Exception ex)
                {
                    // Other errors are reported and the loop keeps running.
                    m_Reports.Error(this.ToString(), ex.Message);
                }
                if (m_ExitThread) return;
                // The pause between passes is nine 100 ms sleeps with m_ExitThread checked after
                // each, so a sleeping thread exits within about 100 ms of stop setting the flag.
                for (int i = 0; i < 9; i++)
                {
                    Thread.Sleep(100);
                    if (m_ExitThread)
                        return;
                }
            }
        }
        private void splitAllChannels()
        {
            foreach (IIngestEncoder  enc in m_IngestManager.Encoders)
            {
                try
                {
                    // Each encoder is split on its own and its exceptions are ignored, so one
                    // failing encoder does not keep the rest from moving on.
                    enc.Split();
                }
                catch
                { }
            }
        }
        private void stopAllChannels()
        {
            foreach (IIngestEncoder enc in  m_IngestManager.Encoders)
            {
                try
                {
                    // As with splitting, one failing encoder does not keep the others from
                    // stopping.
                    enc.Stop();
                }
                catch
                { }
            }
        }
        private void checkDrives()
        {
            lock (m_DriveSync)
            {
                // Refreshes every listed drive's full flag without choosing a drive.
                for (int i = 0; i < m_Settings.Drives.Count; i++)
                {
                    checkLimitsForDrive(m_Settings.Drives[i]);
                }
            }
        }
        /// <summary>
        /// The same MinFreeSpace value is read as a percentage or as a size in MB, depending on
        /// IsCheckPercentage, and reaching it counts as full. With 10 in percentage mode, a drive
        /// with 10% free is full and one with 11% is not; in MB mode, 10 means 10 MB.
        /// </summary>
        private bool checkLimitsForDrive(MISequentialFillSettings.DriveItem drv)
        {
            drv.Refresh();
            if (m_Settings.IsCheckPercentage)
            {
                drv.IsFull = drv.FreePercentage <= m_Settings.MinFreeSpace;
            }
            else
            {
                drv.IsFull = drv.FreeSizeMB <= m_Settings.MinFreeSpace;
            }
            return drv.IsFull;
        }
        /// <summary>
        /// Scans from prevDrv's position to the end, prevDrv included, then once more from the top,
        /// and returns the first drive with room or null. With drives A, B and C and prevDrv B, the
        /// first pass checks B and C. If both are full, the second pass checks A, B and C again
        /// before returning null.
        /// </summary>
        private MISequentialFillSettings.DriveItem findAvailableDrive(MISequentialFillSettings.DriveItem prevDrv)
        {
            lock (m_DriveSync)//sync drive selection
            {
                int nIndex = 0;
                bool IWantRoundTrip = true;

                while (true)
                {
                    nIndex = prevDrv != null ? m_Settings.Drives.IndexOf(prevDrv) : 0;
                   
                    //if prevDrv was deleted or go from top
                    if (nIndex == -1)
                        nIndex = 0;

                    for (int i = nIndex; i < m_Settings.Drives.Count; i++)
                    {
                        MISequentialFillSettings.DriveItem driveItem = m_Settings.Drives[i];
                        if (!checkLimitsForDrive(driveItem))
                        {
                            return driveItem;
                        }
                    }
                    
                    if( !IWantRoundTrip) break;
                    IWantRoundTrip = false;
                    prevDrv = null;
                }
            }
            return null;
        }
        #endregion
    }

}
