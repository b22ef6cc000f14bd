/*
 * Plays a list of file items out through an encoder, one after another, and can drive a tape deck
 * so that the output is recorded. Editing calls lock m_OpSync and are refused while recording
 * runs. Start opens and pauses the deck, resets item states and launches recorderThread; Stop only
 * raises a flag and signals m_WaitOpEnd. recorderThread sends every encoder call through the
 * Invoker control and first plays the leader clip. It cues the deck once, before the first item,
 * then for each item records leader time, runs the encoder and waits for its state event to report
 * Stopped or Prepared. A second thread, started by the constructor, polls the deck until disposal
 * or output-only mode.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Engine.Encoding;
using Engine.ExternalDevice;
using Engine.Settings;
using Engine.Utility;
using IngestCoreLib;
using System.IO;
using System.Collections.Generic;
using Engine;
using Engine.Utility.Language;
using MI2Database;
using Ingest.Services.UI;

namespace Ingest.Batch.BatchRecord
{
    /// <summary>
    /// Class for recording of multiple items one by one
    /// </summary>
    class BatchRecorder : IBatchRecorder
    {
        private BatchRecordList m_Items;
        private BatchRecordItem m_CurrentItem;
        private IIngestEncoder m_Encoder;
        /// <summary>
        /// Set by Stop and cleared by Start. recorderThread checks it between steps and inside
        /// every wait loop, so a stop takes effect at the next check and not at once.
        /// </summary>
        private bool m_StopRecording;
        /// <summary>
        /// Signals the end of an encoder run. It is set by the encoder state handler on Stopped or
        /// Prepared, and also by Start, Stop and the recorder's exception path. recorderThread
        /// resets it just before each run, so an earlier signal cannot end the next wait.
        /// </summary>
        private AutoResetEvent m_WaitOpEnd;
        /// <summary>
        /// Must be set before Start, because recorderThread calls Invoke on it for every encoder
        /// operation.
        /// </summary>
        private Control m_Invoker;

        private VTR m_DeviceControl;
        private BatchCaptureSettings m_VTRSettings;
        private BatchRecorderSettings m_Settings;
        TimeCode m_RecordStart;
        TimeCode m_StartTC;
        MI2TapeRecordTCMode m_RecordTCMode;

        /// <summary>
        /// Lock shared by the list-editing methods, Start and Stop, so the list cannot change while
        /// a recording starts.
        /// </summary>
        private object m_OpSync;
        /// <summary>
        /// Read by controlThread after each pass; Dispose sets it so that the polling loop ends.
        /// </summary>
        private bool m_IsDisposed;
        private bool m_IsRunning;

        private IObmenoLanguageProvider m_Language;
        private IReportRepository m_Reports;
        private IUserInterfaceService m_UIService;

        /// <summary>
        /// Occurs when device control was changed
        /// </summary>
        public event EventHandler DeviceControlChanged;

        /// <summary>
        /// Occurs when recorder state was changed
        /// </summary>
        public event Action<IBatchRecorder, bool> IsRunningChanged;

        #region Properties

        /// <summary>
        /// Gets if batch recorder is running
        /// </summary>
        public bool IsRunning
        {
            get { return m_IsRunning; }
            private set
            {
                // An event is raised only on a real change, so repeated assignments stay silent.
                // The final false is raised from recorderThread and not from the UI thread.
                if (value == m_IsRunning) { return; }
                m_IsRunning = value;
                if (IsRunningChanged != null) { IsRunningChanged(this, value); }
            }
        }

        /// <summary>
        /// Set invoker
        /// </summary>
        public Control Invoker { set { m_Invoker = value; } }

        /// <summary>
        /// Set and get encoder with settings
        /// </summary>
        public IIngestEncoder IngestEncoder 
        { 
            get { return m_Encoder;}
            private set { setEncoder(value); }
        }

        /// <summary>
        /// Gets batch record items
        /// </summary>
        public BatchRecordList Items { get { return m_Items; } }

        /// <summary>
        /// Get and set external device control
        /// </summary>
        public IDeviceControl DeviceControl
        {
            get { return m_DeviceControl; }
            private set 
            {
                // The old deck is unhooked and closed before it is replaced, so that two deck
                // objects do not stay open at once.
                if (m_DeviceControl != null)
                {
                    m_DeviceControl.OnInCapture -= new EventHandler(DeviceControl_OnInCapture);
                    m_DeviceControl.Close();
                }

                // A non-null value that is not a VTR throws InvalidCastException here, because the
                // cast is explicit.
                m_DeviceControl = (VTR)value;

                if (m_DeviceControl != null)
                {
                    m_DeviceControl.OnInCapture += new EventHandler(DeviceControl_OnInCapture);
                }

                if (DeviceControlChanged != null)
                {
                    // The event is raised with null arguments, so handlers must read DeviceControl
                    // themselves.
                    DeviceControlChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Set and gets recorder settings
        /// </summary>
        public BatchRecorderSettings Settings 
        {
            get { return m_Settings; }
            set 
            {
                // A null assignment is ignored, so m_Settings is never null once the constructor
                // has run.
                if (value == null) { return; }
                m_Settings = value;
                // The deck settings and the leader path are copied again from the new settings
                // object.
                updateVTRSettings();
            }
        }

        /// <summary>
        /// Gets or sets record start position in timecode
        /// </summary>
        public TimeCode RecordStart 
        {
            get { return m_RecordStart; }
            set 
            {
                // An uninitialized timecode is stored as frame 0, so the positioning step always
                // has a valid target.
                if (!value.Initialized) { value = new TimeCode(0); }
                m_RecordStart = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the time code at which the recorded sequence starts
        /// </summary>
        public TimeCode StartTC
        {
            get { return m_StartTC; }
            set
            {
                // Treated the same way as RecordStart. The value is used as the tape timecode
                // preset only when RecordTCMode is not Assemble.
                if (!value.Initialized) { value = new TimeCode(0); }
                m_StartTC = value;
            }
        }

        public MI2TapeRecordTCMode RecordTCMode
        {
            get { return m_RecordTCMode; }
            set { m_RecordTCMode = value; }
        }

        /// <summary>
        /// Get framerate
        /// </summary>
        public double Framerate { get { return m_Settings.Framerate; } }

        #endregion

        /// <summary>
        /// Constructs batch recording component
        /// </summary>
        /// <param name="enc">encoder</param>
        public BatchRecorder(IIngestEncoder enc,
                             IObmenoLanguageProvider lang,
                             IReportRepository reportRep,
                             IUserInterfaceService uiServ)
        {

            m_Language = lang;
            m_Reports = reportRep;
            m_UIService = uiServ;

            // The setter also subscribes to the encoder's state changes, and the whole end-of-run
            // signalling depends on that subscription.
            IngestEncoder = enc;
            m_OpSync = new object();
            m_Items = new BatchRecordList();
            // Created in the signalled state; it is reset before each wait that depends on it.
            m_WaitOpEnd = new AutoResetEvent(true);
            m_RecordStart = new TimeCode(0, 0, 1, 0);
            m_StartTC = new TimeCode(0, 1, 0, 0);
            m_RecordTCMode = MI2TapeRecordTCMode.Assemble;

            m_Settings = new BatchRecorderSettings();
            // A framerate of exactly 25 selects the 25p leader file. Any other value, for example
            // 29.97 or 50, selects the 2997p file.
            m_JokerVideo = Path.Combine(ModuleSettings.AppDataFolder, 
                (m_Settings.Framerate == 25) ? "joker_video_25p.joker" : "joker_video_2997p.joker");
            m_Settings.LeaderVideoFile = m_JokerVideo;

            m_VTRSettings = new BatchCaptureSettings();
            updateVTRSettings();
            // The deck is built from the same m_VTRSettings object that updateVTRSettings fills
            // in.
            DeviceControl = new VTR(enc.EncoderPlugin, m_VTRSettings, m_Language, m_Reports);
            m_DeviceControl.TimeCodeType = Engine.ExternalDevice.Sony9Pin.TimeRequestDataType.LTC_TIME;
            // The deck polling thread starts here and keeps running until disposal or output-only
            // mode. It is never joined.
            Thread thr = new Thread(controlThread);
            thr.Start();
        }

        /// <summary>
        /// Handles are forced to 0, and port, preroll, framerate and timecode options are copied
        /// from m_Settings. The leader path is then chosen again with the same 25-versus-other
        /// framerate rule.
        /// </summary>
        private void updateVTRSettings()
        {
            m_VTRSettings.HandleIn = 0;
            m_VTRSettings.HandleOut = 0;
            m_VTRSettings.Port = m_Settings.Port;
            m_VTRSettings.PortDelay = m_Settings.PortDelay;
            m_VTRSettings.Preroll = m_Settings.Preroll;
            m_VTRSettings.Framerate = m_Settings.Framerate;
            m_VTRSettings.TCType = m_Settings.TCType;
            m_VTRSettings.IsDropFrame = m_Settings.IsDropFrame;

            m_JokerVideo = Path.Combine(ModuleSettings.AppDataFolder, 
                (m_Settings.Framerate == 25) ? "joker_video_25p.joker" : "joker_video_2997p.joker");
        }

        #region Interface implementation

        public void Dispose()
        {
            // The flag is set first, so that controlThread leaves its loop on its next check.
            m_IsDisposed = true;

            Stop();
            m_DeviceControl.Close();
        }

        public void Add(BatchRecordItem item)
        {
            m_Items.Add(item);
        }

        public BatchRecordItem AddNewItem()
        {
            lock (m_OpSync)
            {
                // While a recording runs, the list is locked for editing; null tells the caller
                // that nothing was added.
                if (m_IsRunning) { return null; }
                var item = new BatchRecordItem(null, TimeCode.Empty, TimeCode.Empty);
                m_Items.Add(item);
                return item;
            }
        }

        public void Remove(int[] indices)
        {
            lock (m_OpSync)
            {
                if (m_IsRunning) { return; }
                if (indices.Length == 0) { return; }
                // The items are collected first and removed afterwards, because removing by index
                // would shift later positions. With indices {1, 3} in a list of five, removing
                // index 1 first would move the old item 3 to index 2.
                var list = new List<BatchRecordItem>(indices.Length);
                for (int i = 0; i < indices.Length; i++)
                {
                    list.Add(m_Items[indices[i]]);
                }

                for (int i = 0; i < list.Count; i++)
                {
                    m_Items.Remove(list[i]);
                }
            }
        }

        public bool MoveUp(int index)
        {
            lock (m_OpSync)
            {
                if (m_IsRunning) { return false; }
                return m_Items.MoveUp(index);
            }
        }

        public bool MoveDown(int index)
        {
            lock (m_OpSync)
            {
                if (m_IsRunning) { return false; }
                return m_Items.MoveDown(index);
            }
        }

        public bool Clear()
        {
            lock (m_OpSync)
            {
                if (m_IsRunning) { return false; }
                m_Items.Clear();
                return true;
            }
        }

        public void Reset()
        {
            lock (m_OpSync)
            {
                // Runs only when idle. Start calls it inside its own lock, which works because the
                // Monitor lock allows re-entry, and before setting IsRunning, so the states really
                // are cleared.
                if (m_IsRunning) { return; }
                for (int i = 0; i < m_Items.Count; i++)
                {
                    setItemStatus(m_Items[i], RecorderItemState.None);
                }
            }
        }

        public void ShowSettings()
        {
            // Nothing happens while recording runs, if the settings dialog is not confirmed, or if
            // there is no deck.
            if (m_IsRunning) { return; }

            if (!m_UIService.ShowBatchRecorderSettings(m_Settings)) { return; }
            
            if (m_DeviceControl == null) { return; }

            updateVTRSettings();

            // The deck is reopened so that the new port and timing settings apply. A failure is
            // only reported and the settings stay changed.
            var res = m_DeviceControl.Open();

            if (!res.Succeeded) {
                m_Reports.Error(
                    m_Encoder.Name
                    + " - "
                    + m_Language.GetStatement(Statements.ERROR, StatementCategory.ML),
                    res.Message);
            }
        }

        public bool Start()
        {
            lock (m_OpSync)
            {

                // A second Start while running still reports success and does nothing.
                if (m_IsRunning) { return true; }
                // Parsed as (deck needed and missing) or (empty list). An empty list always
                // refuses to start, even in output-only mode.
                if (!m_Settings.OnlyForOutput && m_DeviceControl == null || m_Items.Count == 0) { return false; }

                m_StopRecording = false;
                // Leaves the wait handle signalled, so no leftover reset blocks the first leader
                // pass.
                m_WaitOpEnd.Set();

                if (!m_Settings.OnlyForOutput)
                {
                    var res = m_DeviceControl.Open();

                    if (!res.Succeeded) {
                        m_Reports.Error(
                            m_Encoder.Name
                            + " - "
                            + m_Language.GetStatement(Statements.ERROR, StatementCategory.ML),
                            res.Message);
                    }

                    // The open result is only reported; IsOpen decides whether the start goes
                    // ahead.
                    if (!m_DeviceControl.IsOpen) {
                        m_Reports.Error(
                            m_Language.GetStatement(Statements.ERROR, StatementCategory.ML),
                            m_Language.GetStatement(Statements.DEVICE_CONTROL_FAULT, StatementCategory.VTRCAP)
                            );
                        return false;
                    }

                    // A deck that is offline or not responding is reset before it is put into
                    // pause.
                    if (!m_DeviceControl.IsOnline || m_DeviceControl.NotResponding) { m_DeviceControl.Reset(); }
                    m_DeviceControl.SetMode(DeviceMode.Pause);
                }

                // Every item returns to None, so statuses from an earlier run do not remain.
                Reset();
                IsRunning = true;

                // The recorder thread clears IsRunning itself when it ends, whatever the reason.
                var thr = new Thread(recorderThread);
                thr.Start();

                return true;
            }
        }

        public bool Stop()
        {
            lock (m_OpSync)
            {
                if (!m_IsRunning) { return true; }

                // Only a flag and a signal are set here. recorderThread notices them, stops the
                // encoder and marks the current item Cancelled, so IsRunning turns false later.
                m_StopRecording = true;
                m_WaitOpEnd.Set();
                return true;
            }
        }

        public bool Import(string filePath)
        {
            lock (m_OpSync)
            {
                if (m_IsRunning) { return false; }
                try
                {
                    // Each line is parsed separately, and a null result skips that line. On an
                    // exception, items already added stay in the list and false is returned after
                    // the error is reported.
                    using (TextReader reader = new StreamReader(filePath, false))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            BatchRecordItem item = BatchRecordItem.FromCSV(line);
                            if (item != null)
                            {
                                m_Items.Add(item);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    m_Reports.Error(
                        m_Language.GetStatement(Statements.ERROR, StatementCategory.ML),
                        string.Format(m_Language.GetStatement(Statements.OPERATION_FAILED_ON_EXCEPTION, StatementCategory.ML), e.Message));
                    return false;
                }

                return true;
            }
        }

        public void Export(string filePath)
        {
            // The file is overwritten, with one CSV line per item in list order.
            TextWriter writer = new StreamWriter(filePath, false);
            for (int i = 0; i < m_Items.Count; i++)
            {
                writer.WriteLine(m_Items[i].GetCSV());
            }
            writer.Close();
        }

        #endregion
        #region Threads

        /// <summary>
        /// Background poll of the deck: every 10 ms while it is open, every 500 ms otherwise. Exits
        /// on dispose or as soon as output-only mode is set, and it is not restarted. After an
        /// exception it waits 500 ms and polls again.
        /// </summary>
        private void controlThread()
        {
            while (true)
            {
                try
                {
                    if (m_DeviceControl == null || !m_DeviceControl.IsOpen)
                    {
                        Thread.Sleep(500);
                    }
                    else
                    {
                        Result res = m_DeviceControl.DoRegularWork();
                        Thread.Sleep(10);
                    }
                    // Exit flags are checked after each pass, so the thread can end up to 500 ms
                    // after they are set.
                    if (m_IsDisposed) { break; }
                    if (m_Settings.OnlyForOutput) { break; }
                }
                catch
                {
                    if (m_IsDisposed) { break; }
                    Thread.Sleep(500);
                }
            }
        }

        private string m_JokerVideo;
        
        private void recorderThread()
        {
            // i is the index of the item being recorded. It advances only after an item completes,
            // because every failure or stop leaves the loop with break.
            int i = 0;
            bool err = false;
            BatchRecordItem recItem = null;

            while (true)
            {
                // Each item, the first included, is preceded by a two-second leader run. False
                // here means the leader could not be loaded or started, or a stop came while
                // waiting for the encoder to end.
                if (!setInitialFrame()) { break; }

                if (m_StopRecording)
                {
                    // Stops an encoder that was left running. The code after the loop also calls
                    // stopEncoder when a stop was requested.
                    if (m_Encoder.EncoderState == _MIEncoderState.ES_Runned)
                    {
                        m_Invoker.Invoke(new Function<bool>(stopEncoder));
                    }
                    break;

                }

                // The normal end: every item has been recorded.
                if (i >= m_Items.Count) { break; }
                recItem = m_Items[i];
                m_CurrentItem = recItem;

                try
                {
                    Function<bool, BatchRecordItem> prepareEncoderDel = new Function<bool, BatchRecordItem>(prepareEncoder);
                    // prepareEncoder runs on the Invoker's thread; Invoke blocks until it returns
                    // the boxed bool.
                    var res = (bool)m_Invoker.Invoke(prepareEncoderDel, new object[] { recItem });
                    if (!res)
                    {
                        err = true;
                        break;
                    }

                    // The deck is cued only before the first item; later items record onward from
                    // wherever the previous one paused the tape.
                    if (i == 0)
                    {
                        long recordStart = m_RecordStart.TotalFrames; ///Record start position in frames
                        TimeCode recordFrom = m_RecordStart; ///Record start position in timecode

                        setItemStatus(recItem, RecorderItemState.Positioning);

                        if (!m_Settings.OnlyForOutput)
                        {
                            m_DeviceControl.SetMode(DeviceMode.Pause);
                            m_DeviceControl.SetTimecode(recordFrom, DeviceMode.Pause);

                            // Polls every 100 ms until the deck reports the target time and is in
                            // Pause or Stop. There is no timeout, so only a match or a stop
                            // request ends this loop.
                            while (true)
                            {
                                Thread.Sleep(100);
                                if (m_DeviceControl.Time.IsTimeValuesEqual(recordFrom) && (m_DeviceControl.Mode == DeviceMode.Pause || m_DeviceControl.Mode == DeviceMode.Stop))
                                {
                                    break;
                                }

                                if (m_StopRecording)
                                { break; }
                            }
                            if (m_StopRecording) { break; }

                            m_DeviceControl.SetMode(DeviceMode.Pause);

                            // In Assemble mode the tape keeps the timecode it reads at the cue
                            // point; in any other mode the preset becomes StartTC.
                            if (m_RecordTCMode == MI2TapeRecordTCMode.Assemble)
                                ///Set TC preset to current
                                m_DeviceControl.SetTCPreset(m_DeviceControl.Time);
                            else
                                ///Set TC preset to startTC
                                m_DeviceControl.SetTCPreset(m_StartTC);
                        }
                    }

                    if (m_StopRecording) { break; }

                    if (!m_Settings.OnlyForOutput)
                    {
                        m_DeviceControl.SetMode(DeviceMode.Record);
                    }
                    

                    // Clears any earlier signal, so that the wait below ends only on this item's
                    // encoder end or on Stop.
                    m_WaitOpEnd.Reset();
                    
                    ///START RECORDING
                    var st = m_Settings.OnlyForOutput ? RecorderItemState.Streaming : RecorderItemState.Recording;

                    setItemStatus(recItem, st);

                    int passedTime = 0;
                    // Waits out the leader in 500 ms steps, so the time is rounded up. For
                    // LeaderRecordDuration 1200, the sleeps end at 500, 1000 and 1500, which gives
                    // 1500 ms before the encoder starts.
                    while (passedTime < m_Settings.LeaderRecordDuration)
                    {
                        Thread.Sleep(500);
                        passedTime += 500;
                        if (m_StopRecording)
                        { break; }
                    }

                    if (m_StopRecording)
                    { break; }

                    Function<bool> startEncoderDel = new Function<bool>(startEncoder);
                    res = (bool)m_Invoker.Invoke(startEncoderDel);
                    if (!res || m_StopRecording) { break; }

                    // Waits in 100 ms slices, so that a stop request is seen while the encoder
                    // plays the item.
                    do { } while (!m_WaitOpEnd.WaitOne(100) && !m_StopRecording);

                    if (m_StopRecording) { break; }

                    // Trailer time in milliseconds; this sleep does not check the stop flag.
                    Thread.Sleep(m_Settings.TrailerRecordDuration);
                    if (!m_Settings.OnlyForOutput)
                    {
                        m_DeviceControl.SetMode(DeviceMode.Pause);
                    }

                    setItemStatus(recItem, RecorderItemState.Completed);
                }
                catch (Exception ex)
                {
                    m_Reports.Error(
                        m_Language.GetStatement(Statements.ERROR, StatementCategory.ML),
                        string.Format(m_Language.GetStatement(Statements.OPERATION_FAILED_ON_EXCEPTION, StatementCategory.ML), ex.Message));
                    // Signals the handle so that nothing is left waiting, then ends the run; the
                    // deck is still stopped below.
                    m_WaitOpEnd.Set();
                    break;
                }

                i++;
            }

            if (!m_Settings.OnlyForOutput && m_DeviceControl != null)
            {
                m_DeviceControl.SetMode(DeviceMode.Stop);
            }

            // recItem is the item most recently taken from the list, so that item is the one
            // marked Cancelled.
            if (m_StopRecording)
            {
                m_Invoker.Invoke(new Function<bool>(stopEncoder));
                if (recItem != null)
                {
                    setItemStatus(recItem, RecorderItemState.Cancelled);
                }
            }

            // Raised from this background thread, so IsRunningChanged handlers for false run off
            // the UI thread.
            IsRunning = false;
        }

        private void setItemStatus(BatchRecordItem item, RecorderItemState newStatus)
        {
            item.Status = newStatus;
        }

        #endregion

        #region Encoder controls


        /// <summary>
        /// Loads the leader, runs the encoder for 2 seconds and stops it, then waits for the state
        /// event. It returns false if loading or starting fails, or if a stop request comes before
        /// the encoder reports Stopped or Prepared.
        /// </summary>
        private bool setInitialFrame()
        {
            bool res = false;

            res = (bool)m_Invoker.Invoke(new Function<bool>(setLeaderAsSource));

            if (!res) { return false; }
            // Reset before the run, so the wait below ends only on this run's Stopped or Prepared
            // state.
            m_WaitOpEnd.Reset();

            Function<bool> startEncoderDel = new Function<bool>(startEncoder);
            res = (bool)m_Invoker.Invoke(startEncoderDel);
            if (!res) { return false; }
            Thread.Sleep(2000);
            m_Invoker.Invoke(new Function<bool>(stopEncoder));

            while (true)
            {
                if (!m_WaitOpEnd.WaitOne(100))
                {
                    if (!m_StopRecording) { continue; }
                    else { return false; }
                }
                break;
            }
            return true;
        }

        /// <summary>
        /// Runs on the Invoker's thread. It stops the encoder, swaps the video source for the item
        /// file, then replaces the audio source with the item file's audio. It returns false at the
        /// first failed step and reports exceptions with the item path.
        /// </summary>
        private bool prepareEncoder(BatchRecordItem item)
        {
            try
            {
                m_Encoder.Stop();
                // we can use joker file if user does not have any audio sources

                bool res = true;

                // With no audio source, the leader file is added as audio first, so that the
                // audio-source removal below has a source to remove.
                if (m_Encoder.EncoderPlugin.AudioSourceID == 0) { res = m_Encoder.AddAudioFileSource(m_JokerVideo, false); }
                if (!res) { return false; }

                if (m_Encoder.EncoderPlugin.VideoSourceID > 0)
                {
                    res = m_Encoder.RemoveSource(m_Encoder.EncoderPlugin.VideoSourceID);
                }

                if (!res) { return false; }

                res = m_Encoder.AddFileSource(item.SourceFilePath, false, false);
                if (!res) { return false; }
                res = m_Encoder.RemoveSource(m_Encoder.EncoderPlugin.AudioSourceID);

                if (!res) { return false; }

                res = m_Encoder.AddAudioFileSource(item.SourceFilePath, false);

                if (!res) { return false; }

                // Points of 0.01 s or less count as unset. For FileIn 0 and FileOut 10 s, only the
                // out point of 10 is set, on video and then on audio.
                bool inExist = item.FileIn.TotalSeconds > 0.01;
                bool outExist = item.FileOut.TotalSeconds > 0.01;
                if (inExist || outExist)
                {
                    if (inExist && outExist)
                    {
                        res = m_Encoder.SetVideoFileInOut(item.FileIn.TotalSeconds, item.FileOut.TotalSeconds);
                    }
                    else if (outExist)
                    {
                        res = m_Encoder.SetFileOut(true, item.FileOut.TotalSeconds);
                    }
                    else
                    {
                        res = m_Encoder.SetFileIn(true, item.FileIn.TotalSeconds);
                    }

                    if (!res) { return false; }
                    // Audio in and out points are applied only when an audio source exists; the
                    // same cases as for video are used, with the flag false.
                    if (m_Encoder.EncoderPlugin.AudioSourceID > 0)
                    {
                        if (inExist && outExist)
                        {
                            res = m_Encoder.SetAudioFileInOut(item.FileIn.TotalSeconds, item.FileOut.TotalSeconds);
                        }
                        else if (outExist)
                        {
                            res = m_Encoder.SetFileOut(false, item.FileOut.TotalSeconds);
                        }
                        else
                        {
                            res = m_Encoder.SetFileIn(false, item.FileIn.TotalSeconds);
                        }
                    }
                }

                if (!res) { return false; }
            }
            catch (Exception ex)
            {
                m_Reports.Error(
                    m_Language.GetStatement(Statements.ERROR, StatementCategory.ML),
                    string.Format(m_Language.GetStatement(Statements.CURRENTLY_WORK_PLAYLIST_FAILED, StatementCategory.VTRCAP), item.SourceFilePath, ex.Message)
                    );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the same source layout as prepareEncoder, but from LeaderVideoFile, with both
        /// video and audio trimmed to 0 to 0.5 seconds. Exceptions are reported with the leader
        /// path.
        /// </summary>
        private bool setLeaderAsSource()
        {
            try
            {
                m_Encoder.Stop();
                bool res = true;
                if (m_Encoder.EncoderPlugin.AudioSourceID == 0) { res = m_Encoder.AddAudioFileSource(m_JokerVideo, false); }
                if (!res) { return false; }

                if (m_Encoder.EncoderPlugin.VideoSourceID > 0)
                {
                    res = m_Encoder.RemoveSource(m_Encoder.EncoderPlugin.VideoSourceID);
                }

                if (!res) { return false; }
                res = m_Encoder.AddFileSource(m_Settings.LeaderVideoFile, false, false);
                if (!res) { return false; }
                res = m_Encoder.RemoveSource(m_Encoder.EncoderPlugin.AudioSourceID);

                if (!res) { return false; }
                res = m_Encoder.AddAudioFileSource(m_Settings.LeaderVideoFile, false);
                res = m_Encoder.SetVideoFileInOut(0d, 0.5);
                if (!res) { return false; }
                if (m_Encoder.EncoderPlugin.AudioSourceID > 0)
                {
                    res = m_Encoder.SetAudioFileInOut(0d, 0.5);
                }
                if (!res) { return false; }
            }
            catch (Exception ex)
            {
                m_Reports.Error(
                    m_Language.GetStatement(Statements.ERROR, StatementCategory.ML),
                    string.Format(m_Language.GetStatement(Statements.CURRENTLY_WORK_PLAYLIST_FAILED, StatementCategory.VTRCAP), m_JokerVideo, ex.Message)
                    );
                return false;
            }
            return true;
        }

        private bool startEncoder()
        {
            try
            {
                // A negative return from Run counts as failure; exceptions are reported and also
                // turned into false.
                if (m_Encoder.Run() < 0) { return false; }
            }
            catch (Exception ex)
            {
                m_Reports.Error(
                    m_Language.GetStatement(Statements.ERROR, StatementCategory.ML),
                    string.Format(m_Language.GetStatement(Statements.FAILED_ON_ENCODER_RUN, StatementCategory.VTRCAP), ex.Message)
                    );
                return false;
            }
            return true;
        }

        private bool stopEncoder()
        {
            try
            {
                // A negative return from Stop counts as failure; exceptions are reported and give
                // false.
                if (m_Encoder.Stop() < 0) { return false; }
            }
            catch (Exception ex)
            {
                m_Reports.Error(
                    m_Language.GetStatement(Statements.ERROR, StatementCategory.ML),
                    string.Format(m_Language.GetStatement(Statements.FAILED_ON_ENCODER_STOP, StatementCategory.VTRCAP), ex.Message)
                    );
                return false;
            }
            return true;
        }

        private void setEncoder(IIngestEncoder enc)
        {
            m_Encoder = enc;
            // The handler is attached once, when the encoder is set, and it is what ends every
            // wait on m_WaitOpEnd.
            m_Encoder.EncoderStateChanged += new EncoderStateHandler(m_Encoder_EncoderStateChanged);
        }

        private void m_Encoder_EncoderStateChanged(IIngestEncoder _sender, _MIEncoderState _encoderState)
        {
            // Both Stopped and Prepared count as the end of a run, so whichever state the encoder
            // reaches releases the waiting recorder thread.
            if (_encoderState == _MIEncoderState.ES_Stopped || _encoderState == _MIEncoderState.ES_Prepared)
            {
                m_WaitOpEnd.Set();
            }
        }

        #endregion

        private void DeviceControl_OnInCapture(object sender, EventArgs e)
        {
        }

    }
}
