/*
 * Binds one encoder compression object to one encoder and keeps its preset, filters, output rules,
 * tags and metadata in step with it. Once EncoderPluginCompression is assigned, the compression
 * drives the file cycle through four callbacks. OnSetFilename supplies each file path,
 * OnSetLimitation supplies the per-file limits, FileCompleted hands the finished file to
 * doFileEnded, and FileRenamed reports renamed files. doFileEnded registers the file in the file
 * repository, fills the output tags, publishes events and may start an external program. Run,
 * Pause, Split and Stop move the compression between states and publish state events.
 * m_FileStartTime and the start-time queue are shared by the callbacks, the hourly check in
 * UpdateStatistics and doFileEnded, and UpdateTags must have run before the first file ends.
 */
using Engine.Settings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IngestCoreLib;
using MI2Database;
using Ingest.Encoding.Formats;
using Ingest.Encoding;
using Ingest.Services;
using Ingest.Services.Indexer;
using Ingest.Services.SafeCopy;
using Ingest.Services.UI;
using Ingest.Services.SequentialFill;
using Engine.Formats;
using Engine.Utility;
using Engine.Storage;
using Engine.Utility.Language;
using Elnenor.Ingest;
using Elnenor.Ingest.Db;
using MLIntegration;
using Engine.Events;

namespace Engine.Encoding
{
    /// <summary>
    /// Holds no thread affinity of its own; parameter reads are marshalled through the ingest
    /// manager's invoker, and the start-time queue is accessed under a lock.
    /// </summary>
    internal class IngestProfile : IIngestProfile
    {
        #region "Fields"

        /// <summary>
        /// Preset in use, set through Compression or LoadCompression. UpdateTags, Settings,
        /// ToString and the file callbacks read its Format and Name, so it must be set before any
        /// of them run; Suicide sets it to null.
        /// </summary>
        private Engine.Settings.MI2EncoderCompressionSettings m_CompressionSettings;
        private IIngestEncoder m_Encoder;
        private IIngestEncoderFactory m_EncoderFactory;
        /// <summary>
        /// Compression object whose events feed this profile; released through ObmenoCOMHelper in
        /// Suicide.
        /// </summary>
        private IngestCoreLib.IMICompression m_EncoderPluginCompression;
        private IEventHub m_EventHub;
        private IFileFormatHelperFactory m_FileFormatFactory;
        /// <summary>
        /// Chosen by UpdateTags from the preset's format; doFileEnded asks it for the output file
        /// set and whether the format writes several files.
        /// </summary>
        private IFileFormatHelper m_CurrentFormatHelper;
        private IFilePathProvider m_FilePathProvider;
        private IFileRepository m_Files;
        private FilterSettings m_FilterSettings;
        /// <summary>
        /// A new GUID string for each instance, so two profiles with equal settings still have
        /// different IDs.
        /// </summary>
        private string m_ID;
        private Provider<IMtsIndexManager> m_IndexManager;
        private IIngestManager m_IngestManager;
        /// <summary>
        /// Reset to false at the start of UpdateTags and then taken from the format helper.
        /// </summary>
        private bool m_IsEncryptedRecord;
        private IObmenoLanguageProvider m_Language;
        /// <summary>
        /// Output file name pattern in force when the last file path was prepared; doFileEnded
        /// compares it with the current pattern to decide whether the finished file is renamed.
        /// </summary>
        private string m_LastFileNameFormat;
        /// <summary>
        /// Base name of the media file when the compression's AVIDMedia TapeName parameter is
        /// "AutoFromFilename"; refreshed by FileRenamed when the name carried the input timecode
        /// tag.
        /// </summary>
        private string m_AutoTapeNameValue;
        /// <summary>
        /// Cleared at each filename request and set when the prepared path or the automatic tape
        /// name contains "~Input.TC~".
        /// </summary>
        private bool m_TapeNameHasInputtcTag;
        private MLMetadata m_Metadata;
        private EncoderProfileOutput m_Output;
        private IReportRepository m_Reports;
        private Provider<IMtsSafeCopyManager> m_SafeCopy;
        private Provider<ISequentialFillService> m_SequentialFill;
        /// <summary>
        /// Snapshot copied from the compression by UpdateStatistics.
        /// </summary>
        private _MICompressionStatistics m_Statistics;
        private Tags m_Tags;
        private Provider<IUserInterfaceService> m_UIService;

        /// <summary>
        /// DateTime.MinValue means no usable start time. Assigning StartedFromScheduler, failing to
        /// prepare a path or lacking disk space puts it back to that value, and while it holds that
        /// value the hourly split check is skipped.
        /// </summary>
        private DateTime m_FileStartTime = DateTime.MinValue;
        private bool m_IsElementary;
        private bool m_IsElementaryAudioEnabled;
        private string m_ElementaryAudioFileExtension;
        /// <summary>
        /// Index of the overlay filter placed on the encoder's own Compression, or -1 when none was
        /// placed; kept so only that filter is removed later.
        /// </summary>
        private int m_SourceCompOverlayProfileIndex = -1;
        /// <summary>
        /// First-in, first-out list of file start times. The filename callback adds one for Avid
        /// formats without edit-while-ingest, and doFileEnded takes one off for the same formats;
        /// both sides hold a lock on it.
        /// </summary>
        private Queue<DateTime> m_FileStartTimesQueue;
        /// <summary>
        /// Second-of-minute (0–59) of the last disk space check. UpdateStatistics checks only when
        /// the current second differs, so repeated calls within one second do a single check.
        /// </summary>
        private int m_LastDiskSpaceCheckSecond;
        private bool m_MultiPass;
        /// <summary>
        /// Number of limitation callbacks since the compression was last started from a non-running
        /// state; compared with MaxRecords in OnSetLimitation.
        /// </summary>
        private int m_RecordCount;
        private string m_CreatedFilename;
        private bool m_StartedFromScheduler;

        #endregion

        #region "Properties"

        /// <summary>
        /// The setter re-runs UpdateTags, which reads the encoder plugin and the format helper for
        /// the new preset.
        /// </summary>
        public Engine.Settings.MI2EncoderCompressionSettings Compression
        {
            get
            {
                return this.m_CompressionSettings;
            }
            set
            {
                this.m_CompressionSettings = value;
                this.UpdateTags();
            }
        }
        /// <summary>
        /// Returns null when no compression is attached. It prefers the path kept by doFileEnded
        /// when the encoder had stopped or failed, and otherwise the compression's current
        /// Filename; OnSetFilename clears the kept path for each new file.
        /// </summary>
        public string CreatedFilename
        {
            get
            {
                if (this.m_EncoderPluginCompression == null) {
                    return null;
                }
                if (!string.IsNullOrEmpty(this.m_CreatedFilename)) {
                    return this.m_CreatedFilename;
                }
                return this.m_EncoderPluginCompression.Filename;
            }
        }
        public IIngestEncoder Encoder
        {
            get
            {
                return this.m_Encoder;
            }
        }
        public IngestCoreLib.IMICompression EncoderPluginCompression
        {
            get
            {
                return this.m_EncoderPluginCompression;
            }
            set
            {
                // The compression asks this profile for its limits and file names and tells it
                // when a file has ended; the tags then follow the compression's properties.
                this.m_EncoderPluginCompression = value;
                // The value must implement both event interfaces, since these are direct casts
                // that throw InvalidCastException otherwise; UpdateTags then runs against the
                // newly attached compression.
                IngestCoreLib.IMICompressionOutput_Event output = (IngestCoreLib.IMICompressionOutput_Event)value;
                output.OnSetFilename += MI2EncoderProfile_OnSetFilename;
                output.FileCompleted += MI2EncoderProfile_FileCompleted;
                output.FileRenamed += MI2EncoderProfile_FileRenamed;
                ((IngestCoreLib.IMICompressionEvents_Event)value).OnSetLimitation += MI2EncoderProfile_OnSetLimitation;
                this.UpdateTags();
            }
        }
        public IFilePathProvider FilePathProvider
        {
            get
            {
                return this.m_FilePathProvider;
            }
        }
        public Ingest.Encoding.Formats.IFileFormatHelper CurrentFormatHelper
        {
            get
            {
                return this.m_CurrentFormatHelper;
            }
        }
        public FilterSettings FilterSettings
        {
            get
            {
                return this.m_FilterSettings;
            }
            set
            {
                this.m_FilterSettings = value;
            }
        }
        /// <summary>
        /// True only when the filter list holds an overlay filter under "VideoOverlay0.0" with at
        /// least one item; a filter of another class under that name also gives false through the
        /// as cast.
        /// </summary>
        public bool HasOverlay
        {
            get
            {
                OverlayFilterSettings s = this.FilterSettings.GetFilter("VideoOverlay0.0") as OverlayFilterSettings;
                if (s == null) {
                    return false;
                }
                return s.OverlayItems.Count > 0;
            }
        }
        public string ID
        {
            get
            {
                return this.m_ID;
            }
        }
        public bool IsEncryptedRecord
        {
            get
            {
                return this.m_IsEncryptedRecord;
            }
        }
        /// <summary>
        /// The old metadata is detached, handler and back-reference both, before the new one is
        /// attached, so only the current metadata routes expressions here. Assigning the same
        /// instance again leaves exactly one subscription.
        /// </summary>
        public MLMetadata Metadata
        {
            get
            {
                return this.m_Metadata;
            }
            set
            {
                if (this.m_Metadata != null) {
                    m_Metadata.EvaluateExpression -= m_Metadata_EvaluateExpression;
                    m_Metadata.Profile = null;
                }
                this.m_Metadata = value;
                if (this.m_Metadata != null) {
                    this.m_Metadata.Profile = this;
                    m_Metadata.EvaluateExpression += m_Metadata_EvaluateExpression;
                }
            }
        }
        public bool MultiPass
        {
            get
            {
                return this.m_MultiPass;
            }
            private set
            {
                this.m_MultiPass = value;
            }
        }
        public EncoderProfileOutput Output
        {
            get
            {
                return this.m_Output;
            }
        }
        /// <summary>
        /// One-based position of this profile in the encoder's Profiles, found by Equals; the third
        /// profile gives 3. A profile not in the list also gives 1, the same as the first.
        /// </summary>
        public int ProfileOrder
        {
            get
            {
                IIngestProfile[] profiles = this.m_Encoder.Profiles;
                for (int i = 0; i < profiles.Length; i++) {
                    if (profiles[i].Equals(this)) {
                        return i + 1;
                    }
                }
                return 1;
            }
        }
        public int RecordCount
        {
            get
            {
                return m_RecordCount;
            }
            set
            {
                m_RecordCount = value;
            }
        }
        public DateTime FileStartTime
        {
            get
            {
                return m_FileStartTime;
            }
        }
        /// <summary>
        /// Assigning either value clears m_FileStartTime. For that reason the Run methods set this
        /// property before they assign their own start time.
        /// </summary>
        public bool StartedFromScheduler
        {
            get
            {
                return this.m_StartedFromScheduler;
            }
            set
            {
                this.m_StartedFromScheduler = value;
                this.m_FileStartTime = DateTime.MinValue;
            }
        }
        /// <summary>
        /// Builds a new settings object on each read. For output formats with used sources, each
        /// source's parameters are first read back from the compression, which changes the
        /// UsedSources entries of m_CompressionSettings in place. Sources that the ingest manager
        /// cannot find are skipped, and an exception is reported without stopping the getter.
        /// </summary>
        public MI2EncoderProfileSettings Settings
        {
            get
            {
                MI2EncoderProfileSettings settings = new MI2EncoderProfileSettings();
                settings.Compression = this.m_CompressionSettings;

                if(    MI2EncoderCompressionSettings.IsOutputFormat(this.m_CompressionSettings.Format) 
                    && this.m_CompressionSettings.UsedSources != null) 
                {
                    try
                    {
                        if(this.EncoderPluginCompression is IngestCoreLib.IMISourceUser sourceUser) 
                        {
                            for(int i = 0; i < this.m_CompressionSettings.UsedSources.Count; i++) 
                            {
                                var source = this.m_IngestManager.FindSource(this.m_CompressionSettings.UsedSources[i]);
                                if (source.HasValue) 
                                {
                                    this.m_CompressionSettings.UsedSources[i].ReadParameters(sourceUser, source.Value.SourceID);
                                }
                            }
                        }

                    }
                    catch(Exception ex)
                    {
                        this.m_Reports.Error(this.Encoder.Name, 
                            string.Format(this.m_Language.GetStatement("Error!", @"Could not read used sources from the encoder plugin.
Exception: {0}"), ex.Message));
                    }
                }

                settings.Output = this.m_Output.Settings;
                // Filters go through a new FilterSettings built from the current ones, while
                // Compression and Metadata are handed over as the same objects this profile holds.
                settings.Filters = new FilterSettings(this.m_FilterSettings);
                settings.Metadata = this.m_Metadata;
                return settings;
            }
        }
        public _MICompressionStatistics Statistics
        {
            get
            {
                return this.m_Statistics;
            }
        }
        /// <summary>
        /// Each read first sets the tag set's Name to the current output file name pattern.
        /// </summary>
        public Tags Tags
        {
            get
            {
                this.m_Tags.Name = this.m_Output.Settings.Filename;
                return this.m_Tags;
            }
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Creates the output object, which also serves as file path provider, and copies the
        /// application's default output settings into it. The preset and the compression object are
        /// not set here and must be assigned before Run, UpdateTags or any file callback.
        /// </summary>
        internal IngestProfile(
            IIngestEncoder _encoder,
            IObmenoLanguageProvider lang,
            IReportRepository reportRep,
            IFileRepository fileRep,
            IIngestManager mng,
            IIngestEncoderFactory encFactory,
            IEventHub evHub,
            Provider<IMtsIndexManager> indexMng,
            Provider<IMtsSafeCopyManager> safeCopy,
            Provider<ISequentialFillService> seqFill,
            Provider<IUserInterfaceService> uiServ,
            IFileFormatHelperFactory formatFactory)
        {
            this.m_Encoder = _encoder;
            this.m_Language = lang;
            this.m_Reports = reportRep;
            this.m_Files = fileRep;
            this.m_IngestManager = mng;
            this.m_EncoderFactory = encFactory;
            this.m_EventHub = evHub;
            this.m_IndexManager = indexMng;
            this.m_SafeCopy = safeCopy;
            this.m_SequentialFill = seqFill;
            this.m_UIService = uiServ;
            this.m_FileFormatFactory = formatFactory;
            // Gives each instance a fresh identifier.
            this.m_ID = Guid.NewGuid().ToString();
            this.m_Output = new EncoderProfileOutput(this, lang, reportRep, mng, safeCopy, seqFill);
            this.m_FilePathProvider = m_Output;
            this.m_FilterSettings = new FilterSettings();
            this.m_Tags = new Tags(this);
            this.m_FileStartTimesQueue = new Queue<DateTime>(4);

            // Copies the defaults into the output settings rather than sharing them, so
            // per-profile changes stay in this profile.
            this.m_IngestManager.ApplicationSettings.Output.CopyTo(this.m_Output.Settings);

            // Suicide removes this subscription; a new delegate over the same target and method
            // compares equal, so that removal matches this one.
            this.m_EncoderFactory.Events.OnNameChanged += new EventHandler<EncoderEventArgs>(MI2Encoder_OnNameChanged);
        }

        #endregion

        #region "Public functions"

        /// <summary>
        /// Teardown for this profile. It removes the overlay filter it placed on the encoder's
        /// compression, drops the preset, releases the compression's COM references and
        /// unsubscribes from name changes. Tags, filters and output stay in memory.
        /// </summary>
        public void Suicide()
        {
            if (this.m_SourceCompOverlayProfileIndex != -1) {
                this.Encoder.Compression.RemoveVideoFilter(this.m_SourceCompOverlayProfileIndex);
            }
            this.m_CompressionSettings = null;
            ObmenoCOMHelper.RemoveAllComReferences(this.m_EncoderPluginCompression);
            this.m_EncoderPluginCompression = null;
            this.m_EncoderFactory.Events.OnNameChanged -= new EventHandler<EncoderEventArgs>(MI2Encoder_OnNameChanged);
        }
        public override string ToString()
        {
            return "Profile - " + this.m_CompressionSettings.Name;
        }

        /// <summary>
        /// In Prepared, Stopped or Paused state this resets the record count and starts the
        /// compression; while it runs, a call splits the file instead. In any other state the
        /// compression is not called and -1 is returned.
        /// </summary>
        public int Run()
        {
            int returnValue = -1;
            // This clears the start time first, so the following assignment of the current time is
            // the value that holds.
            this.StartedFromScheduler = false;
            this.m_FileStartTime = DateTime.Now;
            if (this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Prepared
                || this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Stopped
                || this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Paused) {
                this.RecordCount = 0;
                returnValue = this.EncoderPluginCompression.Run();
            } else if (this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Runned) {
                returnValue = this.EncoderPluginCompression.Split(false);
            }
            // Any result other than 1, including -1 from a state with no action, publishes
            // Running.
            if (returnValue != 1) {
                this.m_EventHub.Publish(new ProfileStateChangedEvent(this, MtsEncoderState.Running));
            }
            return returnValue;
        }

        /// <summary>
        /// Same state handling as Run, but the task name goes into the TaskName tag and the trigger
        /// time becomes the start time. OnSetFilename can then base the first file name on the
        /// trigger time rather than the moment the compression opens it.
        /// </summary>
        public int Run(Ingest.Scheduler.ScheduleItem task, DateTime triggerTime)
        {
            int returnValue = -1;
            Tags["TaskName"] = task.Name;
            this.StartedFromScheduler = true;
            this.m_FileStartTime = triggerTime;
            if (this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Prepared
                || this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Stopped
                || this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Paused) {
                this.RecordCount = 0;
                returnValue = this.EncoderPluginCompression.Run();
            } else if (this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Runned) {
                returnValue = this.EncoderPluginCompression.Split(false);
            }
            if (returnValue != 1) {
                this.m_EventHub.Publish(new ProfileStateChangedEvent(this, MtsEncoderState.Running));
            }
            return returnValue;
        }

        /// <summary>
        /// Acts only while the compression runs; otherwise it returns -1 and publishes nothing.
        /// </summary>
        public int Pause()
        {
            this.StartedFromScheduler = false;
            if (this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Runned) {
                int returnValue = this.EncoderPluginCompression.Pause();
                if (returnValue != 1) {
                    this.m_EventHub.Publish(new ProfileStateChangedEvent(this, MtsEncoderState.Paused));
                }
                return returnValue;
            }
            return -1;
        }

        /// <summary>
        /// A running compression splits, always with Split(false); in any other state the record
        /// count is reset and the compression is started, publishing Running unless the result is
        /// 1.
        /// </summary>
        public int Split(bool immediate)
        {
            this.StartedFromScheduler = false;
            this.m_FileStartTime = DateTime.Now;
            int returnValue = -1;
            if (this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Runned) {
                returnValue = this.EncoderPluginCompression.Split(false);
            } else {
                this.RecordCount = 0;
                returnValue = this.EncoderPluginCompression.Run();
                if (returnValue != 1) {
                    this.m_EventHub.Publish(new ProfileStateChangedEvent(this, MtsEncoderState.Running));
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Acts from Running or Paused, passing immediate on to the compression; in other states it
        /// returns -1 with no event.
        /// </summary>
        public int Stop(bool immediate)
        {
            this.StartedFromScheduler = false;
            if (this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Runned
                || this.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Paused) {
                int returnValue = this.EncoderPluginCompression.Stop(immediate);
                if (returnValue != 1) {
                    this.m_EventHub.Publish(new ProfileStateChangedEvent(this, MtsEncoderState.Stopped));
                }
                return returnValue;
            }
            return -1;
        }

        /// <summary>
        /// Returns false when the encoder has no plugin or the preset cannot be loaded. A failed
        /// load still replaces the current preset with null, and tags are refreshed only after a
        /// successful load.
        /// </summary>
        public bool LoadCompression(string _presetFilename)
        {
            if (this.m_Encoder.EncoderPlugin == null) {
                return false;
            }
            this.m_CompressionSettings = MI2EncoderCompressionSettings.Load(_presetFilename);
            if (this.m_CompressionSettings == null) {
                return false;
            }
            this.UpdateTags();
            return true;
        }

        /// <summary>
        /// Loads overlay settings from the file and clears the current filters. The overlay file is
        /// then set both on this compression and on the encoder's own compression, whose filter
        /// index is kept. The given file is deleted on success, ignoring delete errors, and the
        /// temporary file is deleted in the finally block whether or not loading worked.
        /// </summary>
        public bool LoadOverlayFromFile(string filePath)
        {
            FileInfo tmpFile = null;
            try {
                var srcSettings = OverlayFilterSettings.LoadFromFile(filePath);
                srcSettings.AdjustTextOverlays();
                tmpFile = srcSettings.FileInfo;
                this.RemoveVideoFilters();
                int videoFilterIndex = this.m_EncoderPluginCompression.AddVideoFilter("VideoOverlay0.0", -1);
                this.m_EncoderPluginCompression.SetVideoFilter(videoFilterIndex, tmpFile.FullName);
                this.m_SourceCompOverlayProfileIndex = this.Encoder.Compression.AddVideoFilter("VideoOverlay0.0", -1);
                this.Encoder.Compression.SetVideoFilter(this.m_SourceCompOverlayProfileIndex, tmpFile.FullName);
                try {
                    File.Delete(filePath);
                } catch { }
            } catch {
                // Any failure while loading or adding filters yields false; filters added before
                // the failure are left in place.
                return false;
            } finally {
                try {
                    if (tmpFile != null) {
                        tmpFile.Delete();
                    }
                } catch { }
            }
            return true;
        }

        /// <summary>
        /// Clears every video filter on this compression, but on the encoder's compression only the
        /// one tracked overlay filter, then marks none as tracked.
        /// </summary>
        public void RemoveVideoFilters()
        {
            this.m_EncoderPluginCompression.RemoveVideoFilters();
            if (this.m_SourceCompOverlayProfileIndex != -1) {
                this.Encoder.Compression.RemoveVideoFilter(this.m_SourceCompOverlayProfileIndex);
            }
            this.m_SourceCompOverlayProfileIndex = -1;
        }

        /// <summary>
        /// Rebuilds the video filters from the filter list after clearing the current ones, and
        /// overlay entries with no items are skipped entirely. Each entry is copied into an overlay
        /// settings object and its text overlays adjusted. Items A (preview, preview-only), B
        /// (preview) and C (no preview) give this compression B and C, and the encoder's
        /// compression A and B.
        /// </summary>
        public void UpdateFilters()
        {
            this.RemoveVideoFilters();
            for (int i = 0; i < this.m_FilterSettings.SettingsList.Count; i++) {
                IFilterSetting s = this.m_FilterSettings.SettingsList[i];
                OverlayFilterSettings fs = null;
                if (s.Type == "VideoOverlay0.0") {
                    fs = (OverlayFilterSettings)s;
                    if (fs.OverlayItems.Count == 0) {
                        continue;
                    }
                }
                int videoFilterIndex = this.m_EncoderPluginCompression.AddVideoFilter(s.Type, -1);
                OverlayFilterSettings customFs = new OverlayFilterSettings();
                s.CopyTo(customFs);
                customFs.AdjustTextOverlays();
                // Collected before the removal below, so preview-only items still reach the
                // encoder's compression.
                List<OverlayFilterItem> sourceFilterItems = customFs.OverlayItems.Where(x => x.EnablePreview).ToList();
                customFs.OverlayItems.RemoveAll(x => x.EnablePreview && x.PreviewOnly);
                FileInfo tmpFile = customFs.FileInfo;
                this.m_EncoderPluginCompression.SetVideoFilter(videoFilterIndex, tmpFile.FullName);
                // Only an overlay entry with preview items adds a filter to the encoder's
                // compression; with several such entries the tracked index is that of the last one
                // added.
                if (fs != null && sourceFilterItems.Count > 0) {
                    OverlayFilterSettings encoderFilterSettings = new OverlayFilterSettings();
                    encoderFilterSettings.OverlayItems = sourceFilterItems;
                    FileInfo tmpSourceFile = encoderFilterSettings.FileInfo;
                    this.m_SourceCompOverlayProfileIndex = this.Encoder.Compression.AddVideoFilter(s.Type, -1);
                    this.Encoder.Compression.SetVideoFilter(this.m_SourceCompOverlayProfileIndex, tmpSourceFile.FullName);
                    tmpSourceFile.Delete();
                }
                tmpFile.Delete();
            }
        }

        /// <summary>
        /// Copies the statistics, and while the compression runs it checks free space on the output
        /// file's root at most once per distinct second. Lack of space stops the compression
        /// immediately, reports the drive through the report list and a message box, and ends the
        /// call. An exception during the check is reported and does not stop encoding.
        /// </summary>
        public void UpdateStatistics()
        {
            if (this.m_EncoderPluginCompression == null) {
                return;
            }
            this.m_Statistics = this.m_EncoderPluginCompression.Statistics;
            if (this.m_EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Runned) {
                int currentSecond = DateTime.Now.Second;
                if (this.m_LastDiskSpaceCheckSecond != currentSecond) {
                    this.m_LastDiskSpaceCheckSecond = currentSecond;
                    bool error = false;
                    bool enoughDiskSpace = true;
                    try {
                        string fileName = this.m_EncoderPluginCompression.Filename;
                        if (!string.IsNullOrEmpty(fileName)) {
                            enoughDiskSpace = ObmenoFileHelper.DiskSpaceIsAvailable(Path.GetPathRoot(fileName));
                        }
                    } catch (Exception ex) {
                        error = true;
                        this.m_Reports.Error(this.Encoder.Name + " - ID: " + this.m_CompressionSettings.Name, ex.Message);
                    }
                    if (!(error || enoughDiskSpace)) {
                        int result = this.m_EncoderPluginCompression.Stop(true);
                        this.m_Encoder.CheckError(result);
                        string errorMessage = string.Format(this.m_Language.GetStatement("Error!", @"Not enough disk space left on target device ‘{0}’.
Encoding has been halted."), this.m_EncoderPluginCompression.Filename);
                        this.m_Reports.Error(this.Encoder.Name + " - ID: " + this.m_CompressionSettings.Name, errorMessage);
                        this.m_UIService.Value.MessageBox.Show(errorMessage, MessageBoxIcon.Hand);
                        return;
                    }
                }
                // Compares clock hours only. A file started at 10:59:58 and checked at 11:00:01
                // gives 10 against 11, so the start time moves to now and a split is queued; a
                // MinValue start time disables this.
                if (this.m_Output.Settings.HourlySplitActive && this.m_FileStartTime != DateTime.MinValue) {
                    if (this.m_FileStartTime.Hour != DateTime.Now.Hour) {
                        this.m_FileStartTime = DateTime.Now;
                        // Queued through the invoker so the split runs on its thread, not in this
                        // call.
                        this.m_IngestManager.Invoker.BeginInvoke(new Action(split));
                    }
                }
            }
        }

        /// <summary>
        /// Splits with Split(false) and passes the result to the encoder's CheckError.
        /// </summary>
        void split()
        {
            int result = this.m_EncoderPluginCompression.Split(false);
            this.m_Encoder.CheckError(result);
        }

        /// <summary>
        /// Resets the input tags and the multipass and encryption flags, then fills the path tags
        /// for file sources. After that it selects the format helper, which writes its own tags and
        /// supplies the elementary, multipass and encryption flags. Returns 1 when the helper's
        /// UpdateTags succeeds and 0 otherwise.
        /// </summary>
        public int UpdateTags()
        {
            this.m_Tags["Input.Description"] = this.m_CompressionSettings.Description;
            this.m_Tags[CodecMode.BaseDevice] = this.m_Encoder.Name;
            this.m_Tags["Input.Format"] = this.m_CompressionSettings.Format.ToString();
            this.m_Tags[CodecMode.VideoInputPath] = null;
            this.m_Tags[CodecMode.VideoInputFileName] = null;
            this.m_Tags[CodecMode.AudioInputPath] = null;
            this.m_Tags[CodecMode.AudioInputFileName] = null;
            this.m_Tags[CodecMode.InputPresetName] = this.m_CompressionSettings.Name;
            this.m_MultiPass = false;
            this.m_IsEncryptedRecord = false;
            // A source ID of 0 is treated as no video source, and only file sources set a path
            // tag.
            if (this.m_Encoder.EncoderPlugin.VideoSourceID != 0) {
                IngestCoreLib._MISource source = default(IngestCoreLib._MISource);
                source.SourceID = this.m_Encoder.EncoderPlugin.VideoSourceID;
                this.m_IngestManager.Sources.GetSource(ref source);
                if (source.Type == IngestCoreLib._MISourceType.ST_FileSrc) {
                    // A DNxHD source stores its full main file path, while any other file source
                    // stores only its name without extension.
                    if (DNxHDFileHelper.IsDNxHD(DNxHDFileHelper.GetMainFilePathFromPlayPath(source.DisplayName))) {
                        this.m_Tags[CodecMode.VideoInputPath] = DNxHDFileHelper.GetMainFilePathFromPlayPath(source.DisplayName);
                    } else {
                        this.m_Tags[CodecMode.VideoInputPath] = Path.GetFileNameWithoutExtension(source.DisplayName);
                    }
                }
            }
            // Audio follows the same rules but writes the "Input.Audio.Path" key.
            if (this.m_Encoder.EncoderPlugin.AudioSourceID != 0) {
                IngestCoreLib._MISource source = default(IngestCoreLib._MISource);
                source.SourceID = this.m_Encoder.EncoderPlugin.AudioSourceID;
                this.m_IngestManager.Sources.GetSource(ref source);
                if (source.Type == IngestCoreLib._MISourceType.ST_FileSrc) {
                    if (DNxHDFileHelper.IsDNxHD(DNxHDFileHelper.GetMainFilePathFromPlayPath(source.DisplayName))) {
                        this.m_Tags["Input.Audio.Path"] = DNxHDFileHelper.GetMainFilePathFromPlayPath(source.DisplayName);
                    } else {
                        this.m_Tags["Input.Audio.Path"] = Path.GetFileNameWithoutExtension(source.DisplayName);
                    }
                }
            }
            // The preset's integer format is cast to the format enum to pick the helper, which
            // doFileEnded later uses.
            IFileFormatHelper fileFormatHelper = this.m_FileFormatFactory.Get((_MIFormat)this.m_CompressionSettings.Format);
            this.m_CurrentFormatHelper = fileFormatHelper;
            int result = fileFormatHelper.UpdateTags(this, this.m_Tags) ? 1 : 0;
            this.m_IsElementary = fileFormatHelper.IsElementary;
            this.m_IsElementaryAudioEnabled = fileFormatHelper.IsElementaryAudioEnabled;
            this.m_ElementaryAudioFileExtension = fileFormatHelper.ElementaryAudioFileExtension;
            this.m_MultiPass = fileFormatHelper.IsMultiPass;
            this.m_IsEncryptedRecord = fileFormatHelper.IsEncryptedRecord;
            return result;
        }

        /// <summary>
        /// Reads a parameter without opening a configuration session; calls from another thread are
        /// re-run through the invoker. The first group found under groupName that holds the
        /// property wins, and the value comes back through ToString. Returns null when the
        /// compression is not configurable or nothing matches.
        /// </summary>
        public string GetStringCompressionParameterWithoutLoadConfig(string groupName, string parameterName)
        {
            if (this.m_IngestManager.Invoker.InvokeRequired) {
                return (string)this.m_IngestManager.Invoker.Invoke(new Func<string, string, string>(GetStringCompressionParameterWithoutLoadConfig), new object[] { groupName, parameterName });
            }
            IngestCoreLib.IMIConfigurable cfg = this.m_EncoderPluginCompression as IngestCoreLib.IMIConfigurable;
            if (cfg == null) {
                return null;
            }
            object[] pgs = cfg.Properties as object[];
            // The first top-level entry is taken as the group whose Properties list the named
            // groups searched below.
            pgs = (pgs[0] as IngestCoreLib.IMIPropertyGroup).Properties as object[];
            IngestCoreLib.IMIProperty prop = null;
            for (int i = 0; i < pgs.Length; i++) {
                IngestCoreLib.IMIPropertyGroup grp = pgs[i] as IngestCoreLib.IMIPropertyGroup;
                if (grp.Name == groupName) {
                    prop = this.getCompProperty(grp, parameterName);
                    if (prop != null) {
                        break;
                    }
                }
            }
            if (prop == null) {
                return null;
            }
            return prop.Value.ToString();
        }

        /// <summary>
        /// Same lookup as the version without a configuration session, but wrapped in
        /// StartConfiguration and CompleteConfiguration(false). The session is always closed
        /// without committing, including on an early return.
        /// </summary>
        public string GetStringCompressionParameter(string groupName, string parameterName)
        {
            if (this.m_IngestManager.Invoker.InvokeRequired) {
                return (string)this.m_IngestManager.Invoker.Invoke(new Func<string, string, string>(GetStringCompressionParameter), new object[] { groupName, parameterName });
            }
            IngestCoreLib.IMIConfigurable cfg = this.m_EncoderPluginCompression as IngestCoreLib.IMIConfigurable;
            if (cfg == null) {
                return null;
            }
            cfg.StartConfiguration();
            try {
                object[] pgs = cfg.Properties as object[];
                pgs = (pgs[0] as IngestCoreLib.IMIPropertyGroup).Properties as object[];
                IngestCoreLib.IMIProperty prop = null;
                for (int i = 0; i < pgs.Length; i++) {
                    IngestCoreLib.IMIPropertyGroup grp = pgs[i] as IngestCoreLib.IMIPropertyGroup;
                    if (grp.Name == groupName) {
                        prop = this.getCompProperty(grp, parameterName);
                        if (prop != null) {
                            break;
                        }
                    }
                }
                if (prop == null) {
                    return null;
                }
                return prop.Value.ToString();
            } finally {
                cfg.CompleteConfiguration(false);
            }
        }

        /// <summary>
        /// Runs on the caller's thread. It throws when the compression is not configurable or the
        /// property is missing; CompleteConfiguration receives true only after the value was
        /// assigned, so a failed lookup or assignment closes the session uncommitted.
        /// </summary>
        public void SetStringCompressionParameter(string groupName, string parameterName, string newValue)
        {
            IngestCoreLib.IMIConfigurable cfg = this.m_EncoderPluginCompression as IngestCoreLib.IMIConfigurable;
            if (cfg == null) {
                throw new InvalidOperationException("Encoding plugin does not inherit IMIConfigurable.");
            }
            cfg.StartConfiguration();
            bool success = false;
            try {
                object[] pgs = cfg.Properties as object[];
                pgs = (pgs[0] as IngestCoreLib.IMIPropertyGroup).Properties as object[];
                IngestCoreLib.IMIProperty prop = null;
                for (int i = 0; i < pgs.Length; i++) {
                    IngestCoreLib.IMIPropertyGroup grp = pgs[i] as IngestCoreLib.IMIPropertyGroup;
                    if (grp.Name == groupName) {
                        prop = this.getCompProperty(grp, parameterName);
                        if (prop != null) {
                            break;
                        }
                    }
                }
                if (prop == null) {
                    throw new InvalidOperationException("Parameter not found. GroupName: " + groupName + ", ParameterName: " + parameterName);
                }
                prop.Value = newValue;
                success = true;
            } finally {
                cfg.CompleteConfiguration(success);
            }
        }

        /// <summary>
        /// Depth-first search: a nested group is searched fully before later siblings, null entries
        /// are skipped, and the first property whose name equals propName exactly wins. Returns
        /// null when nothing matches.
        /// </summary>
        IngestCoreLib.IMIProperty getCompProperty(IngestCoreLib.IMIPropertyGroup grp, string propName)
        {
            object[] pgs = grp.Properties as object[];
            foreach (object p in pgs) {
                if (p != null) {
                    IngestCoreLib.IMIPropertyGroup pg = p as IngestCoreLib.IMIPropertyGroup;
                    if (pg != null) {
                        IngestCoreLib.IMIProperty found = getCompProperty(pg, propName);
                        if (found != null) {
                            return found;
                        }
                    } else {
                        IngestCoreLib.IMIProperty pr = p as IngestCoreLib.IMIProperty;
                        if (pr != null && pr.Name == propName) {
                            return pr;
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        #region "Event handlers and associated functions"

        /// <summary>
        /// Handles one finished file. It resolves the output file set, runs Avid-specific steps and
        /// publishes the pre-event. It may rename the file, saves metadata, adds or updates the
        /// file record with its sub-files, fills the output tags, publishes the post-event and
        /// optionally starts the configured action.
        /// </summary>
        void doFileEnded(IngestCoreLib.IMICompression profileCompression, string filePath, IngestCoreLib._MICompressionStatistics compStats)
        {
            // An empty path from the compression ends the handling with no record and no events.
            if (string.IsNullOrEmpty(filePath)) {
                return;
            }
            bool isP2 = this.m_CompressionSettings.IsP2();
            bool isAvidMedia = false;
            bool isMultiFile = this.m_CurrentFormatHelper.IsMultiFile;
            RecordOutputFilesInfo outputFiles = null;
            try {
                // If the helper cannot list the output files, the error is reported and nothing
                // else happens for this file.
                outputFiles = this.m_CurrentFormatHelper.GetOutputFiles(filePath);
            } catch(Exception ex) {
                this.m_Reports.Error(this.Encoder.Name + " - ID: " + this.m_CompressionSettings.Name, ex.Message);
                return;
            }
            // For these Avid formats without edit-while-ingest, one queued start time is taken off
            // to stay in step with the entry OnSetFilename added, and the AAF paths are pointed at
            // the parent directory.
            switch (this.m_CompressionSettings.Format) {
                case (int)_MIFormat.Format_AVID_DNxHD:
                case (int)_MIFormat.Format_DNxHD_OP1a:
                case (int)_MIFormat.Format_AVID_DNxHR:
                case (int)_MIFormat.Format_DNxHD_FFMPEG_QT:
                case (int)_MIFormat.Format_AVID_DV:
                case (int)_MIFormat.Format_AVID_JFIF:
                case (int)_MIFormat.Format_DNxHD_QT:
                case (int)_MIFormat.Format_AVID_XAVC:
                case (int)_MIFormat.Format_AVID_IMX:
                case (int)_MIFormat.Format_AVID_XDCAM_EX:
                case (int)_MIFormat.Format_AVID_H264:
                case (int)_MIFormat.Format_AVID_AVCIntra:
                case (int)_MIFormat.Format_AVID_XDCAM_HD:
                case (int)_MIFormat.Format_AVID_NVENC: {
                        isAvidMedia = true;
                        MtsAvidMediaSettings avidSettings = this.Output.Settings.AvidMediaSettings;
                        if (!avidSettings.EnableEditWhileIngest) {
                            DateTime startTime = this.m_FileStartTime;
                            lock (this.m_FileStartTimesQueue) {
                                if (this.m_FileStartTimesQueue.Count > 0) {
                                    startTime = this.m_FileStartTimesQueue.Dequeue();
                                }
                            }
                            DNxHDFileFormatHelper.UpdatePathsToParentDirectoryInAAF(outputFiles.MainFile);
                        }
                        break;
                    }
            }

            // Published as blocking so its handlers finish before the main file path is read
            // below.
            this.m_EventHub.Publish(new PreProfileFileEndedEvent(this, outputFiles), InvokeOption.Blocking);

            filePath = outputFiles.MainFile;
            // When the encoder has stopped or failed, the main path is kept so CreatedFilename
            // still reports it.
            if (this.Encoder.EncoderPlugin.EncoderState == IngestCoreLib._MIEncoderState.ES_Error
                || this.Encoder.EncoderPlugin.EncoderState == IngestCoreLib._MIEncoderState.ES_Stopped) {
                this.m_CreatedFilename = filePath;
            }

            try {
                // A missing main file still publishes the post-event, with a null record, so
                // listeners see the end of the file.
                if (!File.Exists(filePath)) {
                    this.m_EventHub.Publish(new PostProfileFileEndedEvent(this, null, outputFiles));
                    return;
                }
            } catch (Exception ex2) {
                this.m_Reports.Error(this.Encoder.Name + " - ID: " + this.m_CompressionSettings.Name, ex2.Message);
                return;
            }
            FileInfo fi = new FileInfo(filePath);
            // The finished file is renamed to a fresh path only when several things hold. The
            // format writes a single file, renaming is enabled, the name pattern changed since
            // this file was opened and safe copy is off. A failed move is reported and the old
            // path is kept.
            if (!isMultiFile
                && this.m_IngestManager.ApplicationSettings.General.RenameCurrentFile
                && this.m_LastFileNameFormat != null
                && this.m_Output.Settings.Filename != this.m_LastFileNameFormat
                && !this.m_Output.Settings.UseSafeCopy) {
                try {
                    string newPath = this.m_FilePathProvider.GetNextFilePath(DateTime.Now);
                    File.Move(filePath, newPath);
                    filePath = newPath;
                    fi = new FileInfo(filePath);
                } catch (Exception ex) {
                    this.m_Reports.Error(this.Encoder.Name + " - ID: " + this.m_CompressionSettings.Name, string.Format(this.m_Language.GetStatement("Error!", @"Unable to rename file ‘{0}’.
{1}"), filePath, ex.Message));
                }
            }
            this.m_Reports.Information(this.m_Language.GetStatement("Information", "Information"), filePath);
            string createdMetadataFile = null;
            // Metadata is handled only when there are entries. The exported file is kept for a
            // sub-file record, and clearing is queued to the invoker so it runs after this
            // handler.
            if (this.Metadata != null && this.Metadata.Count > 0) {
                if (this.m_IngestManager.ApplicationSettings.MetadataSettings.SaveMetadataFileAutomatically) {
                    try {
                        createdMetadataFile = MetadataHelper.ExportMetadata(this, false, filePath);
                        if (string.IsNullOrEmpty(createdMetadataFile)) {
                            this.m_Reports.Error(this.m_Encoder.Name, this.m_Language.GetStatement("Error!", "Unable to save metadata file.\nCheck that the file directory has been specified correctly."));
                        }
                    } catch {
                        this.m_Reports.Error(this.m_Encoder.Name, this.m_Language.GetStatement("Error!", "Unable to save metadata file.\nCheck that the file directory has been specified correctly."));
                    }
                }
                if (this.m_IngestManager.ApplicationSettings.MetadataSettings.SaveDescToFileComments) {
                    if (!this.Metadata.SaveFileProperties(filePath)) {
                        this.m_Reports.Error(this.m_Encoder.Name, string.Format(this.m_Language.GetStatement("Error!", "Unable to save extended file properties for ‘{0}’."), filePath));
                    }
                }
                if (this.m_IngestManager.ApplicationSettings.MetadataSettings.ClearMetadataOnStop) {
                    this.m_IngestManager.Invoker.BeginInvoke(new Action(this.clearMetadata));
                }
            }
            _MICompressionStatistics outStats = compStats;
            // The extension is stored without its dot and cut to four characters, so ".m2ts" gives
            // "m2ts". The directory length is the path minus the file name: "D:\Rec\clip.mxf" (15)
            // minus "clip.mxf" (8) gives 7. Duration is divided by 100, and the audio and video
            // flags are 1 when their durations are above zero.
            FileRecordData data = new FileRecordData(
                (byte)((outStats.AudioDuration > 0L) ? 1 : 0),
                this.m_Tags["Input.BaseDevice"],
                0,
                filePath,
                outputFiles.TotalFileSize,
                fi.Extension.Substring(1, Math.Min(fi.Extension.Length - 1, 4)),
                (short)(filePath.Length - fi.Name.Length),
                outStats.Duration / 100,
                (byte)this.m_Encoder.Mode,
                (byte)((outStats.VideoDuration > 0L) ? 1 : 0),
                false,
                false,
                "");
            data.IsProtected = this.m_Output.Settings.Protected;
            // The P2 check wins over the Avid flag when choosing the output format label.
            if (isP2) {
                data.OutputFormat = "XDCAM";
            } else if (isAvidMedia) {
                data.OutputFormat = "AVID";
            }
            long recId = 0L;
            FileRecord record = null;
            // For Avid formats an existing record with the same path is updated instead of adding
            // a duplicate; for all others, and when none exists, a new record is added.
            switch (this.m_CompressionSettings.Format) {
                case (int)_MIFormat.Format_AVID_DNxHD:
                case (int)_MIFormat.Format_DNxHD_OP1a:
                case (int)_MIFormat.Format_AVID_DNxHR:
                case (int)_MIFormat.Format_DNxHD_FFMPEG_QT:
                case (int)_MIFormat.Format_AVID_DV:
                case (int)_MIFormat.Format_AVID_JFIF:
                case (int)_MIFormat.Format_DNxHD_QT:
                case (int)_MIFormat.Format_AVID_XAVC:
                case (int)_MIFormat.Format_AVID_IMX:
                case (int)_MIFormat.Format_AVID_XDCAM_EX:
                case (int)_MIFormat.Format_AVID_H264:
                case (int)_MIFormat.Format_AVID_AVCIntra:
                case (int)_MIFormat.Format_AVID_XDCAM_HD:
                case (int)_MIFormat.Format_AVID_NVENC:
                    record = this.m_Files.GetRecordByFilePath(filePath);
                    if (record != null) {
                        data.RecordID = record.RecordID;
                        recId = record.RecordID;
                        this.m_Files.UpdateRecord(data);
                    }
                    break;
            }
            if (record == null) {
                record = this.m_Files.AddNewRecord(data);
                recId = record.RecordID;
            }
            // Extra files of a multi-file format become sub-files of the record, skipping the main
            // file; errors while adding them are ignored.
            if (isMultiFile && outputFiles.OutputFiles.Count > 1) {
                try {
                    for (int i = 0; i < outputFiles.OutputFiles.Count; i++) {
                        RecordOutputFile outFile = outputFiles.OutputFiles[i];
                        if (outFile.FilePath == outputFiles.MainFile)
                            continue;
                        this.m_Files.SubFileAdd(new SubFileRecord() {
                            RecordID = recId,
                            FileType = (long)outFile.FileType,
                            FilePath = outFile.FilePath,
                            FileSize = outFile.FileSize
                        });
                    }
                } catch { }
            }
            // The exported metadata file is linked with a size of 0.
            if (!string.IsNullOrEmpty(createdMetadataFile)) {
                this.m_Files.SubFileAdd(new SubFileRecord() {
                    RecordID = recId,
                    FileType = (int)OutputFileType.Metadata,
                    FilePath = createdMetadataFile,
                    FileSize = 0
                });
            }
            // Output tags are filled before the post-event and before the action parameters are
            // decoded, so both see this file's values.
            this.m_Tags["Output.FullFilePath"] = filePath;
            this.m_Tags["Output.FileName"] = fi.Name;
            this.m_Tags["Output.Path"] = Path.GetDirectoryName(data.FileName) + @"\";
            this.m_Tags["Output.Duration"] = outStats.Duration.ToString();
            this.m_Tags["Output.FileSize"] = outStats.Size.ToString();
            this.m_EventHub.Publish(new PostProfileFileEndedEvent(this, record, outputFiles));
            // The action runs only when one is configured and enabled; its parameters have tags
            // replaced first, and a failure to start it is reported.
            if (this.m_Output.Settings.Action != null && this.m_Output.Settings.Run) {
                this.m_Reports.Information(this.m_Language.GetStatement("Information", "Information"), string.Format(this.m_Language.GetStatement("Error!", "Action: {0}"), this.m_Output.Settings.Action.Program));
                try {
                    String parameters = this.m_Tags.GetDecodedText(this.m_Output.Settings.Action.Parameters);
                    Process.Start(this.m_Output.Settings.Action.Program, parameters);
                } catch (Exception ex) {
                    this.m_Reports.Error(this.Encoder.Name + " - ID: " + this.m_CompressionSettings.Name, string.Format(this.m_Language.GetStatement("Error!", @"Unable to execute action: {0}"), ex.Message));
                }
            }
        }

        /// <summary>
        /// "MarkerInT" with input timecode enabled reads the last sample time from the best time
        /// source. Without it, the compression's Duration is read as ticks and rounded up to frames
        /// at 25 per second, so 2.01 s gives 50.25 and 51 frames. Any other expression falls back
        /// to a tag lookup, and exceptions are swallowed.
        /// </summary>
        void m_Metadata_EvaluateExpression(object sender, MLEvaluateExpressionEventArgs e)
        {
            try {
                var exp = e.Expression;
                if(exp == "MarkerInT") {
                    if(this.m_IngestManager.ApplicationSettings.MetadataSettings.UseInputTCForMarkers) {
                        IngestCoreLib._MIEncoderTimeSourcesFlags source = selectAvailableTCSource();
                        IngestCoreLib._MITime curTime = ((IngestCoreLib.IMIEncoderTimedOperations)this.m_Encoder.EncoderPlugin).GetLastSampleTime(source);
                        TimeCode tc = new TimeCode(curTime.Hours, curTime.Minutes, curTime.Seconds, curTime.Frames);
                        e.Value = tc;
                        e.Evaluated = true;
                    } else {
                        long durationInXTicks = this.EncoderPluginCompression.Statistics.Duration;
                        TimeSpan duration = System.TimeSpan.FromTicks(durationInXTicks);
                        TimeCode tc = new TimeCode((long)Math.Ceiling(duration.TotalSeconds * 25));
                        e.Value = tc;
                        e.Evaluated = true;
                    }
                }
                if(!e.Evaluated) {
                    e.Value = this.m_Tags[e.Expression];
                    e.Evaluated = true;
                }
            } catch {
            }
        }

        /// <summary>
        /// Picks embedded timecode when its flag is set, then external timecode, and otherwise the
        /// system clock.
        /// </summary>
        IngestCoreLib._MIEncoderTimeSourcesFlags selectAvailableTCSource()
        {
            int availableSources = (int)((IngestCoreLib.IMIEncoderTimedOperations)this.m_Encoder.EncoderPlugin).AvailableTimeSources;
            var valAvailableSources = (IngestCoreLib._MIEncoderTimeSourcesFlags)availableSources;
            if(((int)valAvailableSources & (int)IngestCoreLib._MIEncoderTimeSourcesFlags.TC_Embedded) == (int)IngestCoreLib._MIEncoderTimeSourcesFlags.TC_Embedded) return IngestCoreLib._MIEncoderTimeSourcesFlags.TC_Embedded;
            else if(((int)valAvailableSources & (int)IngestCoreLib._MIEncoderTimeSourcesFlags.TC_External) == (int)IngestCoreLib._MIEncoderTimeSourcesFlags.TC_External) return IngestCoreLib._MIEncoderTimeSourcesFlags.TC_External;
            else return IngestCoreLib._MIEncoderTimeSourcesFlags.TC_SystemClock;
        }

        /// <summary>
        /// Only events for this profile's encoder update the base device tag, which doFileEnded
        /// writes into the file record.
        /// </summary>
        private void MI2Encoder_OnNameChanged(object sender, EncoderEventArgs e)
        {
            if (e.Encoder != null
                && e.Encoder.ID == this.m_Encoder.ID) {
                this.m_Tags["Input.BaseDevice"] = e.Encoder.Name;
            }
        }

        /// <summary>
        /// Called by the compression to get the next file path. The first file of a scheduled,
        /// duration-only limited run uses the scheduler's trigger time. Unscheduled runs, or runs
        /// with no start time, use the current time; otherwise the start time kept or advanced by
        /// OnSetLimitation is used.
        /// </summary>
        private void MI2EncoderProfile_OnSetFilename(IngestCoreLib.IMICompression _pCompression)
        {
            m_TapeNameHasInputtcTag = false;
            this.m_CreatedFilename = null;

            // Get current start time
            // If encoding started at Trigger Time but could not make it to a file, we want the Trigger Time from the scheduler.
            if (this.StartedFromScheduler
                && this.m_Encoder.StartedFromScheduler
                && this.m_Output.Settings.LimitFile
                && !this.m_Output.Settings.SizeActive
                && !this.m_Output.Settings.HourlySplitActive
                && this.m_RecordCount == 0) {
                this.m_FileStartTime = this.m_Encoder.SchedulerTriggerTime;
            }
            if (!this.StartedFromScheduler
                || !this.m_Encoder.StartedFromScheduler
                || this.m_FileStartTime == DateTime.MinValue) {
                this.m_FileStartTime = DateTime.Now;
            }

            this.m_LastFileNameFormat = this.m_Output.Settings.Filename;
            string filePath = null;
            // A null or empty path clears the start time and hands the compression no file name.
            bool fileExists = this.m_FilePathProvider.PrepareNextFilePath(out filePath, m_FileStartTime);
            // The safe-copy setting is passed to the compression before the path is checked.
            _pCompression.UseSafeCopy = this.m_Output.Settings.UseSafeCopy;
            if (string.IsNullOrEmpty(filePath)) {
                this.m_FileStartTime = DateTime.MinValue;
                _pCompression.Filename = null;
                return;
            }
            // Avid formats receive two paths joined by a blank line, the prepared path and a
            // further media path. Without edit-while-ingest, the start time is also queued for
            // doFileEnded and the tape name may be taken from the media file name.
            if (fileExists) {
                switch (this.m_CompressionSettings.Format) {
                    case (int)_MIFormat.Format_AVID_DNxHD:
                    case (int)_MIFormat.Format_DNxHD_OP1a:
                    case (int)_MIFormat.Format_AVID_DNxHR:
                    case (int)_MIFormat.Format_DNxHD_FFMPEG_QT:
                    case (int)_MIFormat.Format_AVID_DV:
                    case (int)_MIFormat.Format_AVID_JFIF:
                    case (int)_MIFormat.Format_DNxHD_QT:
                    case (int)_MIFormat.Format_AVID_XAVC:
                    case (int)_MIFormat.Format_AVID_IMX:
                    case (int)_MIFormat.Format_AVID_XDCAM_EX:
                    case (int)_MIFormat.Format_AVID_H264:
                    case (int)_MIFormat.Format_AVID_AVCIntra:
                    case (int)_MIFormat.Format_AVID_XDCAM_HD:
                    case (int)_MIFormat.Format_AVID_NVENC: {
                            if (this.Output.Settings.AvidMediaSettings.EnableEditWhileIngest) {
                                string _media = this.m_FilePathProvider.GetNextFilePath(this.m_FileStartTime);
                                filePath = filePath + "\n\n" + _media;
                            } else {
                                string _media = this.m_FilePathProvider.GetNextFilePath(this.m_FileStartTime);
                                string tapeName = GetStringCompressionParameter("AVIDMedia", "TapeName");
                                if(tapeName != null && tapeName == "AutoFromFilename") {
                                    var mediaBase = Path.GetFileNameWithoutExtension(_media);
                                    this.m_AutoTapeNameValue = mediaBase;
                                    if(mediaBase.Contains("~Input.TC~")) {
                                        this.m_TapeNameHasInputtcTag = true;
                                    }
                                }
                                lock (this.m_FileStartTimesQueue) {
                                    this.m_FileStartTimesQueue.Enqueue(this.m_FileStartTime);
                                }
                                filePath = filePath + "\n\n" + _media;
                            }
                            break;
                        }
                }
                // Any path holding the input timecode tag marks the name for refresh when
                // FileRenamed reports the final name.
                if(filePath.Contains("~Input.TC~")) {
                    this.m_TapeNameHasInputtcTag = true;
                }
                _pCompression.Filename = filePath;
            } else {
                // A false result is reported as lack of disk space on the path's drive, the start
                // time is cleared and no file name is given to the compression.
                this.m_FileStartTime = DateTime.MinValue;
                string drive = Path.GetPathRoot(filePath);
                this.m_Reports.Error(this.Encoder.Name + " - ID: " + this.m_CompressionSettings.Name, string.Format(this.m_Language.GetStatement("Error!", @"Not enough disk space left on target device ‘{0}’.
Encoding has been halted."), drive));
            }
        }

        /// <summary>
        /// Packs the reported durations and size into a statistics value and forwards it to
        /// doFileEnded.
        /// </summary>
        private void MI2EncoderProfile_FileCompleted(IngestCoreLib.IMICompression pCompression, string sFileName, long llDuration, long llSize, long llVideoDuration, long llAudioDuration)
        {
            _MICompressionStatistics outStats = default(_MICompressionStatistics);
            outStats.AudioDuration = llAudioDuration;
            outStats.Duration = llDuration;
            outStats.Size = llSize;
            outStats.VideoDuration = llVideoDuration;
            this.doFileEnded(pCompression, sFileName, outStats);
        }

        /// <summary>
        /// Called by the compression for each file's limits, and each call increments the record
        /// count. With a duration-only limit the start time advances by Duration seconds, so
        /// 10:00:00 with 600 becomes 10:10:00.
        /// </summary>
        private void MI2EncoderProfile_OnSetLimitation(IngestCoreLib.IMICompression _pCompression)
        {
            if (this.m_Output.Settings.LimitFile
                && !this.m_Output.Settings.SizeActive
                && !this.m_Output.Settings.HourlySplitActive) {
                this.m_FileStartTime = this.m_FileStartTime.AddSeconds(this.m_Output.Settings.Duration);
            }
            this.m_RecordCount++;
            IngestCoreLib._MICompressionSettings compSettings = _pCompression.Settings;
            // With hourly split on, the compression's own limit is switched off, since
            // UpdateStatistics splits at each change of hour.
            if (this.m_Output.Settings.LimitFile && this.m_Output.Settings.HourlySplitActive) {
                compSettings.LimitationIsActive = 0;
                _pCompression.Settings = compSettings;
                return;
            }
            compSettings.LimitationIsActive = (this.m_Output.Settings.LimitFile ? (short)-1 : (short)0);
            // With a record limit of 3, the third call turns continuous recording off and earlier
            // calls keep it on; -1 means on and 0 off.
            if (this.m_Output.Settings.LimitRecordNumber) {
                if (this.m_RecordCount >= this.m_Output.Settings.MaxRecords) {
                    compSettings.ContinuousIsActive = 0;
                } else {
                    compSettings.ContinuousIsActive = -1;
                }
            } else {
                compSettings.ContinuousIsActive = -1;
            }
            // Seconds become 100 ns units and megabytes become bytes, so 600 gives 6,000,000,000
            // and 700 gives 734,003,200.
            compSettings.Duration = this.m_Output.Settings.Duration * 10000000L;
            compSettings.Size = this.m_Output.Settings.Size * 1048576L;
            compSettings.SizeIsActive = (this.m_Output.Settings.SizeActive ? (short)-1 : (short)0);
            _pCompression.Settings = compSettings;
            return;
        }

        /// <summary>
        /// An empty new name is ignored. A name carrying the input timecode tag refreshes the
        /// automatic tape name, and the created-file event goes to the thread pool so this callback
        /// does not wait on its handlers.
        /// </summary>
        private void MI2EncoderProfile_FileRenamed(IngestCoreLib.IMICompression pCompression, string sNewFileName)
        {
            if (string.IsNullOrEmpty(sNewFileName)) {
                return;
            }
            if(this.m_TapeNameHasInputtcTag) {
                this.m_AutoTapeNameValue = Path.GetFileNameWithoutExtension(sNewFileName);
            }
            this.m_EventHub.Publish(new ProfileFileCreatedEvent(this, sNewFileName, true), InvokeOption.ThreadPool);
        }

        /// <summary>
        /// Queued through the invoker from doFileEnded when metadata is to be cleared after a file
        /// ends.
        /// </summary>
        void clearMetadata()
        {
            this.Metadata.Clear();
        }

        #endregion
    }
}
