// Stand-in for an encoder plug-in of the native capture/encode engine (a COM class registered
// under a CLSID the program lists in ModuleSettings.Plugins), which cannot be created here. It
// takes sources from the common source pool, keeps their parameters and its properties as plain
// stored values, and records through its source compression (compression): Prepare, Run, Pause,
// Split and Stop, at once or at a time of the system clock, each reported by OnEncoderState. It
// does no video work: no preview, thumbnails or snapshots.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace IngestCoreLib
{
    [Guid(CLSID)]
    public class MIEncoderStandIn : IMIEncoder, IMIEncoderEvents_Event, IMIEncoderTimedOperations, IMISourceUser
    {
        /// <summary>The CLSID the stand-in plug-in is registered under.</summary>
        public const string CLSID = "D935E007-94FE-401b-9007-0FD9B40A68C7";

        private readonly MISourceCompressionStandIn m_Compression;
        private readonly MISignalStatusStandIn m_VideoSignal = new MISignalStatusStandIn();
        private readonly MISignalStatusStandIn m_AudioSignal = new MISignalStatusStandIn();
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        private readonly Dictionary<ushort, int> m_Navigation = new Dictionary<ushort, int>();
        private MISourcesStandIn m_Pool;
        private bool m_LoadingSerializedParameters;
        private Timer m_TimedOperation;

        public MIEncoderStandIn()
        {
            m_Compression = new MISourceCompressionStandIn(this);
            EncoderState = _MIEncoderState.ES_None;
        }

        /// <summary>
        /// The plug-in class registered under a CLSID ("{...}" or bare), or null: what COM would
        /// find in the registry for it.
        /// </summary>
        public static Type GetTypeFromCLSID(string clsid)
        {
            Guid guid;
            return Guid.TryParse(clsid, out guid) && guid == typeof(MIEncoderStandIn).GUID ? typeof(MIEncoderStandIn) : null;
        }

        public event IMIEncoderEvents_OnSourceParameterUpdateEventHandler OnSourceParameterUpdate;
        public event IMIEncoderEvents_OnEncoderStateEventHandler OnEncoderState;

        public _MIEncoderState EncoderState { get; private set; }

        public ushort VideoSourceID { get; private set; }

        public ushort AudioSourceID { get; private set; }

        public IMICompression compression => m_Compression;

        public bool PreviewEnable { get; set; }

        public _PreviewOptions PreviewOptions { get; private set; }

        public _PreviewOptions PreviewSettings { set { PreviewOptions = value; } }

        public MIVideoSignalStatus VideoSignalStatus => m_VideoSignal;

        public MIAudioSignalStatus AudioSignalStatus => m_AudioSignal;

        private void SetState(_MIEncoderState state)
        {
            EncoderState = state;
            OnEncoderState?.Invoke(state);
        }

        public int SetCommonSourcePool(object pSource, bool vbSet)
        {
            m_Pool = vbSet ? pSource as MISourcesStandIn : null;
            return vbSet && m_Pool == null ? MICompressionStandIn.E_FAIL : 0;
        }

        public int AddSource(ushort wSourceID)
        {
            _MISource source = new _MISource();
            source.SourceID = wSourceID;
            if (m_Pool == null || m_Pool.GetSource(ref source) != 0) {
                return MICompressionStandIn.E_FAIL;
            }
            if (source.VideoSource != 0) {
                VideoSourceID = wSourceID;
                m_VideoSignal.Change(this, _MISignalStatus.MISignalActive);
            } else {
                AudioSourceID = wSourceID;
                m_AudioSignal.Change(this, _MISignalStatus.MISignalActive);
            }
            return 0;
        }

        public int RemoveSource(ushort wSourceID)
        {
            if (wSourceID != 0 && wSourceID == VideoSourceID) {
                VideoSourceID = 0;
                m_VideoSignal.Change(this, _MISignalStatus.MISignalUnknown);
            } else if (wSourceID != 0 && wSourceID == AudioSourceID) {
                AudioSourceID = 0;
                m_AudioSignal.Change(this, _MISignalStatus.MISignalUnknown);
            } else {
                return MICompressionStandIn.E_FAIL;
            }
            return 0;
        }

        private List<_MIParameter> Parameters(ushort sourceID)
        {
            return sourceID != 0 && (sourceID == VideoSourceID || sourceID == AudioSourceID) ? m_Pool.GetParameters(sourceID) : null;
        }

        public int StartSourceParameterNavigation(ushort wSourceID)
        {
            if (Parameters(wSourceID) == null) {
                return MICompressionStandIn.E_FAIL;
            }
            m_Navigation[wSourceID] = 0;
            return 0;
        }

        public int GetNextSourceParameter(ushort wSourceID, ref _MIParameter pParam)
        {
            List<_MIParameter> parameters = Parameters(wSourceID);
            int index;
            if (parameters == null || !m_Navigation.TryGetValue(wSourceID, out index) || index >= parameters.Count) {
                return 1;
            }
            pParam = parameters[index];
            m_Navigation[wSourceID] = index + 1;
            return 0;
        }

        public int GetSourceParameter(ushort wSourceID, ref _MIParameter pParam)
        {
            ushort key = pParam.KeyID;
            return Find(wSourceID, p => p.KeyID == key, ref pParam);
        }

        public int GetSourceParameter2(ushort wSourceID, string sGroupName, string sName, ref _MIParameter pParam)
        {
            return Find(wSourceID, p => p.GroupName == sGroupName && p.Name == sName, ref pParam);
        }

        private int Find(ushort sourceID, Predicate<_MIParameter> match, ref _MIParameter pParam)
        {
            List<_MIParameter> parameters = Parameters(sourceID);
            int index = parameters == null ? -1 : parameters.FindIndex(match);
            if (index < 0) {
                return MICompressionStandIn.E_FAIL;
            }
            pParam = parameters[index];
            return 0;
        }

        public int SetSourceParameter(ushort wSourceID, ref _MIParameter pParam)
        {
            List<_MIParameter> parameters = Parameters(wSourceID);
            ushort key = pParam.KeyID;
            int index = parameters == null ? -1 : parameters.FindIndex(p => p.KeyID == key);
            if (index < 0 || parameters[index].ReadOnly != 0) {
                return MICompressionStandIn.E_FAIL;
            }
            _MIParameter stored = parameters[index];
            stored.Value = pParam.Value;
            stored.FriendlyValue = pParam.FriendlyValue;
            parameters[index] = stored;
            if (!m_LoadingSerializedParameters) {
                OnSourceParameterUpdate?.Invoke(wSourceID, key);
            }
            return 0;
        }

        public void BeginLoadSerializedParameters()
        {
            m_LoadingSerializedParameters = true;
        }

        public void EndLoadSerializedParameters()
        {
            m_LoadingSerializedParameters = false;
        }

        public int GetProperty(ref _MIParameter pParam)
        {
            object value;
            if (pParam.Name == null || !m_Properties.TryGetValue(pParam.Name, out value)) {
                return MICompressionStandIn.E_FAIL;
            }
            pParam.Value = value;
            return 0;
        }

        public int SetProperty(ref _MIParameter pParam)
        {
            m_Properties[pParam.Name] = pParam.Value;
            return 0;
        }

        public int Prepare()
        {
            if (VideoSourceID == 0 && AudioSourceID == 0) {
                return MICompressionStandIn.E_FAIL;
            }
            SetState(_MIEncoderState.ES_Prepared);
            return 0;
        }

        public int Run()
        {
            if (VideoSourceID == 0 && AudioSourceID == 0) {
                return MICompressionStandIn.E_FAIL;
            }
            int result = m_Compression.Run();
            if (result >= 0) {
                SetState(_MIEncoderState.ES_Running);
            }
            return result;
        }

        public int Pause()
        {
            int result = m_Compression.Pause();
            if (result >= 0) {
                SetState(_MIEncoderState.ES_Paused);
            }
            return result;
        }

        public int Split()
        {
            return m_Compression.Split(false);
        }

        public int Stop()
        {
            int result = m_Compression.Stop(false);
            if (result >= 0) {
                SetState(_MIEncoderState.ES_Stopped);
            }
            return result;
        }

        public uint AvailableTimeSources => (uint)_MIEncoderTimeSourcesFlags.TC_SystemClock;

        public _MITime GetLastSampleTime(_MIEncoderTimeSourcesFlags TimeSource)
        {
            DateTime now = DateTime.Now;
            return new _MITime { Hours = now.Hour, Minutes = now.Minute, Seconds = now.Second, Frames = now.Millisecond * 25 / 1000, FrameRateNum = 25, FrameRateDen = 1 };
        }

        public int StartAt(_MIEncoderTimeSourcesFlags TimeSource, _MITime TimeCode) { return At(TimeSource, TimeCode, Run); }

        public int StopAt(_MIEncoderTimeSourcesFlags TimeSource, _MITime TimeCode) { return At(TimeSource, TimeCode, Stop); }

        public int SplitAt(_MIEncoderTimeSourcesFlags TimeSource, _MITime TimeCode) { return At(TimeSource, TimeCode, Split); }

        public int PauseAt(_MIEncoderTimeSourcesFlags TimeSource, _MITime TimeCode) { return At(TimeSource, TimeCode, Pause); }

        /// <summary>
        /// Does the operation when the system clock reaches the time code (at once when it has
        /// passed it); the system clock is the only time source here.
        /// </summary>
        private int At(_MIEncoderTimeSourcesFlags timeSource, _MITime timeCode, Func<int> operation)
        {
            if (timeSource != _MIEncoderTimeSourcesFlags.TC_SystemClock) {
                return MICompressionStandIn.E_FAIL;
            }
            double rate = timeCode.FrameRateNum > 0 && timeCode.FrameRateDen > 0 ? (double)timeCode.FrameRateNum / timeCode.FrameRateDen : 25.0d;
            TimeSpan at = new TimeSpan(timeCode.Hours, timeCode.Minutes, timeCode.Seconds) + TimeSpan.FromSeconds(timeCode.Frames / rate);
            TimeSpan due = at - DateTime.Now.TimeOfDay;
            m_TimedOperation?.Dispose();
            m_TimedOperation = new Timer(state => operation(), null, due > TimeSpan.Zero ? due : TimeSpan.Zero, Timeout.InfiniteTimeSpan);
            return 0;
        }

        public int Initialize()
        {
            return 0;
        }

        /// <summary>Snapshots, thumbnails and overlays are video work, which is not done here.</summary>
        public void CreateSnapShot(string strFilePath, uint ulWidth, uint ulHeight, string strDeInterlaceMode)
        {
        }

        public void GetThumbnail(uint ulWidth, uint ulHeight, string Format, ref object pImage)
        {
        }

        public void UpdateOverlayText(string sOverlayItemName, string sNewText)
        {
        }

        public void Dispose()
        {
            m_TimedOperation?.Dispose();
            m_Compression.Dispose();
            m_Pool = null;
        }
    }

    /// <summary>The video or audio signal status of an encoder's source, and its changes.</summary>
    public class MISignalStatusStandIn : MIVideoSignalStatus, MIAudioSignalStatus
    {
        public _MISignalStatus SignalStatus { get; private set; } = _MISignalStatus.MISignalUnknown;

        public event IMISignalStatusEvents_OnSignalStatusChangedEventHandler OnSignalStatusChanged;

        internal void Change(IMIEncoder encoder, _MISignalStatus status)
        {
            SignalStatus = status;
            OnSignalStatusChanged?.Invoke(encoder, status);
        }
    }
}
