// Stand-in for one compression of the native capture/encode engine (the IMICompression an encoder
// plug-in makes from a preset: one output of a profile). It does no video work. While it runs it
// writes its output file at Filename (zero bytes at a steady rate), grows it and advances its
// statistics with the clock; it asks its owner for the limits and the file name at the start of
// each file (OnSetLimitation, OnSetFilename), splits or stops at the limits it was given, and
// raises FileCompleted when a file ends (Stop, Split). Properties are plain stored values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace IngestCoreLib
{
    public class MICompressionStandIn : IMICompression, IMICompressionOutput_Event, IMICompressionEvents_Event, IMIConfigurable
    {
        /// <summary>Bytes written per second of recording.</summary>
        private const long ByteRate = 256 * 1024;
        internal const int E_FAIL = unchecked((int)0x80004005);

        private readonly MIEncoderStandIn m_Encoder;
        private readonly object m_Lock = new object();
        private readonly List<string> m_VideoFilters = new List<string>();
        private readonly MIPropertyGroupStandIn m_Properties;
        private Timer m_Clock;
        private FileStream m_File;
        private string m_FilePath;
        private DateTime m_ResumeTime;
        private TimeSpan m_FileTime;
        private _MICompressionStatistics m_Statistics;
        private _MIEncoderState m_State = _MIEncoderState.ES_None;

        public MICompressionStandIn(MIEncoderStandIn encoder, string presetFile)
        {
            m_Encoder = encoder;
            SetPresetFile(presetFile);
            m_Properties = new MIPropertyGroupStandIn(Name);
        }

        public event IMICompressionOutput_OnSetFilenameEventHandler OnSetFilename;
        public event IMICompressionOutput_FileCreatedEventHandler FileCreated;
        public event IMICompressionOutput_FileCompletedEventHandler FileCompleted;
        public event IMICompressionOutput_FileRenamedEventHandler FileRenamed;
        public event IMICompressionEvents_OnSetLimitationEventHandler OnSetLimitation;
        public event IMICompressionEvents_UpdateStreamSettingsEventHandler UpdateStreamSettings;

        public string Filename { get; set; }

        public string Name { get; private set; }

        public string PresetFile { get; private set; }

        public _MICompressionSettings Settings { get; set; }

        public bool UseSafeCopy { get; set; }

        public _MITime FileTC { get; private set; }

        public virtual _MIEncoderState CompressionState => m_State;

        public virtual _MICompressionStatistics Statistics
        {
            get { lock (m_Lock) { return m_Statistics; } }
        }

        public int SetPresetFile(string sFileName)
        {
            PresetFile = sFileName;
            Name = Path.GetFileNameWithoutExtension(sFileName);
            return 0;
        }

        public virtual int Run()
        {
            lock (m_Lock) {
                if (m_State == _MIEncoderState.ES_Running) {
                    return 1;
                }
                if (m_State == _MIEncoderState.ES_Paused) {
                    m_ResumeTime = DateTime.Now;
                    m_State = _MIEncoderState.ES_Running;
                    return 0;
                }
            }
            return StartFile();
        }

        public virtual int Pause()
        {
            lock (m_Lock) {
                if (m_State != _MIEncoderState.ES_Running) {
                    return 1;
                }
                Advance();
                m_FileTime += DateTime.Now - m_ResumeTime;
                m_State = _MIEncoderState.ES_Paused;
                return 0;
            }
        }

        public virtual int Split(bool vbImmediate)
        {
            if (m_State != _MIEncoderState.ES_Running) {
                return 1;
            }
            EndFile(_MIEncoderState.ES_Splitting);
            return StartFile();
        }

        public virtual int Stop(bool vbImmediate)
        {
            if (m_State != _MIEncoderState.ES_Running && m_State != _MIEncoderState.ES_Paused) {
                return 1;
            }
            EndFile(_MIEncoderState.ES_Stopped);
            return 0;
        }

        /// <summary>
        /// Starts a file: the owner sets the limits and the name; the first of the names it gives
        /// (a second may follow a blank line) is the file written.
        /// </summary>
        private int StartFile()
        {
            OnSetLimitation?.Invoke(this);
            OnSetFilename?.Invoke(this);
            string name = Filename;
            if (string.IsNullOrEmpty(name)) {
                m_State = _MIEncoderState.ES_Error;
                return E_FAIL;
            }
            int blank = name.IndexOf("\n\n", StringComparison.Ordinal);
            string path = blank < 0 ? name : name.Substring(0, blank);
            lock (m_Lock) {
                try {
                    string folder = Path.GetDirectoryName(Path.GetFullPath(path));
                    Directory.CreateDirectory(folder);
                    m_File = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
                } catch (Exception) {
                    m_State = _MIEncoderState.ES_Error;
                    return E_FAIL;
                }
                m_FilePath = path;
                m_FileTime = TimeSpan.Zero;
                m_ResumeTime = DateTime.Now;
                m_Statistics = new _MICompressionStatistics();
                m_State = _MIEncoderState.ES_Running;
                if (m_Clock == null) {
                    m_Clock = new Timer(Tick, null, 100, 100);
                }
            }
            FileCreated?.Invoke(this, path);
            return 0;
        }

        /// <summary>Closes the current file and tells its owner with the file's statistics.</summary>
        private void EndFile(_MIEncoderState state)
        {
            _MICompressionStatistics stats;
            string path;
            lock (m_Lock) {
                if (m_File == null) {
                    return;
                }
                Advance();
                m_File.Dispose();
                m_File = null;
                stats = m_Statistics;
                path = m_FilePath;
                m_State = state;
            }
            FileCompleted?.Invoke(this, path, stats.Duration, stats.Size, stats.VideoDuration, stats.AudioDuration);
        }

        /// <summary>Brings the file and the statistics up to the clock (under the lock).</summary>
        private void Advance()
        {
            if (m_File == null) {
                return;
            }
            TimeSpan duration = m_FileTime;
            if (m_State == _MIEncoderState.ES_Running) {
                duration += DateTime.Now - m_ResumeTime;
            }
            long size = (long)(duration.TotalSeconds * ByteRate);
            if (size > m_File.Length) {
                m_File.Write(new byte[size - m_File.Length], 0, (int)(size - m_File.Length));
                m_File.Flush();
            }
            m_Statistics.Duration = duration.Ticks;
            m_Statistics.VideoDuration = m_Encoder.VideoSourceID != 0 ? duration.Ticks : 0;
            m_Statistics.AudioDuration = m_Encoder.AudioSourceID != 0 ? duration.Ticks : 0;
            m_Statistics.Size = m_File.Length;
            m_Statistics.VideoSampleCounter = (int)(duration.TotalSeconds * 25);
        }

        private void Tick(object state)
        {
            bool limitReached;
            _MICompressionSettings settings = Settings;
            lock (m_Lock) {
                if (m_State != _MIEncoderState.ES_Running) {
                    return;
                }
                Advance();
                limitReached = settings.LimitationIsActive != 0
                    && ((settings.Duration > 0 && m_Statistics.Duration >= settings.Duration)
                        || (settings.SizeIsActive != 0 && m_Statistics.Size >= settings.Size));
            }
            if (limitReached) {
                if (settings.ContinuousIsActive != 0) {
                    Split(false);
                } else {
                    Stop(false);
                }
            }
        }

        public int AddVideoFilter(string sFilterName, int lIndex)
        {
            if (lIndex < 0 || lIndex > m_VideoFilters.Count) {
                lIndex = m_VideoFilters.Count;
            }
            m_VideoFilters.Insert(lIndex, sFilterName);
            return lIndex;
        }

        public void RemoveVideoFilter(int lIndex)
        {
            m_VideoFilters.RemoveAt(lIndex);
        }

        /// <summary>A filter's settings file is read by the video work, which is not done here.</summary>
        public void SetVideoFilter(int lIndex, string sFileName)
        {
        }

        public void RemoveVideoFilters()
        {
            m_VideoFilters.Clear();
        }

        /// <summary>Overlays and on-screen text are video work, which is not done here.</summary>
        public void UpdateOverlayText(string sOverlayItemName, string sNewText)
        {
        }

        public void ResetOSD(string sItemName, _MITime ResetTime)
        {
        }

        public void SetFileTC(_MITime TC)
        {
            FileTC = TC;
        }

        public virtual void Dispose()
        {
            Stop(true);
            lock (m_Lock) {
                m_Clock?.Dispose();
                m_Clock = null;
            }
        }

        public void StartConfiguration()
        {
        }

        public void CompleteConfiguration(bool vbCommitChanges)
        {
        }

        public object Properties => new object[] { m_Properties };

        public bool CustomSerialization => false;

        public string Serialize() { throw new NotSupportedException(); }

        public void AddSampleGroup(MISampleGroup pMISampleGroup) { throw new NotSupportedException(); }

        public void SetVideoInfo(ref _video_info v_info_p) { throw new NotSupportedException(); }

        public void SetAudioInfo(ref _audio_info a_info_p) { throw new NotSupportedException(); }

        public void SetHost(IMICompressionHost pCompressionHost) { throw new NotSupportedException(); }

        public void SetSourceType(_MISourceType eSourceType) { throw new NotSupportedException(); }

        public void StartProcess() { throw new NotSupportedException(); }

        public void StopProcess() { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A compression's property tree: its root group. The presets' properties are read by the
    /// native plug-ins, which are not here, so the group holds none.
    /// </summary>
    public class MIPropertyGroupStandIn : IMIPropertyGroup, MIPropertyGroup
    {
        public MIPropertyGroupStandIn(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public object Properties => new object[0];

        public _MIGroupLayoutType Layout => _MIGroupLayoutType.MILAYOUT_FLOW;

        public bool IsEnable => true;

        public bool IsVisible => true;

        public MIPropertyGroup Owner => null;

        public int Row => 0;

        public int Column => 0;

        public int RowSpan => 1;

        public int ColumnSpan => 1;

        public int RowCount => 0;

        public int ColumnCount => 0;

        public void StartConfiguration()
        {
        }

        public void CompleteConfiguration(bool vbCommitChanges)
        {
        }
    }
}
