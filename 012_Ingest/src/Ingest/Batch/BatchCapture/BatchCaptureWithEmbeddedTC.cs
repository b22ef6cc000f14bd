/*
 * Runs a batch capture from an external tape device into the owner encoder on a worker thread
 * (m_cycle). Each pass of Cycle lets the device do its regular work, then CheckCapture acts on the
 * pending command (m_task) and the batch state (m_state). Public methods such as Capture and Abort
 * stop the thread, set a command and restart it. Device events move the state from Positioning to
 * Capturing and back to None, and record the latest timecode. That timecode is used either to
 * schedule the encoder's start and stop on exact frames, or, in split mode, to begin a new file
 * whenever the timecode jumps.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using Engine.Encoding;
using MI2Database;
using Engine.ExternalDevice;
using Engine.Settings;
using Engine.Threading;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Ingest.Batch;

namespace Ingest.Batch.BatchCapture
{
    /// <summary>
    /// This class demonstrate the mechanism of batch capturing.
    /// </summary>
    class BatchCaptureWithEmbeddedTC : IBatchCapturer
    {
        #region Inner Classes / Structs
        /// <summary>
        /// Pairs a profile with one of its custom timecode overlays flagged UpdateTCWithIn, so the
        /// overlay can be reset to each item's In time when that item is cued.
        /// </summary>
        private class ProfileOverlayItem
        {
            #region 字段和构造函数
            public Engine.Encoding.IIngestProfile Profile;
            public Engine.Settings.TextOverlayItem Overlay;
            public ProfileOverlayItem(Engine.Encoding.IIngestProfile prof, Engine.Settings.TextOverlayItem ovr)
            {
                Profile = prof;
                Overlay = ovr;
            }
            #endregion
        }
        /// <summary>
        /// Respresents the different tasks a batch controller can request to it's itself.
        /// </summary>
        private enum Task
        {
            /// <summary>
            /// Pause
            /// </summary>
            Waiting = 0x00,
            /// <summary>
            /// Submit a new Item and set playback state.
            /// </summary>
            TakeNextItem = 0x01,
            /// <summary>
            /// Cancel Operation
            /// </summary>
            Abort = 0x02,
            /// <summary>
            /// Positioning to the Starttime of the current timecode
            /// </summary>
            Positioning = 0x03,
            /// <summary>
            /// Sent Capture signal
            /// </summary>
            StartCapture = 0x04
        }
        #endregion
        #region 字段
        /// <summary>
        /// Rebuilt on every Capture call and read by the worker when it cues an item, which is why
        /// Capture stops the thread before rebuilding it.
        /// </summary>
        private List<ProfileOverlayItem> m_InTCOverlays;
        /// <summary>
        /// Profiles whose compression reports that the file timecode must be updated; each one gets
        /// the item's In time written as its file TC when the item is cued.
        /// </summary>
        private List<IIngestProfile> m_UpdateFileTCList;
        private BatchCaptureSettings m_Settings;
        /// <summary>
        /// Tape name of the last cued item. A different name on the next item raises
        /// OnRequestNewTape; it is cleared when the list runs out or that request is cancelled, so
        /// the next run asks again.
        /// </summary>
        private string m_currentTapename;
        private CaptureList m_captureList;
        /// <summary>
        /// Item being cued or recorded, or null between items. Remove refuses to delete it while it
        /// is set.
        /// </summary>
        private CaptureItem m_captureItem;
        private Engine.ExternalDevice.IDeviceControl m_deviceControl;
        private Engine.Threading.Thread m_cycle;
        /// <summary>
        /// What the batch is doing now. m_task is the next command for the worker; public methods
        /// write it only while the thread is stopped, and the worker resets it to Waiting once the
        /// command is handled.
        /// </summary>
        private BatchState m_state;
        private Task m_task;
        /// <summary>
        /// Guards list changes made from outside against the worker while it picks the next item.
        /// </summary>
        private object m_RemoveSync;
        private Engine.Encoding.IIngestEncoder m_OwnerEncoder;
        /// <summary>
        /// In split mode, the timecode seen on the previous pass. It is null right after a start,
        /// so the first comparison cannot report a jump.
        /// </summary>
        private Engine.Utility.TimeCode? m_EncoderStartTC;
        /// <summary>
        /// Latest device timecode, written by the OnTimeCodeChange handler and read on the worker
        /// thread.
        /// </summary>
        private Engine.Utility.TimeCode m_LastTC;
        private Engine.Utility.Language.IObmenoLanguageProvider m_Language;
        private IReportRepository m_Reports;
        private IUserInterfaceService m_UIService;
        /// <summary>
        /// Set by selectAvailableTCSource and passed to every RunAt, PauseAt and StopAt call.
        /// External is only the starting value.
        /// </summary>
        private IngestCoreLib._MIEncoderTimeSourcesFlags m_SelectedTCSourceType;
        /// <summary>
        /// Copied from settings on each Capture call. When true, the encoder is scheduled by
        /// timecode from CheckCapture, and the in/out handlers no longer raise the start, stop or
        /// pause events.
        /// </summary>
        private bool m_UsingTCForCapture;
        #endregion
        #region 事件
        /// <summary>
        /// Request events carry CancelEventArgs; a handler that sets Cancel stops or redirects the
        /// step that raised it.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler OnRequestAbort;
        public event System.ComponentModel.CancelEventHandler OnRequestCapture;
        /// <summary>
        /// Raised before cueing an item whose Name differs from m_currentTapename; cancelling it
        /// aborts the batch.
        /// </summary>
        public event BatchCaptureEventHandler OnRequestNewTape;
        public event BatchCaptureEventHandler OnRequestStart;
        public event BatchCaptureEventHandler OnRequestStop;
        public event BatchCaptureEventHandler OnRequestPause;
        public event BatchCaptureEventHandler OnRequestSplit;
        public event EventHandler OnCaptureListChanged;
        public event EventHandler OnDeviceControlChanged;
        public event EventHandler OnStateChange;
        public event Action<IBatchCapturer> SettingsChanged;
        #endregion
        #region 构造函数和析构函数
        /// <summary>
        /// The worker thread is created here but not started. It starts when CaptureList or
        /// DeviceControl is assigned, or when Capture is called.
        /// </summary>
        public BatchCaptureWithEmbeddedTC(IIngestEncoder ownerEncoder, IObmenoLanguageProvider lang, MI2Database.IReportRepository reportRep,
            Ingest.Services.UI.IUserInterfaceService uiServ)
        {
            m_SelectedTCSourceType = IngestCoreLib._MIEncoderTimeSourcesFlags.TC_External;

            // Gives the two-second split guard a starting point before the first file has started.
            m_LastFileStartTime = DateTime.Now;

            m_Language = lang;
            m_Reports = reportRep;
            m_UIService = uiServ;
            m_OwnerEncoder = ownerEncoder;

            m_RemoveSync = new object();
            m_captureList = new CaptureList();
            m_Settings = new BatchCaptureSettings();
            m_cycle = new Engine.Threading.Thread(new Engine.Threading.Thread.ThreadFunction(Cycle), "BatchCaptureSession thread", m_Settings.PortDelay);
        }
        ~BatchCaptureWithEmbeddedTC()
        {
            // Stops the worker and releases the device when the object is finalized.
            Suicide();
        }
        public void Suicide()
        {
            // Exits the worker before disposing the device, so no later pass of Cycle reaches it.
            m_cycle.Exit();
            if (m_deviceControl != null)
                m_deviceControl.Dispose();
        }
        #endregion
        #region 属性
        public Engine.Settings.BatchCaptureSettings Settings
        {
            get { return m_Settings; }
            // Replaces the object without stopping the worker. Cycle reads m_Settings on every
            // pass, so the new values apply from the next pass.
            set { m_Settings = value; }
        }

        public CaptureItem CurrentItem
        {
            get { return m_captureItem; }
        }

        public BatchState State
        {
            get { return m_state; }
        }

        public CaptureList CaptureList
        {
            get
            {
                return m_captureList;
            }
            set
            {
                // The worker is stopped, waiting up to int.MaxValue, so the list is never swapped
                // in the middle of a pass. It is restarted afterwards even if it was not running
                // before.
                m_cycle.Stop(int.MaxValue);
                m_captureList = value;
                m_cycle.Start();

                if (OnCaptureListChanged != null)
                    OnCaptureListChanged(this, null);
            }
        }

        public Engine.ExternalDevice.IDeviceControl DeviceControl
        {
            get
            {
                return m_deviceControl;
            }
            set
            {
                // Stops the worker first so no pass runs while the device is being exchanged.
                m_cycle.Stop(int.MaxValue);

                if (m_deviceControl != null)
                {
                    // Handlers are detached and the old device closed, so its in/out and timecode
                    // events can no longer drive this batch.
                    m_deviceControl.OnInCapture -= DeviceControl_OnInCapture;
                    m_deviceControl.OnOutCapture -= DeviceControl_OnOutCapture;
                    m_deviceControl.OnTimeCodeChange -= m_deviceControl_OnTimeCodeChange;
                    m_deviceControl.Close();
                }

                m_deviceControl = value;

                // Null is accepted; Cycle then returns Idle until a device is set.
                if (m_deviceControl != null)
                {
                    m_deviceControl.OnInCapture += DeviceControl_OnInCapture;
                    m_deviceControl.OnOutCapture += DeviceControl_OnOutCapture;
                    m_deviceControl.OnTimeCodeChange += m_deviceControl_OnTimeCodeChange;
                }

                m_cycle.Start();

                if (OnDeviceControlChanged != null)
                    OnDeviceControlChanged(this, null);
            }
        }
        public bool SupportsEncoderAutoManage
        {
            // Reflects the UseEncoderTCForCapture setting as it was copied during the last Capture
            // call, not the current setting.
            get { return m_UsingTCForCapture; }
        }
        #endregion
        #region 方法
        /// <summary>
        /// Validates, asks listeners, prepares per-run lists and hands the worker its first
        /// command. Returns an empty Result on success, a Result with code -1 if OnRequestCapture
        /// cancels, and a message Result when a precondition fails.
        /// </summary>
        public Result Capture()
        {
            if (m_deviceControl == null)
                return new Result("No device chosen");

            // Split mode does not consume list items, so an empty list or a busy state does not
            // block it.
            if (!m_Settings.SplitWhenTCJump)
            {
                if (m_captureList == null || m_captureList.Count == 0)
                    return new Result("No items to capture");

                if (m_state != BatchState.None)
                    return new Result("Please wait until all captures ended");
            }
            m_UsingTCForCapture = m_Settings.UseEncoderTCForCapture;
            if (m_UsingTCForCapture)
            {
                Result checkResult = selectAvailableTCSource();
                // A negative code means no encoder timecode source could be found, so the run does
                // not start.
                if (checkResult.Code < 0)
                    return checkResult;
            }
            CancelEventArgs _args = new CancelEventArgs();
            if (OnRequestCapture != null)
                OnRequestCapture(this, _args);

            if (_args.Cancel)
                return new Result(-1, null);

            // Sorted before the worker first calls GetNextCaptureItem.
            if (m_captureList != null)
                m_captureList.TrySort();

            // The worker must not run while the overlay and file-TC lists it reads are cleared and
            // rebuilt.
            m_cycle.Stop(int.MaxValue);

            #region 初始化OverlayList
            if (m_InTCOverlays == null) m_InTCOverlays = new List<ProfileOverlayItem>();
            else m_InTCOverlays.Clear();
            var profs = m_OwnerEncoder.Profiles;
            for (int i = 0; i < profs.Length; i++)
            {
                if (profs[i].HasOverlay)
                {
                    // The filter looked up by name is cast directly to OverlayFilterSettings; only
                    // its custom TC overlays marked UpdateTCWithIn are kept.
                    var filter = (Engine.Settings.OverlayFilterSettings)profs[i].FilterSettings.GetFilter("OverlayFilter");
                    List<TextOverlayItem> custTCOverlays = filter.GetCustomTCOverlays();
                    foreach (var st in custTCOverlays)
                        if (st.UpdateTCWithIn)
                            m_InTCOverlays.Add(new ProfileOverlayItem(profs[i], st));
                }
            }
            #endregion
            #region 初始化需要更新片头的TC
            if (m_UpdateFileTCList == null) m_UpdateFileTCList = new List<IIngestProfile>();
            else m_UpdateFileTCList.Clear();
            for (int i = 0; i < profs.Length; i++)
            {
                if (profs[i].Compression.IsNeedUpdateFileTC())
                    m_UpdateFileTCList.Add(profs[i]);
            }
            #endregion

            // Two seconds expressed in frames, truncated to an int: 25 fps gives 50 and 29.97
            // gives 59. CheckCapture schedules the encoder once the tape is closer than this to
            // the target frame.
            m_SyncOpFrameDistance=(int)(m_Settings.Framerate*2d);
            // Split mode records from wherever the tape is and goes straight to StartCapture; list
            // mode first cues an item.
            m_task = m_Settings.SplitWhenTCJump ? Task.StartCapture : Task.TakeNextItem;
            m_cycle.Start();

            return new Result();
        }

        /// <summary>
        /// Reads the encoder plugin's available time sources and prefers embedded over external. If
        /// neither is present, it plays the device for two seconds, pauses it and checks once more;
        /// a second miss returns an error Result. The calling thread is blocked during that wait.
        /// </summary>
        private Result selectAvailableTCSource()
        {
            bool checkedSourceRunCommand = false;
            while (true)
            {
                var sourceflags = ((IngestCoreLib.IMIEncoderTimedOperations)m_OwnerEncoder.EncoderPlugin).AvailableTimeSources;
                var availableSource = (IngestCoreLib._MIEncoderTimeSourcesFlags)sourceflags;
                // VITC优先
                if ((availableSource & IngestCoreLib._MIEncoderTimeSourcesFlags.TC_Embedded) == IngestCoreLib._MIEncoderTimeSourcesFlags.TC_Embedded)
                {
                    m_SelectedTCSourceType = IngestCoreLib._MIEncoderTimeSourcesFlags.TC_Embedded;
                    break;
                }
                if ((availableSource & IngestCoreLib._MIEncoderTimeSourcesFlags.TC_External) == IngestCoreLib._MIEncoderTimeSourcesFlags.TC_External)
                {
                    m_SelectedTCSourceType = IngestCoreLib._MIEncoderTimeSourcesFlags.TC_External;
                    break;
                }
                if (checkedSourceRunCommand)
                    return new Result("编码器TC通道不可用，请连接VITC或ATC输入信号");
                checkedSourceRunCommand = true;
                m_deviceControl.SetMode(DeviceMode.Play);
                System.Threading.Thread.Sleep(2000);
                m_deviceControl.SetMode(DeviceMode.Pause);
            }
            return new Result();
        }
        /// <summary>
        /// Aborting needs a device, a list and a batch that has started an item. OnRequestAbort is
        /// raised here synchronously; while Capturing, the worker raises it again when it handles
        /// the command.
        /// </summary>
        public Result Abort()
        {
            if (m_deviceControl == null || m_captureList == null)
                return new Result("Nothing to abort");

            if (m_state == BatchState.None)
                return new Result("Not any capture item has been processed");

            CancelEventArgs _args = new CancelEventArgs();
            if (OnRequestAbort != null)
                OnRequestAbort(this, _args);

            if (_args.Cancel)
                return new Result(-1, null);

            m_cycle.Stop(int.MaxValue);
            m_task = Task.Abort;
            m_cycle.Start();

            return new Result();
        }
        /// <summary>
        /// Returns false and leaves the list untouched unless the batch is idle with no pending
        /// command.
        /// </summary>
        public bool Clear()
        {
            if (m_state != BatchState.None || m_task != Task.Waiting)
                return false;

            lock (m_RemoveSync)
            {
                m_captureList.Clear();
            }
            return true;
        }
        /// <summary>
        /// Reset all status parameters to their default values.
        /// </summary>
        public void Reset()
        {
            // Does nothing while busy; otherwise clears every item's Status.
            if (m_state != BatchState.None || m_task != Task.Waiting)
                return;

            for (int i = 0; i < m_captureList.Count; i++)
            {
                m_captureList[i].Status = null;
            }
        }
        /// <summary>
        /// New items take the untitled text from the language provider as folder and filename, and
        /// the device's current time as In when a device is set.
        /// </summary>
        public CaptureItem AddNewItem()
        {
            CaptureItem item = new CaptureItem();
            item.Folder = item.Filename = m_Language.GetStatement("GEN_INGEST", "GEN_UNTITLED");

            if (m_deviceControl != null)
                item.In = m_deviceControl.Time;
            
            // 使用预览卡的帧率
            TimeCode _temp = item.In;
            // TimeCode is a value type (it is used as TimeCode?), so the copy is changed and then
            // written back; setting FrameRate on item.In directly would change nothing.
            _temp.FrameRate = m_Settings.Framerate;
            item.In = _temp;

            _temp = item.Out;
            _temp.FrameRate = m_Settings.Framerate;
            item.Out = _temp;

            m_captureList.Add(item);
            return item;
        }
        public void Remove(CaptureItem item)
        {
            // The item being cued or recorded is silently kept; the lock stops the worker from
            // selecting it at the same moment.
            lock (m_RemoveSync)
            {
                if (item == m_captureItem)
                    return; 

                m_captureList.Remove(item);
            }
        }
        public void Remove(int[] indices)
        {
            if (indices.Length == 0)
                return;

            // Items are collected before any removal, because removing by index would shift later
            // indices. For indices {1, 2}, removing index 1 first would make the second removal
            // take the item that was at index 3.
            List<CaptureItem> remove = new List<CaptureItem>(indices.Length);
            for (int i = 0; i < indices.Length; i++)
            {
                remove.Add(m_captureList[indices[i]]);
            }

            for (int i = 0; i < remove.Count; i++)
            {
                Remove(remove[i]);
            }
        }
        public bool Import(string _sourceFilename)
        {
            // Only allowed while idle. Parsed items are appended to the list, which is not
            // replaced.
            if (m_state != BatchState.None || m_task != Task.Waiting)
                return false;
            try
            {
                // The second argument turns off byte-order-mark detection, so the reader uses its
                // default encoding.
                using (TextReader reader = new StreamReader(_sourceFilename, false))
                {
                    string line = reader.ReadLine();
                    while (line != null)
                    {
                        CaptureItem _item = CaptureItem.FromString(line);
                        // Lines that FromString cannot turn into an item are skipped without an
                        // error.
                        if (_item != null)
                        {
                            // 使用预览卡的帧率
                            TimeCode _temp = _item.In;
                            _temp.FrameRate = m_Settings.Framerate;
                            _item.In = _temp;

                            _temp = _item.Out;
                            _temp.FrameRate = m_Settings.Framerate;
                            _item.Out = _temp;

                            m_captureList.Add(_item);
                        }
                        line = reader.ReadLine();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is reported and ends the import with false. Items added before the
                // failing line stay in the list.
                m_Reports.Error(m_OwnerEncoder.Name + " " + m_Language.GetStatement("GEN_INGEST", "GEN_HELP"), string.Format(m_Language.GetStatement("GEN_MSG", "MSG_CAPIMPORTFAIL"), e.Message));
                return false;
            }
            return true;
        }
        public void Export(string _targetFile)
        {
            // The second argument turns off appending, so the file is overwritten with one
            // ToString line per item.
            TextWriter writer = new StreamWriter(_targetFile, false);
            for (int i = 0; i < m_captureList.Count; i++)
            {
                writer.WriteLine(m_captureList[i].ToString());
            }
            writer.Close();
        }
        public void ShowSettings()
        {
            // The old frame rate is kept so items are re-stamped only when the dialog actually
            // changed it.
            double oriFps = m_Settings.Framerate;
            if (m_UIService.ShowBatchCaptureSettings(m_Settings))
            {
                if (m_deviceControl != null)
                {
                    // The device is reopened with the new settings; a failure is reported but does
                    // not stop the rest of the update.
                    Result result = m_deviceControl.Open();
                    if (!result.Succeeded)
                        m_Reports.Error(m_OwnerEncoder.Name + " " + m_Language.GetStatement("GEN_INGEST", "GEN_HELP"), result.Message);
                }
                if (oriFps != m_Settings.Framerate)
                {
                    for (int i = 0; i < m_captureList.Count; i++)
                    {
                        var temp = m_captureList[i];
                        TimeCode _tempC = temp.In;
                        _tempC.FrameRate = m_Settings.Framerate;
                        temp.In = _tempC;
                        _tempC = temp.Out;
                        _tempC.FrameRate = m_Settings.Framerate;
                        temp.Out = _tempC;
                        // Only FrameRate is changed on In and Out; RaiseValueChange notifies
                        // listeners of the item.
                        temp.RaiseValueChange();
                    }
                }
                var overr = SettingsChanged;
                if (overr != null)
                    overr(this);
            }
        }
        /// <summary>
        /// Raises OnStateChange on the calling thread, which is usually the worker thread.
        /// </summary>
        private void SetState(BatchState _state)
        {
            m_state = _state;

            if (OnStateChange != null)
                OnStateChange(this, null);
        }
        private Engine.Threading.State Cycle(object _obj)
        {
            // Returning Idle tells the thread there is nothing to drive. Split mode does not need
            // a list, so only list mode checks for one.
            if (m_deviceControl == null)
                return Engine.Threading.State.Idle;
            if (!m_Settings.SplitWhenTCJump)
                if (m_captureList == null)
                    return Engine.Threading.State.Idle;

            Result result = m_deviceControl.DoRegularWork();

            // Runs after DoRegularWork so it sees the device state produced by this pass.
            CheckCapture();

            return Engine.Threading.State.Continue;
        }
        /// <summary>
        /// The worker's state machine. In list mode it first schedules timed encoder commands and
        /// then handles any pending command; split mode delegates to doCheckForSplitWhenTCJump. In
        /// both modes a pending Abort is handled below.
        /// </summary>
        private void CheckCapture()
        {
            if (m_deviceControl == null)
                return;
            
            if (m_Settings.SplitWhenTCJump)
            {
                doCheckForSplitWhenTCJump();
            }
            else
            {
                if (m_captureList == null)
                    return;

                // A list emptied while a batch is running ends the batch.
                if (m_state != BatchState.None && m_captureList.Count == 0)
                    m_task = Task.Abort;

                if (m_UsingTCForCapture && m_captureItem != null && m_task == Task.Waiting)
                {
                    if (m_state == BatchState.Positioning)
                    {
                        // Start is scheduled only while the tape plays toward In. Example with In
                        // = 1000 and distance 50: at LastTC 951, 1000 - 951 = 49 < 50, so RunAt is
                        // sent once and the flag blocks repeats.
                        if (!m_SyncStartTimeSet && m_deviceControl.Mode == Engine.ExternalDevice.DeviceMode.Play)
                        {
                            if (m_LastTC.TotalFrames < m_captureItem.In.TotalFrames)
                            {
                                if (m_captureItem.In.TotalFrames - m_LastTC.TotalFrames < m_SyncOpFrameDistance)
                                {
                                    m_SyncStartTimeSet = true;
                                    TimeCode t = new TimeCode(m_captureItem.In.TotalFrames, m_Settings.Framerate);
                                    var pt = ExtensionMethods.ConvertToMI2Time(t, m_Settings.Framerate);
                                    // The start command sets the flag value 256 only when the
                                    // drop-frame setting is on, as the stop command does.
                                    if (m_Settings.IsDropFrame)
                                        pt.TimeFlags = 256;
                                    m_OwnerEncoder.RunAt(m_SelectedTCSourceType, pt);
                                }
                            }
                        }
                    }
                    else if (m_state == BatchState.Capturing)
                    {
                        if (!m_SyncStopTimeSet && m_deviceControl.Mode == Engine.ExternalDevice.DeviceMode.Play)
                        {
                            // Stop is scheduled once the tape is past In and within the distance
                            // of Out, with Out = 2000 and distance 50 first met at 1951. A LastTC
                            // already past Out also qualifies, since the difference is then
                            // negative. Split items stop the encoder; other items pause it.
                            if (m_LastTC.TotalFrames > m_captureItem.In.TotalFrames)
                                if (m_captureItem.Out.TotalFrames - m_LastTC.TotalFrames < m_SyncOpFrameDistance)
                                {
                                    m_SyncStopTimeSet = true;
                                    TimeCode t = new TimeCode(m_captureItem.Out.TotalFrames, m_Settings.Framerate);
                                    var pt = ExtensionMethods.ConvertToMI2Time(t, m_Settings.Framerate);
                                    if(m_Settings.IsDropFrame)
                                    pt.TimeFlags = 256;
                                    if (m_captureItem.Split)
                                    {
                                        m_OwnerEncoder.StopAt(m_SelectedTCSourceType, pt);
                                    }
                                    else
                                    {
                                        m_OwnerEncoder.PauseAt(m_SelectedTCSourceType, pt);
                                    }
                                }
                        }
                    }
                }

                // No pending command, so nothing more to do this pass.
                if (m_task == Task.Waiting)
                    return;

                if (m_captureList.Count == 0)
                    m_task = Task.Abort;
            }
            
            #region 处理控制命令
            if (m_task == Task.Abort)
            {
                // While cueing, the tape is paused, the item's status cleared and the device's
                // in/out points removed, so no in/out event follows.
                if (m_state == BatchState.Positioning)
                {
                    m_deviceControl.SetMode(DeviceMode.Pause);

                    if (m_captureItem != null)
                        m_captureItem.Status = null;

                    m_deviceControl.SetInOut(TimeCode.Empty, TimeCode.Empty);
                }
                else if (m_state == BatchState.Capturing)
                {
                    CancelEventHandler _eventHandler = OnRequestAbort;
                    if (_eventHandler != null)
                    {
                        // The handler runs asynchronously, with up to 1000 waits of 5 ms (about 5
                        // s) for it to finish before the device is paused.
                        IAsyncResult result = _eventHandler.BeginInvoke(this, new CancelEventArgs(), null, null);  
                        for (int i = 0; !result.IsCompleted && i < 5000; i += 5)
                        {
                            // wait a little
                            System.Threading.Thread.Sleep(5);
                        }
                    }

                    m_deviceControl.SetMode(DeviceMode.Pause);

                    if (m_captureItem != null)
                        m_captureItem.Status = "Cancel";
                }
                // Whatever the state was, the batch ends idle with no current item.
                m_task = Task.Waiting;
                m_captureItem = null;
                SetState(BatchState.None);
                return;
            }
            if (m_task == Task.TakeNextItem)
            {
                // Clearing both flags lets CheckCapture schedule the start and stop for the item
                // about to be cued.
                m_SyncStartTimeSet = false;
                m_SyncStopTimeSet = false;
                lock (m_RemoveSync)
                {
                    CaptureItem _nextItem = m_captureList.GetNextCaptureItem();
                    if (_nextItem != null)
                    {
                        // The previous item's in/out points and reference are dropped before the
                        // next item is prepared.
                        m_deviceControl.SetInOut(TimeCode.Empty, TimeCode.Empty);
                        m_captureItem = null;

                        if (_nextItem.Name != null && m_currentTapename != _nextItem.Name)
                        {
                            System.ComponentModel.CancelEventArgs _newTapeEventArgs = new System.ComponentModel.CancelEventArgs();
                            if (OnRequestNewTape != null)
                                OnRequestNewTape(this, _nextItem, _newTapeEventArgs);

                            if (_newTapeEventArgs.Cancel)
                            {
                                // Turned into an Abort handled on the next pass. The tape name is
                                // cleared so the next run prompts again.
                                m_task = Task.Abort;
                                m_currentTapename = null;
                                return;
                            }
                        }

                        // The state becomes Positioning before cueing, since OnInCapture acts only
                        // in that state.
                        SetState(BatchState.Positioning);
                        m_deviceControl.SetMode(DeviceMode.Pause);
                        // After the pause command, the thread waits 100 ms and runs one device
                        // work pass before the overlays and seek are set up.
                        System.Threading.Thread.Sleep(100);
                        m_deviceControl.DoRegularWork();
                        //启动OSD更新
                        bool dropframe=m_Settings.IsDropFrame;
                        if (m_InTCOverlays != null && m_InTCOverlays.Count > 0)
                            for (int i = 0; i < m_InTCOverlays.Count; i++)
                            {
                                var ovr = m_InTCOverlays[i].Overlay;
                                // Every overlay is reset to the item's In time on its profile; the
                                // encoder's own compression is reset as well when the overlay is
                                // shown in preview.
                                var pt = ConvertToMI2Time(_nextItem.In, m_Settings.Framerate);
                                if(dropframe)
                                pt.TimeFlags = 256;
                                if (ovr.EnablePreview)
                                    m_OwnerEncoder.Compression.ResetOSD(ovr.Name,pt);
                                m_InTCOverlays[i].Profile.EncoderPluginCompression.ResetOSD(ovr.Name,pt);
                            }
                        //设置文件TC
                        if (m_UpdateFileTCList != null && m_UpdateFileTCList.Count > 0)
                        {
                            var pt = ConvertToMI2Time(_nextItem.In, m_Settings.Framerate);
                            if (dropframe)
                                pt.TimeFlags = 256;
                            for (int i = 0; i < m_UpdateFileTCList.Count; i++)
                                m_UpdateFileTCList[i].EncoderPluginCompression.SetFileTC(pt);
                        }
                        // The device seeks to In minus preroll and plays, with preroll counted in
                        // frames. Example: In = 1000 and Preroll = 125 cue to frame 875, so the
                        // tape is already running when In is reached.
                        m_deviceControl.SetInOut(_nextItem.In, _nextItem.Out);
                        m_deviceControl.SetTimecode(new TimeCode(_nextItem.In.TotalFrames - m_deviceControl.Preroll, m_Settings.Framerate), DeviceMode.Play);

                        // The worker now waits for OnInCapture; the item is shown as Cueing.
                        m_task = Task.Waiting;
                        
                        _nextItem.Status = "Cueing";
                        m_captureItem = _nextItem;
                        m_currentTapename = _nextItem.Name;
                    }
                    else
                    {
                        // No item is left to capture, so the batch goes idle and forgets the tape.
                        m_task = Task.Waiting;
                        SetState(BatchState.None);
                        m_captureItem = null;
                        m_currentTapename = null;
                    }
                }
            }
            #endregion
        }

        DateTime m_LastFileStartTime;
        /// <summary>
        /// In split mode the tape records continuously and a new file starts when the timecode
        /// jumps. StartCapture begins playback and recording; while Capturing, each pass compares
        /// the timecode with the previous pass.
        /// </summary>
        private void doCheckForSplitWhenTCJump()
        {
            if (m_Settings.SplitWhenTCJump)
            {
                if (m_task == Task.StartCapture)
                {
                    m_EncoderStartTC = null;
                    // m_EncoderStartTC is reset so the first pass after starting never counts as a
                    // jump.
                    m_deviceControl.SetMode(DeviceMode.Play);
                    CancelEventArgs _eventArgs = new CancelEventArgs();
                    var _startHandler = OnRequestStart;
                    if (_startHandler != null)
                    {
                        // The start handler runs asynchronously with about 5 s of waiting. If it
                        // is still running then, Cancel is read as it stands at that moment.
                        var _asyncResult = _startHandler.BeginInvoke(this, m_captureItem, _eventArgs, null, null);
                        for (int i = 0; !_asyncResult.IsCompleted && i < 5000; i += 5)
                        {
                            // wait a little
                            System.Threading.Thread.Sleep(5);
                        }
                    }

                    if (_eventArgs.Cancel)
                    {
                        m_task = Task.Abort;
                        return;
                    }

                    m_LastFileStartTime = DateTime.Now;
                    SetState(BatchState.Capturing);
                    m_task = Task.Waiting;
                }
                else if (m_state == BatchState.Capturing)
                {
                    // Because m_EncoderStartTC is overwritten on every pass, this measures change
                    // per pass, not since the file started. Example: previous 1000, now 1003 is no
                    // jump; previous 1000, now 5000 is a jump (difference above 10 frames).
                    bool startFile = m_EncoderStartTC.HasValue && Math.Abs(m_LastTC.TotalFrames - m_EncoderStartTC.Value.TotalFrames) > 10; // start new capture on time code jump
                    if (startFile)
                    {
                        DeviceMode mode;
                        m_deviceControl.GetMode(out mode);
                        // Only a playing tape may split, and only if at least about two seconds
                        // have passed since the last file started.
                        startFile = mode == DeviceMode.Play;// don't need to check further if the device is just paused
                        startFile = startFile && (DateTime.Now - m_LastFileStartTime).TotalSeconds > 1.99; // and another condition: the 2.0 sec is expired
                    }

                    m_EncoderStartTC = m_LastTC;

                    if (startFile)
                    {
                        CancelEventArgs _eventArgs = new CancelEventArgs();
                        var _splitHandler = OnRequestSplit;
                        if (_splitHandler != null)
                        {
                            // The split handler gets up to 800 waits of 5 ms (about 4 s) to close
                            // the old file and open the new one.
                            var _asyncResult = _splitHandler.BeginInvoke(this, m_captureItem, _eventArgs, null, null);
                            for (int i = 0; !_asyncResult.IsCompleted && i < 4000; i += 5)
                            {
                                // wait for closing file
                                System.Threading.Thread.Sleep(5);
                            }
                        }

                        if (_eventArgs.Cancel)
                        {
                            m_task = Task.Abort;
                            return;
                        }

                        m_LastFileStartTime = DateTime.Now;
                        // get the "right" time, which should be in [0,1) after the new capturing has started
                        m_deviceControl.UpdateTimeCode();
                        m_deviceControl.GetTimecode(out m_LastTC);
                        m_EncoderStartTC = m_LastTC;
                    }
                }
            }
            
        }
       
        /// <summary>
        /// Copies hours, minutes, seconds and frames, and sets the numerator/denominator rate
        /// fields only for the rates listed, matched by exact double equality. For any other rate,
        /// those fields keep the values the new instance starts with.
        /// </summary>
        private IngestCoreLib._MITime ConvertToMI2Time(TimeCode tc, double FPS)
        {
            IngestCoreLib._MITime inTime = new IngestCoreLib._MITime();

            inTime.Hours = tc.Hour;
            inTime.Minutes = tc.Minute;
            inTime.Seconds = tc.Second;
            inTime.Frames = tc.Frame;
            if (FPS == 25)
            {
                inTime.FrameRateNum = 25000;
                inTime.FrameRateDen = 1000;
            }
            else if (FPS == 29.97)
            {
                inTime.FrameRateNum = 30000;
                inTime.FrameRateDen = 1001;
            }
            else if (FPS == 30)
            {
                inTime.FrameRateNum = 30000;
                inTime.FrameRateDen = 1001;
            }
            else if (FPS == 23.98)
            {
                inTime.FrameRateNum = 24000;
                inTime.FrameRateDen = 1001;
            }
            else if (FPS == 24)
            {
                inTime.FrameRateNum = 24000;
                inTime.FrameRateDen = 1001;
            }
            return inTime;
        }
        /// <summary>
        /// Each flag is set once per item so RunAt and the stop or pause are sent only once;
        /// TakeNextItem clears both.
        /// </summary>
        private bool m_SyncStartTimeSet, m_SyncStopTimeSet;
        /// <summary>
        /// Lead window in frames, set in Capture from the frame rate.
        /// </summary>
        private int m_SyncOpFrameDistance;
        #endregion
        #region 子事件处理
        /// <summary>
        /// The device reached the In point. With no list it does nothing; with an empty list or no
        /// item it aborts. It acts only while Positioning. Without encoder timecode, OnRequestStart
        /// is raised synchronously, and a cancel skips the item and takes the next one. With
        /// encoder timecode, RunAt has already been sent, so only the state changes.
        /// </summary>
        private void DeviceControl_OnInCapture(object sender, EventArgs e)
        {
            if (m_captureList == null)
                return;

            if (m_captureList.Count == 0 || m_captureItem == null)
            {
                m_task = Task.Abort;
                return;
            }

            if (m_state != BatchState.Positioning)
                return;

            if (!m_UsingTCForCapture)
            {
                // Don't switch if cancel event was fired
                CancelEventArgs _eventArgs = new CancelEventArgs();
                if (OnRequestStart != null)
                    OnRequestStart(this, m_captureItem, _eventArgs);

                if (_eventArgs.Cancel)
                {
                    m_task = Task.TakeNextItem;
                    m_captureItem.Status = "Skipped";
                    return;
                }
            }

            m_captureItem.Status = "Recording&Playing";
            SetState(BatchState.Capturing);
            m_task = Task.Waiting;
        }
        /// <summary>
        /// The device reached the Out point; this mirrors OnInCapture and acts only while
        /// Capturing. Without encoder timecode, a split item raises OnRequestStop and any other
        /// item raises OnRequestPause, and a cancel marks the item skipped. Otherwise the item
        /// finishes, the state returns to None and the next item is requested.
        /// </summary>
        private void DeviceControl_OnOutCapture(object sender, EventArgs e)
        {
            if (m_captureList == null)
                return;

            if (m_captureList.Count == 0 || m_captureItem == null)
            {
                m_task = Task.Abort;
                return;
            }

            if (m_state != BatchState.Capturing)
                return;

            if (!m_UsingTCForCapture)
            {
                // Don't switch if cancel event was fired
                CancelEventArgs _eventArgs = new CancelEventArgs();

                if (m_captureItem.Split)
                {
                    if (OnRequestStop != null)
                        OnRequestStop(this, m_captureItem, _eventArgs);
                }
                else
                {
                    if (OnRequestPause != null)
                        OnRequestPause(this, m_captureItem, _eventArgs);
                }

                if (_eventArgs.Cancel)
                {
                    m_task = Task.TakeNextItem;
                    m_captureItem.Status = "Skipped";
                    return;
                }
            }

            m_captureItem.Status = "Finished";
            SetState(BatchState.None);
            m_task = Task.TakeNextItem;
            // The tape is paused so it does not run on while the next item is cued.
            m_deviceControl.SetMode(Engine.ExternalDevice.DeviceMode.Pause);
        }
        private void m_deviceControl_OnTimeCodeChange(object sender, EventArgs e)
        {
            // Runs on the device's event thread; the worker reads this value on its next pass.
            m_LastTC = m_deviceControl.Time;
        }
        #endregion
    }
}
