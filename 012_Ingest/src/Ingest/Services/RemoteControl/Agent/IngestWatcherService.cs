/*
 * Links the ingest application to an external watcher client through a named-pipe server. Run
 * opens the pipe and subscribes handlers that turn encoder, profile, scheduler, metadata and
 * project events into queued items. Once a client connects, a dispatcher thread maps each item to
 * a message and writes it as XML between begin and end markers. Received text is queued, decoded
 * by a request thread and executed by doRequest, which sends a reply tied to the request ID; frame
 * grabs get their own queue and lower-priority thread. Many commands run on the thread that owns a
 * hidden Control, reached through Invoke, and Stop closes the pipe and undoes the subscriptions.
 */
using Engine;
using Engine.Collections;
using Engine.Encoding;
using Engine.Events;
using Engine.Extensibility;
using Engine.Extensibility.Switchers;
using Engine.Metadata;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.IO;
using Engine.Utility.Language;
using Ingest.Scheduler;
using IngestCoreLib;
using MI2Database;
using Elnenor.Ingest.Db;
using MLIntegration;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ingest.Services.RemoteControl.Agent
{
  /// <summary>
  /// Response service for monitoring ingest applications
  /// </summary>
  public class IngestWatcherService : IIngestWatcherService, IRunnableService
  {
    #region Fields

    /// <summary>
    /// Cache entry for the last frame served for one encoder. It holds the serialized frame XML and
    /// the time it was stored. getEncoderFrame reuses the entry for requests that arrive within 90
    /// ms, and updates it in place otherwise. eventDispatcher deletes the entry when it processes
    /// that encoder's ChannelStoppedListeningEvent.
    /// </summary>
    private class EncoderFrameInfo
    {
      public EncoderFrameInfo(DateTime time, string frameData)
      {
        Time = time;
        FrameData = frameData;
      }
      #region Properties
      public DateTime Time { get; set; }
      public string FrameData { get; set; }
      #endregion
    }

    /// <summary>
    /// Pipe server created in Run and set to null in Stop. A non-null value is what makes a
    /// repeated Run call only clear the queues, instead of opening a second pipe and subscribing
    /// every handler twice. sendMessage writes to it from the event, request and frame threads.
    /// </summary>
    private ObmenoNamedPipe m_Pipe;
    /// <summary>
    /// Outbound event items. Handler methods add to it through AddEvent, and eventDispatcher drains
    /// it one item per loop pass. It is emptied whenever the client disconnects, so a new client
    /// never receives events from an earlier session.
    /// </summary>
    private ObmenoTSQueue<MI2WatcherEventItem> m_EventQueue;
    /// <summary>
    /// Raw text chunks received from the pipe, one entry per DataReceived call. requestDispatcher
    /// drains it, and a single chunk can decode into several commands.
    /// </summary>
    private ObmenoTSQueue<string> m_RequestQueue;
    /// <summary>
    /// Holds only COMMAND_ENCODER_FRAME requests, so that grabbing images never delays other
    /// commands in requestDispatcher. It is created with a size of 100, but requestDispatcher
    /// empties it whenever more than 10 requests are waiting.
    /// </summary>
    private FixedSizedQueue<MI2WatcherMessageItem> m_FrameMessageQueue;
    /// <summary>
    /// Connection and run flags. They gate both queuing (every handler and AddEvent) and
    /// dispatching: each dispatcher discards its whole queue while either flag is false.
    /// m_IsConnected follows the pipe's connect and close events. m_IsRunning becomes true in Run
    /// once the pipe is open.
    /// </summary>
    private bool m_IsConnected = false;
    private bool m_IsRunning = false;
    /// <summary>
    /// Cooperative stop signal for the dispatcher loops, which test it at the top of every pass and
    /// between steps. Stop sets it, and Run clears it again when it reopens the pipe.
    /// </summary>
    private bool m_ExitThread = false;
    /// <summary>
    /// Hidden control used only for thread marshalling. Its handle belongs to the thread that
    /// called Run, so every InvokeRequired branch in this class runs engine calls on that thread.
    /// </summary>
    private Control m_Invoker = null;
    /// <summary>
    /// Thread handles that Stop waits on and aborts. The frame-request thread started next to the
    /// request thread is held only in a local variable, and it ends through m_ExitThread alone.
    /// </summary>
    private Thread m_thrRequestDispatcher = null, m_thrDispatcher = null;
    private IObmenoLanguageProvider m_Language;
    private IReportRepository m_Reports;
    private IIngestManager m_IngestManager;
    private IEventHub m_EventHub;
    private IIngestEncoderFactory m_EncoderFactory;
    private IFileRepository m_FileRepository;
    /// <summary>
    /// Frame cache keyed by the encoder ID string. It is locked on itself because the frame thread
    /// (getEncoderFrame) and the event thread (encoder removal) both touch it.
    /// </summary>
    private Dictionary<string, EncoderFrameInfo> m_LastEncoderFrames;
    #endregion

    #region Constructors
    /// <summary>
    /// Stores the injected services and builds the queues and the frame cache. No pipe, control,
    /// subscription or thread exists until Run is called and a client connects.
    /// </summary>
    public IngestWatcherService(IObmenoLanguageProvider lang, IReportRepository reportRep, IFileRepository fileRepository, IIngestManager mng, IEventHub evHub, IIngestEncoderFactory encFactory)
    {
      m_FrameMessageQueue = new FixedSizedQueue<MI2WatcherMessageItem>(100);

      m_Language = lang;
      m_Reports = reportRep;
      m_FileRepository = fileRepository;
      m_IngestManager = mng;
      m_EventHub = evHub;
      m_EncoderFactory = encFactory;
      m_EventQueue = new ObmenoTSQueue<MI2WatcherEventItem>(16);
      m_RequestQueue = new ObmenoTSQueue<string>(16);
      m_LastEncoderFrames = new Dictionary<string, EncoderFrameInfo>(8);
    }
    #endregion

    #region IRunnableService implementation
    /// <summary>
    /// Watcher servisini çalıştırır.
    /// </summary>
    public bool Run()
    {
      // Locking on the instance serializes Run against Stop, so a start and a shutdown never
      // interleave their subscription changes.
      lock (this)
      {
        // In Recorder mode the service refuses to start. It creates no control and no pipe,
        // subscribes nothing, and returns false.
        if (m_IngestManager.GetMainType() == (int)Engine.MainType.Recorder) //Ingest Recorder programı mı?
        {
          return false;
        }

        // The control is created once and reused across Run and Stop cycles, because Stop does not
        // dispose it.
        if (m_Invoker == null)
        {
          m_Invoker = new Control();
          // CreateControl forces the window handle to exist now. Without a handle, InvokeRequired
          // reports false, and every marshalled command would run directly on a dispatcher thread.
          // Invoke only completes while the owning thread pumps messages.
          m_Invoker.CreateControl();
        }

        // This branch runs on the first start, and again after Stop has set m_Pipe to null. A Run
        // call while the service is already running takes the else branch and only drops pending
        // work.
        if(m_Pipe==null)
        {
          var pipeName = "ZalviriaIngestWatcherDataPipe";
          m_Pipe = new ObmenoNamedPipe(pipeName, true);
          // The handlers are wired before Open, so a client that connects as soon as the server
          // exists still raises ConnectionMade and starts the dispatcher threads.
          m_Pipe.ConnectionMade += new EventHandler(m_Pipe_ConnectionMade);
          m_Pipe.ConnectionClosed += new EventHandler(m_Pipe_ConnectionClosed);
          m_Pipe.DataReceived += new ObmenoNamedPipe.DataHandler(m_Pipe_DataReceived);

          // If the pipe cannot open, the error is reported and false is returned. This happens
          // before m_IsRunning is set or any event is subscribed.
          if (!m_Pipe.Open())
          {
            m_Reports.Error("MI2 Watcher", "Cannot create ingest events named pipe server.");
            return false;
          }

          // m_IsRunning is set before the subscriptions, so the handlers accept events from the
          // moment they are attached; without it, AddEvent would drop everything.
          m_IsRunning = true;
          m_IngestManager.OnEncoderAdded += new EventHandler<EncoderEventArgs>(Manager_OnEncoderAdded);
          m_IngestManager.OnEncoderRemoved += new EventHandler<EncoderEventArgs>(Manager_OnEncoderRemoved);
          m_EncoderFactory.Events.OnEncoderState += new EncoderStateHandler(Encoder_OnEncoderState);
          m_EncoderFactory.Events.OnNameChanged += new EventHandler<EncoderEventArgs>(Encoder_OnNameChanged);
          m_EncoderFactory.Events.OnProfileAdded += new ProfileHandler(Encoder_OnProfileAdded);
          m_EncoderFactory.Events.OnProfileRemoved += new ProfileHandler(Encoder_OnProfileRemoved);
          m_EncoderFactory.Events.OnProfileEdited += new ProfileHandler(Encoder_OnProfileEdited);
          m_EncoderFactory.Events.OnStreamingChanged += new EventHandler<EncoderEventArgs>(Encoder_OnStreamingChanged);
          m_EncoderFactory.Events.OnRecordingModeChanged += new RecordingModeHandler(Encoder_OnRecordingModeChanged);
          m_EncoderFactory.Events.OnVideoSignalStatusChanged += new EventHandler<EncoderSignalEventArgs>(Encoder_OnVideoSignalStatusChanged);
          // The file-created and file-ended events ask the hub for thread-pool delivery; the other
          // hub subscriptions use the hub's default option. Either way the handler only enqueues,
          // and the pipe write happens later on the event thread.
          m_EventHub.Subscribe<ProfileFileCreatedEvent>(EncoderProfile_FileCreated, InvokeOption.ThreadPool);
          m_EventHub.Subscribe<PreProfileFileEndedEvent>(EncoderProfile_FileEnded, InvokeOption.ThreadPool);
          m_EventHub.Subscribe<MainFileRecordAdded>(Db_MainFileRecordAdded);
          m_EventHub.Subscribe<SchedulerTaskFailedEvent>(Scheduler_OnSchedulerTaskFailedEvent);
          m_EventHub.Subscribe<ProfileStateChangedEvent>(Profile_StateChangedEvent);
          m_EventHub.Subscribe<Ingest.Events.MetadataAddedEvent>(OnMetadataAddedEvent);
          m_EventHub.Subscribe<Ingest.Events.MetadataRemovedEvent>(OnMetadataRemovedEvent);
          m_EventHub.Subscribe<Ingest.Events.MetadataUpdatedEvent>(OnMetadataUpdatedEvent);
          m_EventHub.Subscribe<Ingest.Events.MetadataClearedEvent>(OnMetadataClearedEvent);
          m_IngestManager.ProjectClosed += new MI2ProjectHandler(ProjectSettings_OnProjectClosed);
          // Clearing the exit flag here matters after a Stop: the threads started on the next
          // connection test it at once and would otherwise return immediately.
          m_ExitThread = false;
        }
        else
        {
          // On a repeated Run, the handlers stay attached and only queued events, queued requests
          // and pending frame requests are discarded.
          m_EventQueue.Clear();
          m_RequestQueue.Clear();
          m_FrameMessageQueue.Clear();
        }

      }
      return true;
    }
    /// <summary>
    /// Shuts the service down. It drops pending requests, then under the lock it raises the exit
    /// flag and closes the pipe, ignoring close errors. It waits briefly for both dispatcher
    /// threads, aborts any still alive, and detaches every handler Run attached.
    /// </summary>
    public void Stop()
    {
      // These two queues are cleared before the lock is taken, so the request and frame threads
      // find nothing to execute while Stop waits for them.
      m_RequestQueue.Clear();
      m_FrameMessageQueue.Clear();
      lock (this)
      {
        m_ExitThread = true;

        try
        {
          if (m_Pipe != null)
          {
            m_Pipe.Close();
          }
        }
        catch (Exception)
        {
        }
        // Setting the field to null is what lets the next Run reopen the pipe and subscribe again,
        // instead of only clearing the queues.
        m_Pipe = null;

        // Both threads are created together in ConnectionMade, so both are either null (no client
        // connected since Run) or both set.
        if (m_thrDispatcher != null && m_thrRequestDispatcher != null)
        {
          // The loop polls up to 10 times at 50 ms, about 500 ms in total. An idle dispatcher
          // sleeps 100 ms per pass, so it normally sees m_ExitThread within one or two polls and
          // Abort is not reached.
          for (int i = 0; i < 10; i++)
          {
            if (m_thrRequestDispatcher.IsAlive == false && m_thrDispatcher.IsAlive == false)
              break;
            Thread.Sleep(50);
          }

          // Abort raises ThreadAbortException inside the thread; requestDispatcher catches that
          // type explicitly and eventDispatcher's bare catch absorbs it. The fields are then
          // cleared, so the next connection creates fresh threads.
          if (m_thrDispatcher.IsAlive == true) m_thrDispatcher.Abort();
          if (m_thrRequestDispatcher.IsAlive == true) m_thrRequestDispatcher.Abort();
            
          m_thrRequestDispatcher = null;
          m_thrDispatcher = null;
        }

        // m_EventQueue is assigned in the constructor and never set to null in this class, so this
        // block runs on each Stop. Each removal builds a new delegate from the same method and
        // instance; delegate equality compares target and method, so it detaches the handler Run
        // attached.
        if (m_EventQueue != null)
        {
          m_IngestManager.OnEncoderAdded -= new EventHandler<EncoderEventArgs>(Manager_OnEncoderAdded);
          m_IngestManager.OnEncoderRemoved -= new EventHandler<EncoderEventArgs>(Manager_OnEncoderRemoved);
          m_EncoderFactory.Events.OnEncoderState -= new EncoderStateHandler(Encoder_OnEncoderState);
          m_EncoderFactory.Events.OnNameChanged -= new EventHandler<EncoderEventArgs>(Encoder_OnNameChanged);
          m_EncoderFactory.Events.OnProfileAdded -= new ProfileHandler(Encoder_OnProfileAdded);
          m_EncoderFactory.Events.OnProfileRemoved -= new ProfileHandler(Encoder_OnProfileRemoved);
          m_EncoderFactory.Events.OnProfileEdited -= new ProfileHandler(Encoder_OnProfileEdited);
          m_EncoderFactory.Events.OnRecordingModeChanged -= new RecordingModeHandler(Encoder_OnRecordingModeChanged);
          m_EncoderFactory.Events.OnStreamingChanged -= new EventHandler<EncoderEventArgs>(Encoder_OnStreamingChanged);
          m_EncoderFactory.Events.OnVideoSignalStatusChanged -= new EventHandler<EncoderSignalEventArgs>(Encoder_OnVideoSignalStatusChanged);
          m_EventHub.Unsubscribe<ProfileFileCreatedEvent>(EncoderProfile_FileCreated);
          m_EventHub.Unsubscribe<PreProfileFileEndedEvent>(EncoderProfile_FileEnded);
          m_EventHub.Unsubscribe<MainFileRecordAdded>(Db_MainFileRecordAdded);
          m_EventHub.Unsubscribe<SchedulerTaskFailedEvent>(Scheduler_OnSchedulerTaskFailedEvent);
          m_EventHub.Unsubscribe<ProfileStateChangedEvent>(Profile_StateChangedEvent);
          m_EventHub.Unsubscribe<Ingest.Events.MetadataAddedEvent>(OnMetadataAddedEvent);
          m_EventHub.Unsubscribe<Ingest.Events.MetadataRemovedEvent>(OnMetadataRemovedEvent);
          m_EventHub.Unsubscribe<Ingest.Events.MetadataUpdatedEvent>(OnMetadataUpdatedEvent);
          m_EventHub.Unsubscribe<Ingest.Events.MetadataClearedEvent>(OnMetadataClearedEvent);
          m_IngestManager.ProjectClosed -= new MI2ProjectHandler(ProjectSettings_OnProjectClosed);

          m_EventQueue.Clear();
          m_RequestQueue.Clear();

        }
      }
    }
    #endregion

    /// <summary>
    /// Central gate for outbound events. Items are dropped when no client is connected or the
    /// service is not running, so events raised between sessions are never replayed to the next
    /// client. Every handler checks the same flags before building its item, so this is a second
    /// check at enqueue time.
    /// </summary>
    private void AddEvent(MI2WatcherEventItem item)
    {
      if (m_IsConnected == false || m_IsRunning == false) return;
      m_EventQueue.Enqueue(item);
    }
    /// <summary>
    /// Starts the event thread at most once per session. ConnectionMade calls it on every
    /// connection, and a reconnect reuses the live thread because the field stays set until Stop.
    /// IsBackground lets the process exit even if the thread is still polling.
    /// </summary>
    private void runEventDispatcher()
    {
      if (m_thrDispatcher == null)
      {
        m_thrDispatcher = new Thread(new ThreadStart(eventDispatcher));
        m_thrDispatcher.IsBackground = true;
        m_thrDispatcher.Priority = ThreadPriority.Normal;
        m_thrDispatcher.Name = "Watcher Dispatcher";
        m_thrDispatcher.Start();
      }
    }
    /// <summary>
    /// Starts the request thread and, in the same guarded block, the frame-request thread. The
    /// frame thread runs at BelowNormal priority, so image grabbing yields to command handling and
    /// event delivery when the CPU is busy.
    /// </summary>
    private void runRequestDispatcher()
    {
      if (m_thrRequestDispatcher == null)
      {
        m_thrRequestDispatcher = new Thread(new ThreadStart(requestDispatcher));
        m_thrRequestDispatcher.IsBackground = true;
        m_thrRequestDispatcher.Priority = ThreadPriority.Normal;
        m_thrRequestDispatcher.Name = "Watcher Request Dispatcher";
        m_thrRequestDispatcher.Start();

        Thread thrFrameDispatcher = new Thread(new ThreadStart(frameRequestDispatcher));
        thrFrameDispatcher.IsBackground = true;
        thrFrameDispatcher.Priority = ThreadPriority.BelowNormal;
        thrFrameDispatcher.Name = "Watcher Frame Request Dispatcher";
        thrFrameDispatcher.Start();
      }
    }

    /// <summary>
    /// Polling loop for outbound events. It sleeps 100 ms when the queue is empty, and drops the
    /// whole queue while disconnected. Otherwise it dequeues one item and sets ContentType and
    /// Content according to the item's type name, then sends the message. Exceptions are swallowed
    /// so that one bad item cannot end the loop.
    /// </summary>
    private void eventDispatcher()
    {
      while (true)
      {
        if (m_ExitThread) return;
        try
        {
          if (m_EventQueue.Count == 0)
          {
            Thread.Sleep(100);
            continue;
          }
          // The count check comes first, so a disconnected service keeps sleeping instead of
          // spinning through repeated Clear calls on an empty queue.
          if (m_IsConnected == false || m_IsRunning == false)
          {
            m_EventQueue.Clear();
            continue;
          }

          MI2WatcherEventItem item = m_EventQueue.Dequeue();
          // FromEvent supplies the rest of the message; the switch below only chooses ContentType
          // and Content, or sets msg to null to drop the item.
          MI2WatcherMessageItem msg = MI2WatcherMessageItem.FromEvent(item);
          if (m_ExitThread)
            break;

          switch (item.ItemType)
          {
            // Channel events that carry no payload beyond the message header.
            case "ChannelNameChangedEvent":
            case "ChannelSchedulerChangedEvent":
            case "ChannelStartedListeningEvent":
            case "ChannelStoppedListeningEvent":
              msg.ContentType = MI2WatcherMessageItem.NODATA;
              msg.Content = null;
              // ChannelStoppedListeningEvent comes from Manager_OnEncoderRemoved. Removing the
              // cache entry keeps the frame dictionary from holding images of encoders that no
              // longer exist.
              if (item.ItemType == "ChannelStoppedListeningEvent")
              {
                lock (m_LastEncoderFrames)
                {
                  if (m_LastEncoderFrames.ContainsKey(item.EncoderID))
                    m_LastEncoderFrames.Remove(item.EncoderID);
                }
              }
              break;
            // ChannelListChangedEvent comes from encoder-added events. ChannelStreamingChanged
            // comes from both streaming changes and encoder state changes. Both send full encoder
            // info built with the flag set to true, while recording-mode and name changes below
            // build it with false.
            case "ChannelListChangedEvent":
            case "ChannelStreamingChanged":
              msg.ContentType = MI2WatcherMessageItem.ENCODER;
              msg.Content = new EncoderItemInfo(item.SourceEncoder, true);
              break;
            case "ChannelRecordingModeChangedEvent":
              msg.ContentType = MI2WatcherMessageItem.ENCODER;
              msg.Content = new EncoderItemInfo(item.SourceEncoder, false);
              break;
            // Encoder_OnNameChanged queues this type name, so a rename reaches the client as
            // ChannelIDChangedEvent carrying encoder info.
            case "ChannelIDChangedEvent":
              msg.ContentType = MI2WatcherMessageItem.ENCODER;
              msg.Content = new EncoderItemInfo(item.SourceEncoder, false);
              break;
            // For signal events, Data holds the EncoderSignalEventArgs passed by
            // Encoder_OnVideoSignalStatusChanged; only its IsExists flag is sent, as boolean
            // content.
            case "RecorderSignalsChangedEvent":
              var sEvent = (EncoderSignalEventArgs)item.Data;
              msg.ContentType = MI2WatcherMessageItem.BOOLEANDATA;
              msg.Content = sEvent.IsExists;
              break;
            // For these types, Data is a string: the file path for created files, the main output
            // file for ended files, and the file name for new database records. It is passed
            // through unchanged.
            case "ProfileFileCreated":
            case "ProfileFileEnded":
            case "ProfileStateChanged":
            case "MainFileRecordAdded":
              msg.ContentType = MI2WatcherMessageItem.STRINGDATA;
              msg.Content = item.Data;
              break;
            // Removed profiles are reported without profile info, even though the handler supplies
            // the profile.
            case "ProfileListRemovedEvent":
              msg.ContentType = MI2WatcherMessageItem.NODATA;
              msg.Content = null;
              break;
            // These types prefer profile info, fall back to encoder info, and are dropped when
            // neither is set. For example, setEncoderOutputFile calls Encoder_OnProfileEdited with
            // a null profile, so the client receives ProfileListChangedEvent carrying the encoder.
            case "ProfileListAddedEvent":
            case "ProfileStoppedListeningEvent":
            case "ProfileStartedListeningEvent":
            case "ProfileIDChangedEvent":
            case "ProfileListChangedEvent":
              if (item.SourceProfile != null)
              {
                msg.ContentType = MI2WatcherMessageItem.PROFILE;
                msg.Content = new ProfileItemInfo(item.SourceProfile);
              }
              else if (item.SourceEncoder != null)
              {
                msg.ContentType = MI2WatcherMessageItem.ENCODER;
                msg.Content = new EncoderItemInfo(item.SourceEncoder, true);
              }
              else
                msg = null;
              break;
            case "ProjectClosedEvent":
              msg.ContentType = MI2WatcherMessageItem.NODATA;
              msg.Content = null;
              break;
            case "SchedulerOperationFailed":
              msg.ContentType = MI2WatcherMessageItem.STRINGDATA;
              msg.Content = item.Data;
              break;
            // For metadata events, Data is the metadata item taken from the hub event.
            // MetadataClearedEvent below carries no item, so it is sent with no data.
            case "MetadataAddedEvent":
            case "MetadataUpdatedEvent":
            case "MetadataRemovedEvent":
              msg.ContentType = MI2WatcherMessageItem.METADATAITEM;
              msg.Content = item.Data;
              break;
            case "MetadataClearedEvent":
              msg.ContentType = MI2WatcherMessageItem.NODATA;
              msg.Content = null;
              break;
            default:   // unknown event type
              msg = null;         // discard event
              break;
          }
          // The exit flag is tested again after the message is built, so a Stop that arrived
          // meanwhile skips the pipe write rather than using a pipe Stop has closed or set to
          // null.
          if (m_ExitThread) break;

          if (msg != null) sendMessage(msg);
        }
        catch
        {
        }
      }
    }
    /// <summary>
    /// Drains frame requests one at a time. It sleeps 100 ms when the queue is empty and 1 ms after
    /// each request. doRequest sends the reply itself, so a grab never holds up other commands.
    /// Errors are swallowed and the loop continues.
    /// </summary>
    private void frameRequestDispatcher()
    {
      while (true)
      {
        if (m_ExitThread) return;
        try
        {
          MI2WatcherMessageItem mItem = null;
          // TryDequeue reports emptiness through its return value, so the thread does not need a
          // separate count check before taking an item.
          if(m_FrameMessageQueue.TryDequeue(ref mItem) == false)
          {
            Thread.Sleep(100);
            continue;
          }
          doRequest(mItem);
          Thread.Sleep(1);
        }
        catch
        {
        }
      }
    }
    /// <summary>
    /// Turns received text into executed commands. Each chunk decodes into zero or more messages.
    /// Frame requests are diverted to the frame queue, and the others run inline, one after
    /// another, on this thread. A slow command therefore delays later ones, for example a project
    /// load waiting on Invoke. Per-command errors are logged and the loop continues.
    /// </summary>
    private void requestDispatcher()
    {
      while (true)
      {
        if (m_ExitThread) return;
        try
        {
          if (m_RequestQueue.Count == 0)
          {
            Thread.Sleep(100);
            continue;
          }

          // After a disconnect, requests that are still queued are discarded instead of executed,
          // because their replies would have no reader.
          if (m_IsConnected == false || m_IsRunning == false)
          {
            m_RequestQueue.Clear();
            continue;
          }

          string msgText = m_RequestQueue.Dequeue();
          MI2WatcherMessageItem[] msgList = MI2WatcherMessageItem.DecodeMessage(msgText);
          // A chunk that does not decode is skipped silently, and no error reply is sent.
          if (msgList == null) continue;

          Thread.Sleep(1);

          for(int i = 0; i < msgList.Length; i++)
          {
            if (m_ExitThread) return;
            var msg = msgList[i];
            // Messages whose CommandType is NODATA carry no command and are ignored.
            if (msg != null && msg.CommandType != MI2WatcherMessageItem.NODATA)
            {
              if(msg.CommandType == MI2WatcherMessageItem.COMMAND_ENCODER_FRAME) //Frame Talepleri diğer taleplendekinden azar azar gerçekleştirilsin.
              {
                // Worked case: if 11 frame requests are waiting when a 12th arrives, all 11 are
                // discarded and only the newest is queued. The client therefore gets a current
                // image instead of working through a backlog.
                if(m_FrameMessageQueue.Count > 10) // Eğer aşırı frame geliyorsa eski frame'leri gönderme iptal et.
                {
                  m_FrameMessageQueue.Clear();
                }
                m_FrameMessageQueue.Enqueue(msg);
                // The reply for a frame request is sent later by the frame thread, so nothing is
                // sent for it here.
                continue;
              }

              // The inner try keeps one failing command from skipping the remaining commands
              // decoded from the same chunk.
              try
              {
                doRequest(msg);
              }
              catch (Exception ex)
              {
                m_Reports.Error(m_Language.GetStatement("INFO"), string.Format(m_Language.GetStatement("Channel SDK Interface Error. [{0}]"), ex.ToString()));
              }
            }
          }
        }
        catch (ThreadAbortException)
        {

        }
        catch (Exception ex)
        {
          // Errors outside the per-command try, such as a failed decode, are reported the same
          // way, and the loop goes on with the next chunk.
          m_Reports.Error(m_Language.GetStatement("INFO"), string.Format(m_Language.GetStatement("Channel SDK Interface Error. [{0}]"), ex.ToString()));
        }
      }
    }
    /// <summary>
    /// Runs one command and answers it. The reply starts as a CommandResult whose RelatedID is the
    /// request's ID, and it copies the encoder, profile and original sender IDs so the client can
    /// match it. The helper for the command fills Content and may change MessageType or EventType.
    /// The reply is sent after the switch; a return inside the switch sends nothing.
    /// </summary>
    private void doRequest(MI2WatcherMessageItem msg)
    {
      MI2WatcherMessageItem resultMsg = new MI2WatcherMessageItem();
      resultMsg.MessageType = MI2WatcherMessageType.CommandResult;
      resultMsg.CommandType = MI2WatcherMessageItem.NODATA;
      resultMsg.EventType = MI2WatcherMessageItem.NODATA;
      resultMsg.RelatedID = msg.ID;
      resultMsg.EncoderID = msg.EncoderID;
      resultMsg.ProfileID = msg.ProfileID;
      resultMsg.OriginalSenderID = msg.OriginalSenderID;
      switch (msg.CommandType)
      {
        // Lists every encoder as full encoder info, in the manager's order.
        case MI2WatcherMessageItem.COMMAND_ENCODERLIST:
          {
            var encoders = m_IngestManager.Encoders;
            EncoderListInfo encList = new EncoderListInfo();
            for (int i = 0; i < encoders.Length; i++)
            {
              encList.Add(new EncoderItemInfo(encoders[i], true));
            }
            resultMsg.ContentType = MI2WatcherMessageItem.ENCODERLIST;
            resultMsg.Content = encList;
          }
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_INFO:
          {
            // An unknown encoder or profile ID ends the command with no reply at all, unlike the
            // helpers further down, which return early but still let the reply be sent.
            var encoder = findEncoder(msg.EncoderID);
            if (encoder == null) return;
            resultMsg.ContentType = MI2WatcherMessageItem.ENCODER;
            resultMsg.Content = new EncoderItemInfo(encoder, true);
          }
          break;
        case MI2WatcherMessageItem.COMMAND_PROFILE_INFO:
          {
            var profile = findProfile(msg.EncoderID, msg.ProfileID);
            if (profile == null) return;
            resultMsg.ContentType = MI2WatcherMessageItem.PROFILE;
            resultMsg.Content = new ProfileItemInfo(profile);
          }
          break;
        // Action commands without a result: the reply is still sent after the switch, but its
        // content is never set by this method.
        case MI2WatcherMessageItem.COMMAND_ENCODER_RESTART:
          restartEncoder(msg.EncoderID);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_REMOVE:
          removeEncoder(msg.EncoderID);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_START:
          startEncoder(msg.EncoderID);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_STOP:
          stopEncoder(msg.EncoderID);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_PAUSE:
          pauseEncoder(msg.EncoderID);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_SPLIT:
          splitEncoder(msg.EncoderID);
          break;
        case MI2WatcherMessageItem.COMMAND_PROFILE_ADD:
          addProfile(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_PROFILE_REMOVE:
          removeProfile(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_PROFILE_RESTART:
          restartProfile(msg.EncoderID, msg.ProfileID);
          break;
        case MI2WatcherMessageItem.COMMAND_PROFILE_START:
          startProfile(msg.EncoderID, msg.ProfileID);
          break;
        case MI2WatcherMessageItem.COMMAND_PROFILE_STOP:
          stopProfile(msg.EncoderID, msg.ProfileID);
          break;
        case MI2WatcherMessageItem.COMMAND_PROFILE_PAUSE:
          pauseProfile(msg.EncoderID, msg.ProfileID);
          break;
        case MI2WatcherMessageItem.COMMAND_PROFILE_SPLIT:
          splitProfile(msg.EncoderID, msg.ProfileID);
          break;
        case MI2WatcherMessageItem.COMMAND_ALL_ENCODERS_START:
          startAllEncoders(resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_ALL_ENCODERS_STOP:
          stopAllEncoders();
          break;
        case MI2WatcherMessageItem.COMMAND_ALL_ENCODERS_PAUSE:
          pauseAllEncoders();
          break;
        case MI2WatcherMessageItem.COMMAND_ALL_ENCODERS_SPLIT:
          splitAllEncoders();
          break;
        case MI2WatcherMessageItem.COMMAND_PROJECT_LOAD:
          loadProject(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_APPLICATION_INFO:
          prepareAppInfo(resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_STATISTICS:
          sendStatistics(resultMsg, true);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_STATISTICS:
          sendStatistics(resultMsg, false);
          break;
        // putScheduleList returns false only when the encoder is not found, and then no reply is
        // sent. It reads EncoderID from resultMsg, which was copied from the request above.
        case MI2WatcherMessageItem.COMMAND_SCHEDULE_GET:
          if (putScheduleList(resultMsg) == false) return;
          break;
        // The schedule commands that modify the list change the scheduler first and then reply
        // with the refreshed list, so the client sees the result of its own edit.
        case MI2WatcherMessageItem.COMMAND_SCHEDULE_ADD:
          addScheduleItem(msg.EncoderID, msg);
          if (putScheduleList(resultMsg) == false) return;
          break;
        case MI2WatcherMessageItem.COMMAND_SCHEDULE_REMOVE:
          // For removal, Content holds the task name. A null Content throws here;
          // requestDispatcher logs the error and no reply is sent.
          removeScheduleItem(msg.EncoderID, msg.Content.ToString());
          if (putScheduleList(resultMsg) == false) return;
          break;
        case MI2WatcherMessageItem.COMMAND_SCHEDULE_MODIFY:
          changeScheduleItem(msg.EncoderID, msg.Content as ScheduleItem);
          if (putScheduleList(resultMsg) == false) return;
          break;
        case MI2WatcherMessageItem.COMMAND_SCHEDULE_MODE:
          setEncoderMode(msg.EncoderID, msg.Content);
          break;
        case MI2WatcherMessageItem.COMMAND_PROJECT_LIST:
          putProjectList(resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_SET_SCHEDULER_ENABLED:
          setSchedulerIsEnabled(msg);
          break;
        case MI2WatcherMessageItem.COMMAND_CHANGE_ENCODER_FOLDER:
          setEncoderOutputFolder(msg);
          break;
        case MI2WatcherMessageItem.COMMAND_CHANGE_PROFILE_FOLDER:
          setProfileOutputFolder(msg);
          break;
        case MI2WatcherMessageItem.COMMAND_CHANGE_ENCODER_FILE:
          setEncoderOutputFile(msg);
          break;
        case MI2WatcherMessageItem.COMMAND_CHANGE_PROFILE_FILE:
          setProfileOutputFile(msg);
          break;
        case MI2WatcherMessageItem.COMMAND_CHANGE_ENCODER_TAPE_NAME:
          setEncoderTapeName(msg);
          break;
        case MI2WatcherMessageItem.COMMAND_CHANGE_PROFILE_TAPE_NAME:
          setProfileTapeName(msg);
          break;
        case MI2WatcherMessageItem.COMMAND_UNIVERSAL_STREAM_SOURCE_SET:
          setUniversalStreamSource(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_UNIVERSAL_STREAM_SOURCE_DISCONNECT:
          disconnectUniversalStreamSource(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_TAKESNAPSHOT:
          takeSnapshot(msg.EncoderID, msg.Content as string);
          break;
        // Frame requests reach this case only from the frame thread, because requestDispatcher
        // diverts them into m_FrameMessageQueue.
        case MI2WatcherMessageItem.COMMAND_ENCODER_FRAME:
          getEncoderFrame(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_PREVIEW_ENABLE:
        case MI2WatcherMessageItem.COMMAND_PREVIEW_DISABLE:
          enableOrDisableEncoderPreview(msg);
          break;
        case MI2WatcherMessageItem.COMMAND_TCSOURCE_LIST:
          sendEncoderTCSourceList(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_ALL_ENCODERS_START_SYNC:
          startAllEncodersSync(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_ALL_ENCODERS_STOP_SYNC:
          stopAllEncodersSync(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_ALL_ENCODERS_PAUSE_SYNC:
          pauseAllEncodersSync(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_ALL_ENCODERS_SPLIT_SYNC:
          splitAllEncodersSync(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_START_AT:
          startEncoderAt(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_STOP_AT:
          stopEncoderAt(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_PAUSE_AT:
          pauseEncoderAt(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_SPLIT_AT:
          splitEncoderAt(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_SCHEDULE_CHECK:
          checkScheduleItem(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_GET_SWITCHER_INPUT_LIST:
          getSwitcherInputs(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_GET_SWITCHER_OUTPUT_LIST:
          getSwitcherOutputs(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_SWITCHER_TAKE:
          switcherTake(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_LOADLICENSE:
          getLicenseInfo(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_SETSTREAMENABLED:
          setStreamEnabled(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_SETSTREAMURL:
          setProfileStreamURL(msg);
          break;
        case MI2WatcherMessageItem.COMMAND_ENCODER_FILE_LIST:
          sendFileList(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_METADATA_FIELD_GET_ALL:
          getFields(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_METADATA_GET_ALL:
          getAllMetadata(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_METADATA_ADD:
          addMetadata(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_METADATA_UPDATE:
          updateMetadata(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_METADATA_REMOVE:
          removeMetadata(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_METADATA_MARKER_ADD:
          addMarker(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_METADATA_CLEAR_ALL_MARKER:
          clearMarkers(msg, resultMsg);
          break;
        case MI2WatcherMessageItem.COMMAND_AVAILABLE_PROFILES:
          sendAvailableProfileList(msg, resultMsg);
          break;
        // Command types this switch does not know produce no reply.
        default:
          return;
      }
      sendMessage(resultMsg);
    }
    /// <summary>
    /// Serializes the message to XML, drops it if serialization yields nothing, and frames it with
    /// CMD_BEGIN and CMD_END so the reader can find message boundaries in the stream. It is called
    /// from the event, request and frame threads.
    /// </summary>
    private void sendMessage(MI2WatcherMessageItem msg)
    {
      string xml = ObmenoSerializationHelper.SerializeToXML(msg, false);
      if (string.IsNullOrEmpty(xml)) return;
      xml = MI2WatcherMessageItem.CMD_BEGIN + xml + MI2WatcherMessageItem.CMD_END;
      m_Pipe.WriteLine(xml);
    }
    /// <summary>
    /// Uses BeginInvoke rather than Invoke, so the call returns at once: the reply is sent before
    /// the encoder is removed on the control thread. Errors from RemoveEncoder are ignored.
    /// </summary>
    private void removeEncoder(string encID)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<string>(removeEncoder);
        m_Invoker.BeginInvoke(del, encID);
        return;
      }
      var encoder = findEncoder(encID);
      if (encoder == null) return;
      try
      {
        m_IngestManager.RemoveEncoder(encoder);
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// The encoder is looked up on the calling thread, and only Run itself is marshalled. Invoke
    /// waits for it to finish, and the int it returns is discarded, so the client's reply does not
    /// show whether the start succeeded.
    /// </summary>
    private void startEncoder(string encID)
    {
      var encoder = findEncoder(encID);
      if (encoder == null)
        return;

      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int>(encoder.Run);
        m_Invoker.Invoke(del);
      }
      else
        encoder.Run();
    }
    private void stopEncoder(string encID)
    {
      var encoder = findEncoder(encID);
      if (encoder == null)
        return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int>(encoder.Stop);
        m_Invoker.Invoke(del);
      }
      else
        encoder.Stop();
    }
    private void pauseEncoder(string encID)
    {
      var encoder = findEncoder(encID);
      if (encoder == null)
        return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int>(encoder.Pause);
        m_Invoker.Invoke(del);
      }
      else
        encoder.Pause();
    }
    private void splitEncoder(string encID)
    {
      var encoder = findEncoder(encID);
      if (encoder == null)
        return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int>(encoder.Split);
        m_Invoker.Invoke(del);
      }
      else
        encoder.Split();
    }
    /// <summary>
    /// Profile commands follow the same pattern as the encoder ones. A missing encoder or profile
    /// is a silent no-op, and the engine result codes are not reported.
    /// </summary>
    private void startProfile(string encID, string profID)
    {
      var profile = findProfile(encID, profID);
      if (profile == null)
        return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int>(profile.Run);
        m_Invoker.Invoke(del);
      }
      else
        profile.Run();
    }
    /// <summary>
    /// Stop receives true on both the marshalled and the direct path, so the two paths behave the
    /// same.
    /// </summary>
    private void stopProfile(string encID, string profID)
    {
      var profile = findProfile(encID, profID);
      if (profile == null)
        return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int, bool>(profile.Stop);
        m_Invoker.Invoke(del, true);
      }
      else
        profile.Stop(true);
    }
    private void pauseProfile(string encID, string profID)
    {
      var profile = findProfile(encID, profID);
      if (profile == null)
        return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int>(profile.Pause);
        m_Invoker.Invoke(del);
      }
      else
        profile.Pause();
    }
    private void splitProfile(string encID, string profID)
    {
      var profile = findProfile(encID, profID);
      if (profile == null)
        return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int, bool>(profile.Split);
        m_Invoker.Invoke(del, true);
      }
      else
        profile.Split(true);
    }
    /// <summary>
    /// Stop and Run are sent as two separate Invoke calls, so other queued work on the control
    /// thread can run between them. Run is attempted whatever Stop returned.
    /// </summary>
    private void restartEncoder(string encID)
    {
      var encoder = findEncoder(encID);
      if (encoder == null)
        return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int>(encoder.Stop);
        m_Invoker.Invoke(del);

        del = new Function<int>(encoder.Run);
        m_Invoker.Invoke(del);
      }
      else
      {
        encoder.Stop();
        encoder.Run();
      }
    }
    /// <summary>
    /// A non-empty file name replaces the encoder's snapshot file name before the snapshot is
    /// taken. A null or empty name keeps the name already configured.
    /// </summary>
    private void takeSnapshot(string encID, string fileName)
    {
      var encoder = findEncoder(encID);
      if (encoder == null)
        return;

      if (string.IsNullOrEmpty(fileName) == false)
        encoder.SnapshotSettings.ImageFileName = fileName;

      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<bool>(encoder.TakeSnapshot);
        m_Invoker.Invoke(del);
      }
      else
        encoder.TakeSnapshot();
    }
    /// <summary>
    /// Answers a frame request with the serialized frame XML as string data. A frame cached less
    /// than 90 ms ago is reused. Otherwise the requested size is normalized, a frame is grabbed,
    /// base64-encoded, serialized and cached. A missing encoder or any exception leaves Content
    /// unset, but doRequest still sends the reply.
    /// </summary>
    private void getEncoderFrame(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      resultMsg.MessageType = MI2WatcherMessageType.Data;
      resultMsg.ContentType = MI2WatcherMessageItem.STRINGDATA;

      //Önce Geçmişteki bir dataya bakalım. 
      lock (m_LastEncoderFrames)
      {
        // Worked case: two clients ask for the same encoder 50 ms apart. The second request is
        // within 90 ms of the cached time, so it gets the first one's XML without a new grab.
        if (m_LastEncoderFrames.ContainsKey(orgMsg.EncoderID))
        {
          EncoderFrameInfo fInfo = m_LastEncoderFrames[orgMsg.EncoderID];
          if (DateTime.Now.Subtract(fInfo.Time).TotalMilliseconds < 90)
          {
            resultMsg.Content = fInfo.FrameData;
            return;
          }
        }
      }

      var eFrame = new EncoderFrame();
      try
      {
        var encoder = findEncoder(orgMsg.EncoderID);
        if (encoder == null) return;

        // Content must be a CommandParameterList; any other type throws InvalidCastException,
        // which the catch below absorbs.
        CommandParameterList prms = (CommandParameterList)orgMsg.Content;
        int width = prms.GetInt("width");
        int height = prms.GetInt("height");

        var preferedInputName = prms.GetString(MI2WatcherMessageItem.PREFEREDINPUTNAME);
        if (string.IsNullOrEmpty(preferedInputName))
          preferedInputName = MI2WatcherMessageItem.PREFEREDINPUTNAME_PRESENTERVIDEO;

        // Sizes below 10 fall back to 180 by 144. For example, a width of 5 becomes 180, while a
        // width of 40 is kept here and is only replaced later in calculateEncoderFrameSize.
        if (width < 10)
          width = 180;

        if (height < 10)
          height = 144;

        // Odd sizes are rounded down to even numbers. For example, 181 by 145 becomes 180 by 144.
        if (width % 2 != 0) width -= 1; 
        if (height % 2 != 0) height -= 1;

        // Worked case: a request for 640 by 360 becomes 340 by 188 (see
        // calculateEncoderFrameSize), while the default 180 by 144 passes through unchanged
        // because its width is below 340.
        var calcSize = calculateEncoderFrameSize(new Size(width, height));
        var data = encoder.GrabEncoderFrame(calcSize.Width, calcSize.Height, preferedInputName);
        // A grab returning 10 bytes or fewer leaves the frame without image data. That empty frame
        // is still serialized, cached and sent.
        if (data != null && data.Length > 10)
        {
          eFrame.Width = calcSize.Width;
          eFrame.Height = calcSize.Height;
          eFrame.ImageBase64Data = Convert.ToBase64String(data);
        }

        //Görüntüyü Kaydet.
        EncoderFrameInfo info = null;
        // The lock covers both the lookup and the write. An existing entry is updated in place
        // with a new time and new data; otherwise a fresh entry is stored under the encoder ID.
        lock (m_LastEncoderFrames)
        {
          if (m_LastEncoderFrames.ContainsKey(orgMsg.EncoderID))
          {
            info = m_LastEncoderFrames[orgMsg.EncoderID];
            info.Time = DateTime.Now;
          }
          else
          {
            info = new EncoderFrameInfo(DateTime.Now, null);
          }

          info.FrameData = ObmenoSerializationHelper.SerializeToXML(eFrame, true);
          m_LastEncoderFrames[orgMsg.EncoderID] = info;
        }
        resultMsg.Content = info.FrameData;
      }
      catch
      {
      }

    }
    /// <summary>
    /// Maps a requested size to the grab size. If either side is below 50, it returns 320 by 240. A
    /// width below 340 is used as given. Anything wider becomes width 340, with the height scaled
    /// by the requested aspect ratio and cut down to a multiple of 4.
    /// </summary>
    private static Size calculateEncoderFrameSize(Size videoSize)
    {
      int resultWidth = 320;
      int resultHeight = 240;

      if (videoSize.Width < 50 || videoSize.Height < 50)
        return new Size(resultWidth, resultHeight);

      if (videoSize.Width < 340)
        return videoSize;

      // Worked case: 1920 by 1080 gives a ratio of 1.777…, and 340 / 1.777 = 191.25, truncated to
      // 191. Then 191 % 4 = 3, so the height becomes 188 and the result is 340 by 188. For 720 by
      // 576 the ratio is 1.25, giving 272, which is already a multiple of 4.
      double ratio = (double)videoSize.Width / (double)videoSize.Height;

      resultWidth = 340;
      resultHeight = (int)((double)resultWidth / ratio);

      //resultHeight levhası 4'e bölünür olsun.
      var reminder = resultHeight % 4;
      if (reminder != 0)
        resultHeight -= reminder;

      return new Size(resultWidth, resultHeight);
    }

    /// <summary>
    /// Stops the profile with true and runs it again, using two separate Invoke calls when
    /// marshalled, the same way restartEncoder does. Result codes are not checked.
    /// </summary>
    private void restartProfile(string encID, string profID)
    {
      var profile = findProfile(encID, profID);
      if (profile == null)
        return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function<int, bool>(profile.Stop);
        m_Invoker.Invoke(del, true);
        Application.DoEvents();

        var del2 = new Function<int>(profile.Run);
        m_Invoker.Invoke(del2);
      }
      else
      {
        profile.Stop(true);
        profile.Run();
      }
    }
    /// <summary>
    /// When called off the control thread, the method re-enters itself there through Invoke and
    /// returns. Invoke waits, so the reply is complete when doRequest sends it. Result is 1 when
    /// StartAll succeeds and 0 when it fails, with a localized message in both cases.
    /// </summary>
    private void startAllEncoders(MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(startAllEncoders);
        m_Invoker.Invoke(del, resultMsg);
        return;
      }
      // The result object is attached to the reply before StartAll runs. Setting its fields
      // afterwards changes the same object the reply holds, so the early returns need no extra
      // step.
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      if (m_IngestManager.StartAll())
      {
        result.Message = m_Language.GetStatement("Tüm Encoderlar Başlatıldı.");
        return;
      }
      else
      {
        result.Result = 0;
        result.Message = m_Language.GetStatement("Tüm Encoderlar Başlatılamadı.");
        return;
      }
    }
    /// <summary>
    /// Schedules a start at a time code. It reads the time-source flags and the time value from the
    /// parameters, builds an _MITime from the value with the encoder's frame rate, and calls RunAt;
    /// a non-zero return counts as failure. A Content that is not a CommandParameterList throws,
    /// Invoke passes the exception back, requestDispatcher logs it, and no reply is sent.
    /// </summary>
    private void startEncoderAt(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(startEncoderAt);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      CommandParameterList prms = (CommandParameterList)orgMsg.Content;
      int sourceFlags = prms.GetInt(MI2WatcherMessageItem.KEY_TIMESOURCE_FLAG);
      long tcValue = prms.GetLong(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE);

      var encID = orgMsg.EncoderID;
      var enc = findEncoder(encID);
      if (enc == null)
      {
        result.Result = 0;
        result.Message = "Hedef Encoder Bulunamadığı için işlem gerçekleştirilmedi.";
        return;
      }

      _MITime time = new _MITime();
      // Initialize returns the configured time rather than only changing the instance in place,
      // which is why its result is assigned back to time.
      time = time.Initialize(tcValue, enc.SourceFrameRate);

      if (enc.RunAt((_MIEncoderTimeSourcesFlags)sourceFlags, time) != 0)
      {
        result.Result = 0;
        result.Message = "Encoder, belirlenen zamanda çalışacak şekilde ayar yapılmasında hata oluştu.";
        return;
      }

      result.Message = "Encoder, belirlenen zamanda çalışacak şekilde ayarlandı.";
      return;

    }
    /// <summary>
    /// Same flow as startEncoderAt, calling StopAt. It reuses the same EventType and the same
    /// success and failure messages.
    /// </summary>
    private void stopEncoderAt(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(stopEncoderAt);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      CommandParameterList prms = (CommandParameterList)orgMsg.Content;
      int sourceFlags = prms.GetInt(MI2WatcherMessageItem.KEY_TIMESOURCE_FLAG);
      long tcValue = prms.GetLong(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE);

      var encID = orgMsg.EncoderID;
      var enc = findEncoder(encID);
      if (enc == null)
      {
        result.Result = 0;
        result.Message = "Hedef Encoder Bulunamadığı için işlem gerçekleştirilmedi.";
        return;
      }

      _MITime time = new _MITime();
      time = time.Initialize(tcValue, enc.SourceFrameRate);

      if (enc.StopAt((_MIEncoderTimeSourcesFlags)sourceFlags, time) != 0)
      {
        result.Result = 0;
        result.Message = "Encoder, belirlenen zamanda çalışacak şekilde ayar yapılmasında hata oluştu.";
        return;
      }

      result.Message = "Encoder, belirlenen zamanda çalışacak şekilde ayarlandı.";
      return;

    }
    /// <summary>
    /// Same flow as startEncoderAt, calling PauseAt. Result 0 means the encoder was not found or
    /// PauseAt returned non-zero.
    /// </summary>
    private void pauseEncoderAt(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(pauseEncoderAt);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;


      CommandParameterList prms = (CommandParameterList)orgMsg.Content;
      int sourceFlags = prms.GetInt(MI2WatcherMessageItem.KEY_TIMESOURCE_FLAG);
      long tcValue = prms.GetLong(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE);

      var encID = orgMsg.EncoderID;
      var enc = findEncoder(encID);
      if (enc == null)
      {
        result.Result = 0;
        result.Message = "Hedef Encoder Bulunamadığı için işlem gerçekleştirilmedi.";
        return;
      }

      _MITime time = new _MITime();
      time = time.Initialize(tcValue, enc.SourceFrameRate);

      if (enc.PauseAt((_MIEncoderTimeSourcesFlags)sourceFlags, time) != 0)
      {
        result.Result = 0;
        result.Message = "Encoder, belirlenen zamanda çalışacak şekilde ayar yapılmasında hata oluştu.";
        return;
      }

      result.Message = "Encoder, belirlenen zamanda çalışacak şekilde ayarlandı.";
      return;

    }
    /// <summary>
    /// Same flow as startEncoderAt, calling SplitAt. Result 0 means the encoder was not found or
    /// SplitAt returned non-zero.
    /// </summary>
    private void splitEncoderAt(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(splitEncoderAt);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;


      CommandParameterList prms = (CommandParameterList)orgMsg.Content;
      int sourceFlags = prms.GetInt(MI2WatcherMessageItem.KEY_TIMESOURCE_FLAG);
      long tcValue = prms.GetLong(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE);

      var encID = orgMsg.EncoderID;
      var enc = findEncoder(encID);
      if (enc == null)
      {
        result.Result = 0;
        result.Message = "Hedef Encoder Bulunamadığı için işlem gerçekleştirilmedi.";
        return;
      }

      _MITime time = new _MITime();
      time = time.Initialize(tcValue, enc.SourceFrameRate);

      if (enc.SplitAt((_MIEncoderTimeSourcesFlags)sourceFlags, time) != 0)
      {
        result.Result = 0;
        result.Message = "Encoder, belirlenen zamanda çalışacak şekilde ayar yapılmasında hata oluştu.";
        return;
      }

      result.Message = "Encoder, belirlenen zamanda çalışacak şekilde ayarlandı.";
      return;

    }
    /// <summary>
    /// The all-encoder stop, pause and split commands send no result content. The reply only
    /// confirms that the command was handled.
    /// </summary>
    private void stopAllEncoders()
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function(m_IngestManager.StopAll);
        m_Invoker.Invoke(del);
      }
      else
        m_IngestManager.StopAll();
    }
    private void pauseAllEncoders()
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function(m_IngestManager.PauseAll);
        m_Invoker.Invoke(del);
      }
      else
        m_IngestManager.PauseAll();
    }
    private void splitAllEncoders()
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Function(m_IngestManager.SplitAll);
        m_Invoker.Invoke(del);
      }
      else
        m_IngestManager.SplitAll();
    }
    /// <summary>
    /// Synchronized start of every encoder at one time code. The time value is converted with the
    /// frame rate of the first encoder only, and the same _MITime is used for all encoders. With no
    /// encoders, indexing [0] throws: requestDispatcher logs it and no reply is sent. A null first
    /// entry returns with the Result 1 already placed in the reply.
    /// </summary>
    private void startAllEncodersSync(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(startAllEncodersSync);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      CommandParameterList prms = (CommandParameterList)orgMsg.Content;
      int sourceFlags = prms.GetInt(MI2WatcherMessageItem.KEY_TIMESOURCE_FLAG);
      long tcValue = prms.GetLong(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE);


      var encoders = m_IngestManager.Encoders;
      var enc = encoders[0];
      if (enc == null)
        return;

      _MITime time = new _MITime();
      time = time.Initialize(tcValue, enc.SourceFrameRate);

      if (m_IngestManager.StartAllSync((_MIEncoderTimeSourcesFlags)sourceFlags, time))
      {
        result.Message = m_Language.GetStatement("Tüm Encoderlar Başlatıldı.");
        return;
      }
      else
      {
        result.Result = 0;
        result.Message = m_Language.GetStatement("Tüm Encoderlar Başlatılamadı.");
        return;
      }
    }
    /// <summary>
    /// Same time conversion as startAllEncodersSync, based on the first encoder's frame rate. No
    /// result object is attached, and the return value of StopAllSync is not checked.
    /// </summary>
    private void stopAllEncodersSync(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(stopAllEncodersSync);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      CommandParameterList prms = (CommandParameterList)orgMsg.Content;
      int sourceFlags = prms.GetInt(MI2WatcherMessageItem.KEY_TIMESOURCE_FLAG);
      long tcValue = prms.GetLong(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE);


      var encoders = m_IngestManager.Encoders;
      var enc = encoders[0];
      if (enc == null)
        return;
      _MITime time = new _MITime();
      time = time.Initialize(tcValue, enc.SourceFrameRate);
      m_IngestManager.StopAllSync((_MIEncoderTimeSourcesFlags)sourceFlags, time);
    }
    /// <summary>
    /// Pause counterpart of stopAllEncodersSync, with the same first-encoder frame rate and no
    /// result content.
    /// </summary>
    private void pauseAllEncodersSync(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(pauseAllEncodersSync);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      CommandParameterList prms = (CommandParameterList)orgMsg.Content;
      int sourceFlags = prms.GetInt(MI2WatcherMessageItem.KEY_TIMESOURCE_FLAG);
      long tcValue = prms.GetLong(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE);


      var encoders = m_IngestManager.Encoders;
      var enc = encoders[0];
      if (enc == null)
        return;
      _MITime time = new _MITime();
      time = time.Initialize(tcValue, enc.SourceFrameRate);
      m_IngestManager.PauseAllSync((_MIEncoderTimeSourcesFlags)sourceFlags, time);
    }
    /// <summary>
    /// Split counterpart of stopAllEncodersSync, with the same first-encoder frame rate and no
    /// result content.
    /// </summary>
    private void splitAllEncodersSync(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(splitAllEncodersSync);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      CommandParameterList prms = (CommandParameterList)orgMsg.Content;
      int sourceFlags = prms.GetInt(MI2WatcherMessageItem.KEY_TIMESOURCE_FLAG);
      long tcValue = prms.GetLong(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE);


      var encoders = m_IngestManager.Encoders;
      var enc = encoders[0];
      if (enc == null)
        return;
      _MITime time = new _MITime();
      time = time.Initialize(tcValue, enc.SourceFrameRate);
      m_IngestManager.SplitAllSync((_MIEncoderTimeSourcesFlags)sourceFlags, time);
    }
    /// <summary>
    /// Ingest'te kayıt edilmiş dosyaların listesi gönderilir.
    /// </summary>
    /// <param name="orgMsg"></param>
    /// <param name="resultMsg"></param>
    private void sendFileList(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      // An unknown encoder returns before any content is set; doRequest still sends the reply,
      // with its content never set.
      var enc = findEncoder(orgMsg.EncoderID);
      if (enc == null)
        return;

      CommandParameterList prms = (CommandParameterList)orgMsg.Content;
      int hours = prms.GetInt(MI2WatcherMessageItem.RECORD_LIST_FETCH_HOURS);
      // A missing or non-positive hour count falls back to 10. For example, 0 becomes a 10-hour
      // window.
      if (hours < 1)
        hours = 10;

      // Records are looked up by encoder name, not ID, and copied field by field into transport
      // objects. A null result leaves the reply content unset.
      var thumbs = m_FileRepository.GetEncoderRecords(enc.Name, hours);
      if (thumbs != null)
      {
        FileRecordList list = new FileRecordList(thumbs.Count);
        for (int i = 0; i < thumbs.Count; i++)
        {
          var rec = thumbs[i];
          list.Add(new FileRecordInfo
          {
            EncoderName = rec.EncoderName,
            FileName = rec.FileName,
            FileSize = rec.FileSize,
            MediaDuration = rec.MediaDuration,
            RecordDate = rec.RecordDate
          });
        }
        resultMsg.ContentType = MI2WatcherMessageItem.RECORDLIST;
        resultMsg.Content = list;
      }
    }
    /// <summary>
    /// Preset'lerin obje listesi gönderilir.
    /// </summary>
    /// <param name="orgMsg"></param>
    /// <param name="resultMsg"></param>
    private void sendAvailableProfileList(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      // Only the file names are sent, not full paths. addProfile resolves a relative name against
      // this same presets folder, so a name taken from this list can be sent back unchanged to add
      // that profile.
      var presets = Directory.GetFiles(ModuleSettings.PresetsFolder, "*.iprp");
      var preList = new EncodingProfileList(presets.Length);
      for (int i = 0; i < presets.Length; i++)
      {
        var pre = presets[i];
        preList.Profiles.Add(new EncodingProfileInfo(Path.GetFileName(pre)));
      }

      resultMsg.ContentType = MI2WatcherMessageItem.AVAILABLEPROFILELIST;
      resultMsg.Content = preList;
    }
    private void putProjectList(MI2WatcherMessageItem msg)
    {
      var path = m_IngestManager.ApplicationSettings.General.DefaultProjectFolder;
      List<string> list = new List<string>();
      // Directory.GetFiles returns each path prefixed with the folder it searched. loadProject
      // checks File.Exists on whatever the client sends, so these entries can be passed back
      // directly.
      var files = Directory.GetFiles(path, "*.mip");
      list.AddRange(files);

      msg.ContentType = MI2WatcherMessageItem.PROJECTLIST;
      msg.Content = list;
    }
    /// <summary>
    /// Builds the schedule list for the encoder named in the reply message. It returns false only
    /// when that encoder does not exist. An encoder without a scheduler yields an empty list. The
    /// scheduler is read on the calling thread, without Invoke.
    /// </summary>
    private bool putScheduleList(MI2WatcherMessageItem msg)
    {
      var enc = findEncoder(msg.EncoderID);
      if (enc == null) return false;
      List<ScheduleItem> list = null;
      if (enc.Scheduler != null)
      {
        list = new List<ScheduleItem>(enc.Scheduler.Items.Count);
        try
        {
          for (int i = 0; i < enc.Scheduler.Items.Count; i++)
          {
            list.Add(enc.Scheduler.Items[i].ToInfoItem());
            // list[i] lines up with Items[i] because the items are appended in order. If an item
            // throws at index k, the catch keeps the k entries already built.
            if (enc.Scheduler.Items[i] == enc.RunningScheduleTask)
              list[i].IsActive = true;
          }
        }
        catch
        {

        }
      }

      msg.ContentType = MI2WatcherMessageItem.SCHEDULELIST;
      msg.Content = list ?? new List<ScheduleItem>(0);
      return true;

    }
    /// <summary>
    /// Adds schedule items. A single ScheduleItem is added if it overlaps nothing. A multi-content
    /// message can first disable and clear the scheduler (the Clear parameter), then adds each
    /// listed item that passes the overlap check. Rejected items are skipped without any report to
    /// the client.
    /// </summary>
    private void addScheduleItem(string encId, MI2WatcherMessageItem orgMsg)
    {
      var enc = findEncoder(encId);
      if (enc == null || enc.Scheduler == null) return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<string, MI2WatcherMessageItem>(addScheduleItem);
        m_Invoker.Invoke(del, encId, orgMsg);
        return;
      }
      if (orgMsg.ContentType == MI2WatcherMessageItem.SCHEDULEITEM)
      {
        var info = (ScheduleItem)orgMsg.Content;
        Ingest.Scheduler.ScheduleItem item = Ingest.Scheduler.ScheduleItem.FromInfoItem(info);
        item.BeginEdit();
        item.EndEdit();
        // CheckOverlap returns the conflicting item, or null when there is none. Passing null as
        // the second argument means no existing item is being replaced.
        var res = enc.Scheduler.CheckOverlap(item, null);
        if (res == null)
        {
          enc.Scheduler.ItemList.Add(new KeyValuePair<Ingest.Scheduler.ScheduleItem, string>(item, item.Name));
          m_Reports.Information(m_Language.GetStatement("INFO"), string.Format(m_Language.GetStatement("Program [{0}] Encoder [{1}] ingest listesine eklendi."), item.Name, enc.Name));
        }
      }
      else if (orgMsg.ContentType == MI2WatcherMessageItem.MULTICONTENT)
      {
        MultiContentList multiList = (MultiContentList)orgMsg.Content;
        if (multiList.ContainsContent(MI2WatcherMessageItem.COMMANDPARAMETERS))
        {
          var cpl = (CommandParameterList)multiList.GetContent(MI2WatcherMessageItem.COMMANDPARAMETERS).Content;
          if (cpl.ContainsParameter("Clear") && cpl.GetBool("Clear"))
          {
            enc.Scheduler.Enabled = false;
            if (enc.Scheduler.ClearItems())
            {
              m_Reports.Information(m_Language.GetStatement("INFO"), string.Format(m_Language.GetStatement("Encoder [{0}] için ingest listesi tamamen boşaltıldı."), enc.Name));
            }
          }
        }

        // The SCHEDULELIST part is read whether or not Clear was requested, so a multi-content
        // request must always carry it.
        var list = (List<ScheduleItem>)multiList.GetContent(MI2WatcherMessageItem.SCHEDULELIST).Content;
        for (int i = 0; i < list.Count; i++)
        {
          Ingest.Scheduler.ScheduleItem item = Ingest.Scheduler.ScheduleItem.FromInfoItem(list[i]);
          var res = enc.Scheduler.CheckOverlap(item, null);
          if (res == null)
          {
            enc.Scheduler.ItemList.Add(new KeyValuePair<Ingest.Scheduler.ScheduleItem, string>(item, list[i].Name));
            m_Reports.Information(m_Language.GetStatement("INFO"), string.Format(m_Language.GetStatement("Program [{0}] Encoder [{1}] ingest listesine eklendi."), list[i].Name, enc.Name));
          }
        }
      }

      // In Scheduler mode the scheduler is switched back on at the end, which also undoes the
      // disable done by Clear.
      if (enc.Mode == MI2EncoderRecordingMode.Scheduler)
      {
        if (!enc.Scheduler.Enabled)
          enc.Scheduler.Enabled = true;
      }
    }

    /// <summary>
    /// Tasks are removed by name. The report is written only when Remove returns true, so an
    /// unknown name does nothing.
    /// </summary>
    private void removeScheduleItem(string encId, string taskName)
    {
      var enc = findEncoder(encId);
      if (enc == null || enc.Scheduler == null) return;

      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<string, string>(removeScheduleItem);
        m_Invoker.Invoke(del, encId, taskName);
        return;
      }
      if (enc.Scheduler.ItemList.Remove(taskName))
      {
        m_Reports.Information(m_Language.GetStatement("INFO"), string.Format(m_Language.GetStatement("Program [{0}] Encoder [{1}] ingest listesinden çıkarıldı."), taskName, enc.Name));
      }
    }

    /// <summary>
    /// Finds the task by TaskGUID. It checks the edited version for overlaps with the old item
    /// excluded, then updates the old item in place from the info item. An unknown GUID or a
    /// conflict leaves the schedule unchanged and unreported.
    /// </summary>
    private void changeScheduleItem(string encId, ScheduleItem item)
    {
      var enc = findEncoder(encId);
      if (enc == null || enc.Scheduler == null) return;
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<string, ScheduleItem>(changeScheduleItem);
        m_Invoker.Invoke(del, encId, item);
        return;
      }

      var old = enc.Scheduler.ItemList.FindByGUID(item.TaskGUID);
      if (old != null)
      {
        var newItem = Ingest.Scheduler.ScheduleItem.FromInfoItem(item);
        var res = enc.Scheduler.CheckOverlap(newItem, old);
        if (res == null)
        {
          old.Update(item);
          m_Reports.Information(m_Language.GetStatement("INFO"), string.Format(m_Language.GetStatement("Program [{0}] Encoder [{1}] ingest listesinde güncellendi."), old.Name, enc.Name));
        }
      }
    }

    /// <summary>
    /// Overlap check without any change. Result stays 1 when there is no conflict, and also when
    /// the encoder or its scheduler is missing. A conflict sets Result to 0 and names the clashing
    /// item. Content must be a ScheduleItem; otherwise the null dereference is logged by
    /// requestDispatcher and no reply is sent.
    /// </summary>
    private void checkScheduleItem(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      CommandExecutionResult result = new CommandExecutionResult();
      resultMsg.Content = result;
      result.Result = 1;

      var enc = findEncoder(orgMsg.EncoderID);
      if (enc == null || enc.Scheduler == null)
      {
        result.Message = string.Empty;
        return;
      }

      ScheduleItem newItem = orgMsg.Content as ScheduleItem;
      // For a task that is not yet in the list, old is null, so the new item is checked against
      // every existing entry.
      var old = enc.Scheduler.ItemList.FindByGUID(newItem.TaskGUID);
      var newItem2 = Ingest.Scheduler.ScheduleItem.FromInfoItem(newItem);
      newItem2.BeginEdit();
      newItem2.EndEdit();

      var item = enc.Scheduler.CheckOverlap(newItem2, old);
      if (item != null)
      {
        result.Result = 0;
        result.Message = string.Format(m_Language.GetStatement("[{0}] isimli export programı ile bu yayın çakışıyor."), item.Name);
        return;
      }

    }


    /// <summary>
    /// Changes the recording mode only while the encoder is neither running nor in the ES_Runned
    /// state. Content must be a boxed int, because the (int) cast unboxes it. Entering Scheduler
    /// mode also enables the scheduler; leaving it does not disable the scheduler here.
    /// </summary>
    private void setEncoderMode(string encId, object mode)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<string, object>(setEncoderMode);
        m_Invoker.Invoke(del, encId, mode);
        return;
      }
      var enc = findEncoder(encId);
      if (enc == null || enc.Scheduler == null) return;
      if (enc.EncoderState == _MIEncoderState.ES_Running ||
        enc.EncoderState == _MIEncoderState.ES_Runned)
        return;

      MI2EncoderRecordingMode newMode = (MI2EncoderRecordingMode)(int)mode;
      enc.Mode = newMode;
      if (enc.Mode == MI2EncoderRecordingMode.Scheduler)
      {
        if (!enc.Scheduler.Enabled)
          enc.Scheduler.Enabled = true;
      }
    }

    /// <summary>
    /// Uses BeginInvoke, so the reply goes out before the change is applied. Enabling switches a
    /// non-scheduler encoder into Scheduler mode after stopping it. Disabling stops a
    /// scheduler-mode encoder and sets it to Quick. A request for the current state is a no-op.
    /// </summary>
    private void setSchedulerIsEnabled(MI2WatcherMessageItem orgMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(setSchedulerIsEnabled);
        m_Invoker.BeginInvoke(del, orgMsg);
        return;
      }

      var enc = findEncoder(orgMsg.EncoderID);
      if (enc == null || enc.Scheduler == null) return;
      var oldVal = enc.Scheduler.Enabled;
      // Convert.ToBoolean accepts a boolean, or a string such as "True" or "false"; any other
      // string throws on the control thread.
      var isEnabled = Convert.ToBoolean(orgMsg.Content);
      if (oldVal == isEnabled) return;

      if (isEnabled)
      {
        if (enc.Mode != MI2EncoderRecordingMode.Scheduler)
        {
          enc.Stop();
          enc.Mode = MI2EncoderRecordingMode.Scheduler;
        }
        enc.Scheduler.Enabled = true;
      }
      else
      {
        enc.Scheduler.Enabled = false;
        if (enc.Mode == MI2EncoderRecordingMode.Scheduler)
        {
          enc.Stop();
          enc.Mode = MI2EncoderRecordingMode.Quick;
        }
      }
    }

    /// <summary>
    /// Sets one output folder on every profile of the encoder. No profile-edited event is queued
    /// here, unlike the profile-level folder command below.
    /// </summary>
    private void setEncoderOutputFolder(MI2WatcherMessageItem orgMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(setEncoderOutputFolder);
        m_Invoker.Invoke(del, orgMsg);
        return;
      }

      var enc = findEncoder(orgMsg.EncoderID);
      if (enc == null) return;
      foreach (var item in enc.Profiles)
      {
        item.Output.Settings.Folder.Folder = orgMsg.Content as string;
      }
    }
    private void setProfileOutputFolder(MI2WatcherMessageItem orgMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(setProfileOutputFolder);
        m_Invoker.Invoke(del, orgMsg);
        return;
      }

      var prof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (prof == null) return;
      prof.Output.Settings.Folder.Folder = orgMsg.Content as string;
      // Calling the handler directly queues a ProfileListChangedEvent with this profile, so the
      // client learns of the change through the event stream.
      Encoder_OnProfileEdited(prof.Encoder, prof);
    }
    private void setEncoderOutputFile(MI2WatcherMessageItem orgMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(setEncoderOutputFile);
        m_Invoker.Invoke(del, orgMsg);
        return;
      }

      // Sets one file name on every profile, then reports one edit with a null profile;
      // eventDispatcher sends that edit with encoder info.
      IIngestEncoder enc = findEncoder(orgMsg.EncoderID);
      if (enc == null)
        return;
      foreach (var prof in enc.Profiles)
      {
        prof.Output.Settings.Filename = orgMsg.Content as string;
        var next = prof.FilePathProvider.GetNextFilePath(DateTime.Now);
      }
      Encoder_OnProfileEdited(enc, null);
    }
    private void setProfileOutputFile(MI2WatcherMessageItem orgMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(setProfileOutputFile);
        m_Invoker.Invoke(del, orgMsg);
        return;
      }

      IIngestProfile prof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (prof == null)
        return;
      prof.Output.Settings.Filename = orgMsg.Content as string;
      string next = prof.FilePathProvider.GetNextFilePath(DateTime.Now);
      Encoder_OnProfileEdited(prof.Encoder, prof);
    }

    private void setProfileStreamURL(MI2WatcherMessageItem orgMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(setProfileStreamURL);
        m_Invoker.Invoke(del, orgMsg);
        return;
      }

      IIngestProfile prof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (prof == null) return;
      setProfileStreamURL(prof, orgMsg.Content as string);
      Encoder_OnProfileEdited(prof.Encoder, prof);
    }

    /// <summary>
    /// Only profiles whose format name contains one of the four plugin names are changed; every
    /// other format is left untouched without any report. Errors from setting the parameter are
    /// logged and not rethrown.
    /// </summary>
    private void setProfileStreamURL(IIngestProfile profile, string url)
    {
      _MIFormat format = (_MIFormat)profile.Compression.Format;
      if (format.ToString().Contains("URIPluginWS") ||
          format.ToString().Contains("URIPluginXMP") ||
          format.ToString().Contains("URIPluginUDP") ||
          format.ToString().Contains("URIPluginHTTPTS"))
      {
        try
        {
          profile.SetStringCompressionParameter("7662", "8738", url); // set URL
        }
        catch (Exception ex)
        {
          m_Reports.Error(m_Language.GetStatement("INFO"), string.Format(m_Language.GetStatement("Yayın Adresi Set Edilemedi. [{0}]"), ex.Message));
        }
      }
    }
    /// <summary>
    /// Applies the tape name to every profile of the encoder, each passing through the format check
    /// below, and then reports a single encoder-level edit.
    /// </summary>
    private void setEncoderTapeName(MI2WatcherMessageItem orgMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(setEncoderTapeName);
        m_Invoker.Invoke(del, orgMsg);
        return;
      }

      var enc = findEncoder(orgMsg.EncoderID);
      if (enc == null) return;
      foreach (var item in enc.Profiles)
        setProfileTapeName(item, orgMsg.Content as string);

      Encoder_OnProfileEdited(enc, null);
    }
    private void setProfileTapeName(MI2WatcherMessageItem orgMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(setProfileTapeName);
        m_Invoker.Invoke(del, orgMsg);
        return;
      }
      var prof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (prof == null)
        return;
      setProfileTapeName(prof, orgMsg.Content as string);
      Encoder_OnProfileEdited(prof.Encoder, prof);
    }
    /// <summary>
    /// Only profiles whose format name contains MXFEncoderPlugin get the tape name; other formats
    /// ignore it.
    /// </summary>
    private void setProfileTapeName(IIngestProfile profile, string tapeName)
    {
      _MIFormat format = (_MIFormat)profile.Compression.Format;
      if (format.ToString().Contains("MXFEncoderPlugin"))
      {
        try
        {
          profile.SetStringCompressionParameter("7464", "7467", tapeName); // set tapename
        }
        catch (Exception ex)
        {
          m_Reports.Error(m_Language.GetStatement("INFO"), string.Format(m_Language.GetStatement("Yayın Adresi Set Edilemedi. [{0}]"), ex.Message));
        }
      }
    }
    /// <summary>
    /// Adds a profile from a preset file. It refuses while the encoder is running, and resolves a
    /// relative path against the presets folder; for example, "HD.iprp" becomes the full path of
    /// that file in ModuleSettings.PresetsFolder. Result is set to 1 only on success, and the other
    /// paths leave it at the class's default.
    /// </summary>
    private void addProfile(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(addProfile);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }
      CommandExecutionResult result = new CommandExecutionResult();

      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var enc = findEncoder(orgMsg.EncoderID);
      if (enc == null)
      {
        result.Message = "Hedef Encoder Bulunamadığı için Güncelleme Yapılamadı!!!";
        return;
      }

      if (enc.EncoderState == _MIEncoderState.ES_Running ||
        enc.EncoderState == _MIEncoderState.ES_Runned)
      {
        result.Message = "Encoder çalışır durumda iken Profil eklenemez!!!";
        return;
      }

      string fullFilePath = orgMsg.Content as string;
      if (Path.IsPathRooted(fullFilePath) == false)
        fullFilePath = Path.GetFullPath(Path.Combine(ModuleSettings.PresetsFolder, fullFilePath));

      if (enc.AddProfile(fullFilePath))
      {
        result.Result = 1;
        result.Message = "Yeni profile eklendi.";
        return;
      }
      result.Message = "Yeni Profil Eklenmesinde Hata Oluştu.";
    }
    /// <summary>
    /// Removes the profile through its own encoder, with the same running-state guard as
    /// addProfile. Result is set to 1 only when RemoveProfile succeeds.
    /// </summary>
    private void removeProfile(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(removeProfile);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      CommandExecutionResult result = new CommandExecutionResult();
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var profile = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (profile == null)
      {
        result.Message = "Profil Bulunamadığı için Metadata eklenemedi!!!";
        return;
      }

      var enc = profile.Encoder;
      if (enc.EncoderState == _MIEncoderState.ES_Running ||
        enc.EncoderState == _MIEncoderState.ES_Runned)
      {
        result.Message = "Encoder çalışır durumda iken Profil eklenemez!!!";
        return;
      }

      if (profile.Encoder.RemoveProfile(profile))
      {
        result.Result = 1;
        result.Message = "Profil silindi.";
        return;
      }
      else
      {
        result.Message = "Profil silinmesinde Hata Oluştu.";
        return;
      }
    }

    /// <summary>
    /// Points the encoder's network video source at a URL. It reads the clipinfo parameter, writes
    /// it back with the URL, then reads reconnectdisconnected and writes it back unchanged. Any
    /// non-zero code stops the sequence and is reported in the message. Here success is Result 0
    /// and every failure is -1, unlike the commands that use 1 for success.
    /// </summary>
    private void setUniversalStreamSource(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(setUniversalStreamSource);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = -1;

      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;
      string url = orgMsg.Content as string;
      if (string.IsNullOrWhiteSpace(url))
      {
        result.Result = -1;
        result.Message = "Streaming URL bulunamadığı için source set edilemedi.";
        return;
      }

      var enc = findEncoder(orgMsg.EncoderID);
      if (enc == null)
      {
        result.Message = "Hedef Encoder Bulunamadığı için Güncelleme Yapılamadı!!!";
        return;
      }

      var encSources = enc.Settings.Sources;
      // The source entry is only used to decide whether a network source exists; the parameter
      // calls address enc.VideoSourceID.
      var src = encSources.FirstOrDefault(x => x.VideoSource == 1);
      if (src != null)
      {
        var sourceType = (_MISourceType)src.SourceType;
        if (sourceType == _MISourceType.ST_Network)
        {
          _MIParameter param = new _MIParameter();
          int err = enc.EncoderPlugin.GetSourceParameter2((ushort)enc.VideoSourceID, "7710", "clipinfo", ref param);
          if (err == 0)
          {
            param.Value = url;
            param.FriendlyValue = url;
            int err2 = enc.EncoderPlugin.SetSourceParameter((ushort)enc.VideoSourceID, ref param);
            if (err2 == 0)
            {
              _MIParameter param2 = new _MIParameter();
              err = enc.EncoderPlugin.GetSourceParameter2((ushort)enc.VideoSourceID, "7710", "reconnectdisconnected", ref param2);
              if (err == 0)
              {

                err2 = enc.EncoderPlugin.SetSourceParameter((ushort)enc.VideoSourceID, ref param2);
                if (err2 == 0)
                {
                  result.Result = 0;
                  result.Message = "Encoder Üzerindeki Video Kaynağı için Universal Stream Source aşağıdaki adres ile belirlendi. İsminde $$ olan bir source'un bulunan kanallar için bağlantı yapılmayacaktır. \n" + url;
                  return;
                }
                else
                {
                  result.Message = "Encoder Üzerindeki Video Kaynağı için Universal Stream Source Reconnect Disconnected işlemince Hata Oluştu. Hata Kodu :" + err2.ToString();
                  return;
                }
              }
              else
              {
                result.Message = "Encoder Üzerindeki Video Kaynağı için Universal Stream Source Reconnect Disconnected bilgisi alınamadı. Hata Kodu :" + err.ToString();
                return;
              }
            }
            else
            {
              result.Message = "Encoder Üzerindeki Video Kaynağı için Universal Stream Source Parametresi set edilemediği için işlem gerçekleştirilemedi. Hata Kodu :" + err2.ToString();
              return;
            }
          }
          else
          {
            result.Message = "Encoder Üzerindeki Video Kaynağı için Universal Stream Source Parametreleri okunamadığı için işlem gerçekleştirilemedi. Hata Kodu :" + err.ToString();
            return;
          }
        }
        else
        {
          result.Message = "Encoder Üzerindeki Video Kaynağı Universal Source değil. Ayarlama yapılmadı. Encoder yeniden başlatılmalıdır.";
          return;
        }
      }
      else
      {
        result.Message = "Universal Stream Source bulunamadığı için işlem gerçekleştirilmedi. Encoder yeniden başlatılmalıdır.";
        return;
      }
    }
    /// <summary>
    /// Reads the reconnectdisconnected parameter of the encoder's video source and writes it back.
    /// As in setUniversalStreamSource, success is Result 0 and failure is -1.
    /// </summary>
    private void disconnectUniversalStreamSource(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(disconnectUniversalStreamSource);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = -1;
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var enc = findEncoder(orgMsg.EncoderID);
      if (enc == null)
      {
        result.Message = "Hedef Encoder Bulunamadığı için Güncelleme Yapılamadı!!!";
        return;
      }

      var encSources = enc.Settings.Sources;
      var src = encSources.FirstOrDefault(x => x.VideoSource == 1);
      if (src != null)
      {
        _MIParameter param = new _MIParameter();
        int err = enc.EncoderPlugin.GetSourceParameter2((ushort)enc.VideoSourceID, "7710", "reconnectdisconnected", ref param);
        if (err == 0)
        {
          int err2 = enc.EncoderPlugin.SetSourceParameter((ushort)enc.VideoSourceID, ref param);
          if (err2 == 0)
          {
            result.Result = 0;
            result.Message = "Encoder Üzerindeki Video Kaynağı için Universal Stream Source Reconnect Disconnected parametresi enable edilmiştir.";
            return;
          }
          else
          {
            result.Message = "Encoder Üzerindeki Video Kaynağı için Universal Stream Source Reconnect Disconnected işlemince Hata Oluştu. Hata Kodu :" + err2.ToString();
            return;
          }
        }
        else
        {
          result.Message = "Encoder Üzerindeki Video Kaynağı için Universal Stream Source Reconnect Disconnected bilgisi alınamadı. Hata Kodu :" + err.ToString();
          return;
        }
      }
      else
      {
        result.Message = "Universal Stream Source bulunamadığı için işlem gerçekleştirilmedi. Encoder yeniden başlatılmalıdır.";
        return;
      }
    }

    /// <summary>
    /// Sets streaming on one encoder, or on all encoders when EncoderID is empty. Streaming changes
    /// only for Compressed settings with a compressed configuration, or WebRTC settings with a
    /// signalling server and room. For one encoder the message shows its actual streaming state
    /// afterwards; for all, it repeats the requested value.
    /// </summary>
    private void setStreamEnabled(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(setStreamEnabled);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = -1;

      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var val = Convert.ToBoolean(orgMsg.Content);
      if (!string.IsNullOrEmpty(orgMsg.EncoderID))
      {
        var enc = findEncoder(orgMsg.EncoderID);
        if (enc == null)
        {
          result.Message = "Hedef Encoder Bulunamadığı için Güncelleme Yapılamadı!!!";
        }
        else
        {
          if (enc.StreamSettings != null)
          {
            if (enc.StreamSettings.StreamingType == EncoderStreamingType.Compressed &&
                isCompressedSettingsValid(enc.StreamSettings))
            {
              enc.Streaming = val;
            }
            else if (enc.StreamSettings.StreamingType == EncoderStreamingType.WebRTC &&
                isWebRTCSettingsValid(enc.StreamSettings.WebRTC))
            {
              enc.Streaming = val;
            }
          }
          result.Message = "Stream Durumu : " + (enc.Streaming ? "Açık" : "Kapalı");
        }
      }
      else
      {
        var encoders = m_IngestManager.Encoders;
        foreach (var enc in encoders)
        {
          if (enc.StreamSettings != null)
          {
            if (enc.StreamSettings.StreamingType == EncoderStreamingType.Compressed &&
                isCompressedSettingsValid(enc.StreamSettings))
            {
              enc.Streaming = val;
            }
            else if (enc.StreamSettings.StreamingType == EncoderStreamingType.WebRTC &&
                isWebRTCSettingsValid(enc.StreamSettings.WebRTC))
            {
              enc.Streaming = val;
            }
          }
        }

        result.Message = "Stream Durumu : " + (val ? "Açık" : "Kapalı") + " (Tüm encoderlar için)";
      }
    }
    /// <summary>
    /// WebRTC settings count as valid only when they exist and name both a signalling server and a
    /// room.
    /// </summary>
    private bool isWebRTCSettingsValid(WebRTCSettings sett)
    {
      if (sett == null)
        return false;
      if (string.IsNullOrEmpty(sett.SignallingServer))
        return false;
      if (string.IsNullOrEmpty(sett.Room))
        return false;

      return true;
    }
    private bool isCompressedSettingsValid(MI2EncoderStreamSettings sett)
    {
      if (sett == null)
        return false;
      return sett.Compressed != null;
    }

    /// <summary>
    /// Loads a project. The path comes either as plain string content, or in a parameter list that
    /// can also ask to save the current project first. The file must exist; the current project is
    /// closed with false before the new one opens. Result is 1 only when OpenProject succeeds, and
    /// an exception is reported in the message.
    /// </summary>
    private void loadProject(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(loadProject);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      string projectName = null;
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 0;
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;
      if (orgMsg.ContentType == MI2WatcherMessageItem.STRINGDATA)
      {
        projectName = orgMsg.Content as string;
      }
      else if (orgMsg.ContentType == MI2WatcherMessageItem.COMMANDPARAMETERS)
      {
        var cpl = (CommandParameterList)orgMsg.Content;
        if (cpl.ContainsParameter("SaveProject") && cpl.GetBool("SaveProject"))
        {
          m_IngestManager.SaveProject(true);
        }
        projectName = cpl.GetString("ProjectName");
      }

      resultMsg.EventType = "StartAllChannelsSyncResult";
      if (string.IsNullOrEmpty(projectName) || File.Exists(projectName) == false)
      {
        result.Message = m_Language.GetStatement("Project event message hatalı. Project file bulunamadı.");
        return;
      }

      try
      {
        m_IngestManager.CloseProject(false);
        if (m_IngestManager.OpenProject(projectName))
        {
          result.Result = 1;
          result.Message = string.Format(m_Language.GetStatement("[{0}] projesi yüklendi."), projectName);
          return;
        }
        result.Message = m_Language.GetStatement("Project file açılırken encoderlar yaratılmış olmalıydı.");
      }
      catch (Exception ex)
      {
        result.Message = string.Format(m_Language.GetStatement("Proje açılırken hata oluştu. [{0}]"), ex.Message);
      }
    }
    /// <summary>
    /// Describes the running process: executable file name, product name, product version and
    /// process ID.
    /// </summary>
    private void prepareAppInfo(MI2WatcherMessageItem msg)
    {
      ControlledAppInfo info = new ControlledAppInfo();
      info.ExecutableName = Path.GetFileName(System.Windows.Forms.Application.ExecutablePath);
      info.Name = System.Windows.Forms.Application.ProductName;
      info.Version = System.Windows.Forms.Application.ProductVersion;
      info.PID = System.Diagnostics.Process.GetCurrentProcess().Id;
      msg.ContentType = MI2WatcherMessageItem.APPLICATIONINFO;
      msg.Content = info;
      return;
    }
    /// <summary>
    /// Sends compression statistics: one entry per encoder, plus one per profile when
    /// includeProfiles is true. Each profile entry reuses its encoder's time-code list. With no
    /// encoders the method returns before setting content, and doRequest still sends the reply.
    /// </summary>
    private void sendStatistics(MI2WatcherMessageItem msg, bool includeProfiles)
    {
      List<CompressionStatisticsInfo> stats = null;
      if (m_IngestManager.EncoderCount > 0)
      {
        var encoders = m_IngestManager.Encoders;
        stats = new List<CompressionStatisticsInfo>(encoders.Length);
        for (int i = 0; i < encoders.Length; i++)
        {
          var encoder = encoders[i];
          var tcInfo = getEncoderTCSourceList(encoder);
          var stat = encoder.Compression.Statistics;
          CompressionStatisticsInfo encStat = new CompressionStatisticsInfo(encoder.ID.ToString(), null,
            stat.Buffer, stat.Dropped, stat.Duration, (int[])stat.PPM, tcInfo);
          stats.Add(encStat);
          if (includeProfiles && encoder.ProfileCount > 0)
          {
            foreach (var profile in encoder.Profiles)
            {
              stat = profile.EncoderPluginCompression.Statistics;
              var profStat = new CompressionStatisticsInfo(encoder.ID.ToString(), profile.ID,
                stat.Buffer, stat.Dropped, stat.Duration, (int[])stat.PPM, tcInfo);
              stats.Add(profStat);
            }
          }
        }
      }
      else
        return;

      msg.ContentType = MI2WatcherMessageItem.STATISTICS;
      msg.Content = stats;
    }

    /// <summary>
    /// Both preview commands reach this method, and the command type decides whether preview is
    /// switched on or off.
    /// </summary>
    private void enableOrDisableEncoderPreview(MI2WatcherMessageItem msg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem>(enableOrDisableEncoderPreview);
        m_Invoker.Invoke(del, msg);
        return;
      }
      var enc = findEncoder(msg.EncoderID);
      if (enc == null) return;

      if (msg.CommandType == MI2WatcherMessageItem.COMMAND_PREVIEW_ENABLE)
      {
        enc.Preview = true;
      }
      else if (msg.CommandType == MI2WatcherMessageItem.COMMAND_PREVIEW_DISABLE)
      {
        enc.Preview = false;
      }
    }

    /// <summary>
    /// Tüm Encoderların Desteklediği Time Source Listesi
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="resultMsg"></param>
    private void sendEncoderTCSourceList(MI2WatcherMessageItem msg, MI2WatcherMessageItem resultMsg)
    {
      EncoderTCList tcList = new EncoderTCList();

      if (m_IngestManager.EncoderCount > 0)
      {
        var encoders = m_IngestManager.Encoders;
        for (int i = 0; i < encoders.Length; i++)
        {
          var encoder = encoders[i];
          var sources = encoder.EncoderPlugin as IMIEncoderTimedOperations;
          if (sources == null) continue;

          _MIEncoderTimeSourcesFlags flags = (_MIEncoderTimeSourcesFlags)sources.AvailableTimeSources;

          EncoderTCInfo encInfo = new EncoderTCInfo();
          encInfo.ID = encoder.ID.ToString();
          encInfo.State = EncoderItemInfo.ConvertEncoderState(encoder.EncoderState);
          encInfo.TcList = new List<EncoderTCInfoItem>(3);


          // The flags are tested bit by bit. For example, an encoder reporting Embedded and
          // SystemClock gets two entries, and External is skipped.
          if ((flags & _MIEncoderTimeSourcesFlags.TC_Embedded) == _MIEncoderTimeSourcesFlags.TC_Embedded)
          {
            EncoderTCInfoItem infoItem = new EncoderTCInfoItem();
            infoItem.TCType = TimeSourcesType.Embedded;
            infoItem.ReadTime = DateTime.Now.Ticks;
            infoItem.LastValue = sources.GetLastSampleTime(_MIEncoderTimeSourcesFlags.TC_Embedded).TotalMiliseconds(encoder.SourceFrameRate);
            encInfo.TcList.Add(infoItem);
          }

          if ((flags & _MIEncoderTimeSourcesFlags.TC_External) == _MIEncoderTimeSourcesFlags.TC_External)
          {
            EncoderTCInfoItem infoItem = new EncoderTCInfoItem();
            infoItem.TCType = TimeSourcesType.External;
            infoItem.ReadTime = DateTime.Now.Ticks;
            infoItem.LastValue = sources.GetLastSampleTime(_MIEncoderTimeSourcesFlags.TC_External).TotalMiliseconds(encoder.SourceFrameRate);
            encInfo.TcList.Add(infoItem);
          }

          if ((flags & _MIEncoderTimeSourcesFlags.TC_SystemClock) == _MIEncoderTimeSourcesFlags.TC_SystemClock)
          {
            EncoderTCInfoItem infoItem = new EncoderTCInfoItem();
            infoItem.TCType = TimeSourcesType.SystemClock;
            infoItem.ReadTime = DateTime.Now.Ticks;
            infoItem.LastValue = sources.GetLastSampleTime(_MIEncoderTimeSourcesFlags.TC_SystemClock).TotalMiliseconds(encoder.SourceFrameRate);
            encInfo.TcList.Add(infoItem);
          }

          tcList.Add(encInfo);
        }
      }

      resultMsg.ContentType = MI2WatcherMessageItem.TC_LIST;
      resultMsg.Content = tcList;
    }

    /// <summary>
    /// Per-encoder version of the list above, used by sendStatistics. It returns null when the
    /// plugin lacks timed operations.
    /// </summary>
    private List<EncoderTCInfoItem> getEncoderTCSourceList(IIngestEncoder enc)
    {
      var sources = enc.EncoderPlugin as IMIEncoderTimedOperations;
      if (sources == null) return null;

      _MIEncoderTimeSourcesFlags flags = (_MIEncoderTimeSourcesFlags)sources.AvailableTimeSources;

      List<EncoderTCInfoItem> list = new List<EncoderTCInfoItem>(3);
      if ((flags & _MIEncoderTimeSourcesFlags.TC_Embedded) == _MIEncoderTimeSourcesFlags.TC_Embedded)
      {
        EncoderTCInfoItem infoItem = new EncoderTCInfoItem();
        infoItem.TCType = TimeSourcesType.Embedded;
        infoItem.ReadTime = DateTime.Now.Ticks;
        infoItem.LastValue = sources.GetLastSampleTime(_MIEncoderTimeSourcesFlags.TC_Embedded).TotalMiliseconds(enc.SourceFrameRate);
        list.Add(infoItem);
      }

      if ((flags & _MIEncoderTimeSourcesFlags.TC_External) == _MIEncoderTimeSourcesFlags.TC_External)
      {
        EncoderTCInfoItem infoItem = new EncoderTCInfoItem();
        infoItem.TCType = TimeSourcesType.External;
        infoItem.ReadTime = DateTime.Now.Ticks;
        infoItem.LastValue = sources.GetLastSampleTime(_MIEncoderTimeSourcesFlags.TC_External).TotalMiliseconds(enc.SourceFrameRate);
        list.Add(infoItem);
      }

      if ((flags & _MIEncoderTimeSourcesFlags.TC_SystemClock) == _MIEncoderTimeSourcesFlags.TC_SystemClock)
      {
        EncoderTCInfoItem infoItem = new EncoderTCInfoItem();
        infoItem.TCType = TimeSourcesType.SystemClock;
        infoItem.ReadTime = DateTime.Now.Ticks;
        infoItem.LastValue = sources.GetLastSampleTime(_MIEncoderTimeSourcesFlags.TC_SystemClock).TotalMiliseconds(enc.SourceFrameRate);
        list.Add(infoItem);
      }
      return list;
    }

    /// <summary>
    /// Linear search by ID.ToString() compared to the given string. No match, including a null ID,
    /// gives null.
    /// </summary>
    private IIngestEncoder findEncoder(string id)
    {
      foreach (var enc in m_IngestManager.Encoders)
      {
        if (enc.ID.ToString() == id) return enc;
      }
      return null;
    }
    /// <summary>
    /// Looks up the encoder first, then matches profile IDs by string equality. A missing encoder
    /// or profile gives null.
    /// </summary>
    private IIngestProfile findProfile(string encID, string profID)
    {
      IIngestEncoder enc = findEncoder(encID);
      if (enc == null) return null;
      foreach (var prof in enc.Profiles)
      {
        if (prof.ID == profID) return prof;
      }
      return null;

    }
    private int findProfileIndex(string encID, string profID)
    {
      IIngestEncoder enc = findEncoder(encID);
      if (enc == null) return -1;
      for (int i = 0; i < enc.Profiles.Length; i++)
      {
        var prof = enc.Profiles[i];
        if (prof.ID == profID) return i;
      }
      return -1;
    }
    /// <summary>
    /// Describes a switcher preset's inputs. The reply always carries the requested names, and gets
    /// a range description and Direction only when both the plugin and the preset are found.
    /// Content must be a CommandParameterList; otherwise the null dereference is logged and no
    /// reply is sent.
    /// </summary>
    private void getSwitcherInputs(MI2WatcherMessageItem msg, MI2WatcherMessageItem resultMsg)
    {
      var requested = msg.Content as CommandParameterList;
      var name = requested.GetString(SwitcherPresetInfo.SWITCHERNAME);
      var preset = requested.GetString(SwitcherPresetInfo.PRESENTNAME);

      SwitcherPresetInfo presetInfo = new SwitcherPresetInfo
      {
        SwitcherName = name,
        PresetName = preset
      };
      resultMsg.ContentType = MI2WatcherMessageItem.SWITCHERPRESENT;
      resultMsg.Content = presetInfo;

      var spInfo = getSwitcherPlugin(name);
      if (spInfo == null) return;

      var switcher = createSwitcherPlugin(spInfo);
      var devPreset = getSwitcherPreset(switcher, preset);
      if (devPreset == null) return;

      // The range option becomes a word: Count with a source count, Range with a start and end, or
      // Selection with numbered, named points.
      if (devPreset.MatrixSettings.SourceRangeOption == MatrixRangeOption.FixedNumber)
      {
        presetInfo.RangeOption = "Count";
        presetInfo.Count = devPreset.MatrixSettings.SourceCount;
      }
      else if (devPreset.MatrixSettings.SourceRangeOption == MatrixRangeOption.Range)
      {
        presetInfo.RangeOption = "Range";
        presetInfo.RangeStart = devPreset.MatrixSettings.SourceStart;
        presetInfo.RangeEnd = devPreset.MatrixSettings.SourceEnd;
      }
      else if (devPreset.MatrixSettings.SourceRangeOption == MatrixRangeOption.SelectedPoints)
      {
        presetInfo.RangeOption = "Selection";
        presetInfo.Selection = devPreset.MatrixSettings.SourcePoints.ConvertAll(x => new MatrixIOPointInfo { Number = x.Number, Name = x.Name });
      }
      presetInfo.Direction = "Input";
    }

    /// <summary>
    /// Output counterpart of getSwitcherInputs, reading the destination settings instead of the
    /// source settings.
    /// </summary>
    private void getSwitcherOutputs(MI2WatcherMessageItem msg, MI2WatcherMessageItem resultMsg)
    {
      var requested = msg.Content as CommandParameterList;
      var name = requested.GetString(SwitcherPresetInfo.SWITCHERNAME);
      var preset = requested.GetString(SwitcherPresetInfo.PRESENTNAME);

      SwitcherPresetInfo presetInfo = new SwitcherPresetInfo
      {
        SwitcherName = name,
        PresetName = preset
      };
      resultMsg.ContentType = MI2WatcherMessageItem.SWITCHERPRESENT;
      resultMsg.Content = presetInfo;

      var spInfo = getSwitcherPlugin(name);
      if (spInfo == null) return;

      var switcher = createSwitcherPlugin(spInfo);
      var devPreset = getSwitcherPreset(switcher, preset);
      if (devPreset == null) return;

      if (devPreset.MatrixSettings.DestinationRangeOption == MatrixRangeOption.FixedNumber)
      {
        presetInfo.RangeOption = "Count";
        presetInfo.Count = devPreset.MatrixSettings.DestCount;
      }
      else if (devPreset.MatrixSettings.DestinationRangeOption == MatrixRangeOption.Range)
      {
        presetInfo.RangeOption = "Range";
        presetInfo.RangeStart = devPreset.MatrixSettings.DestStart;
        presetInfo.RangeEnd = devPreset.MatrixSettings.DestEnd;
      }
      else if (devPreset.MatrixSettings.DestinationRangeOption == MatrixRangeOption.SelectedPoints)
      {
        presetInfo.RangeOption = "Selection";
        presetInfo.Selection = devPreset.MatrixSettings.DestinationPoints.ConvertAll(x => new MatrixIOPointInfo { Number = x.Number, Name = x.Name });
      }
      presetInfo.Direction = "Output";
    }

    /// <summary>
    /// Sends one source-to-destination command to the switcher, using the preset's connection
    /// settings and a clone of its device settings when present. Only
    /// PluginOperationResult.Succeeded sets Result to 1; every other outcome gets its own message.
    /// </summary>
    private void switcherTake(MI2WatcherMessageItem msg, MI2WatcherMessageItem resultMsg)
    {
      var result = new CommandExecutionResult();
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var cpl = msg.Content as CommandParameterList;
      string name = cpl.GetString(SwitcherPresetInfo.SWITCHERNAME);
      string presetName = cpl.GetString(SwitcherPresetInfo.PRESENTNAME);
      int src = cpl.GetInt(SwitcherPresetInfo.SOURCE);
      int dest = cpl.GetInt(SwitcherPresetInfo.DESTINATION);

      PluginInfo spInfo = getSwitcherPlugin(name);
      if (spInfo == null) return;
      var switcher = createSwitcherPlugin(spInfo);
      var devPreset = getSwitcherPreset(switcher, presetName);
      if (devPreset == null) return;

      SwitcherOperation sOp = new SwitcherOperation();
      sOp.ConnectionSettings = devPreset.ConnectionSettings;
      sOp.PresetName = presetName;
      sOp.Commands = new List<SwitcherCommand>();
      SwitcherCommand cmd = new SwitcherCommand
      {
        Source = src,
        Destination = dest,
      };
      if (devPreset.DeviceSettings != null)
        cmd.Parameters = devPreset.DeviceSettings.Clone();
      sOp.Commands.Add(cmd);
      var execResult = switcher.RunOperation(sOp);

      if (execResult == PluginOperationResult.Succeeded)
      {
        result.Result = 1;
        result.Message = "İşlem komutu başarılı bir şekilde gönderildi.";
      }
      else if (execResult == PluginOperationResult.InvalidCommand)
      {
        result.Message = "Seçilen preset grubu desteklenmektedir. Son komutunu tekrarlayınız.";
      }
      else if (execResult == PluginOperationResult.Failed)
      {
        result.Message = "Switcher destination adresine bağlanırken hata oluştu.";
      }
      else if (execResult == PluginOperationResult.Failed)
      {
        result.Message = "İsteği yerine getirirken Switcher Cihazı bir hataya düştü.";
      }
      else
      {
        result.Message = "Switcher yönetim paneli beklenmedik bir exceptin oluştu.";
      }

    }
    /// <summary>
    /// Finds the first plugin whose name starts with the given text, first with case-sensitive
    /// matching, then with lower-case matching. For example, "matrix" matches "Matrix Router" on
    /// the second pass. A null name throws in StartsWith.
    /// </summary>
    private static PluginInfo getSwitcherPlugin(string name)
    {
      var iPlug = ServiceLocator.GetService<IPluginHost>();
      var lsst = iPlug.GetSupportingPlugins(typeof(ISwitcherPlugin));

      var spInfo = lsst.FirstOrDefault(x => x.Name.StartsWith(name));
      if (spInfo != null) return spInfo;
      name = name.ToLowerInvariant();
      return lsst.FirstOrDefault(x => x.Name.ToLowerInvariant().StartsWith(name));
    }
    private static ISwitcherPlugin createSwitcherPlugin(PluginInfo pluginInfo)
    {
      var iPlug = ServiceLocator.GetService<IPluginHost>();
      return (ISwitcherPlugin)iPlug.GetPluginInstance(pluginInfo);
    }
    /// <summary>
    /// Exact name match first, then a lower-case comparison. GetPresets is called again for the
    /// second pass.
    /// </summary>
    private static DevicePreset getSwitcherPreset(ISwitcherPlugin plugin, string presetName)
    {
      var devPreset = plugin.GetPresets().FirstOrDefault(x => x.Name == presetName);
      if (devPreset != null) return devPreset;
      presetName = presetName.ToLowerInvariant();
      return plugin.GetPresets().FirstOrDefault(x => x.Name.ToLowerInvariant() == presetName);
    }
    /// <summary>
    /// Copies license values from the manager's info collection. Each value is cast to its expected
    /// type, so a value of another type throws; requestDispatcher logs that and no reply is sent.
    /// ExpireDate is formatted as two-digit day, two-digit month and four-digit year, separated by
    /// dots.
    /// </summary>
    private void getLicenseInfo(MI2WatcherMessageItem msg, MI2WatcherMessageItem resultMsg)
    {
      var lic = new LicenseInfo();
      resultMsg.ContentType = MI2WatcherMessageItem.LICENSEINFO;
      resultMsg.Content = lic;
      var info = m_IngestManager.GetInfo();
      {
        lic.MaxEncoders = (int)info["MaxEncoders"];
        lic.MaxProfiles = (int)info["MaxProfiles"];
        lic.ProfileLicense = info["ProfileLicense"].ToString();
        lic.SourceLicenseType = info["SourceLicenseType"].ToString();
        lic.HasJ2KLicense = (bool)info["HasJ2KLicense"];
        lic.HasPPPLicense = (bool)info["HasPPPLicense"];
        lic.ExpireDate = ((DateTime)info["ExpireDate"]).ToString("dd.MM.yyyy");
        lic.LicenseID = info["LicenseID"].ToString();
      }
      return;
    }

    /// <summary>
    /// Replies with the custom fields of the current project's field manager, taken from the
    /// manager resolved through the service locator.
    /// </summary>
    private void getFields(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      var ingestManager = ServiceLocator.GetService<IIngestManager>();
      var manager = ingestManager.ProjectSettings.FieldManager;
      resultMsg.ContentType = MI2WatcherMessageItem.METADATAFIELDINFOLIST;
      resultMsg.Content = manager.CustomFields;
    }
    /// <summary>
    /// A missing profile produces a failed command result instead of metadata. A profile without
    /// metadata gets an empty container in the reply, and that container is not stored on the
    /// profile.
    /// </summary>
    private void getAllMetadata(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      var iprof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (iprof == null)
      {
        CommandExecutionResult result = new CommandExecutionResult();
        result.Result = 0;
        result.Message = "Profil Bulunamadığı için Metadata eklenemedi!!!";
        resultMsg.EventType = "StartAllChannelsSyncResult";
        resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
        resultMsg.Content = result;
        return;
      }

      var metadata = iprof.Metadata;
      if (metadata == null)
        metadata = new MLMetadata();

      resultMsg.ContentType = MI2WatcherMessageItem.METADATALIST;
      resultMsg.Content = metadata;
    }
    /// <summary>
    /// Adds a metadata item after linking it to the project field named by its FieldGUID. An
    /// unknown field sets Result to 0 and adds nothing, although an empty container may already
    /// have been created on the profile. A wrong Content type fails with the exception message.
    /// </summary>
    private void addMetadata(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(addMetadata);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;

      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var iprof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (iprof == null)
      {
        result.Result = 0;
        result.Message = "Profil Bulunamadığı için Metadata eklenemedi!!!";
        return;
      }

      try
      {
        if (iprof.Metadata == null)
          iprof.Metadata = new MLMetadata();

        var ingestManager = ServiceLocator.GetService<IIngestManager>();
        var manager = ingestManager.ProjectSettings.FieldManager;

        var newMetadataItem = orgMsg.Content as MLMetadataItem;
        var field = manager.GetField(newMetadataItem.FieldGUID);

        if (field == null)
        {
          result.Result = 0;
          result.Message = "Kullanıcı tanımlı alanlar arasında bulunamadı!!!";
          return;
        }

        newMetadataItem.Field = field;
        iprof.Metadata.Add(newMetadataItem);
        result.Message = "Profil için metadata ekleme işlemi gerçekleştirildi.";
      }
      catch (Exception ex)
      {
        result.Result = 0;
        result.Message = ex.Message;
      }
    }
    /// <summary>
    /// Same checks as addMetadata, but uses AddOrUpdate, so an existing item is replaced and a new
    /// one is added.
    /// </summary>
    private void updateMetadata(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(updateMetadata);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;

      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var iprof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (iprof == null)
      {
        result.Result = 0;
        result.Message = "Profil Bulunamadığı için Metadata eklenemedi!!!";
        return;
      }

      try
      {
        if (iprof.Metadata == null)
          iprof.Metadata = new MLMetadata();

        var ingestManager = ServiceLocator.GetService<IIngestManager>();
        var manager = ingestManager.ProjectSettings.FieldManager;

        var newMetadataItem = orgMsg.Content as MLMetadataItem;
        var field = manager.GetField(newMetadataItem.FieldGUID);
        newMetadataItem.Field = field;

        if (field == null)
        {
          result.Result = 0;
          result.Message = "Kullanıcı tanımlı alanlar arasında bulunamadı!!!";
          return;
        }

        iprof.Metadata.AddOrUpdate(newMetadataItem);
        result.Message = "Profil için metadata güncelleme işlemi gerçekleştirildi.";
      }
      catch (Exception ex)
      {
        result.Result = 0;
        result.Message = ex.Message;
      }
    }
    /// <summary>
    /// Removes the item whose GUID comes in the guid parameter. An unknown GUID, or a profile
    /// without metadata, leaves Result at 1.
    /// </summary>
    private void removeMetadata(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(removeMetadata);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }

      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;
      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var iprof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (iprof == null)
      {
        result.Result = 0;
        result.Message = "Profil Bulunamadığı için Metadata eklenemedi!!!";
        return;
      }

      // Content must be a CommandParameterList. This read is outside the try, so a wrong type
      // throws back through Invoke, is logged, and no reply is sent.
      var cpl = orgMsg.Content as CommandParameterList;
      var guid = cpl.GetString("guid");
      if (string.IsNullOrEmpty(guid))
      {
        result.Result = 0;
        result.Message = "Metadata GUID bilgisi palanlanmadığı için silme işlemi gerçekleştirilmedi!!!";
        return;
      }
      if (iprof.Metadata != null)
      {
        try
        {
          var item = iprof.Metadata.GetItem(guid);
          if (item != null)
          {
            iprof.Metadata.Remove(item);
          }
        }
        catch (Exception ex)
        {
          result.Result = 0;
          result.Message = ex.Message;
        }
      }
    }
    /// <summary>
    /// Adds a marker from the Type and Value parameters, using the project's custom fields. A false
    /// return sets Result to 0 without a message, and an exception puts its text in the message.
    /// </summary>
    private void addMarker(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(addMarker);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;

      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var iprof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (iprof == null)
      {
        result.Result = 0;
        result.Message = "Profil Bulunamadığı için Metadata eklenemedi!!!";
        return;
      }
      var cpl = orgMsg.Content as CommandParameterList;
      var timecode = cpl.GetString("TC");
      var value = cpl.GetString("Value");
      var type = cpl.GetString("Type");
      var ingestManager = ServiceLocator.GetService<IIngestManager>();
      var manager = ingestManager.ProjectSettings.FieldManager;

      if (iprof.Metadata == null)
        iprof.Metadata = new MLMetadata();

      try
      {
        if (iprof.Metadata.AddMarker(type, value, "", manager.CustomFields) == false)
        {
          result.Result = 0;
        }
      }
      catch (Exception ex)
      {
        result.Result = 0;
        result.Message = ex.Message;
      }
    }
    /// <summary>
    /// Clears all markers of the profile. A profile without metadata counts as success.
    /// </summary>
    private void clearMarkers(MI2WatcherMessageItem orgMsg, MI2WatcherMessageItem resultMsg)
    {
      if (m_Invoker.InvokeRequired)
      {
        var del = new Action<MI2WatcherMessageItem, MI2WatcherMessageItem>(clearMarkers);
        m_Invoker.Invoke(del, orgMsg, resultMsg);
        return;
      }
      CommandExecutionResult result = new CommandExecutionResult();
      result.Result = 1;

      resultMsg.EventType = "StartAllChannelsSyncResult";
      resultMsg.ContentType = MI2WatcherMessageItem.COMMANDRESULT;
      resultMsg.Content = result;

      var iprof = findProfile(orgMsg.EncoderID, orgMsg.ProfileID);
      if (iprof == null)
      {
        result.Result = 0;
        result.Message = "Profil Bulunamadığı için Metadata eklenemedi!!!";
        return;
      }

      if (iprof.Metadata != null)
      {
        try
        {
          if (iprof.Metadata.ClearMarkers() == false)
          {
            result.Result = 0;
          }
        }
        catch (Exception ex)
        {
          result.Result = 0;
          result.Message = ex.Message;
        }
      }
    }
    #region HUB Events
    /// <summary>
    /// The flag is set before the threads start, so their first pass already sees a connected
    /// client. A reconnection finds the threads still alive and starts nothing new.
    /// </summary>
    private void m_Pipe_ConnectionMade(object sender, EventArgs e)
    {
      m_IsConnected = true;
      runEventDispatcher();
      runRequestDispatcher();
    }
    /// <summary>
    /// Pending events and requests are dropped on disconnect, while the dispatcher threads keep
    /// polling until the next connection or Stop.
    /// </summary>
    private void m_Pipe_ConnectionClosed(object sender, EventArgs e)
    {
      m_IsConnected = false;
      m_EventQueue.Clear();
      m_RequestQueue.Clear();
    }
    /// <summary>
    /// Empty messages are ignored, and every other message becomes one entry in the request queue,
    /// to be decoded later by requestDispatcher.
    /// </summary>
    private void m_Pipe_DataReceived(ObmenoNamedPipe sender, ObmenoNamedPipe.DataEventArgs e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      if (string.IsNullOrEmpty(e.Message))
      {
        return;
      }
      m_RequestQueue.Enqueue(e.Message);
    }
    /// <summary>
    /// Each hub and engine handler below checks the same flags as AddEvent and turns its event into
    /// a named item. Here the record's file name travels as string data.
    /// </summary>
    private void Db_MainFileRecordAdded(MainFileRecordAdded ev)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("MainFileRecordAdded", null, null, ev.RecordItem.FileName));
    }
    private void EncoderProfile_FileCreated(ProfileFileCreatedEvent ev)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ProfileFileCreated", ev.Profile.Encoder, ev.Profile, ev.FilePath));
    }
    private void EncoderProfile_FileEnded(PreProfileFileEndedEvent ev)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ProfileFileEnded", ev.Profile.Encoder, ev.Profile, ev.OutputInfo.MainFile));
    }
    /// <summary>
    /// Running is queued as ProfileStoppedListeningEvent, Stopped as ProfileStartedListeningEvent
    /// and Paused as ProfileIDChangedEvent. All three send profile info, and the state in Data is
    /// not forwarded. Any other state leaves eventName null, so the dispatcher's switch takes its
    /// default case and drops the item.
    /// </summary>
    private void Profile_StateChangedEvent(ProfileStateChangedEvent ev)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;

      string eventName = null;
      if (ev.State == MtsEncoderState.Running)
      {
        eventName = "ProfileStoppedListeningEvent";
      }
      else if (ev.State == MtsEncoderState.Stopped)
      {
        eventName = "ProfileStartedListeningEvent";
      }
      else if (ev.State == MtsEncoderState.Paused)
      {
        eventName = "ProfileIDChangedEvent";
      }

      AddEvent(new MI2WatcherEventItem(eventName, ev.Profile.Encoder, ev.Profile, ev.State));
    }

    /// <summary>
    /// State changes are queued as ChannelStreamingChanged, so the client receives fresh encoder
    /// info; the new state value is not sent on its own.
    /// </summary>
    private void Encoder_OnEncoderState(IIngestEncoder _sender, _MIEncoderState _encoderState)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ChannelStreamingChanged", _sender, null, null));
    }
    private void Encoder_OnNameChanged(object sender, EncoderEventArgs e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ChannelIDChangedEvent", e.Encoder, null, null));
    }
    private void Encoder_OnRecordingModeChanged(IIngestEncoder _sender, MI2EncoderRecordingMode _newMode)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ChannelRecordingModeChangedEvent", _sender, null, null));
    }
    private void Encoder_OnStreamingChanged(object sender, EncoderEventArgs e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ChannelStreamingChanged", e.Encoder, null, null));
    }
    private void Encoder_OnProfileEdited(IIngestEncoder _sender, IIngestProfile _profile)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ProfileListChangedEvent", _sender, _profile, null));
    }
    private void Encoder_OnProfileRemoved(IIngestEncoder _sender, IIngestProfile _profile)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ProfileListRemovedEvent", _sender, _profile, null));
    }
    private void Encoder_OnProfileAdded(IIngestEncoder _sender, IIngestProfile _profile)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ProfileListAddedEvent", _sender, _profile, null));
    }
    private void Encoder_OnVideoSignalStatusChanged(object sender, EncoderSignalEventArgs e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("RecorderSignalsChangedEvent", e.Encoder, null, e));
    }
    /// <summary>
    /// A removed encoder is reported as ChannelStoppedListeningEvent, which also makes
    /// eventDispatcher drop that encoder's cached frame.
    /// </summary>
    private void Manager_OnEncoderRemoved(object sender, EncoderEventArgs e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ChannelStoppedListeningEvent", e.Encoder, null, null));
    }
    private void Manager_OnEncoderAdded(object sender, EncoderEventArgs e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ChannelListChangedEvent", e.Encoder, null, null));
    }

    private void ProjectSettings_OnProjectClosed(ProjectSettings _project)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("ProjectClosedEvent", null, null, null));
    }

    private void Scheduler_OnSchedulerTaskFailedEvent(SchedulerTaskFailedEvent e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      AddEvent(new MI2WatcherEventItem("SchedulerOperationFailed", e.Encoder, null, e.Message));
    }
    /// <summary>
    /// The hub event's profile is cast to IIngestProfile to get the encoder. The added item travels
    /// in Data and is sent as metadata-item content.
    /// </summary>
    private void OnMetadataAddedEvent(Ingest.Events.MetadataAddedEvent e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      var theProf = (IIngestProfile)e.Profile;
      AddEvent(new MI2WatcherEventItem("MetadataAddedEvent", theProf.Encoder, theProf, e.Item));

    }

    private void OnMetadataRemovedEvent(Ingest.Events.MetadataRemovedEvent e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      var theProf = (IIngestProfile)e.Profile;
      AddEvent(new MI2WatcherEventItem("MetadataRemovedEvent", theProf.Encoder, theProf, e.Item));
    }

    private void OnMetadataUpdatedEvent(Ingest.Events.MetadataUpdatedEvent e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      var theProf = (IIngestProfile)e.Profile;
      AddEvent(new MI2WatcherEventItem("MetadataUpdatedEvent", theProf.Encoder, theProf, e.Item));
    }

    /// <summary>
    /// Clearing sends no item, and eventDispatcher turns it into a message with no data.
    /// </summary>
    private void OnMetadataClearedEvent(Ingest.Events.MetadataClearedEvent e)
    {
      if (m_IsRunning == false || m_IsConnected == false) return;
      var theProf = (IIngestProfile)e.Profile;
      AddEvent(new MI2WatcherEventItem("MetadataClearedEvent", theProf.Encoder, theProf, null));
    }

    #endregion
  }
}
