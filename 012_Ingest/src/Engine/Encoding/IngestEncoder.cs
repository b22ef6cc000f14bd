/*
 * Wraps one native encoder plug-in together with its input sources, up to 20 compression profiles,
 * an optional capture scheduler, a batch capturer and a batch recorder, and drives recording
 * through run, pause, stop and split commands. The plug-in does not exist until the first source
 * is added: AddSource creates it, subscribes to its state, parameter, signal, streaming and
 * analyzer events, and starts a polling thread that turns its counters into statistics and drop
 * reports. Each profile owns one compression inside the plug-in at the same index it has in
 * m_Profiles, so adding and removing must keep both in step. The plug-in reports state changes
 * through MI2Encoder_OnEncoderState, which stores the state that the transport commands check. The
 * settings constructor rebuilds an encoder from saved settings, the Settings property writes one
 * back, and Suicide tears it down.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Engine.Utility.Language;
using Engine.Settings;
using IngestCoreLib;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Engine.Threading;
using Engine.Utility;
using System.Xml.Serialization;
using Ingest.Batch.BatchCapture;
using Ingest.Batch.BatchRecord;
using Ingest.Scheduler;
using MI2Database;
using System.Drawing;
using Ingest.Services.UI;
using Engine.Storage;
using Engine.Events;
using Engine.ExternalDevice;
using MLIntegration;
using Elnenor.Ingest.Db;
using Newtonsoft.Json;
using ThreadState = Engine.Threading.State;
using Engine.Formats;

namespace Engine.Encoding
{
	internal partial class IngestEncoder : IEquatable<Guid>, IIngestEncoder
	{
		#region EVENTS
		/// <summary>
		/// Ingest Encoder State called
		/// </summary>
		public event EncoderStateHandler EncoderStateChanged;
		/// <summary>
		/// Drop Started Event
		/// </summary>
		public event Action<IIngestEncoder> DropStarted;
		/// <summary>
		/// Drop Finished Event
		/// </summary>
		public event Action<IIngestEncoder> DropFinished;
		#endregion EVENTS

		#region EncoderPlugin
		/// <summary>
		/// Current recording mode; only the Mode setter changes it, tearing down the old mode and
		/// setting up the new one, and the batch capture and scheduler handlers compare it with
		/// their own mode before acting.
		/// </summary>
		private Settings.MI2EncoderRecordingMode m_mode;
		/// <summary>
		/// Null until AddSource creates the plug-in for the first source, and set back to null by
		/// RemoveSource once the plug-in has neither a video nor an audio source; most members test
		/// it before use.
		/// </summary>
		private IMIEncoder m_EncoderPlugin;
		/// <summary>
		/// Encoder Plugin
		/// </summary>
		public IMIEncoder EncoderPlugin { get { return m_EncoderPlugin; } }
		/// <summary>
		/// When true, errors are still written to the report repository but no message box is
		/// shown.
		/// </summary>
		private bool m_IsBackground;
		public bool IsBackground { get { return m_IsBackground; } set { m_IsBackground = value; } }
		/// <summary>
		/// True from the first successful plug-in creation in AddSource until the removal of its
		/// last source.
		/// </summary>
		public bool IsPlugged => m_EncoderPlugin != null;

		/// <summary>
		/// Plugin Compressor
		/// </summary>
		public IMICompression Compression { get { return m_Compression; } }
		/// <summary>
		/// The plug-in's compression object, captured when the plug-in is created; it is cast to
		/// the source compression, audio, WebRTC and analyzer interfaces elsewhere and is cleared
		/// together with the plug-in.
		/// </summary>
		private IMICompression m_Compression;
		/// <summary>
		/// Plugin Analyzer
		/// </summary>
		private	IMIAnalyzer	m_IAnalyzer;
		/// <summary>
		/// Set when a plug-in is created; setPreviewEnable uses it once, the first time it finds
		/// the plug-in preview off, to switch that preview on and off again.
		/// </summary>
		private bool m_FirstDisablePreview;
		/// <summary>
		/// Combined with m_PreviewEnabled: the compression preview runs only while both are true.
		/// </summary>
		private bool m_DrawPreviewVideo;
		#endregion

		#region Misc
		/// <summary>
		/// Encoder Name
		/// </summary>
		private	string	m_Name;
		/// <summary>
		/// Placeholder texts for inputs that are not chosen yet; the base constructor sets them and
		/// replaces them with localized statements when a language provider is given.
		/// </summary>
		private	string	m_strVideoFile;
		private string	m_strAudioFile;
		private	string	m_strStreamSrc;
		private string	m_strImageSeqSrc;
		/// <summary>
		/// Holds the directory of the last file that AddSource turned into a file source; despite
		/// its prefix it is an instance field.
		/// </summary>
		private string s_LastFileSourceDir;

		/// <summary>
		/// A unique identifier used to identify this encoder in the XML settings file
		/// The ID of an encoder cannot be changed once it has been created
		/// </summary>
		private	Guid	m_EncoderID;

		/// <summary>
		/// Language groups of the encoder's messages and of its report titles.
		/// </summary>
		private const string xmlErr = "Error";
		private const string xmlErr_key = "Report";
		#endregion

		#region Preview
		/// <summary>
		/// Video Preview Enabled
		/// </summary>
		private	bool	m_PreviewEnabled;
		/// <summary>
		/// If true preview enabled is turned on after Preview input select event
		/// </summary>
		private	bool	m_PreviewIsLocked;
		/// <summary>
		/// See <see cref="Streaming"/> Property
		/// </summary>
		private bool m_StreamEnabled;
		/// <summary>
		/// Video Source Frame Rate
		/// </summary>
		private	double	m_SourceFrameRate;
		#endregion

		#region States
		/// <summary>
		/// Written by MI2Encoder_OnEncoderState, which never stores the error state, and read
		/// without locking by the statistics thread and by the transport commands.
		/// </summary>
		private _MIEncoderState		m_EncoderState;
		/// <summary>
		/// Reports ES_None while no plug-in exists, whatever the field still holds.
		/// </summary>
		public	_MIEncoderState		EncoderState	{ get { return ( ( m_EncoderPlugin == null ) ? _MIEncoderState.ES_None : m_EncoderState ); } }
		private	MIVideoSignalStatus m_IVideoSignalStatus;
		private MIAudioSignalStatus m_IAudioSignalStatus;
		/// <summary>
		/// Drop tracking used only by checkDropStatus: the cumulative dropped count seen at the
		/// last rise, the count when the current run of drops began, the time of the last rise, and
		/// whether a run is open.
		/// </summary>
		private uint m_LastDropCount;
		private uint m_DropStartCount;
		private DateTime m_LastDropTime;
		private bool m_IsDropping;
		/// <summary>
		/// Last result code from the WebRTC result event; 0 is logged as operational.
		/// </summary>
		private uint m_lastWebRTCError;
		public bool IsDropping { get { return m_IsDropping; } }

		/// <summary>
		/// Returns if the encoder is not recording or paused.
		/// </summary>
		public bool IsIdle {
			// Reads the raw field, so paused, runned and every transitional state such as
			// preparing, stopping or splitting count as busy.
			get {
				return m_EncoderState == _MIEncoderState.ES_Prepared
					|| m_EncoderState == _MIEncoderState.ES_Stopped
					|| m_EncoderState == _MIEncoderState.ES_None;
			}
		}
		#endregion

		#region ETC
		/// <summary>
		/// Signal Status State
		/// </summary>
		private	SignalStatus	m_VidSigStatus;
		/// <summary>
		/// Signal Status State
		/// </summary>
		private	SignalStatus	m_AudSigStatus;

		/// <summary>
		/// Set when a stop is turned into a second encoding pass for multipass profiles; the stop
		/// that ends that pass clears it instead of starting another.
		/// </summary>
		private bool m_SecondPass;

		/// <summary>
		/// Start of the current running span, or DateTime.MinValue while no span is being counted;
		/// m_OldRecordTotal holds the sum of earlier spans, and TotalRecordDuration adds the two.
		/// </summary>
		private DateTime m_StartTime;

		private TimeSpan m_OldRecordTotal;

		/// <summary>
		/// True from a scheduler-driven Run until resetSchedulerTaskFields runs at the next pause,
		/// stop or split; m_SchedulerTriggerTime keeps the trigger time of that start.
		/// </summary>
		private bool m_StartedFromScheduler;

		private DateTime m_SchedulerTriggerTime;

		/// <summary>
		/// Friendly name of the source whose registered plug-ins created the plug-in.
		/// </summary>
		private string m_NativeFriendlyname;

		#endregion

		#region Services
		private IObmenoLanguageProvider m_Language;
		private IIngestProfileFactory m_ProfileFactory;
		private ICaptureSchedulerFactory m_SchedulerFactory;
		private IBatchCapturerFactory m_BatchCaptureFactory;
		private IBatchRecorderFactory m_BatchRecorderFactory;
		private IEventHub m_EventHub;
		private IIngestManager m_IngestManager;
		private IReportRepository m_Reports;
		private IFileRepository m_Files;
		private IUserInterfaceService m_UIService;
		#endregion

		#region Profiles
		/// <summary>
		/// Encoder Profiles
		/// </summary>
		private	List<IIngestProfile>	m_Profiles;
		/// <summary>
		/// One DelayedSetFlag per profile, keyed by profile ID and created with a two-second delay;
		/// it is added and removed together with its profile and read by UpdateStatistics to find
		/// profiles whose state differs from the encoder's.
		/// </summary>
		private Dictionary<string, DelayedSetFlag> m_ProfileStatusFlags;
		private ArrayList				m_VideoAnalyzers;
		#endregion

		#region Threads
		/// <summary>
		/// This Thread Updates Statistics to the UI
		/// </summary>
		private Thread m_UpdateStatistics;
		#endregion

		#region CaptureSchedulerManager
		/// <summary>
		/// CaptureSchedulerManager instance.
		/// </summary>
		private	ICaptureScheduler m_Scheduler;
		#endregion

		#region Stream Caching Settings
		/// <summary>
		/// Streaming configuration; updateStreamingSettings does nothing while it is null, and the
		/// Streaming setter refuses to turn streaming on without it.
		/// </summary>
		private MI2EncoderStreamSettings m_StreamSettings;
		#endregion

		#region Snapshot Settings
		/// <summary>
		/// Snapshot folder, file name pattern, size and format; TakeSnapshot creates a default
		/// object when this is null.
		/// </summary>
		private MtsEncoderSnapshotSettings m_SnapshotSettings;
		#endregion

		#region Preview Settings
		private MtsEncoderPreviewSettings m_PreviewEnvSettings;
		#endregion

		#region Black And Freeze Settings
		/// <summary>
		/// Black and freeze frame settings; assigning them through the property registers the
		/// analyzers, and HandleFreezeFrame reads them for each analyzer event.
		/// </summary>
		private MtsBlackAndFreezeFrameSettings m_BlackAndFreezeFrameSettings;
		#endregion

		#region BatchManager
		/// <summary>
		/// BatchManager instance.
		/// </summary>
		private IBatchCapturer		m_batchCapture;
		#endregion

		#region BatchRecord
		/// <summary>
		/// BatchRecord instance.
		/// </summary>
		private IBatchRecorder		m_BatchRecorder;

		/// <summary>
		/// The scheduler is running the encoder for a scheduler {X} active event.
		/// </summary>
		private ScheduleItem m_RunningScheduleTask;
		/// <summary>
		/// Set by the scheduler-driven Run and cleared by the other Run overloads and by
		/// resetSchedulerTaskFields.
		/// </summary>
		public ScheduleItem RunningScheduleTask { get { return m_RunningScheduleTask; } private set { m_RunningScheduleTask = value; } }

		/// <summary>
		/// Maintained by UpdateStatistics: while the encoder is runned, it follows whether a
		/// profile's delayed flag is set, changing only once the recording is over two seconds
		/// long.
		/// </summary>
		private bool m_PartiallyRunning;
		public bool PartiallyRunning { get { return m_PartiallyRunning; } }

		/// <summary>
		/// public read-only value <see cref="m_lastWebRTCError"/>.
		/// </summary>
		public uint LastWebRTCError => m_lastWebRTCError;

		/// <summary>
		/// Set first thing in Suicide; the source parameter callbacks return at once while it is
		/// true.
		/// </summary>
		private bool m_Disposing;
		#endregion

		#region CONSTRUCTORS
		/// <summary>
		/// The constructor contains the common code of all constructors.
		/// </summary>
		/// <param name="lang">The Language Provider Instance to use.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IngestEncoder( IObmenoLanguageProvider lang )
		{
			// Preview is on by default, so a later Preview assignment of true changes nothing and
			// does not call setPreviewEnable.
			m_PreviewEnabled	= true;
			// Frame rate assumed until readSourceFrameRate reads one from the video source;
			// converTC and the video information text use it.
			m_SourceFrameRate	= 25.0d;
			// MinValue marks that no recording time is being counted.
			m_StartTime = DateTime.MinValue;
			m_OldRecordTotal = TimeSpan.FromTicks( 0 );
			m_strVideoFile = "Select input...";
			m_strAudioFile = "Select input...";
			m_strStreamSrc = "Select input...";
			m_strImageSeqSrc = "Select input...";
			m_SchedulerTriggerTime = DateTime.MinValue;

			m_DrawPreviewVideo = true;

			this.m_Language = lang;
			if( m_Language != null ) {
				// Each placeholder is looked up under the same text with the group for its input
				// kind.
				m_strVideoFile = m_Language.GetStatement( "Select input...", "VIDEO" );
				m_strAudioFile = m_Language.GetStatement( "Select input...", "AUDIO" );
				m_strStreamSrc = m_Language.GetStatement( "Select input...", "STREAM" );
				m_strImageSeqSrc = m_Language.GetStatement( "Select input...", "IMAGESEQUENCE" );
			}

			// Keeps PreviewSettings non-null before settings are loaded, since the settings
			// constructor reads PixelateValue from it.
			m_PreviewEnvSettings = new MtsEncoderPreviewSettings();
		}

		/// <summary>
		/// ApplicationSettings Constructor
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal IngestEncoder( IObmenoLanguageProvider lang, IIngestManager mng, IIngestProfileFactory profFactory, ICaptureSchedulerFactory schedulerFactory,
			IBatchCapturerFactory batchCaptureFactory, IBatchRecorderFactory batchRecorderFactory, IReportRepository reportRep,
			IFileRepository fileRep, IUserInterfaceService uiServ, IEventHub evHub )
			: this( lang )
		{
			m_IngestManager = mng;
			m_ProfileFactory = profFactory;
			m_SchedulerFactory = schedulerFactory;
			m_BatchCaptureFactory = batchCaptureFactory;
			m_BatchRecorderFactory = batchRecorderFactory;
			m_EventHub = evHub;

			m_Reports = reportRep;
			m_Files = fileRep;
			m_UIService = uiServ;

			// m_EncoderID is still Guid.Empty here, so the Name setter stores the empty name
			// without raising the name-changed event.
			Name = "";
			// A fresh identity for a new encoder; the settings constructor replaces it with the
			// saved ID.
			m_EncoderID = Guid.NewGuid();

			// Profile init
			m_Profiles = new List<IIngestProfile>( 4 );
			m_ProfileStatusFlags = new Dictionary<string, DelayedSetFlag>( 4 );
			m_VideoAnalyzers = new ArrayList();

			// Scheduler enable ( not supported by second server - try to lower memory footprint )
			if ( m_IngestManager.ApplicationSettings.General.LoadScheduler && m_IngestManager.GetMainType() == ( int )MainType.Ingest ) {
				m_Scheduler = m_SchedulerFactory.Create( this );
				m_Scheduler.Invoker = m_IngestManager.Invoker;

				// These subscriptions are removed in Suicide before the scheduler is ended.
				m_Scheduler.TimeIsUp += m_Scheduler_TimeIsUp;
				m_Scheduler.Activation += m_Scheduler_Activation;
			}

			// BatchCapture enable
			if ( m_IngestManager.ApplicationSettings.General.LoadBatchCapture ) {

				// The capturer raises requests that these handlers carry out on this encoder:
				// capture, abort, start, stop, pause, split and new tape.
				m_batchCapture = m_BatchCaptureFactory.Create( this );
				m_batchCapture.OnRequestCapture += BatchCapture_OnRequestCapture;
				m_batchCapture.OnRequestAbort += BatchCapture_OnRequestAbort;
				m_batchCapture.OnRequestStart += BatchCapture_OnRequestStart;
				m_batchCapture.OnRequestStop += BatchCapture_OnRequestStop;
				m_batchCapture.OnRequestPause += BatchCapture_OnRequestPause;
				m_batchCapture.OnRequestSplit += BatchCapture_OnRequestSplit;
				m_batchCapture.OnRequestNewTape += BatchCapture_OnRequestNewTape;
			}

			// BatchRecord enable ( not supported by second server - try to lower memory footprint )
			if ( m_IngestManager.ApplicationSettings.General.LoadBatchRecorder && m_IngestManager.GetMainType() == ( int )MainType.Ingest ) {
				// Same conditions as the scheduler; m_BatchRecorder stays null otherwise.
				m_BatchRecorder = m_BatchRecorderFactory.Create( this );
			}

			// Created here but not started: AddSource starts it when the plug-in is created, and
			// RemoveSource stops it when the plug-in is released.
			m_UpdateStatistics = new Thread( new Thread.ThreadFunction( UpdateStatistics ), "UpdateStatistics", 40 );
		}

		/// <summary>
		/// (De)Serialization Constructor
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal IngestEncoder( MI2EncoderSettings _settings, IObmenoLanguageProvider lang, IIngestManager mng, IIngestProfileFactory profFactory,
			ICaptureSchedulerFactory schedulerFactory, IBatchCapturerFactory batchCaptureFactory, IBatchRecorderFactory batchRecorderFactory,
			IReportRepository reportRep, IFileRepository fileRep, IUserInterfaceService uiServ, IEventHub evHub )
			: this( lang, mng, profFactory, schedulerFactory, batchCaptureFactory, batchRecorderFactory, reportRep, fileRep, uiServ, evHub )
		{
			// The chained constructor has already given the encoder a fresh non-empty ID, so
			// unless the saved name is empty this assignment raises the name-changed event before
			// the saved ID replaces that one.
			this.Name = _settings.Name;
			// The saved ID must be a valid Guid string; otherwise new Guid throws a
			// FormatException and construction fails.
			this.ID = new Guid( _settings.ID );

			int VideoInputCount;
			// Video sources are restored only when ControlMethod returns 1; any other value skips
			// the video loop entirely.
			if( m_IngestManager.ControlMethod() != 1 ) {
				VideoInputCount = 0;
			} else {
				VideoInputCount = m_IngestManager.Sources.VideoSourceCount;
			}

			// SETUP INPUTS
			for( int i = 0; i < VideoInputCount; i++ ) {

				// For each video source in the common pool the saved entries are tried in order;
				// the first entry that leads to an added source loads its saved parameters and
				// both loops stop, so at most one video source is restored.
				_MISource videoSource = new _MISource();
				m_IngestManager.Sources.GetVideoSource( (ushort)i, ref videoSource );

				bool sourceWasAdded = false;
				foreach( Settings.MI2EncoderSourceSettings srcSetting in _settings.Sources ) {
					// VideoSource is 1 for saved video entries and 0 for audio entries.
					if( srcSetting.VideoSource == 1 ) {//  Video

						// The pool's file source is found by its display name "VIDEO"; the saved
						// display name, which is the file path, is passed to AddSource, which
						// builds a named file source from it.
						if( videoSource.Type == _MISourceType.ST_FileSrc &&
							srcSetting.SourceType == (int)_MISourceType.ST_FileSrc ) { // try to find actual file
							if( videoSource.DisplayName == "VIDEO" ) {
								sourceWasAdded = AddSource( videoSource.SourceID, srcSetting.DisplayName );
							}

						} else if( videoSource.Type == _MISourceType.ST_PreDefined &&
							srcSetting.SourceType == (int)_MISourceType.ST_PreDefined ) {

							// A predefined source is matched by its pool name and added without a
							// name.
							if( videoSource.DisplayName == "COLOR BARS" ) {
								sourceWasAdded = AddSource( videoSource.SourceID, null );
							}
						} else if( videoSource.Type == _MISourceType.ST_ImageSrc &&
							srcSetting.SourceType == (int)_MISourceType.ST_ImageSrc ) {

							if( videoSource.DisplayName == "Select input..." ) {
								sourceWasAdded = AddSource( videoSource.SourceID, srcSetting.DisplayName );
							}
						} else if( videoSource.Type == _MISourceType.ST_System &&
							srcSetting.SourceType == (int)_MISourceType.ST_System ) { // try to find actual card

							if( videoSource.DisplayName == "AV SOURCE" ) {
								// AddSource renames only file and network sources, so for system
								// and live sources the name passed here has no effect.
								sourceWasAdded = AddSource( videoSource.SourceID, srcSetting.DisplayName );
							}
						} else if( videoSource.Type == _MISourceType.ST_System &&
							srcSetting.SourceType == (int)_MISourceType.ST_System ) { // try to find actual card

							if( videoSource.DisplayName == "ARTOR SOURCE" ) {
								sourceWasAdded = AddSource( videoSource.SourceID, @"ARTOR_SOURCE" );
							}
						} else if( videoSource.Type == _MISourceType.ST_LiveSrc &&
                        srcSetting.SourceType == (int)_MISourceType.ST_LiveSrc ) {

                            if( videoSource.DisplayName == "SDI CAPTURE" ) {
                                sourceWasAdded = AddSource( videoSource.SourceID, @"SDI_CAPTURE" );
                            }
                        } else if( videoSource.DisplayName.CompareTo( srcSetting.DisplayName ) == 0 ) {
							sourceWasAdded = AddSource( videoSource.SourceID, null );
						}
					}
					// Saved parameters are applied between BeginLoadSerializedParameters and
					// EndLoadSerializedParameters; each is looked up by group and name on the
					// plug-in's current video source, and only those the lookup finds (result 0)
					// take the saved value and friendly value.
					if( sourceWasAdded ) {
						m_EncoderPlugin.BeginLoadSerializedParameters();
						foreach( Settings.MI2EncoderSourceParameter keyValue in srcSetting.SourceParameters ) {
							_MIParameter temp = new _MIParameter();

							// load and set parameters.
							if( m_EncoderPlugin.GetSourceParameter2( m_EncoderPlugin.VideoSourceID, keyValue.GroupName, keyValue.Name, ref temp ) == 0 ) {
								temp.Value = keyValue.Value;
								temp.FriendlyValue = keyValue.FriendlyValue;
								var r = m_EncoderPlugin.SetSourceParameter( m_EncoderPlugin.VideoSourceID, ref temp );
							}
						}
						m_EncoderPlugin.EndLoadSerializedParameters();
						// Stops scanning saved entries once a source is in.
						break;
					}
				}
				if( sourceWasAdded ) {
					break;
				}
			}
			// Unlike the video loop, audio sources are scanned whatever ControlMethod returns.
			int AudioInputCount = m_IngestManager.Sources.AudioSourceCount;
			for( int i = 0; i < AudioInputCount; i++ ) {
				_MISource audioSource = new _MISource();
				m_IngestManager.Sources.GetAudioSource( (ushort)i, ref audioSource );

				bool sourceWasAdded = false;
				foreach( MI2EncoderSourceSettings srcSetting in _settings.Sources ) {

					// Only audio entries (VideoSource 0) are considered; the file case tests the
					// same flag again.
					if( srcSetting.VideoSource == 0 ) {
						if( audioSource.Type == _MISourceType.ST_FileSrc &&
							srcSetting.SourceType == (int)_MISourceType.ST_FileSrc && srcSetting.VideoSource == 0 ) { // try to find actual file

							if( audioSource.DisplayName == "VIDEO" ) {
								sourceWasAdded = AddSource( audioSource.SourceID, srcSetting.DisplayName );
							}

						} else if( audioSource.Inherited == 0 && audioSource.DisplayName.CompareTo( srcSetting.DisplayName ) == 0 ) {
							sourceWasAdded = AddSource( audioSource.SourceID, null );
						}
					}

					if( sourceWasAdded ) {
						// Same parameter loading as for video, against the plug-in's audio source.
						m_EncoderPlugin.BeginLoadSerializedParameters();
						foreach( Settings.MI2EncoderSourceParameter keyValue in srcSetting.SourceParameters ) {
							_MIParameter temp = new _MIParameter();

							// load and set parameters.
							if( m_EncoderPlugin.GetSourceParameter2( m_EncoderPlugin.AudioSourceID, keyValue.GroupName, keyValue.Name, ref temp ) == 0 ) {
								temp.Value = keyValue.Value;
								temp.FriendlyValue = keyValue.FriendlyValue;
								var r = m_EncoderPlugin.SetSourceParameter( m_EncoderPlugin.AudioSourceID, ref temp );
							}
						}
						m_EncoderPlugin.EndLoadSerializedParameters();
						break;
					}
				}
				if( sourceWasAdded ) {
					break;
				}
			}

			// The check is on the pool sizes, not on whether a source matched: when both counts
			// are zero the partial encoder is torn down, any error from that is dropped, and the
			// localized exception reaches the caller.
			if( VideoInputCount + AudioInputCount == 0 ) {
				try {
					Suicide();
				} catch {
				}
				throw new Exception( m_Language.GetStatement( xmlErr, "ENCODERRTIFNOSOURCES" ) );
			}

			// Make sure everything else is initialized properly
			if( m_EncoderPlugin == null ) {
				// When no saved source matched, no plug-in exists and the rest of the saved
				// settings (preview, streaming, audio, profiles, scheduler items, mode, snapshot
				// and analyzer settings) are not applied.
				return;
			}

			// Video settings
			this.StreamSettings = _settings.StreamSettings;
			this.m_StreamEnabled = _settings.StreamEnabled;
			// The Preview and DrawPreviewVideo setters call setPreviewEnable only when the saved
			// value differs from the default true.
			this.Preview = _settings.PreviewEnabled;
			this.DrawPreviewVideo = _settings.DrawPreviewEnabled;

			// Prepare runs before the audio gains and profiles are applied; an error it returns is
			// reported through CheckError but does not stop the load.
			this.Prepare();

			// Audio settings
			if( m_EncoderPlugin.compression is IMIAudio ) {
				IMIAudio audioCompression = (IMIAudio)m_EncoderPlugin.compression;
				// Gains are applied only when the saved array has at least one value; an empty or
				// missing array leaves the plug-in's gains as they are.
				if( _settings.AudioSettings.GainValues != null && _settings.AudioSettings.GainValues.Length > 0 ) {
					audioCompression.SetGains( _settings.AudioSettings.GainValues, _settings.AudioSettings.AllowClipping );
				}
				if( !string.IsNullOrEmpty( _settings.AudioSettings.AudioPreviewChannels ) ) {
					( (IMISourceCompression)m_EncoderPlugin.compression ).AudioPreviewChannels = _settings.AudioSettings.AudioPreviewChannels;
				}
			}

			// Profiles
			for( int n = 0; n < _settings.Profiles.Count; ++n ) {

				// Each saved profile goes through the settings overload of AddProfile with its
				// limit and permission checks; a refused profile is left out and loading
				// continues.
				this.AddProfile( _settings.Profiles[n] );
			}

			// Scheduler
			if( m_IngestManager.ApplicationSettings.General.LoadScheduler && m_IngestManager.GetMainType() == ( int )MainType.Ingest ) {
				// m_Scheduler is non-null here because the chained constructor created it under
				// the same condition.
				m_Scheduler.SaveItems = _settings.Scheduler.Items;
				m_Scheduler.Enabled = _settings.Scheduler.Enable;
			}

			// CaptureManger settings
			if( m_IngestManager.ApplicationSettings.General.LoadBatchCapture ) {
				m_batchCapture.CaptureList = _settings.BatchCaptureSettings.CaptureList;
				m_batchCapture.Settings = _settings.BatchCaptureSettings.Settings;
			}

			// BatchRecorder settings
			if( m_IngestManager.ApplicationSettings.General.LoadBatchRecorder && m_IngestManager.GetMainType() == ( int )MainType.Ingest ) {
				// The recorder list is cleared and refilled so it holds exactly the saved items in
				// saved order.
				m_BatchRecorder.Items.Clear();
				if( _settings.BatchRecorderSettings.RecordList != null ) {
					for( int n = 0; n < _settings.BatchRecorderSettings.RecordList.Count; ++n ) {
						m_BatchRecorder.Items.Add( _settings.BatchRecorderSettings.RecordList[n] );
					}
				}
				m_BatchRecorder.RecordStart = _settings.BatchRecorderSettings.RecordStart;
				m_BatchRecorder.StartTC = _settings.BatchRecorderSettings.StartTC;
				m_BatchRecorder.RecordTCMode = _settings.BatchRecorderSettings.RecordTCMode;
				m_BatchRecorder.Settings = _settings.BatchRecorderSettings.Settings;
			}

			// Mode settings (normal mode)
			this.Mode = _settings.RecordingMode;

			// A missing snapshot section gets default settings.
			this.m_SnapshotSettings = _settings.SnapshotSettings != null ? _settings.SnapshotSettings : new MtsEncoderSnapshotSettings();

            if( _settings.PreviewSettings != null ) {
                PreviewSettings = _settings.PreviewSettings;
            }

            // The pixelate value of the preview settings is handed to the plug-in as its mosaic
            // size.
            EncoderPlugin.PreviewSettings = new _PreviewOptions() { MosaicSize = PreviewSettings.PixelateValue };

            // Assigned through the property so the analyzers are registered; it runs only after
            // the plug-in check above because that setter uses the plug-in's analyzer and video
            // source ID.
            BlackAndFreezeFrameSettings = _settings.BlackAndFreezeFrameSettings != null ? _settings.BlackAndFreezeFrameSettings : new MtsBlackAndFreezeFrameSettings();

		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Add a file to the add source dialog
		/// </summary>
		/// <param name="fileName">File Name.</param>
		/// <param name="autoAddAudio">automatically add source with audio. This doesn't work when there are settings</param>
		/// <param name="showMsg">Select case statement.</param>
		/// <returns>bool</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddFileSource(string fileName, bool autoAddAudio, bool showMsg) {
			// Same ControlMethod gate as the settings constructor: unless it returns 1 no video
			// source is scanned and the method returns false.
			int VideoInputCount;
			if( m_IngestManager.ControlMethod() != 1 ) {
				VideoInputCount = 0;
			} else {
				VideoInputCount = m_IngestManager.Sources.VideoSourceCount;
			}

			bool sourceAdded = false;
			// Only the first pool source of file type is tried; AddSource then builds a named file
			// source from it for fileName.
			for( int i = 0; i < VideoInputCount; i++ ) {

				_MISource videoSource = new _MISource();
				m_IngestManager.Sources.GetVideoSource( (ushort)i, ref videoSource );

				if( videoSource.Type == _MISourceType.ST_FileSrc ) {

					sourceAdded = AddSource( videoSource.SourceID, fileName, autoAddAudio, showMsg );
					break;
				}
			}
			return sourceAdded;
		}

		/// <summary>
		/// Add a Source using sourceid.
		/// </summary>
		/// <param name="_sourceID">Add a Source using sourceid.</param>
		/// <param name="_filename">Add filename.</param>
		/// <returns>Return bool - success.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddSource( ushort _sourceID, string _filename )
		{
			// Adds without auto audio and with error messages shown.
			return AddSource( _sourceID, _filename, false, true );
		}

		/// <summary>
		/// Groups and names of the source parameters the encoder reads.
		/// </summary>
		private const string MI2_KEY_GROUP = "VIDEO";
		private const string MI2_KEY_NUMH = "NUMH";
		private const string MI2_KEY_NUMV = "NUMV";
		private const string MI2_KEY_NUMERATORS = "NUMERATORS";
		private const string MI2_KEY_FRAMERATE = "FRAMERATE";
		private const string MI2_KEY_INTERLACED = "INTERLACED";
		private const string MI2_KEY_GROUP_AUDIO = "AUDIO";
		private const string MI2_KEY_AUDIOCHANNELCOUNT = "CHANNELCOUNT";
		private const string MI2_KEY_BITSPERSAMPLE = "BITSPERSAMPLE";

		/// <summary>
		/// Add a Source using sourceid. The first source creates the encoder plug-in it is
		/// registered for, joined to the common source pool, with its events attached. A file (or a
		/// stream address) is played through a source of its own, made from the pool's file (or
		/// network) source and named by it.
		/// </summary>
		/// <param name="_sourceID">Source ID.</param>
		/// <param name="_filename">File or stream address to play (file and network sources).</param>
		/// <param name="autoAddAudio">Also add the audio of the file.</param>
		/// <param name="showMsg">Show the error if the plug-in refuses the source.</param>
		/// <returns>Return bool - success.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddSource( ushort _sourceID, string _filename, bool autoAddAudio, bool showMsg )
		{
			// The pool fills the rest of the descriptor from its SourceID; a negative result means
			// the ID is unknown.
			_MISource source = new _MISource();
			source.SourceID = _sourceID;
			if( m_IngestManager.Sources.GetSource( ref source ) < 0 ) {
				return false;
			}
			// A file or network source with a name is not used directly: a copy carrying the file
			// path or address as display name is added to the pool, and source, passed by ref,
			// then holds whatever the pool returns, including the ID handed to the plug-in below.
			if( ( source.Type == _MISourceType.ST_FileSrc || source.Type == _MISourceType.ST_Network ) && !string.IsNullOrEmpty( _filename ) ) {
				source.DisplayName = _filename;
				if( source.Type == _MISourceType.ST_FileSrc ) {
					// The short label from constructFileSourceName; the format "{0}" leaves it
					// unchanged.
					source.FriendlyName = constructFileSourceName( _filename, "{0}" );
					s_LastFileSourceDir = Path.GetDirectoryName( _filename );
				}
				if( m_IngestManager.Sources.AddSource( ref source ) < 0 ) {
					return false;
				}
			}

			// The first source decides which plug-in is created, from the plug-ins registered for
			// it; later sources are added to the same plug-in.
			if( m_EncoderPlugin == null ) {
				m_EncoderPlugin = Plugins.Create( source.RegisteredPlugins );
				if( m_EncoderPlugin == null ) {
					return false;
				}
				// The casts here assume the plug-in and its compression implement the event,
				// WebRTC and analyzer interfaces; one that does not throws InvalidCastException.
				m_EncoderPlugin.SetCommonSourcePool( m_IngestManager.Sources, true );
				( (IMIEncoderEvents_Event)m_EncoderPlugin ).OnEncoderState += MI2Encoder_OnEncoderState;
				( (IMIEncoderEvents_Event)m_EncoderPlugin ).OnSourceParameterUpdate += MI2Encoder_OnSourceParameterUpdate;
				m_Compression = m_EncoderPlugin.compression;
				( (IMICompressionEvents_Event)m_Compression ).UpdateStreamSettings += MI2Encoder_UpdateStreamSettings;
				( (IMIWebRTCEvents_Event)m_Compression ).OnResult += _webRTCEvents_OnResult;
				( (IMIAnalyzerEvents_Event)m_Compression ).OnEvent += MIAnalyzerEvents_OnEvent;
				m_IAnalyzer = (IMIAnalyzer)m_Compression;
				m_IVideoSignalStatus = m_EncoderPlugin.VideoSignalStatus;
				m_IVideoSignalStatus.OnSignalStatusChanged += VideoSignalEvent_OnSignalStatusChanged;
				m_IAudioSignalStatus = m_EncoderPlugin.AudioSignalStatus;
				m_IAudioSignalStatus.OnSignalStatusChanged += AudioSignalEvent_OnSignalStatusChanged;
				m_NativeFriendlyname = source.FriendlyName;
				// Arms the one-time preview toggle in setPreviewEnable for this plug-in.
				m_FirstDisablePreview = true;
				// Statistics polling starts only once there is a plug-in to poll.
				m_UpdateStatistics.Start();
			}

			// A source counts as added only after the plug-in accepts it; a refusal is reported
			// through CheckError when showMsg is set.
			int result = m_EncoderPlugin.AddSource( source.SourceID );
			if( result < 0 ) {
				if( showMsg ) {
					CheckError( result );
				}
				return false;
			}
			// Adding a video source refreshes the frame rate; audio sources leave it alone.
			if( source.VideoSource != 0 ) {
				readSourceFrameRate();
			}

			IngestEncoderEvents.Instance.RaiseSourceAdded( this, new SourceEventArgs( this.ID, source ) );

			// Auto audio applies only to a video source given a file name, and adds the same file
			// as audio through AddAudioFileSource.
			if( autoAddAudio && source.VideoSource != 0 && !string.IsNullOrEmpty( _filename ) ) {
				AddAudioFileSource( _filename, showMsg );
			}
			return true;
		}

		/// <summary>
		/// Prepares the plug-in with its sources, then hands it the preview and streaming
		/// settings.
		/// </summary>
		/// <returns>Result from native Plugin code.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Prepare()
		{
			// Without a plug-in this returns -1 without any message.
			if( m_EncoderPlugin == null ) {
				return -1;
			}
			int result = m_EncoderPlugin.Prepare();
			// The result is reported, not acted on: preview and streaming settings are pushed
			// whatever Prepare returned.
			CheckError( result );
			setPreviewEnable();
			updateStreamingSettings();
			return result;
		}

		/// <summary>
		/// Tears the encoder down: the recording is stopped, the profiles and sources are removed
		/// (the last source releases the plug-in) and the scheduler, batch capturer and batch
		/// recorder are ended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Suicide()
		{
			// Set first so source parameter callbacks that arrive during teardown are ignored.
			m_Disposing = true;
			if( m_EncoderPlugin != null ) {
				// Recording stops before profiles and sources go; profiles are removed before
				// sources because removing the last source disposes the plug-in and clears the
				// compression that RemoveAllProfiles uses.
				Stop();
				RemoveAllProfiles();
				RemoveAllSources();
			}
			// Ends the statistics thread whether or not a plug-in existed.
			m_UpdateStatistics.Exit();
			if( m_Scheduler != null ) {
				// Handlers are detached before the scheduler is ended so it can no longer call
				// back into this encoder.
				m_Scheduler.TimeIsUp -= m_Scheduler_TimeIsUp;
				m_Scheduler.Activation -= m_Scheduler_Activation;
				m_Scheduler.Suicide();
			}
			if( m_batchCapture != null ) {
				m_batchCapture.Suicide();
			}
			if( m_BatchRecorder != null ) {
				m_BatchRecorder.Dispose();
			}
		}

		/// <summary>
		/// Add an Audio Source using sourceid. ( for String input )
		/// </summary>
		/// <param name="filePath">File path.</param>
		/// <param name="showMsg">Select case statement.</param>
		/// <returns>Return bool - success.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddAudioFileSource(string filePath, bool showMsg)
		{
			_MISource audioSource = new _MISource();
			int AudioInputCount = m_IngestManager.Sources.AudioSourceCount;
			// The pool is scanned from the last audio source down to the first, looking for the
			// display name "VIDEO".
			AudioInputCount--;
			string filterSource = @"VIDEO";
			for( ; AudioInputCount >= 0; AudioInputCount-- ) {
				m_IngestManager.Sources.GetAudioSource( (ushort)AudioInputCount, ref audioSource );
				if( filterSource.CompareTo( audioSource.DisplayName ) == 0 ) {
					break;
				}
			}
			// If no entry matched, audioSource still holds the entry at index 0, the last one
			// read, or stays default when the pool has no audio sources; AddSource then works with
			// that ID.
			return AddSource( audioSource.SourceID, filePath, false, showMsg );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MIAnalyzerEvents_OnEvent( UInt32 id, string jsonParam )
		{
			// Analyzer events are posted to the invoker's thread without waiting, so the plug-in's
			// callback returns at once.
			m_IngestManager.Invoker.BeginInvoke( ( Action )( () => HandleFreezeFrame( id, jsonParam ) ) );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleFreezeFrame( UInt32 id, string jsonParam )
		{
			try {
				// A log line is written if either black or freeze logging is enabled, whichever
				// kind the event is; likewise either email flag publishes the hub event.
				if( m_BlackAndFreezeFrameSettings.EnableLogBlackFrameDetection || m_BlackAndFreezeFrameSettings.EnableLogFreezeFrameDetection ) {
					WriteAsAvidMarker( id, jsonParam );
				}

				if( m_BlackAndFreezeFrameSettings.SendEmailBlackFrameDetection || m_BlackAndFreezeFrameSettings.SendEmailFreezeFrameDetection ) {
					m_EventHub.Publish(new EncoderBlackOrFreezeFrameEvent() {
						RecorderEncoder = m_EncoderPlugin,
						EncoderName = this.m_Name,
						EncoderID = m_EncoderID.ToString(),
						EventData = jsonParam
					} );
				}
			} catch( Exception e ) {
				// Any failure, such as a malformed payload or an unwritable log folder, is
				// reported and swallowed so it does not escape into the invoker.
				m_Reports.Error( Name, "Failed to handle freeze frame detection: " + e.ToString() );
			}
		}

		/* Example detection event
        58b3c7e3-1a46-4e9f-9e2b-d5da19316075:4] {"id":0,"tc":"","at":3000,"from":"freeze_frame","system":"13:13:27:308"}
		*/
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteAsAvidMarker( UInt32 id, string jsonParam ) {
			// The payload carries the detection kind in from, an optional timecode in tc, a system
			// time and the Event text.
			DetectionEvent detect = JsonConvert.DeserializeObject<DetectionEvent>( jsonParam );

			StringBuilder strBuilder = new StringBuilder();
			string strFile = "";
			string deviceColor = "";
			if( detect.from == "black_frame" ) {
				// Black frames go to the black frame folder as Name_time.txt and freeze frames to
				// the freeze frame folder as FreezeFrame_Name_time.txt, the time formatted to the
				// second with invalid characters replaced by '-', so events of one kind within the
				// same second share a file.
				strFile = m_BlackAndFreezeFrameSettings.BlackFrameDetectionLogFolder + @"\" + Name + "_" + Engine.Utility.MtsFileHelper.ReplaceInvalidChars( DateTime.Now.ToString( "yyyy-MM-dd_HH-mm-ss" ) + ".txt", '-' );
				deviceColor = "ClipRed";
			}else if( detect.from == "freeze_frame" ) {
				strFile = m_BlackAndFreezeFrameSettings.FreezeFrameDetectionLogFolder + @"\FreezeFrame_" + Name + "_" + Engine.Utility.MtsFileHelper.ReplaceInvalidChars( DateTime.Now.ToString( "yyyy-MM-dd_HH-mm-ss" ) + ".txt", '-' );
				deviceColor = "ClipRed";
			}
			
			strBuilder.Append( "##AvidMarker V1" );			
			// A supplied timecode longer than one character is used as is; otherwise the system
			// time is turned into a timecode by converTC.
			if( detect.tc.Length > 1 ) {
				strBuilder.Append( detect.tc );
			} else {
				strBuilder.Append( converTC( detect.system ) );
			}
			// Fixed fields after the timecode, with the chosen color.
			strBuilder.Append("-End, Add, FFFFFF, "+ deviceColor+", " );
			strBuilder.Append( detect.Event );
			strBuilder.Append( ", " );
			// AppendAllLines adds its own line break after this text, so each record is followed
			// by an empty line.
			strBuilder.Append( "\r\n" );
			// For any other detection kind strFile stays empty and AppendAllLines throws an
			// ArgumentException, which HandleFreezeFrame reports.
			File.AppendAllLines( strFile, new List<string>() { strBuilder.ToString() } );
		}

		/// <summary>
		/// Converts "yyyy-MM-dd HH:mm:ss:fff" or the time alone, "HH:mm:ss:fff", to "HH:mm:ss:FF;" at
		/// the truncated source frame rate. For example, 13:13:27.308 at 25 fps gives 308*25/1000 =
		/// 7.7, which becomes frame 07. At 29.97 the rate truncates to 29. ParseExact throws on any
		/// other layout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string converTC(string tc) {
			int iFrames = ( int )m_SourceFrameRate;
            DateTime dateTime = DateTime.ParseExact( tc, new[] { "yyyy-MM-dd HH:mm:ss:fff", "HH:mm:ss:fff" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None );
			// Millisecond runs from 0 to 999, so the frame index stays within 0 to iFrames - 1; at
			// 25 fps, 999 ms gives 24.975, which truncates to 24.
			int iFrameFromMillieSeconds = ( int )( dateTime.Millisecond * iFrames / 1000.0 );
			// The hour uses the 24-hour "HH" format and the frame number is padded to two digits,
			// then followed by a semicolon.
			string formatedTC = dateTime.ToString( "HH:mm:ss:" ) + string.Format( "{0:D2};", iFrameFromMillieSeconds );
			return formatedTC;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string constructFileSourceName( string srcName, string format ) {
			// A path holding '?' is a play path and is first reduced to its main file path.
			if( srcName.Contains( "?" ) ) {
				srcName = DNxHDFileHelper.GetMainFilePathFromPlayPath( srcName );
			}

			string fileName = Path.GetFileNameWithoutExtension( srcName );
			string fileExt = Path.GetExtension( srcName );

			// Base names longer than 20 characters keep their first 19 and gain '~'; for example
			// "ABCDEFGHIJKLMNOPQRSTUVWXY.mxf" becomes "ABCDEFGHIJKLMNOPQRS~.mxf", while names of
			// 20 or fewer characters are kept.
			if( fileName.Length > 20 ) {
				fileName = fileName.Remove( 19 ) + "~";
			}
			fileName = fileName + fileExt;
			return string.Format( format, fileName );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void readSourceFrameRate()
		{
			_MIParameter frameRateNumerator = new _MIParameter();

			// 0 if num not given or available, 1 if numerator present. 2+ undefined
			// works for interlaced video as well
			int result = m_EncoderPlugin.GetSourceParameter2( m_EncoderPlugin.VideoSourceID, MI2_KEY_GROUP, MI2_KEY_NUMERATORS, ref frameRateNumerator );

			// On a negative result the FRAMERATE key is read into the same parameter; if both
			// lookups fail the parameter keeps its default value.
			if( result < 0 ) { //alternative in case above key not existing on old versions
				result = m_EncoderPlugin.GetSourceParameter2( m_EncoderPlugin.VideoSourceID, MI2_KEY_GROUP, MI2_KEY_FRAMERATE, ref frameRateNumerator );
			}

			double dbl = 25.0d;
			try {
				// Any conversion failure leaves 25; a null value converts to 0 and is caught by
				// the check below.
				dbl = Convert.ToDouble( frameRateNumerator.Value );
			} catch { }
			// Rates below 1, including 0 from a missing value, fall back to 25.
			if( dbl < 1.0d ) {
				dbl = 25.0d;
			}
			this.m_SourceFrameRate = dbl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RemoveAllSources()
		{
			if( m_EncoderPlugin == null ) {
				return false;
			}

			// Audio goes first; RemoveSource releases the plug-in once both IDs are 0, so the
			// second removal is the one that disposes it. Individual results are ignored and true
			// is returned whenever a plug-in existed.
			if( m_EncoderPlugin.AudioSourceID > 0 ) {
				bool result = this.RemoveSource( m_EncoderPlugin.AudioSourceID );
			}
			if( m_EncoderPlugin.VideoSourceID > 0 ) {
				bool result = this.RemoveSource( m_EncoderPlugin.VideoSourceID );
			}

			return true;
		}

		/// <summary>
		/// Removes a source
		/// </summary>
		/// <param name="_sourceID">Source ID.</param>
		/// <returns>bool.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RemoveSource(ushort _sourceID)
		{
			if( m_EncoderPlugin == null ) {
				return false;
			}
			_MISource source = new _MISource();
			source.SourceID = _sourceID;
			// Read before removal so the removed event can still carry the source's details.
			m_IngestManager.Sources.GetSource( ref source );
			int result = m_EncoderPlugin.RemoveSource( _sourceID );
			if( result < 0 ) {
				return false;
			}

			// The last source is gone: polling is stopped, the COM references are released, the
			// plug-in disposed and both fields cleared, which makes IsPlugged false and
			// EncoderState ES_None.
			if( m_EncoderPlugin.VideoSourceID == 0 && m_EncoderPlugin.AudioSourceID == 0 ) {
				this.m_UpdateStatistics.Stop( int.MaxValue );

				ObmenoCOMHelper.RemoveAllComReferences( this.m_Compression );
                this.m_EncoderPlugin.Dispose();
                ObmenoCOMHelper.RemoveAllComReferences( this.m_EncoderPlugin );
                this.m_EncoderPlugin = null;
                this.m_Compression = null;
			}

			// Raised for every successful removal, including the one that released the plug-in.
			IngestEncoderEvents.Instance.RaiseSourceRemoved( this, new SourceEventArgs( this.ID, source ) );
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetAudioChannelCount()
		{
			// Prefers the audio source and otherwise asks the video source for its
			// AUDIO.CHANNELCOUNT; with neither source the count is 0.
			ushort srcId = ( EncoderPlugin.AudioSourceID != 0 ) ? EncoderPlugin.AudioSourceID : EncoderPlugin.VideoSourceID;

			int channelCount = 0;
			if( srcId > 0 ) {
				_MIParameter channelCountKey = new _MIParameter();
				int result = EncoderPlugin.GetSourceParameter2( srcId, MI2_KEY_GROUP_AUDIO, MI2_KEY_AUDIOCHANNELCOUNT, ref channelCountKey );
				// A missing value leaves the count at 0; any other value is converted with
				// Convert.ToInt32.
				if( channelCountKey.Value != null ) {
					channelCount = Convert.ToInt32( channelCountKey.Value );
				}

			}
			return channelCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DoAudioSourceChanged()
		{
			if( EncoderPlugin == null ) {
				return;
			}

			int audioChannelCount = GetAudioChannelCount();

			// Each profile's mixer is resized to the new source count, and a mixer is created for
			// a profile that has none; the target count comes from the profile's compression
			// settings.
			for( int i = 0; i < m_Profiles.Count; i++ ) {
				IIngestProfile profile = m_Profiles[i];
				MI2EncoderCompressionSettings setting = profile.Compression;
				if( setting.AudioMixerSettings == null ) {
					setting.AudioMixerSettings = new MI2AudioMixerSettings();
				}
				setting.AudioMixerSettings.SourceChannelCount = audioChannelCount;
				setting.AudioMixerSettings.TargetChannelCount = setting.GetAudioChannelCount();
				setting.AudioMixerSettings.UpdateChannelsByChannelCounts();

				// For profiles that are neither stream copy nor QT, the preset file of the
				// compression settings is handed to the profile's compression again and deleted
				// right after.
				if( profile.Compression.StreamCopy == null && profile.Compression.QT == null ) {
						FileInfo presetInfo = profile.Compression.FileInfo;
					if( presetInfo != null ) {
						profile.EncoderPluginCompression.SetPresetFile( presetInfo.FullName );
						File.Delete( presetInfo.FullName );
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetVideoFileInOut(double inSec, double outSec)
		{
			// Fails without a plug-in or a video source; otherwise sets both positions on the
			// video source.
			if( m_EncoderPlugin == null || m_EncoderPlugin.VideoSourceID <= 0 ) {
				return false;
			}

			return SetSourceInOut( EncoderPlugin.VideoSourceID, inSec, outSec );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetAudioFileInOut(double inSec, double outSec)
		{
			if( m_EncoderPlugin == null || m_EncoderPlugin.AudioSourceID <= 0 ) {
				return false;
			}

			return SetSourceInOut( EncoderPlugin.AudioSourceID, inSec, outSec );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetSourceInOut(ushort srcId, double inSec, double outSec)
		{
			_MISource source = new _MISource();
			source.SourceID = srcId;
			m_IngestManager.Sources.GetSource( ref source );
			// The source's parameters are walked one by one until GetNextSourceParameter returns
			// non-zero; INPOS and OUTPOS are kept as modified copies of the value-type parameter.
			m_EncoderPlugin.StartSourceParameterNavigation( srcId );
			_MIParameter param = new _MIParameter();

			_MIParameter? inParam = null;
			_MIParameter? outParam = null;

			while( m_EncoderPlugin.GetNextSourceParameter( srcId, ref param ) == 0 ) {
				if( param.Name == "INPOS" ) {
					param.Value = inSec;
					inParam = param;
				} else if( param.Name == "OUTPOS" ) {
					param.Value = outSec;
					outParam = param;
				}
			}

			// Each position is written back only if the walk found it; true is returned even when
			// neither was found.
			if( inParam.HasValue ) {
				_MIParameter param2 = inParam.Value;
				m_EncoderPlugin.SetSourceParameter( srcId, ref param2 );
			}

			if( outParam.HasValue ) {
				_MIParameter param2 = outParam.Value;
				m_EncoderPlugin.SetSourceParameter( srcId, ref param2 );
			}

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetFileIn( bool vid, double pos )
		{
			// vid picks the video source, otherwise the audio source; the chosen one must have an
			// ID above 0.
			if( m_EncoderPlugin == null ) {
				return false;
			}

			if( vid ) {
				if( m_EncoderPlugin.VideoSourceID <= 0 ) {
					return false;
				}
				return SetSourceIn( m_EncoderPlugin.VideoSourceID, pos );
			} else {
				if( m_EncoderPlugin.AudioSourceID <= 0 ) {
					return false;
				}
				return SetSourceIn( m_EncoderPlugin.AudioSourceID, pos );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetFileOut(bool vid, double pos)
		{
			if( m_EncoderPlugin == null ) {
				return false;
			}

			if( vid ) {
				if( m_EncoderPlugin.VideoSourceID <= 0 ) {
					return false;
				}
				return SetSourceOut( m_EncoderPlugin.VideoSourceID, pos );
			} else {
				if( m_EncoderPlugin.AudioSourceID <= 0 ) {
					return false;
				}
				return SetSourceOut( m_EncoderPlugin.AudioSourceID, pos );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetSourceIn( ushort srcId, double pos )
		{
			_MISource source = new _MISource();
			source.SourceID = srcId;
			m_IngestManager.Sources.GetSource( ref source );
			m_EncoderPlugin.StartSourceParameterNavigation( srcId );
			_MIParameter param = new _MIParameter();

			_MIParameter? inParam = null;

			// Same walk as SetSourceInOut, but only INPOS is changed.
			while( m_EncoderPlugin.GetNextSourceParameter( srcId, ref param ) == 0 ) {
				if( param.Name == "INPOS" ) {
					param.Value = pos;
					inParam = param;
				}
			}

			if( inParam.HasValue ) {
				_MIParameter param2 = inParam.Value;
				m_EncoderPlugin.SetSourceParameter( srcId, ref param2 );
			}

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetSourceOut( ushort srcId, double pos )
		{
			_MISource source = new _MISource();
			source.SourceID = srcId;
			m_IngestManager.Sources.GetSource( ref source );
			m_EncoderPlugin.StartSourceParameterNavigation( srcId );
			_MIParameter param = new _MIParameter();

			_MIParameter? outParam = null;

			// Same walk as SetSourceInOut, but only OUTPOS is changed.
			while( m_EncoderPlugin.GetNextSourceParameter( srcId, ref param ) == 0 ) {
				if( param.Name == "OUTPOS" ) {
					param.Value = pos;
					outParam = param;
				}
			}

			if( outParam.HasValue ) {
				_MIParameter param2 = outParam.Value;
				m_EncoderPlugin.SetSourceParameter( srcId, ref param2 );
			}

			return true;
		}

		/// <summary>
		/// Add an INgest profile using a compression settings object. (We don't need the Filename on this object actually)
		/// </summary>
		/// <param name="_compressionSettings">Compression setting for new profile.</param>
		/// <returns>Boolean True=Success | False=Failure</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddProfile(Settings.MI2EncoderCompressionSettings _compressionSettings)
		{
			// Checks before loading the preset: at most 20 profiles, AdvancedControl2 for the
			// current count and AdvancedControl for the format; each refusal is reported and shown
			// unless the encoder is in the background or messages are disabled. The filename
			// overload then repeats the count checks and checks the format of the loaded file.
			if (m_Profiles.Count >= 20 ) {
				string msg = m_Language.GetStatement( xmlErr, "ENCODERPROFILES20");
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}
			if ( !m_IngestManager.AdvancedControl2( m_Profiles.Count )  ) {
				string msg = m_Language.GetStatement( xmlErr, "ENCODERRADVCONTROL"  );
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}
			if ( !m_IngestManager.AdvancedControl( _compressionSettings.Format ) ) {
				string msg = m_Language.GetStatement( xmlErr, "ENCODERCOMPNTALWD" );
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}

			// Load us
			return AddProfile( _compressionSettings.Filename );
		}

		/// <summary>
		/// Add an Ingest profile using a filename
		/// </summary>
		/// <param name="_compressionPresetFilename">Compression Preset File to use for Simple Interface.</param>
		/// <returns>Boolean True=Success | False=Failure</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddProfile( string _compressionPresetFilename )
		{
			if (m_Profiles.Count >= 20 ) {
				string msg = m_Language.GetStatement( xmlErr, "ENCODERPROFILES20");
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}
			if ( !m_IngestManager.AdvancedControl2( m_Profiles.Count )  ) { // zero based
				string msg = m_Language.GetStatement( xmlErr, "ENCODERRADVCONTROL"  );
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}

			// The factory binds the new profile to this encoder; LoadCompression fills its
			// settings from the preset file, and a failure returns false without a message.
			IIngestProfile profile = m_ProfileFactory.Create( this );
				
			if( !profile.LoadCompression( _compressionPresetFilename ) ) {
				return false;
			}

            Engine.Settings.MI2OutputSettings.CheckOutputTags(profile.Output.Settings, profile.Compression);

            // The format is known only after loading, so it is checked here rather than up front.
            if ( !m_IngestManager.AdvancedControl( profile.Compression.Format ) ) {
				string msg = m_Language.GetStatement( xmlErr, "ENCODERCOMPNTALWD" );
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}

			// Profiles without a mixer get a straight one in which channel n takes source channel
			// n while the source has it; for example 2 source and 4 target channels map channels 1
			// and 2 to sources 1 and 2 and leave 3 and 4 without a source, and a target of -1
			// means as many as the source.
			if( profile.Compression.AudioMixerSettings == null || profile.Compression.AudioMixerSettings.Channels == null ) {
				MI2AudioMixerSettings audioMixerSettings = new MI2AudioMixerSettings();
				audioMixerSettings.Channels = new List<MI2AudioMixerChannel>();
				audioMixerSettings.SourceChannelCount = this.GetAudioChannelCount();
				audioMixerSettings.TargetChannelCount = profile.Compression.GetAudioChannelCount();
				if (audioMixerSettings.TargetChannelCount == -1) {
					audioMixerSettings.TargetChannelCount = audioMixerSettings.SourceChannelCount;
				}

				for (int cur = 1; cur <= audioMixerSettings.TargetChannelCount; cur++) {
					MI2AudioMixerChannel channel = new MI2AudioMixerChannel(cur, MI2AudioMix.SourceChannel);
					if (cur <= audioMixerSettings.SourceChannelCount) {
						channel.AddSourceChannel(cur);
					}
					audioMixerSettings.Channels.Add(channel);
				}
				profile.Compression.AudioMixerSettings = audioMixerSettings;
			}

			// Create us
			if( profile.Compression.Format == 12 ) {
				// Multi-compression renderer do not need to save Preset value.
				// Only one file use for this format that is created on PluginLoad.
				profile.EncoderPluginCompression = ( (IMISourceCompression)m_EncoderPlugin.compression ).GetCompression( 0 );
			} else { // single compression renderer. (ex: QuickTime)
				// Every other format adds a compression built from the preset file; a null result
				// is turned into an exception so both failures share the reporting path.
				FileInfo presetInfo = null;
				try {
						presetInfo = profile.Compression.FileInfo;
					IMICompression comp = ( (IMISourceCompression)m_EncoderPlugin.compression ).AddCompression( presetInfo.FullName );
					if( comp == null ) {
						throw new Exception( "IMIEncoder.compression.AddCompression returned null indicating to the parent Encoder that we need to be removed" );
					}
					profile.EncoderPluginCompression = comp;
				} catch( Exception e ) {
					var msg = string.Format( m_Language.GetStatement( xmlErr, "Enc10" ), e.Message );
					{
						m_Reports.Error( Name, msg );
						// Formats 7, 23 and 25 additionally show the invalid preset message.
						if( profile.Compression.Format == 7 || profile.Compression.Format == 23 || profile.Compression.Format == 25 ) {
							if( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
								m_UIService.MessageBox.Show( m_Language.GetStatement( xmlErr, "INVALIDPRESET" ) );
							}
						}
					}
					return false;
				} finally {
					if( presetInfo != null ) {
						File.Delete( presetInfo.FullName );
					}
				}
			}

			// The last overload repeats the checks and registers the profile.
			return AddProfile( profile );
		}

		/// <summary>
		/// Add an Ingest profile using MI2EncoderProfileSettings object.
		/// </summary>
		/// <param name="_settings">Profile Settings object to create new profile.</param>
		/// <returns>Boolean True=Success | False=Failure</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddProfile( Settings.MI2EncoderProfileSettings _settings )
		{
			if (m_Profiles.Count >= 20 ) {
				string msg = m_Language.GetStatement( xmlErr, "ENCODERPROFILES20");
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}
			if ( !m_IngestManager.AdvancedControl2( m_Profiles.Count )  ) { // zero based
				string msg = m_Language.GetStatement( xmlErr, "ENCODERRADVCONTROL"  );
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}

			if ( !m_IngestManager.AdvancedControl( _settings.Compression.Format ) ) {
				string msg = m_Language.GetStatement( xmlErr, "ENCODERCOMPNTALWD" );
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}

			// Load us
			IIngestProfile profile = m_ProfileFactory.Create( this );

			// The saved settings are assigned to the new profile first; the plug-in and
			// compression checks below then decide whether it is kept.
			profile.Compression = _settings.Compression;
			profile.Output.Settings = _settings.Output;
			profile.FilterSettings = _settings.Filters;
			profile.Metadata = _settings.Metadata;

			// Create encoder
			if( m_EncoderPlugin == null ) {
				return false;
			}

			if( profile.Compression == null ) {
				return false;
			}

			if( profile.Compression.Format == 12 ) {
				// Multi-compression renderer do not need to save Preset value.
				// Only one file use for this format that is created on PluginLoad.
				profile.EncoderPluginCompression = ( (IMISourceCompression)m_EncoderPlugin.compression ).GetCompression( 0 );
			} else {
				FileInfo presetInfo = null;
				IMICompression comp = null;
				try {
						presetInfo = profile.Compression.FileInfo;
					comp = ( (IMISourceCompression)m_EncoderPlugin.compression ).AddCompression( presetInfo.FullName );
					if( comp == null ) {
						throw new Exception( "IMIEncoder.compression.AddCompression returned null indicating to the parent Encoder that we need to be removed" );
					}
					profile.EncoderPluginCompression = comp;
				} catch( Exception e ) {
					m_Reports.Error( Name, string.Format( m_Language.GetStatement( xmlErr, "Enc10" ), e.Message ) );
					return false;
				} finally {
					if( presetInfo != null ) {
						File.Delete( presetInfo.FullName );
					}
				}
			}

			// For output formats whose compression can use sources, the saved used sources are
			// attached from the common pool and their saved parameters reapplied.
			if( MI2EncoderCompressionSettings.IsOutputFormat( _settings.Compression.Format ) ) {
				IMISourceUser user = profile.EncoderPluginCompression as IMISourceUser;
				IMIConfigurable configurable = profile.EncoderPluginCompression as IMIConfigurable;

				if( user != null ) {
					try {
						if( _settings.Compression.UsedSources != null && _settings.Compression.UsedSources.Count > 0 ) {
							user.SetCommonSourcePool( m_IngestManager.Sources, true );
							for( int n = 0; n < _settings.Compression.UsedSources.Count; ++n ) {

								// A saved source the manager cannot find is skipped but stays in
								// the list.
								_MISource? newSource = m_IngestManager.FindSource( _settings.Compression.UsedSources[n] );
								if( newSource != null ) {
									_MISource mysource = (_MISource)newSource;

									// Add Source
									int ret = user.AddSource( mysource.SourceID );
									// A source the compression refuses is removed from the saved
									// list, and n is decreased so the next entry, now at the same
									// index, is not skipped.
									if( ret < 0 ) {
										_settings.Compression.UsedSources.RemoveAt( n );
										n--;
									} else {
										// Try to read the parameters of this source ..
										MI2EncoderSourceSettings srcSetting = _settings.Compression.UsedSources[n];
										if( srcSetting.SourceParameters != null ) {
											foreach( Settings.MI2EncoderSourceParameter keyValue in srcSetting.SourceParameters ) {
												_MIParameter temp = new _MIParameter();
												// load and set parameters.
												if( user.GetSourceParameter2( mysource.SourceID, keyValue.GroupName, keyValue.Name, ref temp ) == 0 ) {
													temp.Value = keyValue.Value;
													temp.FriendlyValue = keyValue.FriendlyValue;
													var r = user.SetSourceParameter( mysource.SourceID, ref temp );
												}
											}
										}
									}
								}
							}
						}
					} catch( Exception e ) {
						// Source errors are reported but do not stop the profile from being added.
						m_Reports.Error( Name, string.Format( m_Language.GetStatement( xmlErr, "Enc11" ), e.Message ) );
					}
				}
			}

			// Also covers a format 12 plug-in that returned no compression at index 0.
			if( profile.EncoderPluginCompression == null ) {
				return false;
			}

			return AddProfile( profile );
		}

		/// <summary>
		/// Add an Ingest profile using an IngestEncoderCompressionProfile object.
		/// </summary>
		/// <param name="_profile">Compression setting for new profile.</param>
		/// <returns>Boolean True=Success | False=Failure</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddProfile( IIngestProfile _profile )
		{
			if (m_Profiles.Count >= 20 ) {
				string msg = m_Language.GetStatement( xmlErr, "ENCODERPROFILES20");
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}
			if ( !m_IngestManager.AdvancedControl2( m_Profiles.Count )  ) { // zero based
				string msg = m_Language.GetStatement( xmlErr, "ENCODERRADVCONTROL"  );
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}

			if ( !m_IngestManager.AdvancedControl( _profile.Settings.Compression.Format ) ) {
				string msg = m_Language.GetStatement( xmlErr, "ENCODERCOMPNTALWD" );
				m_Reports.Error( Name, msg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( msg, MessageBoxIcon.Error );
				}
				return false;
			}

			// The list and the flag dictionary change together; Dictionary.Add throws
			// ArgumentException for a profile ID that is already present.
			m_Profiles.Add( _profile );
			m_ProfileStatusFlags.Add( _profile.ID, new DelayedSetFlag( TimeSpan.FromSeconds( 2 ) ) );

			// Raised only after both collections hold the profile.
			IngestEncoderEvents.Instance.RaiseOnProfileAdded( this, _profile );

			return true;
		}

		/// <summary>
		/// Remove an Ingest profile.
		/// </summary>
		///<param name="_profile">Which profile to delete.</param>
		/// <returns>bool success</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RemoveProfile(IIngestProfile _profile)
		{
			// Polling is stopped so UpdateStatistics does not read the list and flags while they
			// change, and restarted afterwards.
			m_UpdateStatistics.Stop( int.MaxValue );

			for (int n = 0; n < m_Profiles.Count; ++n) {
				if (m_Profiles[n].Equals(_profile)) {
					// Relies on the plug-in holding the profile's compression at the same index n
					// as the profile in m_Profiles.
					m_Profiles.RemoveAt(n);
					m_ProfileStatusFlags.Remove( _profile.ID );
					( (IMISourceCompression)this.Compression ).RemoveCompression( n );
					_profile.Suicide();

					IngestEncoderEvents.Instance.RaiseOnProfileRemoved( this, _profile );

					break;
				}
			}
			m_UpdateStatistics.Start();

			// True is returned whether or not the profile was found.
			return true;
		}
		
		/// <summary>
		/// Remove ALL Ingest Profiles.
		/// </summary>
		/// <returns>Boolean Success</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RemoveAllProfiles()
		{
			m_UpdateStatistics.Stop( int.MaxValue );

			// The head compression and the head profile are removed together so indices stay
			// aligned; if any step throws, false is returned with polling still stopped and the
			// flags not cleared.
			while( m_Profiles.Count > 0 ) {
				try {
					( (IMISourceCompression)this.Compression ).RemoveCompression( 0 );
					IIngestProfile itr = m_Profiles[0];
					m_Profiles.RemoveAt( 0 );
					itr.Suicide();

					IngestEncoderEvents.Instance.RaiseOnProfileRemoved( this, itr );

				} catch {
					return false;
				}
			}
			m_ProfileStatusFlags.Clear();
			m_UpdateStatistics.Start();

			return true;
		}
		#endregion

		#region ETC
		/// <summary>
		/// Thread function which updates the UI
		/// </summary>
		/// <returns>Thread state</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ThreadState UpdateStatistics( object _obj )
		{
			// Called repeatedly by the Thread wrapper; returning Continue keeps it looping, and
			// exceptions are reported rather than ending the thread.
			try {
				// Nothing to poll until a plug-in exists.
				if( m_Compression == null ) {
					return ThreadState.Continue;
				}
				// Statistics are skipped during transitions and during ES_Running (as opposed to
				// ES_Runned); they are collected in the steady states such as runned, paused,
				// stopped and prepared.
				if( this.m_EncoderState == _MIEncoderState.ES_Splitting ||
					this.m_EncoderState == _MIEncoderState.ES_Preparing ||
					this.m_EncoderState == _MIEncoderState.ES_Stopping ||
					this.m_EncoderState == _MIEncoderState.ES_Running ||
					this.m_EncoderState == _MIEncoderState.ES_Pausing ||
					this.m_EncoderState == _MIEncoderState.ES_Resetting ) {
					return ThreadState.Continue;
				}

				// Encoder-wide counters; checkDropStatus updates the drop tracking from them
				// before they are raised with a null profile.
				_MICompressionStatistics MyStats = this.m_Compression.Statistics;

				checkDropStatus( ref MyStats );
				IngestEncoderEvents.Instance.RaiseOnEncoderStatistics( this, null, ref MyStats );

				_MIEncoderState cst = this.m_EncoderState;
				bool hasProblem = false;
				// Update Current PolicyStatus in to IngestProfile
				for( int n = 0; n < m_Profiles.Count; ++n ) {
					IIngestProfile pro = m_Profiles[n];

					// While the encoder is runned, a profile whose compression state differs sets
					// its delayed flag and one that matches clears it; hasProblem takes the flag's
					// IsSet after the last mismatch.
					if( cst == _MIEncoderState.ES_Runned ) {
						DelayedSetFlag policyNotMetFlag = m_ProfileStatusFlags[pro.ID];

						_MIEncoderState tState = pro.EncoderPluginCompression.CompressionState;
						if( tState == cst ) {
							policyNotMetFlag.Clear();
						} else {
							policyNotMetFlag.Set();
							hasProblem = policyNotMetFlag.IsSet;
						}
					}
					// Each profile refreshes its own statistics, which are raised with the profile
					// attached.
					pro.UpdateStatistics();

					_MICompressionStatistics pStats = pro.Statistics;
					IngestEncoderEvents.Instance.RaiseOnEncoderStatistics( this, pro, ref pStats );
				}

				// PartiallyRunning changes only once the recording is over 2 seconds long;
				// Duration is in ticks, so 15,000,000 ticks (1.5 s) leaves it unchanged.
				if( cst == _MIEncoderState.ES_Runned ) {
					if( this.m_PartiallyRunning != hasProblem ) {
						TimeSpan ts = new TimeSpan( MyStats.Duration );
						if( ts.TotalSeconds > 2 ) {
							this.m_PartiallyRunning = hasProblem;
						}
					}
				} else {
					// Outside the runned state the flag is cleared at once, and the 110 ms sleep
					// slows polling.
					if( this.m_PartiallyRunning ) {
						this.m_PartiallyRunning = false;
					}
					System.Threading.Thread.Sleep( 110 );
				}
				return ThreadState.Continue;
			} catch( Exception e ) {
				// Errors are reported under the title "AsynchCallback" and polling goes on.
				m_Reports.Error( "AsynchCallback", e.ToString() );
				return ThreadState.Continue;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void checkDropStatus( ref _MICompressionStatistics stats )
		{
			// Dropped is a cumulative counter, so a rise since the previous poll means frames were
			// dropped in between.
			bool IsDropping = ( stats.Dropped > m_LastDropCount );

			// A counter lower than the last one closes any open run with a warning, makes the new
			// value the baseline, and opens a run at once if that value is non-zero.
			if( stats.Dropped < m_LastDropCount ) {//new encoderplugin?
				if( m_IsDropping ) {
					uint count = m_LastDropCount - m_DropStartCount;
					m_Reports.Warning( m_Name, string.Format( m_Language.GetStatement( xmlErr, "ENCUMSG1STOP" ), count.ToString(), m_LastDropCount ) );
				}
				m_IsDropping = false;
				m_DropStartCount = 0;
				m_LastDropCount = stats.Dropped;
				if( stats.Dropped > 0 ) {//Dropping right away.
					m_IsDropping = true;
					m_LastDropTime = DateTime.Now;
				}
			}

			// Example with polls reading 0, 5, 9 and 9: at 5 a run starts with m_DropStartCount 5
			// and DropStarted fires; at 9 it continues; the next 9 ends it once more than 0.8 s
			// have passed since the last rise, reporting 9 - 5 = 4 and firing DropFinished.
			if( IsDropping != m_IsDropping ) {
				if( IsDropping ) {
					m_IsDropping = true;
					m_DropStartCount = stats.Dropped;
					m_Reports.Warning( m_Name, m_Language.GetStatement( xmlErr, "ENCUSRSTART" ) );
					Action<IIngestEncoder>  eventHandler = DropStarted;
					if( eventHandler != null ) {
						eventHandler( this );
					}

					// The hub event is published when a run starts; the end of a run raises
					// DropFinished but publishes nothing.
					m_EventHub.Publish<EncoderDropStartedEvent>( new EncoderDropStartedEvent() {
						RecorderEncoder = this,
						EncoderName = m_Name,
						EncoderID = m_EncoderID.ToString()
					} );

				} else {
					// A pause in the counter shorter than 0.8 s keeps the run open.
					if( ( DateTime.Now - m_LastDropTime ).TotalSeconds > 0.8 ) {
						m_IsDropping = false;
						m_Reports.Warning( m_Name, string.Format( m_Language.GetStatement( xmlErr, "ENCUSRSTOP" ), ( m_LastDropCount - m_DropStartCount ).ToString(), m_LastDropCount ) );

						m_DropStartCount = stats.Dropped;
						Action<IIngestEncoder> eventHandler = DropFinished;
						if( eventHandler != null ) {
							eventHandler( this );
						}
					}
				}
			}

			// Count and time move only on polls that saw a rise, so the 0.8 s are measured from
			// the last rise.
			if( IsDropping ) {
				m_LastDropCount = stats.Dropped;
				m_LastDropTime = DateTime.Now;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Suspend()
		{
			// Suspend and Resume stop and restart statistics polling; they do not touch the
			// plug-in.
			m_UpdateStatistics.Stop( int.MaxValue );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Resume()
		{
			m_UpdateStatistics.Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void checkReInit()
		{
			// DeckLink
			if( m_IngestManager.ApplicationSettings.EncodeCardSettings.ReinitDecklinkOnRun ) {
				// Each card flag prepares the plug-in again before running when the plug-in
				// reports a matching compression format; a "QT PRORES" format with the first two
				// flags set is prepared twice.
				string format = Convert.ToString( this["Compression.Format"] );
				if( format == "QT" || format == "QT PRORES" ) {
					Prepare();
				}
			}

			// Osprey
			if( m_IngestManager.ApplicationSettings.EncodeCardSettings.ReinitOspreyOnRun ) {
				string format = Convert.ToString( this["Compression.Format"] );
				if( format == "QT PRORES" ) {
					Prepare();
				}
			}

			// DRC
			if( m_IngestManager.ApplicationSettings.EncodeCardSettings.ReinitDRCOnRun ) {
				string format = Convert.ToString( this["Compression.Format"] );
				if( format == "DNxHD" ) {
					Prepare();
				}
			}
		}
		#endregion

		#region Transport
		/// <summary>
		/// Helper function that returns if all profiles are at a given state
		/// </summary>
		/// <param name="stateToCheck">The State to check.</param>
		/// <returns><code>TRUE</code> if all profiles are at that state.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkAllProfilesAtState( _MIEncoderState stateToCheck )
		{
			// An encoder without profiles counts as being at any state.
			foreach( IIngestProfile itr in Profiles ) {
				if( itr.EncoderPluginCompression.CompressionState != stateToCheck )
					return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int RunAt(_MIEncoderTimeSourcesFlags tcSource, _MITime tcValue)
		{
			// Allowed from prepared, stopped and paused, or from runned while some profile is not
			// yet runned; every other state returns -1.
			switch( m_EncoderState ) {
				case _MIEncoderState.ES_Prepared:
				case _MIEncoderState.ES_Stopped:
				case _MIEncoderState.ES_Paused:
					break;
				case _MIEncoderState.ES_Runned:
					if( !checkAllProfilesAtState( _MIEncoderState.ES_Runned ) ) {
						break;
					}
					return -1;
				default:
					return -1;
			}
			m_SecondPass = false;
			m_StartedFromScheduler = false;
			RunningScheduleTask = null;

			// Missing profiles are reported and shown unless prompts or messages are off, but
			// unlike Run the timed start is still sent.
			if( m_Profiles.Count == 0 ) {
				m_Reports.Error( Name, m_Language.GetStatement( xmlErr, "ENCODERRRNOTPRES" ) );
				if( !m_IngestManager.ApplicationSettings.General.DontPrompt && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( m_Language.GetStatement( xmlErr, "ENCODERRRNOTPRES" ), m_Name, false );
				}
			}

			IMIEncoderTimedOperations timedEncoder = EncoderPlugin as IMIEncoderTimedOperations;
			// The caller's time value keeps its time but takes its flags from the plug-in's last
			// sample time for the same source.
			tcValue.TimeFlags = timedEncoder.GetLastSampleTime( tcSource ).TimeFlags;
			int ret = ( ( EncoderPlugin as IMIEncoderTimedOperations ) ).StartAt( tcSource, tcValue );
			return ret;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Run()
		{
			_MIEncoderState originalState = m_EncoderState;
			switch( originalState ) {
				case _MIEncoderState.ES_Prepared:
				case _MIEncoderState.ES_Stopped:
				case _MIEncoderState.ES_Paused:
					break;
				case _MIEncoderState.ES_Runned:
					if( !checkAllProfilesAtState( _MIEncoderState.ES_Runned ) )
						break;
					else
						return -1;
				default:
					return -1;
			}

			m_SecondPass = false;
			m_StartedFromScheduler = false;
			RunningScheduleTask = null;

			if( m_Profiles.Count == 0 ) {
				m_Reports.Error( Name, m_Language.GetStatement( xmlErr, "ENCODERRRNOTPRES" ) );
				if( !m_IngestManager.ApplicationSettings.General.DontPrompt && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( m_Language.GetStatement( xmlErr, "ENCODERRRNOTPRES" ), m_Name, false );
				}
			}


			if( m_EncoderPlugin == null || m_Profiles.Count == 0 ) {
				return -1;//nothing to run
			}

			checkReInit();

			IIngestProfile[] profs = Profiles;
			// Profiles already runned or paused keep their record counts; every other profile
			// restarts at 0.
			for( int i = 0; i < profs.Length; i++ ) {
				switch( profs[i].EncoderPluginCompression.CompressionState ) {
					case _MIEncoderState.ES_Runned:
						continue;
					case _MIEncoderState.ES_Paused:
						continue;
					default:
						profs[i].RecordCount = 0;
						break;
				}
			}

			// A fresh start resets the accumulated time and starts a new span; resuming from pause
			// sets the span start below instead, and restarting lagging profiles of a runned
			// encoder leaves the timing alone.
			if( originalState != _MIEncoderState.ES_Paused && originalState != _MIEncoderState.ES_Runned ) {
				m_OldRecordTotal = TimeSpan.FromTicks( 0 );
				this.m_StartTime = DateTime.Now;
			}

			// Refused when there is neither a video width nor any audio channel.
			if( VideoDimension.Width == 0 && GetAudioChannelCount() == 0 ) {
				m_Reports.Error( Name, m_Language.GetStatement( xmlErr, "ENCODERVIDEOSIZEZERO" ) );
				return -1;
			}

			int Result = 0;
			// The paused branch logs a resumed message on success and starts a new span, since
			// Pause has already added the previous one.
			if( m_EncoderState == _MIEncoderState.ES_Paused ) {
				Result = this.m_EncoderPlugin.Run();

				if( CheckError( Result ) ) {
					m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERRESUMED" ) );
				}
				this.m_StartTime = DateTime.Now;
			} else {
				Result = this.m_EncoderPlugin.Run();
				CheckError( Result );
				// The run message is logged only if m_EncoderState has already changed to runned
				// when Run returns.
				if( originalState != this.m_EncoderState && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
					m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERRUN" ) );
				}
			}
			return Result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Run( Ingest.Scheduler.EncoderParameters _params )
		{
			// Clears scheduler tracking and runs only the selected profiles through their own Run,
			// without the state checks of Run(); the value returned is that of the last profile
			// run, or 0 when none is selected.
			m_SecondPass = false;
			m_StartedFromScheduler = false;
			RunningScheduleTask = null;

			int result = 0;

			_MIEncoderState originalState = this.m_EncoderState;
			// checkReInit is skipped while the encoder is runned or paused.
			if( this.m_EncoderState != _MIEncoderState.ES_Runned && this.m_EncoderState != _MIEncoderState.ES_Paused ) {
				checkReInit();
			}

			IIngestProfile[] profs = Profiles;
			for( int i = 0; i < profs.Length; i++ ) {
				if( _params.AllProfiles || _params.ProfileIndices.Contains( i ) ) {
					result = profs[i].Run();
					CheckError( result );
				}
			}

			if( originalState != this.m_EncoderState && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
				m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERUN" ) );
			}

			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Run( Ingest.Scheduler.EncoderParameters _params, ScheduleItem task, DateTime triggerTime )
		{
			m_SecondPass = false;
			// Scheduler tracking is set before anything runs, so resetSchedulerTaskFields can
			// restore the outputs at the next pause, stop or split.
			m_StartedFromScheduler = true;
			m_SchedulerTriggerTime = triggerTime;
			RunningScheduleTask = task;

			int result = 0;

			_MIEncoderState originalState = this.m_EncoderState;
			if( this.m_EncoderState != _MIEncoderState.ES_Runned && this.m_EncoderState != _MIEncoderState.ES_Paused ) {
				checkReInit();
			}

			// Custom output needs a non-blank file name; the folder is replaced only when one is
			// given.
			bool customOutput = ( task.Output != null && task.Output.UseCustomOutput && !string.IsNullOrWhiteSpace( task.Output.FileName ) );

			IIngestProfile[] profs = Profiles;
			// With all profiles selected, each is tagged with the task name and marked as started
			// from the scheduler and, for custom output, has its folder and file name saved and
			// replaced; then the whole plug-in runs.
			if( _params.AllProfiles ) {
				for( int i = 0; i < profs.Length; i++ ) {
					IIngestProfile prof = profs[i];
					prof.RecordCount = 0;
					prof.Tags["Scheduler"] = task.Name;
					prof.StartedFromScheduler = true;
					if( customOutput ) {
						if( !string.IsNullOrEmpty( task.Output.Folder ) ) {
							prof.Output.Settings.FolderBeforeSchedulerRun = prof.Output.Settings.Folder.Folder;
							prof.Output.Settings.Folder.Folder = task.Output.Folder;
						}
						prof.Output.Settings.FileNameBeforeSchedulerRun = prof.Output.Settings.Filename;
						prof.Output.Settings.Filename = task.Output.FileName;
					}
				}
				result = this.m_EncoderPlugin.Run();
				CheckError( result );
			} else {
				// With a selection, the chosen profiles run individually with the task and trigger
				// time; they get the custom output but are not marked here as started from the
				// scheduler.
				for( int i = 0; i < profs.Length; i++ ) {
					if( _params.ProfileIndices.Contains( i ) ) {
						IIngestProfile prof = profs[i];
						if( customOutput ) {
							if( !string.IsNullOrEmpty( task.Output.Folder ) ) {
								prof.Output.Settings.FolderBeforeSchedulerRun = prof.Output.Settings.Folder.Folder;
								prof.Output.Settings.Folder.Folder = task.Output.Folder;
							}
							prof.Output.Settings.FileNameBeforeSchedulerRun = prof.Output.Settings.Filename;
							prof.Output.Settings.Filename = task.Output.FileName;
						}
						result = prof.Run( task, triggerTime );
						CheckError( result );
					}
				}
			}
			if( originalState != this.m_EncoderState && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
				m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERUN1" ) );
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int PauseAt(_MIEncoderTimeSourcesFlags tcSource, _MITime tcValue)
		{
			// Scheduler outputs are restored even when the pause is refused below.
			resetSchedulerTaskFields();

			// if not compressing then no need to stop
			if( m_EncoderPlugin != null && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
				IMIEncoderTimedOperations timedEncoder = EncoderPlugin as IMIEncoderTimedOperations;
				// Unlike Pause, this leaves the recorded time totals untouched.
				tcValue.TimeFlags = timedEncoder.GetLastSampleTime( tcSource ).TimeFlags;
				return ( EncoderPlugin as IMIEncoderTimedOperations ).PauseAt( tcSource, tcValue );
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Pause()
		{
			resetSchedulerTaskFields();

			// if not compressing then no need to stop
			if( m_EncoderPlugin != null && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
				// Example: a span started at 10:00:00 and paused at 10:05:30 adds 5:30 to
				// m_OldRecordTotal, and m_StartTime goes back to MinValue.
				if( m_StartTime != DateTime.MinValue ) {
					DateTime lastStart = m_StartTime;
					m_StartTime = DateTime.MinValue;
					m_OldRecordTotal = m_OldRecordTotal.Add( DateTime.Now - lastStart );
				}

				int result = this.m_EncoderPlugin.Pause();
				if( CheckError( result ) ) {
					// The paused message is logged whenever the plug-in accepts the call, without
					// waiting for the state callback.
					m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERPAUSED" ) );
				}
				return result;
			}

			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int StopAt(_MIEncoderTimeSourcesFlags tcSource, _MITime tcValue)
		{
			if( m_EncoderPlugin == null ) {
				return -1;
			}

			resetSchedulerTaskFields();

			// Already stopped, stopping or empty returns 0; runned or paused sends a timed stop;
			// any other state also falls through to 0.
			switch( m_EncoderState ) {
				case _MIEncoderState.ES_Stopped:
				case _MIEncoderState.ES_Stopping:
				case _MIEncoderState.ES_None:
					break;
				case _MIEncoderState.ES_Runned:
				case _MIEncoderState.ES_Paused:
					IMIEncoderTimedOperations timedEncoder = EncoderPlugin as IMIEncoderTimedOperations;
					tcValue.TimeFlags = timedEncoder.GetLastSampleTime( tcSource ).TimeFlags;
					return ( EncoderPlugin as IMIEncoderTimedOperations ).StopAt( tcSource, tcValue );
			}

			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Stop()
		{
			resetSchedulerTaskFields();

			if( m_EncoderPlugin != null ) {
				_MIEncoderState originalState = m_EncoderState;
				switch( originalState ) {
					case _MIEncoderState.ES_Stopped:
					case _MIEncoderState.ES_Stopping:
					case _MIEncoderState.ES_None:
						break;
					// Stopping from pause adds nothing: Pause has already added the running time
					// and left m_StartTime at MinValue.
					case _MIEncoderState.ES_Runned:
					case _MIEncoderState.ES_Paused:
						DateTime lastStart = m_StartTime;
						m_StartTime = DateTime.MinValue;
						if( lastStart != DateTime.MinValue )
							m_OldRecordTotal = m_OldRecordTotal.Add( DateTime.Now - lastStart );
						int result = this.m_EncoderPlugin.Stop();
						CheckError( result );
						// Clears the scheduler tag that the scheduler-driven Run put on each
						// profile.
						for( int i = 0; i < Profiles.Length; i++ ) {
							Profiles[i].Tags["Scheduler"] = null;
						}
						if( originalState != this.m_EncoderState && this.m_EncoderState == _MIEncoderState.ES_Stopped ) {
							m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERSTOPPED" ) );
						}
						return result;
				}
				return 0;//nothing to stop
			}
			return -1;//can't do that
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Stop( Ingest.Scheduler.EncoderParameters _params )
		{
			resetSchedulerTaskFields();

			int result = 0;

			_MIEncoderState originalState = this.m_EncoderState;
			// With all profiles the plug-in stops as a whole; otherwise only the selected profiles
			// stop, and only they lose their scheduler tag.
			if( _params.AllProfiles ) {
				result = this.m_EncoderPlugin.Stop();
				CheckError( result );
			} else {
				for( int i = 0; i < Profiles.Length; i++ ) {
					if( _params.ProfileIndices.Contains( i ) ) {
						result = Profiles[i].Stop( false );
						CheckError( result );
						Profiles[i].Tags["Scheduler"] = null;
					}
				}
			}
			if( originalState != this.m_EncoderState && this.m_EncoderState == _MIEncoderState.ES_Stopped ) {
				m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERSTOPPED1" ) );
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SplitAt(_MIEncoderTimeSourcesFlags tcSource, _MITime tcValue)
		{
			resetSchedulerTaskFields();

			// if not compressing then no need to split
			if( m_EncoderPlugin != null && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
				IMIEncoderTimedOperations timedEncoder = EncoderPlugin as IMIEncoderTimedOperations;
				tcValue.TimeFlags = timedEncoder.GetLastSampleTime( tcSource ).TimeFlags;
				return ( EncoderPlugin as IMIEncoderTimedOperations ).SplitAt( tcSource, tcValue );
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Split()
		{
			resetSchedulerTaskFields();

			// if not compressing then no need to split
			if( m_EncoderPlugin != null && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
				_MIEncoderState originalState = this.m_EncoderState;

				int result = this.m_EncoderPlugin.Split();
				CheckError( result );
				if( originalState != this.m_EncoderState && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
					m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERUN" ) );
				}
				return result;
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Split( Ingest.Scheduler.EncoderParameters _params )
		{
			resetSchedulerTaskFields();

			// if not compressing then no need to split
			if( m_EncoderPlugin != null && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
				int result = 0;

				_MIEncoderState originalState = this.m_EncoderState;
				// Each selected profile is sent its own Run while the encoder keeps running.
				for( int i = 0; i < Profiles.Length; i++ ) {
					if( _params.AllProfiles || _params.ProfileIndices.Contains( i ) ) {
						result = Profiles[i].Run();
						CheckError( result );
					}
				}
				if( originalState != this.m_EncoderState && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
					m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERUN" ) );
				}
				return result;
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Split( Ingest.Scheduler.EncoderParameters _params, ScheduleItem task, DateTime triggerTime )
		{
			resetSchedulerTaskFields();

			// if not compressing then no need to split
			if( m_EncoderPlugin != null && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
				int result = 0;

				_MIEncoderState originalState = this.m_EncoderState;
				for( int i = 0; i < Profiles.Length; i++ ) {
					if( _params.AllProfiles || _params.ProfileIndices.Contains( i ) ) {
						result = Profiles[i].Run( task, triggerTime );
						CheckError( result );
					}
				}
				if( originalState != this.m_EncoderState && this.m_EncoderState == _MIEncoderState.ES_Runned ) {
					m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "ENCODERTERUN1" ) );
				}
				return result;
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void resetSchedulerTaskFields()
		{
			// Only profiles marked StartedFromScheduler get their saved folder and file name back,
			// and only when the running task used custom output; the saved copies are cleared so a
			// second call changes nothing.
			if( m_StartedFromScheduler ) {
				if( RunningScheduleTask != null && RunningScheduleTask.Output.UseCustomOutput ) {
					foreach( IIngestProfile profile in this.Profiles ) {
						if( profile.StartedFromScheduler ) {
							if( !string.IsNullOrEmpty( profile.Output.Settings.FolderBeforeSchedulerRun ) ) {
								profile.Output.Settings.Folder.Folder = profile.Output.Settings.FolderBeforeSchedulerRun;
								profile.Output.Settings.FolderBeforeSchedulerRun = null;
							}
							if( !string.IsNullOrEmpty( profile.Output.Settings.FileNameBeforeSchedulerRun ) ) {
								profile.Output.Settings.Filename = profile.Output.Settings.FileNameBeforeSchedulerRun;
								profile.Output.Settings.FileNameBeforeSchedulerRun = null;
							}
						}
					}
				}
				// Cleared whether or not anything was restored.
				m_StartedFromScheduler = false;
				RunningScheduleTask = null;
			}
		}
		#endregion

		#region Preview
		/// <summary>
		/// Grab Frame
		/// </summary>
		/// <param name="width">Width in Pixels.</param>
		/// <param name="height">Height in Pixels.</param>
		/// <returns>Byte array in ARGB format of (WIDTH * HEIGHT * 4) size, or NULL on error</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] GrabEncoderFrame( int width, int height, string format )
		{
			try {
				object ar = null;
				// The native call fills ar with the frame data; any failure, including the lack of
				// a plug-in, returns null.
				m_EncoderPlugin.GetThumbnail( (uint)width, (uint)height, format, ref ar );
				return (byte[])ar;
			} catch {
				return null;
			}
		}
		#endregion

		#region Snapshot
		/// <summary>
		/// Take Snapshot
		/// </summary>
		/// <returns> TRUE if the creation of the image file succeeded </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TakeSnapshot()
		{
            // A paused encoder refuses snapshots with a report.
            if (m_EncoderState == _MIEncoderState.ES_Paused)
            {
                m_Reports.Error(Name, m_Language.GetStatement(xmlErr, "ENCCANNOTBESNAP"));
                return false;
            }
			if( m_SnapshotSettings == null ) {
				m_SnapshotSettings = new MtsEncoderSnapshotSettings();
			}

			string folder = m_SnapshotSettings.ImageFolder;
			string filename = m_SnapshotSettings.ImageFileName;

			// Trailing backslashes are trimmed and one added, so a folder with or without them
			// ends in exactly one.
			folder = folder.TrimEnd( new char[] { '\\' } );
			folder += @"\";

            // Tags let the file name pattern refer to the encoder name and the source width and
            // height.
            Engine.Storage.Tags tags = new Engine.Storage.Tags( null );
            tags[EngineTag.Encoder] = m_Name;
			var videoDimension = VideoDimension;
            tags["MEDIA_WIDTH"] = videoDimension.Width.ToString();
            tags["MEDIA_HEIGHT"] = videoDimension.Height.ToString();

			// Either the source size or the configured size.
			Size dim = m_SnapshotSettings.UseOriginalDimensions
				? videoDimension
				: new Size( m_SnapshotSettings.Width, m_SnapshotSettings.Height );

			filename = tags.GetDecodedText( filename );

			// Returns a unique full path, or null when the folder cannot be created.
			string newName = CheckNewSnapshotFilename( folder, filename, "." + m_SnapshotSettings.ImageFormat );

			if( newName != null ) {

				m_EncoderPlugin.CreateSnapShot( newName, (uint)dim.Width, (uint)dim.Height, m_SnapshotSettings.DeinterlaceMode );

                m_Reports.Information(Name, String.Format(m_Language.GetStatement(xmlErr, "ENCSNAPSHOTTAKEN"), newName));

                // The record gets the extension without its dot and at most 4 characters (".jpeg"
                // gives "jpeg"), and the directory length: for "C:\Snaps\a.png" that is 14 - 5 =
                // 9.
                FileRecordData attr = new FileRecordData((byte)0,
					Name, (byte)0, newName, 0,
					Path.GetExtension( newName ).Substring( 1, Math.Min( Path.GetExtension( newName ).Length - 1, 4 ) ),
					(short)(newName.Length - Path.GetFileName( newName ).Length),
					1, (byte)this.Mode, (byte)0, false, false, m_SnapshotSettings.ImageFormat.ToUpperInvariant());
				attr.IsProtected = false;
				var x = m_Files.AddNewRecord( attr );

			}

			if ( m_IngestManager.ApplicationSettings.SnapshotGeneralSettings.SendAsEmail ) {
				// The mail window is opened on the invoker's thread without waiting.
				m_IngestManager.Invoker.BeginInvoke( (Delegate)new Action<string>( showSendMailWindow ), newName);
			}

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void showSendMailWindow( string snapShotFilePath )
		{
			ObmenoSnapshotGeneralSettings setting = m_IngestManager.ApplicationSettings.SnapshotGeneralSettings;
            // Subject "VTR - " plus the encoder name; the body holds %...% placeholders for the UI
            // service and the snapshot is attached.
            m_UIService.ShowSendEmail( null, "VTR - " + m_Name, "--\r\nTimeline Username: %userName%\r\n--\r\nTime code In-Point: %tcIn%\r\nTime code Out-Point: %tcOut%\r\nMaterial: %materialDevice%\r\nDate: %timelineDate%\r\nArchive request-ID: %materialUnitid%\r\n--\r\nComment: \r\n\r\n", new string[] { snapShotFilePath } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string CheckNewSnapshotFilename( string _folder, string _filename, string _ext )
		{
			// First, try to create the valid filename
			_filename = MtsFileHelper.ReplaceInvalidChars( _filename, '_' );

			// Filename cannot be longer than 255 char
			int LastPathSeperator = 0;
			// The name is split at its last backslash into a directory part and a file part.
			LastPathSeperator = _filename.LastIndexOf( @"\" );
			string fileName = "";
			string fileDir = "";
			// A separator at index 0 is treated as no directory part.
			if( LastPathSeperator > 0 ) {
				fileName = _filename.Substring( LastPathSeperator + 1, _filename.Length - LastPathSeperator - 1 );
				fileDir = _filename.Substring( 0, LastPathSeperator + 1 );
			} else {
				fileName = _filename;
			}
			fileName = ObmenoFileHelper.TrimFilePath( fileName );
			// If directory part and name together exceed 255 characters, the directory part is
			// dropped.
			if( fileDir.Length + fileName.Length > 255 ) {
				_filename = fileName;//remove path.
			} else {
				_filename = fileDir + fileName;
			}

			//Path cannot be longer than 255
			if( _folder.Length + _filename.Length > 255 ) {//too long
				// First trim folder path if over 248 chars
				if( _folder.Length > 248 ) {
					// When folder and name together exceed 255 characters, a folder over 248
					// characters is cut back to its root.
					_folder = Path.GetPathRoot( _folder.Substring( 0, 248 ) );
				}

				// Then trim filename if too long
				int diff = _folder.Length + _filename.Length - 250;
				// The name is then shortened from its end so the total is 250; for example folder
				// 30 and name 240 give 270, diff 20, name 220.
				if( diff > 0 ) {
					_filename = _filename.Remove( _filename.Length - diff, diff );
				}
			}

			//if filename is blank we'll use a date
			if( _filename == "" ) {
				// An empty name is replaced by the current date and time with invalid characters
				// replaced.
				DateTime dt = DateTime.Now;
				_filename = MtsFileHelper.ReplaceInvalidChars( dt.ToString(), '_' );
			}

			//Next, make sure the folder exists
			string folder = Path.GetDirectoryName( _folder + _filename );
			// The folder includes any directory part left in the name.
			DirectoryInfo folderInfo = new DirectoryInfo( folder );

			// A newly created folder holds no files, so the name is returned without the numbering
			// check.
			if( !folderInfo.Exists ) {
				try {
					folderInfo.Create();
				} catch( Exception ) {
					return null;
				}

				// GetFileNameWithoutExtension strips only the appended extension, and surrounding
				// spaces are trimmed.
				string file = Path.GetFileNameWithoutExtension( _folder + _filename + _ext );
				file = file.Trim();//trim front & back spaces
				string nextFileName = folderInfo.FullName + @"\" + file + _ext;
				return nextFileName;
			}

			//Last, make sure it doesn't already exist - we'll add numbers until it doesn't
			string fileName2 = Path.GetFileNameWithoutExtension( _folder + _filename + _ext );
			fileName2 = fileName2.Trim();
			string base2FileName = folderInfo.FullName + @"\" + fileName2;

			FileInfo newFileInfo = new FileInfo( base2FileName + _ext );
			int n = 1;
			// The first free name wins: "name.png", then "name_1.png", "name_2.png" and so on.
			while( newFileInfo.Exists ) {
				newFileInfo = new FileInfo( base2FileName + "_" + n.ToString( CultureInfo.InvariantCulture ) + _ext );
				++n;
			}
			return newFileInfo.FullName;
		}
		#endregion

		#region Encoder Results
		/// <summary>
		/// Raise Encoder Error
		/// </summary>
		/// <param name="_result">Result from native Plugin code.</param>
		/// <returns>Boolean Retry?</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CheckError( int _result )
		{
			// Non-negative results are successes and return true; every negative one returns false
			// after reporting.
			if( _result >= 0 ) {
				return true;
			}

			// Three known codes get their own localized message, one is ignored, and any other is
			// turned into a message by Marshal.GetExceptionForHR; every report uses the localized
			// error title from the report group.
			if ( _result == -2147220220 ) {
				string smsg = m_Language.GetStatement( xmlErr, "ENCODERNOCARDERROR" );
				m_Reports.Error( m_Language.GetStatement(xmlErr_key,"ENCODERERROCCUR"), smsg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( string.Format( m_Language.GetStatement( xmlErr, "ENCODERERRCOMMONMSG" ), smsg ), MessageBoxIcon.Error );
				}
			} else if ( _result == -2147220218 ) {
				string smsg = m_Language.GetStatement( xmlErr, "ENCODERCANCELSTRT" );
				m_Reports.Error( m_Language.GetStatement(xmlErr_key, "ENCODERERROCCUR" ), smsg ); 
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( string.Format( m_Language.GetStatement( xmlErr, "ENCODERERRCOMMONMSG" ), smsg ), MessageBoxIcon.Error );
				}
			} else if ( _result == -2147220221 ) {
				// niente
			} else if ( _result == -2147220217 ) {
				string smsg = m_Language.GetStatement( xmlErr, "ENCODERALRDREC" );
				m_Reports.Error( m_Language.GetStatement(xmlErr_key,"ENCODERERROCCUR"), smsg );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( string.Format( m_Language.GetStatement( xmlErr, "ENCODERERRCOMMONMSG" ), smsg ), MessageBoxIcon.Error );
				}
			} else {
				Exception e = Marshal.GetExceptionForHR( _result );
				m_Reports.Error( m_Language.GetStatement(xmlErr_key,"ENCODERERROCCUR"), e.Message );
				if ( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( string.Format( m_Language.GetStatement( xmlErr, "ENCODERERRCOMMONMSG" ), e.Message ), MessageBoxIcon.Error );
				}
			}
			return false;
		}

		/// <summary>
		/// Raise Encoder State: Run EncoderStateChanged on State Change is necessary.
		/// </summary>
		/// <param name="state">_MIEncoderState State to Raise.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RaiseOnEncoderState( _MIEncoderState state )
		{
			// The internal event fires for every state; only paused, runned and stopped are mapped
			// and published on the hub.
			IngestEncoderEvents.Instance.RaiseOnEncoderState( this, state );
			if( state == _MIEncoderState.ES_Paused
				|| state == _MIEncoderState.ES_Runned
				|| state == _MIEncoderState.ES_Stopped ) 
			{
				MtsEncoderState obmenoState = MtsEncoderState.Stopped;

				if( state == _MIEncoderState.ES_Paused ) {
					obmenoState = MtsEncoderState.Paused;
				} else if( state == _MIEncoderState.ES_Runned ) {
					obmenoState = MtsEncoderState.Running;
				}

				m_EventHub.Publish<EncoderStateEvent>( new EncoderStateEvent() {
					RecorderEncoder = this,
					EncoderName = Name,
					EncoderID = ID.ToString(),
					State = obmenoState
				});
			}
		}
		#endregion

		#region GUID
		/// <summary>
		/// Compare Enocders By Guid.
		/// </summary>
		/// <param name="_encID">Guid to Compare.</param>
		/// <returns>Boolean - Are equal or not?</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals(Guid _encID)
		{
			// Compares only the identity, so two encoders with the same ID are equal.
			return ( ID.Equals( _encID ) );
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setPreviewEnable() {
			// The compression preview runs only while both preview flags are on; the plug-in's own
			// PreviewEnable is a separate flag.
			IMISourceCompression comp = (IMISourceCompression)m_EncoderPlugin.compression;
            comp.PreviewEnable = ( m_PreviewEnabled && m_DrawPreviewVideo );
			// The first time this finds the plug-in preview off after creation, it switches it on
			// and off once and clears m_FirstDisablePreview, so it happens once per plug-in.
			if( !m_EncoderPlugin.PreviewEnable && m_FirstDisablePreview ) {
				m_EncoderPlugin.PreviewEnable = true;
				m_EncoderPlugin.PreviewEnable = false;
				m_FirstDisablePreview = false;
			}

			IngestEncoderEvents.Instance.RaiseOnPreviewChanged( this, new EncoderEventArgs( this ) );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void _webRTCEvents_OnResult( UInt32 Result )
		{
			// Stored so LastWebRTCError can report it; 0 is logged as operational, anything else
			// as an error with its code.
			m_lastWebRTCError = Result;
			if( Result == 0 ) {
				m_Reports.Information( Name, "WebRTC operational" );
			} else {
				m_Reports.Error( Name, "WebRTC error, code: " + Result.ToString() );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MI2Encoder_UpdateStreamSettings()
		{
			updateStreamingSettings();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateStreamingSettings()
		{
			// Without stream settings nothing is changed, leaving any stream the plug-in already
			// has.
			if( m_StreamSettings == null ) {
				return;
			}
			IMISourceCompression compression = (IMISourceCompression)m_EncoderPlugin.compression;
			// Streaming off disables both stream kinds.
			if( !Streaming ) {
				compression.EnableRtpRtmpStream( false );
				compression.EnableWebRTCStream( false );
			} else {
				// A compressed stream is initialized from the preset file of the stream settings
				// before being enabled; a WebRTC stream from its native settings, and only when
				// WebRTC settings exist.
				if( m_StreamSettings.StreamingType == EncoderStreamingType.Compressed ) {
					FileInfo info = m_StreamSettings.FileInfo;
					compression.InitializeRtpRtmpStream( info.FullName );
					compression.EnableRtpRtmpStream( true );
				} else if( m_StreamSettings.StreamingType == EncoderStreamingType.WebRTC ) {
					if( m_StreamSettings.WebRTC != null ) {
						_WebRTCSettings settings = m_StreamSettings.WebRTC.ToNativeSettings();
						compression.InitializeWebRTCStream( ref settings );
						compression.EnableWebRTCStream( true );
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isWebRTCSettingsValid( WebRTCSettings sett )
		{
			// Signalling Server
			if( string.IsNullOrWhiteSpace(sett.SignallingServer) ) {
				// Both the signalling server and the room must be non-blank.
				return false;
			}
			// Room
			if( string.IsNullOrWhiteSpace(sett.Room) ) {
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isCompressedSettingsValid( MI2EncoderStreamSettings sett )
		{
			return sett.Compressed != null;
		}	

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MI2Encoder_OnSourceParameterUpdate( ushort _sourceID, ushort _parameterKeyID )
		{
			// Plug-in callback; ignored during teardown, which processSourceParameterUpdate checks
			// again.
			if( m_Disposing ) {
				return;
			}

			processSourceParameterUpdate( _sourceID, _parameterKeyID );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processSourceParameterUpdate( ushort _sourceID, ushort _parameterKeyID )
		{
			if( m_Disposing ) {
				return;
			}
			try {
				_MIParameter updated = new _MIParameter();
				updated.KeyID = _parameterKeyID;
				// The callback gives only the key ID; the lookup fills in the name and value.
				m_EncoderPlugin.GetSourceParameter( _sourceID, ref updated );

				// Frame rate keys refresh m_SourceFrameRate at once, on the callback's thread.
				if( updated.Name == "NUMERATORS" || updated.Name == "FRAMERATE" ) {
					readSourceFrameRate();
				}

				// The UI event is posted to the invoker without waiting and is not raised when
				// there is no invoker; any failure in this method is swallowed.
				if( m_IngestManager.Invoker != null ) {
					m_IngestManager.Invoker.BeginInvoke( (Action)(() =>
													IngestEncoderEvents.Instance.RaiseSourceParameterUpdate( this, new ParameterEventArgs(this.ID,updated) ) ) );
				}
			} catch {
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MI2Encoder_OnEncoderState( _MIEncoderState _encoderState )
		{
			// Error states are not stored: m_EncoderState keeps its last value, the first profile
			// whose compression is in error is named in the report title as Name.Profile, and the
			// message comes from a fixed HRESULT.
			if( _encoderState == _MIEncoderState.ES_Error ) {
				uint errorId = 0x80004004;
				Exception e = Marshal.GetExceptionForHR( (int)errorId );
				string offenderName = null;
				for( int n = 0; n < m_Profiles.Count; ++n ) {
					if( m_Profiles[n].EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Error ) {
						offenderName = m_Profiles[n].Compression.Name;
						break;
					}
				}
				string smsg = String.Format( m_Language.GetStatement( xmlErr, "ENCODERERRCOMMONMSG" ), e.Message );
				m_Reports.Error( Name + ( offenderName != null ? "." + offenderName : "" ), smsg );
				if( !m_IsBackground && !m_IngestManager.ApplicationSettings.WarningSettings.DisableEncoderErrorMessages ) {
					m_UIService.MessageBox.Show( smsg, Name + ( offenderName != null ? "." + offenderName : "" ), MessageBoxIcon.Error );
				}
				return;
			}
			
			m_EncoderState = _encoderState;

			if( _encoderState == _MIEncoderState.ES_Stopped ) {
				// A stop resets the drop baseline, so the next recording's counter starting from 0
				// is not read as lower than before.
				m_LastDropCount = 0;
			}

			bool sendStateChange = true;

			// Multipass: the first stop with any MultiPass profile sets m_SecondPass, hides the
			// stop from listeners and runs the plug-in again; the stop that ends that pass clears
			// the flag and is reported, and states in between are reported as usual.
			if( _encoderState == _MIEncoderState.ES_Stopped ) {
				if( m_SecondPass ) {
					m_SecondPass = false;
				} else {
					// See if any of the profiles need a 2nd pass (only supported by certain codecs - multipass)
					bool secondPass = false;
					for( int n = 0; n < m_Profiles.Count; ++n ) {
						if( m_Profiles[n].MultiPass ) {
							secondPass = true;
							break;
						}
					}
					if( secondPass ) {
						m_SecondPass = true;
						sendStateChange = false;
						m_EncoderPlugin.Run();
					}
				}
			}

			// Listeners of EncoderStateChanged are called before the internal and hub events.
			if( sendStateChange && EncoderStateChanged != null ) {
				EncoderStateChanged( this, _encoderState );
			}

			if( sendStateChange ) {
				RaiseOnEncoderState( _encoderState );
			}
		}

		#region signals
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void VideoSignalEvent_OnSignalStatusChanged( IMIEncoder _pEncoder, _MISignalStatus _Status )
		{
			try{
				// Signal changes are processed on the invoker's thread; a failure to post the
				// video change is swallowed.
				m_IngestManager.Invoker.BeginInvoke(
					(Action<bool,_MISignalStatus>)processSignalEvent,true, _Status );
			}catch {
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AudioSignalEvent_OnSignalStatusChanged( IMIEncoder _pEncoder, _MISignalStatus _Status )
		{
			m_IngestManager.Invoker.BeginInvoke(
				(Action<bool,_MISignalStatus>)processSignalEvent, false, _Status );
		}
		/// <summary>
		/// Runs on the UI thread. Log entries are written only on Exists→Lost and Lost→Restored
		/// transitions, so repeated reports stay silent. Only video changes raise the encoder event;
		/// both publish EncoderSignalStatusEvent for the alerters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processSignalEvent( bool vidSig, _MISignalStatus sigStatus ) {
			bool sendEvent = false;
			// Lost is logged only when coming from Exists; from the initial state it is recorded
			// silently.
			if( sigStatus == _MISignalStatus.MISignalLost ) {
				if( vidSig ) {
					if( m_VidSigStatus == SignalStatus.Exists ) {
						sendEvent = true;
						m_VidSigStatus = SignalStatus.Lost;
						m_Reports.Error( Name, m_Language.GetStatement( xmlErr, "SigLostVideo" ) );
					}
					m_VidSigStatus = SignalStatus.Lost;
				} else {
					if( m_AudSigStatus == SignalStatus.Exists ) {
						sendEvent = true;
						m_Reports.Error( Name, m_Language.GetStatement( xmlErr, "SigLostAudio" ) );
					}
					m_AudSigStatus = SignalStatus.Lost;
				}
			} else if( sigStatus == _MISignalStatus.MISignalRecovered ) {
				if( vidSig ) {
					if( m_VidSigStatus == SignalStatus.Lost ) {
						sendEvent = true;
						m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "VideoSigRestored" ) );
					}
					m_VidSigStatus = SignalStatus.Exists;
				} else {
					if( m_AudSigStatus == SignalStatus.Lost ) {
						sendEvent = true;
						m_Reports.Information( Name, m_Language.GetStatement( xmlErr, "AudioSigRestored" ) );
					}
					m_AudSigStatus = SignalStatus.Exists;
				}
			} else if( sigStatus == _MISignalStatus.MISignalActive ) {
				// Active records the signal without logging or events, so the first Active turns
				// the initial state into Exists and makes a later loss reportable.
				if( vidSig ) {
					m_VidSigStatus = SignalStatus.Exists;
				} else {
					m_AudSigStatus = SignalStatus.Exists;
				}
			}

			if( sendEvent ) {
				if( vidSig ) {
					IngestEncoderEvents.Instance.RaiseOnVideoSignalStatusChanged( this, m_VidSigStatus == SignalStatus.Exists );
				}

				// The published flag reports the new state of the signal that changed.
				m_EventHub.Publish<EncoderSignalStatusEvent>( new EncoderSignalStatusEvent() {
					RecorderEncoder = this,
					EncoderName = m_Name,
					EncoderID = m_EncoderID.ToString(),
					IsVideo = vidSig,
					IsSignalExists = ( vidSig ? m_VidSigStatus : m_AudSigStatus ) == SignalStatus.Exists
				} );
			}
		}
		#endregion signals

		#region Batch capture methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BatchCapture_OnRequestCapture( object sender, System.ComponentModel.CancelEventArgs e )
		{
			IUserInterfaceService uiService = m_UIService;
			// Cancel starts true, so every early return refuses the capture; it is cleared only
			// after mode, profiles and idleness are settled.
			e.Cancel = true;
			// Offers to switch to batch capture mode; declining refuses.
			if( m_mode != MI2EncoderRecordingMode.BatchCapture ) {
				DialogResult result = uiService.MessageBox.Show( m_Language.GetStatement( xmlErr, "SwitchBatchMode" ), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation );
				if( result == DialogResult.No ) {
					return;
				}
				Mode = MI2EncoderRecordingMode.BatchCapture;
			}
			// Without profiles the request is always refused, optionally opening the profile
			// editor.
			if( Profiles.Length == 0 ) {
				DialogResult result = uiService.MessageBox.Show( m_Language.GetStatement( xmlErr, "ConfigureProfilesNow" ), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation );
				if( result != DialogResult.No ) {
					uiService.ShowProfilesEditor( this );
				}
				return;
			}
			// A busy encoder is stopped after confirmation, whatever Stop returns.
			if( !IsIdle ) {
				DialogResult result = uiService.MessageBox.Show( m_Language.GetStatement( xmlErr, "StopCommand" ), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation );
				if( result == DialogResult.No ) {
					return;
				}
				int res = Stop();
			}
			e.Cancel = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BatchCapture_OnRequestAbort( object sender, System.ComponentModel.CancelEventArgs e )
		{
			// Calls from another thread are run again synchronously on the invoker's thread;
			// Cancel is set when Stop fails.
			if( m_IngestManager.Invoker != null && m_IngestManager.Invoker.InvokeRequired ) {
				m_IngestManager.Invoker.Invoke( new System.ComponentModel.CancelEventHandler( this.BatchCapture_OnRequestAbort ), sender, e );
			} else {
				int res = Stop();
				e.Cancel = (res < 0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BatchCapture_OnRequestStop( IBatchCapturer sender, CaptureItem currentItem, System.ComponentModel.CancelEventArgs e )
		{
			// When the capturer drives the encoder itself, stop requests are left to it and Cancel
			// is not touched.
			if( sender.SupportsEncoderAutoManage ) {
				return;
			}

			if( m_IngestManager.Invoker != null && m_IngestManager.Invoker.InvokeRequired ) {
				m_IngestManager.Invoker.Invoke( new BatchCaptureEventHandler( this.BatchCapture_OnRequestStop ), sender, currentItem, e );
			} else {
				int res = Stop();
				e.Cancel = (res < 0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BatchCapture_OnRequestPause( IBatchCapturer sender, CaptureItem currentItem, System.ComponentModel.CancelEventArgs e )
		{
			if( sender.SupportsEncoderAutoManage ) {
				return;
			}

			if( m_IngestManager.Invoker != null && m_IngestManager.Invoker.InvokeRequired ) {
				m_IngestManager.Invoker.Invoke( new BatchCaptureEventHandler( this.BatchCapture_OnRequestPause ), sender, currentItem, e );
			} else {
				int res = Pause();
				e.Cancel = (res < 0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BatchCapture_OnRequestStart( IBatchCapturer sender, CaptureItem currentItem, System.ComponentModel.CancelEventArgs e )
		{
			if( m_IngestManager.Invoker != null && m_IngestManager.Invoker.InvokeRequired ) {
				m_IngestManager.Invoker.Invoke( new BatchCaptureEventHandler( this.BatchCapture_OnRequestStart ), sender, currentItem, e );
			} else {
				CaptureItem c = currentItem;
				IIngestProfile[] profiles = null;
				if( c != null ) {
					profiles = this.Profiles;
					// Blank names or names starting with '#' keep the profile's own file name or
					// folder; each profile is tagged with the clip name.
					string filename = (c.Filename != null ? c.Filename.Trim() : "");
					string folder = (c.Folder != null ? c.Folder.Trim() : "");
					for( int i = 0; i < profiles.Length; i++ ) {
						IIngestProfile profile = profiles[i];
						profile.Tags["Clip"] = c.Name;
						if( !string.IsNullOrEmpty( filename ) && !filename.StartsWith( "#" ) ) {
							profile.Output.Settings.Filename = filename;
						}
						if( !string.IsNullOrEmpty( folder ) && !folder.StartsWith( "#" ) ) {
							profile.Output.Settings.Folder.Folder = folder;
						}
					}
				}

				bool hasError = false;
				// The encoder is run only when the capturer does not drive it; a failure cancels
				// the start and skips the metadata.
				if( !sender.SupportsEncoderAutoManage ) {
					int res = Run();
					hasError = (res < 0);
					e.Cancel = hasError;
				}

				// With the option set and both timecode fields present, each profile gets the
				// clip's in and out timecodes as metadata, and its name when the name field
				// exists; a missing name field is warned about per profile.
				if( !hasError && c != null && m_IngestManager.ApplicationSettings.MetadataSettings.AddTCOnBatchCapture ) {
					MLField inField = m_IngestManager.ProjectSettings.FieldManager.GetField( "ML_TIMECODE_IN" );
					MLField outField = m_IngestManager.ProjectSettings.FieldManager.GetField( "ML_TIMECODE_OUT" );
					MLField nameField = m_IngestManager.ProjectSettings.FieldManager.GetField( "FILE_NAME_TAG" );
					if( inField != null && outField != null ) {
						for( int i = 0; i < profiles.Length; i++ ) {
							IIngestProfile profile = profiles[i];
							if( profile.Metadata == null ) {
								profile.Metadata = new MLIntegration.MLMetadata();
							}
							profile.Metadata.AddOrUpdate( new MLIntegration.MLMetadataItem( inField, c.In ) );
							profile.Metadata.AddOrUpdate( new MLIntegration.MLMetadataItem( outField, c.Out ) );
							if( nameField != null ) {
								profile.Metadata.AddOrUpdate( new MLIntegration.MLMetadataItem( nameField, c.Name ) );
							} else {
								m_Reports.Warning( Name + "." + profile.Compression.Name, m_Language.GetStatement( xmlErr, "TCNoTagBatch" ) );
							}
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BatchCapture_OnRequestSplit( IBatchCapturer sender, CaptureItem currentItem, System.ComponentModel.CancelEventArgs e )
		{
			if( sender.SupportsEncoderAutoManage ) {
				return;
			}

			if( m_IngestManager.Invoker != null && m_IngestManager.Invoker.InvokeRequired ) {
				m_IngestManager.Invoker.Invoke( new BatchCaptureEventHandler( this.BatchCapture_OnRequestSplit ), sender, currentItem, e );
			} else {
				// The split result is not passed back; Cancel is not set here.
				int res = Split();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BatchCapture_OnRequestNewTape( IBatchCapturer sender, CaptureItem currentItem, System.ComponentModel.CancelEventArgs e )
		{
			if( m_IngestManager.Invoker != null && m_IngestManager.Invoker.InvokeRequired ) {
				m_IngestManager.Invoker.Invoke( new BatchCaptureEventHandler( this.BatchCapture_OnRequestNewTape ), sender, currentItem, e );
			} else {
				// A sound, then a message naming the clip and the encoder; choosing Cancel cancels
				// the request.
				System.Media.SystemSounds.Question.Play();
				string tapeMsg = string.Format( m_Language.GetStatement( xmlErr, "INSERTCLIPTAPE" ), currentItem.Name );
				tapeMsg += "\r\n" + string.Format( m_Language.GetStatement( xmlErr, "INSERTCLIPTAPE2" ), m_Name );
				e.Cancel = m_UIService.MessageBox.Show( tapeMsg, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, true ) == DialogResult.Cancel;
			}
		}
		#endregion

		#region Capture Schedule methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_Scheduler_Activation( object sender, EventArgs e )
		{
			// Scheduler activation is reported as a recording mode change with the current mode.
			IngestEncoderEvents.Instance.RaiseOnRecordingModeChanged( this, Mode );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_Scheduler_TimeIsUp( object sender, SchedulerEventArgs e )
		{
			// The sender is the schedule item that fired; an encoder without profiles or outside
			// scheduler mode flags the event as an error, the mode message taking priority when
			// both apply.
			ScheduleItem si = (ScheduleItem)sender;
			string msg = null;
			if( Profiles.Length == 0 ) {
				msg = string.Format( m_Language.GetStatement( xmlErr, "ENCODERRSCHENCPROFZ" ), si.Name, m_Name );
				e.Error = true;
			}
			if( m_mode != MI2EncoderRecordingMode.Scheduler ) {
				msg = string.Format( m_Language.GetStatement( xmlErr, "ENCODERRSCHENCINACTV" ), si.Name, m_Name );
				e.Error = true;
			}
			if( e.Error ) {
				m_Reports.Warning( m_Language.GetStatement( xmlErr_key, "Sch" ), msg );
				e.Message = msg;
				return;
			}

			EventType eventType = EventType.Information;
			int result = 1;
			bool isUntimedScheduler = false;
			string msgKey = null;

			string serr = string.Empty;
			// In a transitional state no command is sent and the event is treated as failed, with
			// an extra line naming the encoder.
			if( m_EncoderState != _MIEncoderState.ES_Runned && m_EncoderState != _MIEncoderState.ES_Stopped && m_EncoderState != _MIEncoderState.ES_Paused && m_EncoderState != _MIEncoderState.ES_Prepared ) {
				isUntimedScheduler = true;
				result = 1;
			} else {
				// Each action records its failure key and success key, then calls the
				// scheduler-aware Run, Stop or Split overload.
				switch( e.Action ) {
					case SchedulerEventActionType.Start:
						serr = "ENCODERRSTARTSCH";
						msgKey = "ENCODERTERUN1";
						result = Run( e.Params, si, e.TriggeredTime );
						break;
					case SchedulerEventActionType.Stop:
						serr = "ENCODERRSTOPSCH";
						msgKey = "ENCODERTERSTOPPED1";
						result = Stop( e.Params );
						break;
					case SchedulerEventActionType.Split:
						serr = "ENCODERRSPLITSCH";
						msgKey = "ENCODERTERUN1";
						result = Split( e.Params, si, e.TriggeredTime );
						break;
				}
			}
			// Any non-zero result is a failure: stop failures are warnings, start and split
			// failures errors.
			if( result != 0 ) {
				msg = string.Format( m_Language.GetStatement( xmlErr, serr ), si.Name );
				if( isUntimedScheduler ) {
					msg += "\r\n" + string.Format( m_Language.GetStatement( xmlErr, "ENCODERRSTARTSCH2" ), m_Name );
				}
				eventType = (e.Action == SchedulerEventActionType.Stop) ? EventType.Warning : EventType.Error;
				e.Error = true;
			} else {
				// A late but successful command is logged as a warning with the late message for
				// its action.
				if( e.Timing == SchedulerEventTimingType.Late ) {
					eventType = EventType.Warning;
					switch( e.Action ) {
						case SchedulerEventActionType.Start:
							msgKey = "ENCODERICMDRUNLATE";
							break;
						case SchedulerEventActionType.Stop:
							msgKey = "ENCODERICMDSTOPLATE";
							break;
						case SchedulerEventActionType.Split:
							msgKey = "ENCODERICMDSPLITLATE";
							break;
					}
				}
				msg = string.Format( m_Language.GetStatement( xmlErr, msgKey ), si.Name );
			}
			e.Message = msg;
			// Every outcome, success or failure, is added to the reports under the scheduler
			// title.
			m_Reports.AddNewRecord( new NewEventReport( eventType, m_Language.GetStatement( xmlErr_key, "Sch" ), msg ) );
		}
		#endregion

		#region PREVIEW PROPERTIES
		/// <summary>
		/// Encoder Preview Stream
		/// </summary>
		public bool Preview
		{
			get {
				return this.m_PreviewEnabled;
			}
			set {
				// Only a change calls setPreviewEnable.
				if( value != this.m_PreviewEnabled ) {
					m_PreviewEnabled = value;
					setPreviewEnable();
				}
			}
		}
		/// <summary>
		/// Gets or Sets if the preview should draw the video or not.
		/// This does not diable the preview, you won't get audio or image statistics for example.
		/// </summary>
		public bool DrawPreviewVideo {
			get {
				return m_DrawPreviewVideo;
			}
			set {
				if( value != m_DrawPreviewVideo ) {
					m_DrawPreviewVideo = value;
					setPreviewEnable();
				}
			}
        }

		/// <summary>
		/// Gets or Sets if we want to be streaming for this encoder.
		/// </summary>
        public bool Streaming
        {
            get
            {
                return this.m_StreamEnabled;
            }
            set
            {
                bool wasStreaming = this.m_StreamEnabled;

                // Turning streaming on needs stream settings and, for compressed and WebRTC types,
                // valid settings of that type; any other type is accepted as is.
                if( value == true && m_StreamSettings != null ) {
                    m_StreamEnabled = true;
                    if( m_StreamSettings.StreamingType == EncoderStreamingType.Compressed ) {
						m_StreamEnabled = isCompressedSettingsValid( m_StreamSettings );
					} else if( m_StreamSettings.StreamingType == EncoderStreamingType.WebRTC ) {
						m_StreamEnabled = (m_StreamSettings.WebRTC != null && isWebRTCSettingsValid( m_StreamSettings.WebRTC ));
					}
                } else {
					m_StreamEnabled = false;
				}

				// The plug-in is updated on every assignment, but the changed event fires only
				// when the flag actually changes.
				updateStreamingSettings();
                if( m_StreamEnabled != wasStreaming ) {
                    IngestEncoderEvents.Instance.RaiseOnStreamingChanged( this, new EncoderEventArgs( this ) );
                }
            }
        }

        /// <summary>
        /// Gets or Sets if we are using live streaming Settings.
        /// </summary>
        public MI2EncoderStreamSettings StreamSettings {
            get {
                return m_StreamSettings;
            }
            set {
                // Takes effect on the plug-in only at the next Streaming assignment, Prepare or
                // stream settings callback.
                m_StreamSettings = value;
            }
        }
        #endregion

        #region SNAPSHOT
        /// <summary>
        /// Gets or Sets the Snapshot Settings for this encoder.
        /// </summary>
        public MtsEncoderSnapshotSettings SnapshotSettings {
            get {
                return m_SnapshotSettings;
            }
            set {
                this.m_SnapshotSettings = value;
            }
        }
        #endregion

		#region Preview Settings
		/// <summary>
		/// Preview settings for pixelization
		/// </summary>
		public MtsEncoderPreviewSettings PreviewSettings {
			get {
				return m_PreviewEnvSettings;
			}
			set {
				m_PreviewEnvSettings = value;
			}
		}
		#endregion

		#region Black And Freeze Settings
		/// <summary>
		/// Black and Freeze frame settings for this encoder
		/// </summary>
		public MtsBlackAndFreezeFrameSettings BlackAndFreezeFrameSettings {
			get {
				return m_BlackAndFreezeFrameSettings;
			}
			set {
				m_BlackAndFreezeFrameSettings = value;
				// Each analyzer is removed before it may be added again, so reassigning the
				// settings replaces them; the black frame analyzer uses the video source ID and
				// the freeze frame analyzer that ID plus 1001, so source 3 gives 3 and 1004.
				// m_IAnalyzer is set only when a plug-in is created.
				m_IAnalyzer.RemoveAnalyzer( ( uint )this.VideoSourceID );
				if( m_BlackAndFreezeFrameSettings.EnableBlackFrameDetection ) {
					string jsonBlackAndFreezeSettings = JsonConvert.SerializeObject( m_BlackAndFreezeFrameSettings.BlackFrameSettings );
					m_IAnalyzer.AddAnalyzer( ( uint )this.VideoSourceID, jsonBlackAndFreezeSettings );
				}

				m_IAnalyzer.RemoveAnalyzer( ( uint )VideoSourceID + 1001 );
				if( m_BlackAndFreezeFrameSettings.EnableFreezeFrameDetection ) {
					string jsonBlackAndFreezeSettings = JsonConvert.SerializeObject( m_BlackAndFreezeFrameSettings.FreezeFrameSettings );
					m_IAnalyzer.AddAnalyzer( ( uint )VideoSourceID + 1001, jsonBlackAndFreezeSettings );
				}
			}
		}
		#endregion

		#region PreviewIsLocked
		/// <summary>
		/// Gets or Sets if the Preview should be locked to YES or NO after INPUT change.
		/// If Preview is locked Preview Enabled will be set to TRUE after changeing the input.
		/// </summary>
		public bool PreviewIsLocked {
			get {
				return this.m_PreviewIsLocked;
			}
			set {
				this.m_PreviewIsLocked = value;
			}
		}
		#endregion

		#region BatchCapture
		/// <summary>
		/// Gets the BatchCaptureManager interface that is managing this Encoder.
		/// </summary>
		public IBatchCapturer BatchCapture {
			get {
				return m_batchCapture;
			}
			set {
				m_batchCapture = value;
			}
		}
		#endregion

		#region BatchRecorder
		/// <summary>
		/// Gets the BatchRecorder interface that is managing this encoder.
		/// </summary>
		public IBatchRecorder BatchRecorder {
			get {
				return m_BatchRecorder;
			}
		}
		#endregion

		#region Scheduler
		/// <summary>
		/// Returns the Scheduler interface that is managing this Encoder.
		/// </summary>
		public ICaptureScheduler Scheduler {
			get {
				return m_Scheduler;
			}
		}
		#endregion

		#region Properties
		public string NativeFriendlyName { get { return m_NativeFriendlyname;  } }

		/// <summary>
		/// Get the IngestManager instance using us.
		/// </summary>
		public IIngestManager EncoderManager { get { return m_IngestManager; } }

		/// <summary>
		/// Encoder Name
		/// </summary>
		public string Name {
			get {
				return m_Name;
			}
			set {
				// An equal name does nothing; the changed event is raised only once the encoder
				// has an ID.
				if( m_Name != null && m_Name.Equals( value ) ) {
					return;
				}
				m_Name = value;
				if( m_EncoderID != Guid.Empty ) {
					IngestEncoderEvents.Instance.RaiseOnNameChanged( this, new EncoderEventArgs( this ) );
				}
			}
		}

		/// <summary>
		/// Unique identifier of this encoder.
		/// </summary>
		public Guid ID {
			get {
				return m_EncoderID;
			}
			private set {
				m_EncoderID = value;
			}
		}

		/// <summary>
		/// Copy of the profiles of this encoder.
		/// </summary>
		public IIngestProfile[] Profiles {
			get {
				// Each read copies the list, so loops that read Profiles.Length or Profiles[i]
				// copy it on every access, and changes to the returned array do not reach the
				// encoder.
				return m_Profiles.ToArray();
			}
		}

		/// <summary>
		/// Number of profiles of this encoder.
		/// </summary>
		public int ProfileCount {
			get {
				return m_Profiles.Count;
			}
		}

		/// <summary>
		/// Reads a property of the encoder plugin ( null if not available ).
		/// </summary>
		public object this[string _key] {
			get {
				if( m_EncoderPlugin == null ) {
					return null;
				}
				_MIParameter param = new _MIParameter();
				param.Name = _key;
				// Any non-zero result from the plug-in gives null.
				if( m_EncoderPlugin.GetProperty( ref param ) != 0 ) {
					return null;
				}
				return param.Value;
			}
		}

		/// <summary>
		/// Get the Color Frame Rate
		/// </summary>
		public double SourceFrameRate {
			get {
				return this.m_SourceFrameRate;
			}
		}

		/// <summary>
		/// Get the Audio Source ID ( 0 == no source )
		/// </summary>
		public int AudioSourceID { get { return ( ( m_EncoderPlugin == null ) ? 0 : m_EncoderPlugin.AudioSourceID ); } }
		/// <summary>
		/// Get the Video Source ID ( 0 == no source )
		/// </summary>
		public int VideoSourceID { get { return ( ( m_EncoderPlugin == null ) ? 0 : m_EncoderPlugin.VideoSourceID ); } }

		/// <summary>
		/// Has Video Signal?
		/// </summary>
		public SignalStatus VideoSignalStatus {
			get {
				// Read live from the plug-in, while AudioSignalStatus returns the state tracked by
				// processSignalEvent.
				if( m_IVideoSignalStatus == null ) { return SignalStatus.Unknown; }
				_MISignalStatus MIStatus = m_IVideoSignalStatus.SignalStatus;
				if( MIStatus == _MISignalStatus.MISignalActive || MIStatus == _MISignalStatus.MISignalRecovered ) {
					return SignalStatus.Exists;
				}
				return SignalStatus.Lost;
			}
		}

		/// <summary>
		/// Audio Signal Status
		/// </summary>
		public SignalStatus AudioSignalStatus {
			get {
				return m_AudSigStatus;
			}
		}

		/// <summary>
		/// Total Record Duration.
		/// </summary>
		public TimeSpan TotalRecordDuration {
			get {
				// Example: 5:30 recorded earlier and a span started at 10:10:00 give 7:30 at
				// 10:12:00.
				if( m_StartTime == DateTime.MinValue && m_OldRecordTotal.Ticks == 0 ) {
					return TimeSpan.FromTicks( 0 );
				}

				if( m_StartTime == DateTime.MinValue ) {
					return m_OldRecordTotal;
				}

				TimeSpan tsCurrRecording = DateTime.Now - this.m_StartTime;
				return m_OldRecordTotal.Add( tsCurrRecording );
			}
		}

		/// <summary>
		/// Gets the Record Start DateTime.
		/// </summary>
		public DateTime StartTime { get { return m_StartTime; } }

		/// <summary>
		/// Returns if the current running iteration of the encoder was started from the scheduler.
		/// </summary>
		public bool StartedFromScheduler {
			get {
				return m_StartedFromScheduler;
			}
		}

		/// <summary>
		/// If <see cref="StartedFromScheduler"/>, gets tha Date and Time of the trigger of the start action of the scheduler.
		/// </summary>
		public DateTime SchedulerTriggerTime {
			get {
				return m_SchedulerTriggerTime;
			}
		}

		/// <summary>
		/// Audio Information ( for the Property Grid )
		/// </summary>
		public string AudioInformationText {
			get {
				ushort srcId = 0;
				int error = 0;

				// The audio source is used if there is one; otherwise the video source, but only
				// when the plug-in's VIDEO.INPUTTYPE property is 0; anything else returns null.
				if( m_EncoderPlugin.AudioSourceID != 0 ) {
					srcId = m_EncoderPlugin.AudioSourceID;
				} else {
					IngestCoreLib._MIParameter inputType = new IngestCoreLib._MIParameter();
					inputType.Name = @"VIDEO.INPUTTYPE";
					error = m_EncoderPlugin.GetProperty( ref inputType );
					if( inputType.Value != null && ( int )inputType.Value == 0 ) {
						srcId = m_EncoderPlugin.VideoSourceID;
					} else {
						return null;
					}
				}

				IngestCoreLib._MIParameter audioChannelCount;
				IngestCoreLib._MIParameter audioBitsPerSample;
				IngestCoreLib._MIParameter sampleRate;

                audioChannelCount = new IngestCoreLib._MIParameter();
                error = m_EncoderPlugin.GetSourceParameter2(srcId, "AUDIO", "CHANNELCOUNT", ref audioChannelCount);

				audioBitsPerSample = new IngestCoreLib._MIParameter();
				error = m_EncoderPlugin.GetSourceParameter2( srcId, MI2_KEY_GROUP_AUDIO, MI2_KEY_BITSPERSAMPLE, ref audioBitsPerSample );
				// Channel count and bits per sample are required; the sample rate is formatted as
				// read, even when missing.
				if( audioChannelCount.Value == null || audioBitsPerSample.Value == null ) {
					return null;
				}

                sampleRate = new IngestCoreLib._MIParameter();
                error = m_EncoderPlugin.GetSourceParameter2(srcId, "AUDIO", "SAMPLERATE", ref sampleRate);

                return string.Format(m_Language.GetStatement(xmlErr, "ENCODERFORMAT"), audioChannelCount.Value, audioBitsPerSample.Value, sampleRate.Value);
			}
		}

		/// <summary>
		/// Video Information ( for the Property Grid )
		/// </summary>
		public string VideoInformationText {
			get {
				if( m_EncoderPlugin == null || m_EncoderPlugin.VideoSourceID == 0 ) {
					return null;
				}
				Size tempSize = this.VideoDimension;

				IngestCoreLib._MIParameter interlace = new IngestCoreLib._MIParameter();

				int error = m_EncoderPlugin.GetSourceParameter2( m_EncoderPlugin.VideoSourceID, MI2_KEY_GROUP, MI2_KEY_INTERLACED, ref interlace );
				// A friendly interlace name selects the format with the scan type; without it the
				// shorter format is used.
				string interlaceName = ( interlace.FriendlyValue != null ) ? interlace.FriendlyValue.ToString() : null;
				if( !String.IsNullOrEmpty( interlaceName ) ) {
					return string.Format( m_Language.GetStatement( xmlErr, "ENCODERRFORMAT" ), tempSize.Width, tempSize.Height, interlaceName, this.m_SourceFrameRate );
				} else {
					return string.Format( m_Language.GetStatement( xmlErr, "ENCODERQFORMAT" ), tempSize.Width, tempSize.Height, this.m_SourceFrameRate );
				}
			}
		}

		/// <summary>
		/// Video Frame Dimensions
		/// </summary>
		public Size VideoDimension {
			get {
				// Empty without a plug-in or video source, and 0 by 0 when the size keys return no
				// values; Run treats a width of 0 as no video.
				if( m_EncoderPlugin == null || m_EncoderPlugin.VideoSourceID == 0 ) {
					return Size.Empty;
				}

				IngestCoreLib._MIParameter hNum = new IngestCoreLib._MIParameter();
				m_EncoderPlugin.GetSourceParameter2( m_EncoderPlugin.VideoSourceID, MI2_KEY_GROUP, MI2_KEY_NUMH, ref hNum );

				IngestCoreLib._MIParameter vNum = new IngestCoreLib._MIParameter();
				m_EncoderPlugin.GetSourceParameter2( m_EncoderPlugin.VideoSourceID, MI2_KEY_GROUP, MI2_KEY_NUMV, ref vNum );

				if( hNum.Value == null || vNum.Value == null ) {
					return new Size( 0, 0 );
				}

				return new Size( Convert.ToInt32( hNum.Value ), Convert.ToInt32( vNum.Value ) );
			}
		}

		/// <summary>
		/// Builds the settings object used to save this encoder.
		/// </summary>
		public MI2EncoderSettings Settings {
			get {
				// A new settings object each time, with the video source before the audio source
				// and each source's parameters read back from the plug-in, the layout the settings
				// constructor restores from.
				MI2EncoderSettings settings = new MI2EncoderSettings();
				settings.Name = Name;
				settings.ID = ID.ToString();
				settings.RecordingMode = m_mode;

				if( m_EncoderPlugin.VideoSourceID != 0 ) {
					_MISource videoSource = new _MISource();
					videoSource.SourceID = m_EncoderPlugin.VideoSourceID;
					m_IngestManager.Sources.GetSource( ref videoSource );
					MI2EncoderSourceSettings videoSettings = new MI2EncoderSourceSettings( videoSource );
					videoSettings.ReadParameters( m_EncoderPlugin, m_EncoderPlugin.VideoSourceID );
					settings.Sources.Add( videoSettings );
				}
				if( m_EncoderPlugin.AudioSourceID != 0 ) {
					_MISource audioSource = new _MISource();
					audioSource.SourceID = m_EncoderPlugin.AudioSourceID;
					m_IngestManager.Sources.GetSource( ref audioSource );
					MI2EncoderSourceSettings audioSettings = new MI2EncoderSourceSettings( audioSource );
					audioSettings.ReadParameters( m_EncoderPlugin, m_EncoderPlugin.AudioSourceID );
					settings.Sources.Add( audioSettings );
				}

				// Audio settings
				if( m_EncoderPlugin.compression is IMIAudio ) {
					IMIAudio audioCompression = (IMIAudio)m_EncoderPlugin.compression;
					object gains = null;
					bool allowClipping = false;
					audioCompression.GetGains( ref gains, ref allowClipping );
					settings.AudioSettings.AllowClipping = allowClipping;
					settings.AudioSettings.GainValues = (int[])gains;
					settings.AudioSettings.AudioPreviewChannels = ( (IMISourceCompression)m_EncoderPlugin.compression ).AudioPreviewChannels;
				}

				// Profiles
				foreach( IIngestProfile profile in m_Profiles ) {
					settings.Profiles.Add( profile.Settings );
				}

				// Scheduler
				if( m_Scheduler != null ) {
					settings.Scheduler.Enable = m_Scheduler.Enabled;
					settings.Scheduler.Items = m_Scheduler.SaveItems;
				}

				// CaptureManger settings
				if( m_batchCapture != null ) {
					settings.BatchCaptureSettings.CaptureList = m_batchCapture.CaptureList;
					settings.BatchCaptureSettings.Settings = m_batchCapture.Settings;
				}

				// BatchRecorder settings
				if( m_BatchRecorder != null ) {
					settings.BatchRecorderSettings = new MI2BatchRecorderSettings( m_BatchRecorder );
				}

				settings.PreviewEnabled = m_PreviewEnabled;
				settings.DrawPreviewEnabled = m_DrawPreviewVideo;
				settings.StreamSettings = m_StreamSettings;
				// Streaming reads the stored flag, so a configuration the setter found invalid is
				// saved as off.
				settings.StreamEnabled = Streaming;
				settings.SnapshotSettings = m_SnapshotSettings;
				settings.PreviewSettings = PreviewSettings;
				settings.BlackAndFreezeFrameSettings = BlackAndFreezeFrameSettings;
				return settings;
			}
		}

		/// <summary>
		/// Gets/Sets the MI2EncoderRecordingMode.
		/// </summary>
		public MI2EncoderRecordingMode Mode {
			get {
				return m_mode;
			}
			set {
				// Unchanged modes are ignored, and the Transcode main type cannot use scheduler
				// mode.
				if( value == m_mode ) { return; }

				if( this.m_IngestManager.GetMainType() == ( int )MainType.Transcode && value == MI2EncoderRecordingMode.Scheduler ) {
					return;
				}

				// A running or paused encoder is stopped after confirmation; cancelling keeps the
				// old mode.
				if( ( this.m_EncoderState == _MIEncoderState.ES_Runned || this.m_EncoderState == _MIEncoderState.ES_Paused ) ) {
					if( m_UIService.MessageBox.Show( m_Language.GetStatement( xmlErr, "ENCODERSWICHMODESTOP" ), m_Language.GetStatement( xmlErr, "MESSAGEBOX_Message" ), MessageBoxButtons.OKCancel ) == DialogResult.Cancel ) {
						return;
					}
					Stop();
				}

				// deinitialize the old mode
				if( m_mode == MI2EncoderRecordingMode.Scheduler ) {
					if( this.Scheduler != null ) {
						this.Scheduler.Enabled = false;
					}
				} else if( m_mode == MI2EncoderRecordingMode.BatchCapture ) {
					// Leaving batch capture with one of these plug-in formats disposes the device
					// control, detaching it from the capturer first.
					string format = Convert.ToString( this["Compression.Format"] );
					if( format == "DPX" || format == "DPX (3 SPLIT)" || format == "Stream" || format == "OSPREY HD" || format == "DXGI DESKTOP" || format == "BMP" || format == "TGA" || format == "PNG" ) {
						if( m_batchCapture != null && m_batchCapture.DeviceControl != null ) {
							IDeviceControl tmp = m_batchCapture.DeviceControl;
							m_batchCapture.DeviceControl = null;
							tmp.Dispose();
						}
					}
				}

				m_mode = value;

				// initialize the new mode
				if( m_mode == MI2EncoderRecordingMode.BatchCapture ) {
					// Entering batch capture with one of these formats and no device control
					// creates and opens one; an open failure is reported but the mode still
					// changes.
					string format = Convert.ToString( this["Compression.Format"] );
					if( ( format == "DPX" || format == "DPX (3 SPLIT)" || format == "Stream" || format == "OSPREY HD" || format == "DXGI DESKTOP" || format == "BMP" || format == "TGA" || format == "PNG" ) &&
						( m_batchCapture != null && m_batchCapture.DeviceControl == null ) ) {
						m_batchCapture.DeviceControl = new ExternalDevice.VTR(this.m_EncoderPlugin, m_batchCapture.Settings, m_Language, m_Reports );
						ExternalDevice.Result deviceControlResult = m_batchCapture.DeviceControl.Open();
						if( !deviceControlResult.Succeeded ) {
							m_Reports.Error( Name, deviceControlResult.Message );
						}
					}
				} else if( m_mode == MI2EncoderRecordingMode.Scheduler && this.Scheduler != null ) {
					// Entering scheduler mode enables the scheduler.
					this.Scheduler.Enabled = true;
				}

                m_Reports.Information(
                    Name, String.Format( m_Language.GetStatement( xmlErr, "ENCODERSWCHMODE" ), this.m_mode.ToString() ) );
                // The switch is logged and announced whatever the new mode.
                IngestEncoderEvents.Instance.RaiseOnRecordingModeChanged( this, this.m_mode );
            }
		}
		#endregion

		#region Mute
		/// <summary>
		/// Mute Property
		/// </summary>
		public bool Mute {
			set {
				// Without a compression, setting is ignored and reading gives false.
				if( m_Compression == null ) {
					return;
				}
				( ( IMISourceCompression )this.m_Compression ).Mute = value;
			}
			get {
				if( m_Compression == null ) {
					return false;
				}
				return ( ( IMISourceCompression )this.m_Compression ).Mute;
			}
		}
		#endregion
	}
}
