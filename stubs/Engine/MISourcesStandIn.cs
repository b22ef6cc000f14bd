// Stand-in for the native capture/encode engine's source pool (the IngestCoreLib MISources
// coclass), which cannot be created here: there is no COM and no capture card. It lists a few
// video and audio sources named like devices, each with the parameters a device reports (frame
// size and rate, audio format) as plain stored values, and hands them to the encoders that use it.
using System.Collections.Generic;

namespace IngestCoreLib
{
    public class MISourcesStandIn : IMISources, MISources
    {
        private readonly List<_MISource> m_Video = new List<_MISource>();
        private readonly List<_MISource> m_Audio = new List<_MISource>();
        private readonly Dictionary<ushort, List<_MIParameter>> m_Parameters = new Dictionary<ushort, List<_MIParameter>>();

        public ushort VideoSourceCount => (ushort)m_Video.Count;

        public ushort AudioSourceCount => (ushort)m_Audio.Count;

        public int LoadDefaultSystemDevices()
        {
            m_Video.Clear();
            m_Audio.Clear();
            m_Parameters.Clear();
            AddDevice(_MISourceType.ST_PreDefined, "COLOR BARS", true);
            AddDevice(_MISourceType.ST_FileSrc, "VIDEO", true);
            AddDevice(_MISourceType.ST_LiveSrc, "SDI Input 1", true);
            AddDevice(_MISourceType.ST_FileSrc, "VIDEO", false);
            AddDevice(_MISourceType.ST_LiveSrc, "SDI Input 1 Audio", false);
            return 0;
        }

        private void AddDevice(_MISourceType type, string name, bool video)
        {
            _MISource source = new _MISource();
            source.Type = type;
            source.DisplayName = name;
            source.FriendlyName = name;
            source.VideoSource = (short)(video ? 1 : 0);
            source.HardwareCategory = type == _MISourceType.ST_LiveSrc ? _MIHardwareCategory.Hardware_Generic : _MIHardwareCategory.Hardware_None;
            source.RegisteredPlugins = MIEncoderStandIn.CLSID;
            source.MaxReference = 1;
            List<_MIParameter> parameters = new List<_MIParameter>();
            if (video) {
                parameters.Add(Parameter("VIDEO", "NUMH", 1920));
                parameters.Add(Parameter("VIDEO", "NUMV", 1080));
                parameters.Add(Parameter("VIDEO", "NUMERATORS", 25.0d));
                parameters.Add(Parameter("VIDEO", "INTERLACED", (int)_MIInterlacing.Interlacing_UpperTopFirstField));
                if (type == _MISourceType.ST_LiveSrc) {
                    parameters.Add(Parameter("ENCODER", "DEVICEID", 1));
                    parameters.Add(Parameter("ENCODER", "VIDEOIN", 1));
                }
            }
            if (type != _MISourceType.ST_PreDefined) {
                parameters.Add(Parameter("AUDIO", "CHANNELCOUNT", 2));
                parameters.Add(Parameter("AUDIO", "BITSPERSAMPLE", 24));
                parameters.Add(Parameter("AUDIO", "SAMPLERATE", 48000));
            }
            if (type == _MISourceType.ST_FileSrc) {
                parameters.Add(Parameter("FILE", "INPOS", 0.0d));
                parameters.Add(Parameter("FILE", "OUTPOS", 0.0d));
            }
            AddSource(ref source);
            for (int i = 0; i < parameters.Count; i++) {
                _MIParameter param = parameters[i];
                param.OwnerID = source.SourceID;
                param.KeyID = (ushort)(i + 1);
                parameters[i] = param;
            }
            m_Parameters[source.SourceID] = parameters;
        }

        private static _MIParameter Parameter(string group, string name, object value)
        {
            _MIParameter param = new _MIParameter();
            param.Type = _MIParameterType.PT_Value;
            param.GroupName = group;
            param.Name = name;
            param.Value = value;
            param.FriendlyValue = value;
            param.Serialize = -1;
            return param;
        }

        public void GetVideoSource(ushort wIndex, ref _MISource pSource)
        {
            pSource = m_Video[wIndex];
        }

        public void GetAudioSource(ushort wIndex, ref _MISource pSource)
        {
            pSource = m_Audio[wIndex];
        }

        public int GetSource(ref _MISource pSource)
        {
            ushort id = pSource.SourceID;
            int index = m_Video.FindIndex(s => s.SourceID == id);
            if (index >= 0) {
                pSource = m_Video[index];
                return 0;
            }
            index = m_Audio.FindIndex(s => s.SourceID == id);
            if (index >= 0) {
                pSource = m_Audio[index];
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Adds a source (a file to play, for one) to the pool under a new id. It reports the
        /// parameters of the first source of its kind, whose device it is played through.
        /// </summary>
        public int AddSource(ref _MISource pSource)
        {
            _MISource added = pSource;
            List<_MISource> sources = added.VideoSource != 0 ? m_Video : m_Audio;
            int kind = sources.FindIndex(s => s.Type == added.Type);
            List<_MIParameter> parameters = new List<_MIParameter>();
            if (kind >= 0) {
                foreach (_MIParameter param in m_Parameters[sources[kind].SourceID]) {
                    _MIParameter copy = param;
                    copy.OwnerID = (ushort)(m_Video.Count + m_Audio.Count + 1);
                    parameters.Add(copy);
                }
            }
            pSource.SourceID = (ushort)(m_Video.Count + m_Audio.Count + 1);
            sources.Add(pSource);
            m_Parameters[pSource.SourceID] = parameters;
            return 0;
        }

        /// <summary>The parameters of a source, which the encoders using it read and write.</summary>
        internal List<_MIParameter> GetParameters(ushort sourceID)
        {
            List<_MIParameter> parameters;
            return m_Parameters.TryGetValue(sourceID, out parameters) ? parameters : null;
        }

        public void Dispose()
        {
            m_Video.Clear();
            m_Audio.Clear();
            m_Parameters.Clear();
        }

        public int SetSource(ref _MISource pSource) { throw new System.NotSupportedException(); }

        public int RemoveSource(ushort wSourceID) { throw new System.NotSupportedException(); }

        public int RegisterSource(ref _MISource pSource) { throw new System.NotSupportedException(); }
    }
}
