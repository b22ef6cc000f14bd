// Stand-in for an encoder plug-in's source compression of the native capture/encode engine (the
// IngestCoreLib MISourceCompression: IMIEncoder.compression), which holds the encoder's
// compressions, one per profile, made from preset files. Run, Pause, Split and Stop act on all of
// them and its statistics sum theirs. Preview, audio, streaming and analyzer settings are plain
// stored values: there is no video, so it shows no preview, streams nothing and detects nothing.
using System;
using System.Collections.Generic;

namespace IngestCoreLib
{
    public class MISourceCompressionStandIn : MICompressionStandIn, IMISourceCompression, MISourceCompression,
        IMIWebRTCEvents_Event, IMIAnalyzerEvents_Event, IMIAudio, IMIAnalyzer
    {
        private readonly MIEncoderStandIn m_Encoder;
        private readonly List<MICompressionStandIn> m_Compressions = new List<MICompressionStandIn>();
        private readonly Dictionary<uint, string> m_Analyzers = new Dictionary<uint, string>();
        private object m_Gains;
        private bool m_AllowClipping;

        public MISourceCompressionStandIn(MIEncoderStandIn encoder)
            : base(encoder, null)
        {
            m_Encoder = encoder;
        }

        public event IMIWebRTCEvents_OnPeerConnectEventHandler OnPeerConnect;
        public event IMIWebRTCEvents_OnPeerDisconnectEventHandler OnPeerDisconnect;
        public event IMIWebRTCEvents_OnResultEventHandler OnResult;
        public event IMIAnalyzerEvents_OnEventEventHandler OnEvent;

        public bool Mute { get; set; }

        public bool PreviewEnable { get; set; }

        public string AudioPreviewChannels { get; set; }

        public string RtpRtmpPresetFile { get; private set; }

        public bool RtpRtmpStreamEnabled { get; private set; }

        public _WebRTCSettings WebRTCSettings { get; private set; }

        public bool WebRTCStreamEnabled { get; private set; }

        public IMICompression AddCompression(string sFileName)
        {
            MICompressionStandIn compression = new MICompressionStandIn(m_Encoder, sFileName);
            m_Compressions.Add(compression);
            return compression;
        }

        public IMICompression GetCompression(int lIndex)
        {
            return lIndex < m_Compressions.Count ? m_Compressions[lIndex] : null;
        }

        public int RemoveCompression(int lIndex)
        {
            m_Compressions[lIndex].Dispose();
            m_Compressions.RemoveAt(lIndex);
            return 0;
        }

        public override _MIEncoderState CompressionState => m_Encoder.EncoderState;

        public override _MICompressionStatistics Statistics
        {
            get {
                _MICompressionStatistics sum = new _MICompressionStatistics();
                foreach (MICompressionStandIn compression in m_Compressions) {
                    _MICompressionStatistics stats = compression.Statistics;
                    sum.Duration = Math.Max(sum.Duration, stats.Duration);
                    sum.VideoDuration = Math.Max(sum.VideoDuration, stats.VideoDuration);
                    sum.AudioDuration = Math.Max(sum.AudioDuration, stats.AudioDuration);
                    sum.VideoSampleCounter = Math.Max(sum.VideoSampleCounter, stats.VideoSampleCounter);
                    sum.Size += stats.Size;
                    sum.Dropped += stats.Dropped;
                }
                return sum;
            }
        }

        public override int Run()
        {
            return ForAll(c => c.Run());
        }

        public override int Pause()
        {
            return ForAll(c => c.Pause());
        }

        public override int Split(bool vbImmediate)
        {
            return ForAll(c => c.Split(vbImmediate));
        }

        public override int Stop(bool vbImmediate)
        {
            return ForAll(c => c.Stop(vbImmediate));
        }

        /// <summary>Acts on every compression; the result is the first failure, or 0.</summary>
        private int ForAll(Func<MICompressionStandIn, int> action)
        {
            int result = 0;
            foreach (MICompressionStandIn compression in m_Compressions.ToArray()) {
                int r = action(compression);
                if (r < 0 && result >= 0) {
                    result = r;
                }
            }
            return result;
        }

        public override void Dispose()
        {
            foreach (MICompressionStandIn compression in m_Compressions) {
                compression.Dispose();
            }
            m_Compressions.Clear();
        }

        public void GetGains(ref object pVal, ref bool vbpAllowClipping)
        {
            pVal = m_Gains;
            vbpAllowClipping = m_AllowClipping;
        }

        public void SetGains(object newVal, bool vbAllowClipping)
        {
            m_Gains = newVal;
            m_AllowClipping = vbAllowClipping;
        }

        public void AddAnalyzer(uint id, string ParamsJSON)
        {
            m_Analyzers[id] = ParamsJSON;
        }

        public void RemoveAnalyzer(uint id)
        {
            m_Analyzers.Remove(id);
        }

        public void InitializeRtpRtmpStream(string PresetFile)
        {
            RtpRtmpPresetFile = PresetFile;
        }

        public void EnableRtpRtmpStream(bool Enable)
        {
            RtpRtmpStreamEnabled = Enable;
        }

        public void InitializeWebRTCStream(ref _WebRTCSettings Settings)
        {
            WebRTCSettings = Settings;
        }

        public void EnableWebRTCStream(bool Enable)
        {
            WebRTCStreamEnabled = Enable;
        }

        public int RefreshPreview() { throw new NotSupportedException(); }

        public void SetPreviewRect(int lLeft, int lTop, int lRight, int lBottom) { throw new NotSupportedException(); }

        public void CreateSnapShot(string strFilePath, uint ulWidth, uint ulHeight, string strDeInterlaceMode) { throw new NotSupportedException(); }

        public int StartAt(_MIEncoderTimeSourcesFlags TimeSource, _MITime TimeCode) { throw new NotSupportedException(); }

        public int StopAt(_MIEncoderTimeSourcesFlags TimeSource, _MITime TimeCode) { throw new NotSupportedException(); }

        public int SplitAt(_MIEncoderTimeSourcesFlags TimeSource, _MITime TimeCode) { throw new NotSupportedException(); }

        public int PauseAt(_MIEncoderTimeSourcesFlags TimeSource, _MITime TimeCode) { throw new NotSupportedException(); }

        public void GetThumbnail(uint ulWidth, uint ulHeight, string Format, out object pImage) { throw new NotSupportedException(); }

        public void Prepare(bool vbPrepare) { throw new NotSupportedException(); }

        public int SetProperty(ref _MIParameter pParam) { throw new NotSupportedException(); }

        public int GetProperty(ref _MIParameter pParam) { throw new NotSupportedException(); }

        public void GetVideoBufferStatus(out uint ulpPercentage, out uint ulpDropped) { throw new NotSupportedException(); }
    }
}
