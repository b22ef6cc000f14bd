using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using IngestCoreLib;

using Engine.Encoding;

using System.Windows.Forms;

using Engine.Utility;

using Engine.Counters;
using Engine.Settings;
using Engine.Collections;
using Engine.Resource;
using Engine.Extensibility;
using Engine.Storage;
using System.Drawing;

namespace Engine
{
    /// <summary>
    /// Raised with the encoder whose buffer fill changed; the percentage is passed as a short.
    /// </summary>
    public delegate void EncoderBufferPercentageHandler(IIngestEncoder _sender, short _percentage);
    /// <summary>
    /// Receives the encoder and the state it has just entered.
    /// </summary>
    public delegate void EncoderStateHandler(IIngestEncoder _encoder, _MIEncoderState _newEncoderState);
    /// <summary>
    /// The statistics struct is passed by reference, so a handler works on the caller's copy rather
    /// than a fresh one.
    /// </summary>
    public delegate void EncoderStatistics(IIngestEncoder _sender, IIngestProfile _profile, ref _MICompressionStatistics _statistics);


    /// <summary>
    /// Central engine contract: owns the encoder list, the current encoder, project open, save and
    /// close, and engine-wide start, stop, pause and split commands.
    /// </summary>
    public interface IIngestManager
    {
        /// <summary>
        /// Names of the available output devices.
        /// </summary>
        List<string> OutputDeviceNames { get; }
        /// <summary>
        /// Gets a value indicating whether a project is being loaded.
        /// </summary>
        bool IsLoadingProject { get; }
        /// <summary>
        /// This method adds a new encoder.
        /// </summary>
        void AddEncoder();
        /// <summary>
        /// Adds a copy encoder using specified encoder.
        /// </summary>
        /// <param name="_encoder"></param>
        IIngestEncoder AddEncoder(IIngestEncoder _encoder);
        /// <summary>
        /// Ads the source.
        /// </summary>
        /// <param name="_encoderID">The _encoder ID.</param>
        /// <param name="_sourceID">The _source ID.</param>
        /// <param name="_filename">The _filename.</param>
        bool AddSource(Guid _encoderID, ushort _sourceID, string _filename);
        /// <summary>
        /// Advanceds the control.
        /// </summary>
        /// <param name="val">The val.</param>
        bool AdvancedControl(int val);
        /// <summary>
        /// Advanceds the control2.
        /// </summary>
        /// <param name="val">The val.</param>
        bool AdvancedControl2(int val);
        /// <summary>
        /// Returns engine information as name and value pairs.
        /// </summary>
        IDictionary<string, object> GetInfo();

        /// <summary>
        /// Settable hook used for advanced control; it takes a string and returns a bool.
        /// </summary>
        Function<bool, string> AdvancedControlMethod { get; set; }
        /// <summary>
        /// Gets or sets the application settings.
        /// </summary>
        /// <value>The application settings.</value>
        ApplicationSettings ApplicationSettings { get; set; }
        /// <summary>
        /// Raised when the application settings change.
        /// </summary>
        event EventHandler ApplicationSettingsChanged;
        /// <summary>
        /// Determines whether this instance [can add encoder].
        /// </summary>
        bool CanAddEncoder();
        /// <summary>
        /// Checks the add encoder.
        /// </summary>
        /// <returns></returns>
        bool CheckAddEncoder();
        /// <summary>
        /// Read-only control hook returning an int.
        /// </summary>
        Function<int> ControlMethod { get; }
        /// <summary>
        /// Engine performance counters.
        /// </summary>
        MI2Counters Counters { get;}
        /// <summary>
        /// Creates new encoder.
        /// </summary>
        IIngestEncoder CreateEncoder();
        /// <summary>
        /// Creates new encoder using specified crated encoder.
        /// </summary>
        /// <param name="_settings">The crated encoder.</param>
        IIngestEncoder CreateEncoder(MI2EncoderSettings _settings);
        /// <summary>
        /// Gets or sets the current encoder.
        /// </summary>
        /// <value>The current encoder.</value>
        IIngestEncoder CurrentEncoder { get; set; }
        /// <summary>
        /// Edits the encoder.
        /// </summary>
        void EditEncoder();
        /// <summary>
        /// Edits the encoder.
        /// </summary>
        /// <param name="_encoder"></param>
        void EditEncoder(IIngestEncoder _encoder);
        /// <summary>
        /// Gets the encoder count.
        /// </summary>
        /// <value>The encoder count.</value>
        int EncoderCount { get; }
        /// <summary>
        /// Gets the encoders.
        /// </summary>
        /// <value>The encoders.</value>
        IIngestEncoder[] Encoders { get; }

        /// <summary>
        /// Finds a source in all sources in the engine.
        /// </summary>
        /// <param name="sett">The settings that holds the source.</param>
        /// <returns></returns>
        _MISource? FindSource(MI2EncoderSourceSettings sett);
        /// <summary>
        /// Get audio sources.
        /// </summary>
        _MISource[] GetAudioSources();
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <param name="_encoderID">The _encoder ID.</param>
        /// <param name="_key">The _key.</param>
        object GetKey(Guid _encoderID, string _key);

        /// <summary>
        /// Gets the main type.
        /// </summary>
        int GetMainType();

        /// <summary>
        /// Call on appsettings changed
        /// </summary>
        void OnAppSettingsChanged();

        /// <summary>
        /// Count of output sources; GetOutputSources returns the matching list.
        /// </summary>
        int GetOutputSourceCount();
        List<_MISource> GetOutputSources();
        /// <summary>
        /// Gets the video dimension.
        /// </summary>
        /// <param name="_encoderID">The _encoder ID.</param>
        Size GetVideoDimension(Guid _encoderID);
        /// <summary>
        /// Get video sources.
        /// </summary>
        _MISource[] GetVideoSources();
        /// <summary>
        /// Gets or sets the invoker control.
        /// </summary>
        /// <value>The invoker control.</value>
        Control Invoker { get; set; }

        /// <summary>
        /// Determines whether the specified _encoder is plugged.
        /// </summary>
        /// <param name="_encoderID">Encoder ID.</param>
        bool IsPlugged(Guid _encoderID);
        /// <summary>
        /// Prepares the initial project.
        /// </summary>
        bool PrepareInitialProject();
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        Modes Mode { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [mute all].
        /// </summary>
        /// <value><c>true</c> if [mute all]; otherwise, <c>false</c>.</value>
        bool MuteAll { get; set; }

        /// <summary>
        /// Gets the recent projects.
        /// </summary>
        /// <value>The recent projects.</value>
        ObmenoMRUList RecentProjects { get; }
        /// <summary>
        /// Occurs on the after current encoder was changed.
        /// </summary>
        event EventHandler<EncoderEventArgs> OnCurrentEncoderChanged;
        /// <summary>
        /// Occurs on the after encoder was added.
        /// </summary>
        event EventHandler<EncoderEventArgs> OnEncoderAdded;
        /// <summary>
        /// Occurs on the after encoder was edited.
        /// </summary>
        event EventHandler<EncoderEventArgs> OnEncoderEdited;
        /// <summary>
        /// Occurs on the after encoder was removed.
        /// </summary>
        event EventHandler<EncoderEventArgs> OnEncoderRemoved;
        /// <summary>
        /// Occurs on the after the engine mode changed
        /// </summary>
        event MI2Handler OnModeChange;
        /// <summary>
        /// Occurs on the after the mute all changed
        /// </summary>
        event MI2Handler OnMuteChanged;
        /// <summary>
        /// Occurs on the after source added.
        /// </summary>
        event EventHandler<SourceEventArgs> OnSourceAdded;
        /// <summary>
        /// Occurs on the after source parameter has changed
        /// </summary>
        event EventHandler<ParameterEventArgs> OnSourceParameterUpdate;
        /// <summary>
        /// Occurs on the after source removed.
        /// </summary>
        event EventHandler<SourceEventArgs> OnSourceRemoved;
        /// <summary>
        /// Occurs after the project is closed
        /// </summary>
        event MI2ProjectHandler ProjectClosed;
        /// <summary>
        /// Occurs after the project is saved
        /// </summary>
        event MI2ProjectHandler OnProjectSaved;
        /// <summary>
        /// Occurs after the project is opened
        /// </summary>
        event MI2ProjectHandler ProjectOpened;
        /// <summary>
        /// Pauses all.
        /// </summary>
        void PauseAll();
        /// <summary>
        /// Host through which plugins are reached.
        /// </summary>
        IPluginHost PluginManager { get; }
        /// <summary>
        /// Gets or sets the project settings.
        /// </summary>
        /// <value>The project settings.</value>
        ProjectSettings ProjectSettings { get; set; }
        /// <summary>
        /// Removes all encoders.
        /// </summary>
        void RemoveAllEncoders();
        /// <summary>
        /// Removes all encoders.
        /// </summary>
        void RemoveAllEncoders(bool _showConfirmDialog);
        /// <summary>
        /// Removes the encoder.
        /// </summary>
        void RemoveEncoder();
        /// <summary>
        /// Removes the encoder.
        /// </summary>
        /// <param name="_encoder">The _encoder.</param>
        bool RemoveEncoder(IIngestEncoder _encoder);
        /// <summary>
        /// Gets or sets the resource.
        /// </summary>
        /// <value>The resource.</value>
        MI2ResourceManager Resource { get; set; }
        /// <summary>
        /// Resume pairs with Suspend below; the encoder interface declares the same pair.
        /// </summary>
        void Resume();
        void SetAudio();
        void Simulate();
        void SimulateRemoving();
        void SoundOff();
        /// <summary>
        /// Source collection shared across the engine.
        /// </summary>
        MISources Sources { get; }
        /// <summary>
        /// Resumes all.
        /// </summary>
        void ResumeAll();
        /// <summary>
        /// Splits all.
        /// </summary>
        void SplitAll();
        /// <summary>
        /// Only StartAll reports success; StopAll returns nothing.
        /// </summary>
        bool StartAll();
        void StopAll();
        /// <summary>
        /// Tears the manager down; the encoder and profile interfaces declare the same member.
        /// </summary>
        void Suicide();
        void Suspend();
        /// <summary>
        /// Opens a project.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        bool OpenProject(string filePath);

        /// <summary>
        /// Closes the currently open project.
        /// </summary>
        /// <param name="_showConfirmDialog"></param>
        /// <returns></returns>
        bool CloseProject(bool _showConfirmDialog);

        /// <summary>
        /// Returns false when the default project cannot be created.
        /// </summary>
        bool CreateDefaultProject();
        /// <summary>
        /// Opens the given project file, falling back to a default project when it cannot be
        /// loaded.
        /// </summary>
        bool LoadProjectOrCreateDefault(string filePath);

        /// <summary>
        /// Creates new project.
        /// </summary>
        bool NewProject();
        /// <summary>
        /// Saves the project in the current project name
        /// </summary>
        bool SaveProject(bool autoName);
        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="_projectFilename">Project's filename.</param>
        /// <returns></returns>
        bool SaveProject(string _projectFilename);
        /// <summary>
        /// Saves the project as with a specified name
        /// </summary> 
        /// <returns></returns>
        bool SaveAsProject(string projectFilename);
        /// <summary>
        /// The sync variants carry a timecode source and value so every encoder can act at the same
        /// timecode instead of immediately.
        /// </summary>
        bool StartAllSync(_MIEncoderTimeSourcesFlags tcType, _MITime tcValue);
        bool StopAllSync(_MIEncoderTimeSourcesFlags tcType, _MITime tcValue);
        bool PauseAllSync(_MIEncoderTimeSourcesFlags tcType, _MITime tcValue);
        bool SplitAllSync(_MIEncoderTimeSourcesFlags tcType, _MITime tcValue);
    }

    /// <summary>
    /// Untyped payload; the receiver casts it as the event requires.
    /// </summary>
    public delegate void MI2Handler(object _obj);
    /// <summary>
    /// Passes the project settings affected by the open, save or close.
    /// </summary>
    public delegate void MI2ProjectHandler(ProjectSettings _project);

    /// <summary>
    /// Engine display mode; the values are explicit, so stored numbers stay fixed even if members
    /// are reordered.
    /// </summary>
    public enum Modes
    {
        None = 0,
        Main = 1,
        Preview = 2,
        Status = 3,
        Exit = 4,
    }
}

namespace Engine.Encoding
{
    /// <summary>
    /// One encoder: its sources, its profiles, its transport commands and its preview and streaming
    /// state.
    /// </summary>
    public interface IIngestEncoder
    {
        bool AddAudioFileSource(string filePath, bool showMsg);
        bool AddFileSource(string fileName, bool autoAddAudio, bool showMsg);
        bool AddProfile(IIngestProfile _profile);
        bool AddProfile(MI2EncoderCompressionSettings _compressionSettings);
        bool AddProfile(MI2EncoderProfileSettings _settings);
        bool AddProfile(string _compressionPresetFilename);
        bool AddSource(ushort _sourceID, string _filename);
        bool AddSource(ushort _sourceID, string _filename, bool autoAddAudio, bool showMsg);
        string AudioInformationText { get; }
        int AudioSourceID { get; }
        Ingest.Batch.BatchCapture.IBatchCapturer BatchCapture { get; set; }
        Ingest.Batch.BatchRecord.IBatchRecorder BatchRecorder { get; }
        /// <summary>
        /// Takes a raw int result from the transport calls below and reports it as a bool.
        /// </summary>
        bool CheckError(int _result);
        IMICompression Compression { get; }
        event Action<IIngestEncoder> DropFinished;
        event Action<IIngestEncoder> DropStarted;
        IIngestManager EncoderManager { get; }
        IMIEncoder EncoderPlugin { get; }
        _MIEncoderState EncoderState { get; }
        double SourceFrameRate { get; }
        event EncoderStateHandler EncoderStateChanged;
        /// <summary>
        /// Compares by encoder ID rather than by object identity.
        /// </summary>
        bool Equals(Guid _encID);
        int GetAudioChannelCount();
        Guid ID { get; }
        bool IsDropping { get; }
        bool IsIdle { get; }
        bool IsPlugged { get; }
        bool IsBackground { get; set; }
        SignalStatus VideoSignalStatus { get; }
        SignalStatus AudioSignalStatus { get; }
        MI2EncoderRecordingMode Mode { get; set; }
        bool Mute { get; set; }
        string Name { get; set; }
        string NativeFriendlyName { get; }
        /// <summary>
        /// Each At method schedules the action at a timecode read from the given source; the plain
        /// overloads act immediately.
        /// </summary>
        int PauseAt(_MIEncoderTimeSourcesFlags tcSource, _MITime tcValue);
        int Pause();
        int Prepare();
        bool Preview { get; set; }
        bool DrawPreviewVideo { get; set; }
        bool PreviewIsLocked { get; set; }
        int ProfileCount { get; }
        IIngestProfile[] Profiles { get; }
        bool RemoveAllProfiles();
        bool RemoveAllSources();
        bool RemoveProfile(IIngestProfile _profile);
        bool RemoveSource(ushort _sourceID);
        int RunAt(_MIEncoderTimeSourcesFlags tcSource, _MITime tcValue);
        int Run();
        int Run(Ingest.Scheduler.EncoderParameters _params);
        int Run(Ingest.Scheduler.EncoderParameters _params, Ingest.Scheduler.ScheduleItem task, DateTime triggerTime);
        Ingest.Scheduler.ICaptureScheduler Scheduler { get; }
        bool SetAudioFileInOut(double inSec, double outSec);
        bool SetFileIn(bool vid, double pos);
        bool SetFileOut(bool vid, double pos);
        bool SetSourceIn(ushort srcId, double pos);
        bool SetSourceInOut(ushort srcId, double inSec, double outSec);
        bool SetSourceOut(ushort srcId, double pos);
        MI2EncoderSettings Settings { get; }
        bool SetVideoFileInOut(double inSec, double outSec);
        MtsEncoderSnapshotSettings SnapshotSettings { get; set; }
        MtsEncoderPreviewSettings PreviewSettings { get; set;}
        MtsBlackAndFreezeFrameSettings BlackAndFreezeFrameSettings { get; set; }
        int SplitAt(_MIEncoderTimeSourcesFlags tcSource, _MITime tcValue);
        int Split();
        int Split(Ingest.Scheduler.EncoderParameters _params);
        int Split(Ingest.Scheduler.EncoderParameters _params, Ingest.Scheduler.ScheduleItem task, DateTime triggerTime);
        int StopAt(_MIEncoderTimeSourcesFlags tcSource, _MITime tcValue);
        int Stop();
        int Stop(Ingest.Scheduler.EncoderParameters _params);
        bool Streaming { get; set; }
        MI2EncoderStreamSettings StreamSettings { get; set; }
        void Suicide();
        /// <summary>
        /// Grab a video frame from current encoder.
        /// </summary>
        /// <param name="width">The width of the output.</param>
        /// <param name="height">The height of the output.</param>
        /// <param name="format">The format of the output.</param>
        byte[] GrabEncoderFrame(int width, int height, string format);
        /// <summary>
        /// Takes the snapshot of encoder.
        /// </summary>
        bool TakeSnapshot();
        /// <summary>
        /// Gets <see cref="System.Object"/> with the specified _key.
        /// </summary>
        /// <value></value>
        object this[string _key] { get; }
        /// <summary>
        /// Gets the total duration of all recorded files till now.
        /// </summary>
        /// <value>The total record duration.</value>
        TimeSpan TotalRecordDuration { get; }
        /// <summary>
        /// Gets the video dimension.
        /// </summary>
        /// <value>The video dimension.</value>
        Size VideoDimension { get; }
        /// <summary>
        /// Gets the information text of the current video source.
        /// </summary>
        /// <value>The video information text.</value>
        string VideoInformationText { get; }
        /// <summary>
        /// Gets the video source ID.
        /// </summary>
        /// <value>The video source ID.</value>
        int VideoSourceID { get; }
        #region Connector Methods
        void Suspend();
        void Resume();
        #endregion

        #region Scheduler Related Methods
        void DoAudioSourceChanged();
        bool StartedFromScheduler { get; }
        // trigger time of run command from scheduler.
        DateTime SchedulerTriggerTime { get; }
        DateTime StartTime { get; }
        Ingest.Scheduler.ScheduleItem RunningScheduleTask { get; }
        #endregion
        bool PartiallyRunning { get; }
        /// <summary>
        /// Last WebRTC error code, kept as an unsigned value.
        /// </summary>
        uint LastWebRTCError { get; }
    }
}

namespace Engine
{
    public delegate void RefreshHandler(long _tick);
    public delegate void SourceHandler(IIngestEncoder _sender, ref _MISource _source);
    public delegate void SourceParameterHandler(IIngestEncoder _sender, ref _MIParameter _parameter);
    public delegate void ProfileHandler(IIngestEncoder _sender, IIngestProfile _profile);
    public delegate void RecordingModeHandler(IIngestEncoder _sender, MI2EncoderRecordingMode _newMode);
}

namespace Engine.Encoding
{
    /// <summary>
    /// Event surface shared by encoders; RaiseOnProfileEdited lets outside code fire
    /// OnProfileEdited.
    /// </summary>
    public interface IIngestEncoderEvents
    {
        event EventHandler<SourceEventArgs> OnSourceAdded;
        event EventHandler<SourceEventArgs> OnSourceRemoved;
        event EventHandler<ParameterEventArgs> OnSourceParameterUpdate;
        event EncoderStateHandler OnEncoderState;
        event EncoderStatistics OnEncoderStatistics;
        event ProfileHandler OnProfileAdded;
        event ProfileHandler OnProfileRemoved;
        event ProfileHandler OnProfileEdited;
        event RecordingModeHandler OnRecordingModeChanged;
        event EventHandler<EncoderEventArgs> OnNameChanged;
        event EventHandler<EncoderEventArgs> OnPreviewChanged;
        event EventHandler<EncoderEventArgs> OnStreamingChanged;
        event EventHandler<EncoderSignalEventArgs> OnVideoSignalStatusChanged;
        void RaiseOnProfileEdited(IIngestEncoder enc, IIngestProfile profile);
    }

    /// <summary>
    /// One output profile of an encoder: its compression, statistics, file output and transport
    /// commands.
    /// </summary>
    public interface IIngestProfile
    {
        /// <summary>
        /// Used as the profile's identity.
        /// </summary>
        string ID { get; }                                  // unique id
        int ProfileOrder { get; }
        MI2EncoderCompressionSettings Compression { get; set;}
        IIngestEncoder Encoder { get; }
        IMICompression EncoderPluginCompression { get; set; }
        _MICompressionStatistics Statistics { get; }
        bool HasOverlay { get; }
        bool MultiPass { get; }
        bool IsEncryptedRecord { get; }
        /// <summary>
        /// Gets or sets the number of records.
        /// </summary>
        /// <value>The record count.</value>
        int RecordCount { get; set; }
        /// <summary>
        /// Gets the file start time.
        /// </summary>
        /// <value>The file start time.</value>
        DateTime FileStartTime { get; }
        // Started in the scheduler or the batch recorder
        bool StartedFromScheduler { get; set; }
        MLIntegration.MLMetadata Metadata { get; set; }

        string CreatedFilename { get; }
        Tags Tags { get; }

        EncoderProfileOutput Output { get; }
        MI2EncoderProfileSettings Settings { get; }
        FilterSettings FilterSettings { get; set; }
        Ingest.Encoding.IFilePathProvider FilePathProvider { get; }
        Ingest.Encoding.Formats.IFileFormatHelper CurrentFormatHelper { get; }
        bool LoadCompression(string _presetFilename);
        bool LoadOverlayFromFile(string filePath);
        void Suicide();
        void UpdateFilters();
        void RemoveVideoFilters();
        void UpdateStatistics();
        /// <summary>
        /// Updates the tags.
        /// </summary>
        int UpdateTags();
        void SetStringCompressionParameter(string groupName, string parameterName, string newValue);
        /// <summary>
        /// Unlike GetStringCompressionParameter, this reads the value without loading the
        /// configuration first.
        /// </summary>
        string GetStringCompressionParameterWithoutLoadConfig(string groupName, string parameterName);
        string GetStringCompressionParameter(string groupName, string parameterName);
        int Run();
        int Run(Ingest.Scheduler.ScheduleItem task, DateTime triggerTime);
        int Pause();
        /// <summary>
        /// The immediate flag selects acting at once rather than deferring.
        /// </summary>
        int Split(bool immediate);
        int Stop(bool immediate);
    }

    /// <summary>
    /// Unknown is 0, so it is the default before any signal has been reported.
    /// </summary>
    public enum SignalStatus
    {
        Unknown = 0,
        Lost = 1,
        Exists = 2,
    }
}
