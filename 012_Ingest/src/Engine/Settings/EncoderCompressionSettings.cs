/*
 * Defines the settings objects for DV output, encoder stream presets and WebRTC sessions, each
 * copied field by field into an existing destination through CopyTo. MI2EncoderStreamSettings is
 * the entry point. Load and Save move it to and from XML files whose root element is MI2Preset.
 * Its FileInfo property writes a fresh temporary XML file for the encoder, holding either just the
 * Compressed part or the whole preset depending on StreamingType. WebRTCSettings carries the
 * streaming session parameters and turns them into the native _WebRTCSettings structure through
 * ToNativeSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using IngestCoreLib;


namespace Engine.Settings
{
    /// <summary>
    /// MI2 DV format basic video settings
    /// </summary>
    public class MI2DVVideoBasic
    {
        /// <summary>
        /// Interlacing flags
        /// </summary>
        [XmlAttribute]
        public int Interlacing;
        /// <summary>
        /// Field swap
        /// </summary>
        [XmlAttribute]
        public int FieldSwap;
        /// <summary>
        /// Aspect ratio settings
        /// </summary>
        [XmlAttribute]
        public int AspectRatio;
        /// <summary>
        /// Video standart: PAL / NTSC
        /// </summary>
        [XmlAttribute]
        public int VideoStandart;
        /// <summary>
        /// Encoder settings
        /// </summary>
        [XmlAttribute]
        public int Encoder;
        /// <summary>
        /// DV format DV - 25, DVCPRO - 50, DVCPRO HD - 100
        /// </summary> 
        [XmlAttribute]
        public int Format;

        /// <summary>
        /// Constructor
        /// </summary>
        public MI2DVVideoBasic()
        {
        }

        /// <summary>
        /// Copy settings from the current object
        /// </summary>
        public void CopyTo(MI2DVVideoBasic _dest)
        {
            // Overwrites every field of the existing destination in place; _dest must already
            // exist, and nothing is allocated here.
            _dest.Interlacing = this.Interlacing;
            _dest.FieldSwap = this.FieldSwap;
            _dest.AspectRatio = this.AspectRatio;
            _dest.VideoStandart = this.VideoStandart;
            _dest.Encoder = this.Encoder;
            _dest.Format = this.Format;
        }
    }

    /// <summary>
    /// MI2 DV format basic audio settings
    /// </summary>
    public class MI2DVAudioBasic
    {
        /// <summary>
        /// Whether the output file should have audio or not
        /// </summary>
        [XmlAttribute]
        public int UseAudio;
        /// <summary>
        /// Audio Channels
        /// </summary>
        [XmlAttribute]
        public int Channels;
        /// <summary>
        /// Audio sample rate
        /// </summary>
        [XmlAttribute]
        public int SampleRate;
        /// <summary>
        /// Sample bitrate
        /// </summary>
        [XmlAttribute]
        public int SampleBitrate;

        /// <summary>
        /// Constructor
        /// </summary>
        public MI2DVAudioBasic()
        {
        }

        /// <summary>
        /// Copy settings from the current object
        /// </summary>
        public void CopyTo(MI2DVAudioBasic _dest)
        {
            // Same field-by-field overwrite as the video part; MI2DVSettings.CopyTo relies on both
            // of these to fill its own sub-objects.
            _dest.UseAudio = this.UseAudio;
            _dest.Channels = this.Channels;
            _dest.SampleRate = this.SampleRate;
            _dest.SampleBitrate = this.SampleBitrate;
        }
    }

    /// <summary>
    /// Holds no fields of its own; storage, copying, cloning and XML reading and writing all come
    /// from MIConfigurableSettings, so Clone on an instance returns another
    /// MI2UncompressedSettings.
    /// </summary>
    public class MI2UncompressedSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2UncompressedSettings()
        {
        }
    }

    /// <summary>
    /// Class hierarchy for DV compression settings
    /// </summary>
    public class MI2DVSettings : IFileFormatSettings, ICopyable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2DVSettings()
        {
            // Both parts are created up front because CopyTo writes into the destination's
            // existing VideoBasic and AudioBasic rather than allocating them.
            VideoBasic = new MI2DVVideoBasic();
            AudioBasic = new MI2DVAudioBasic();
        }

        /// <summary>
        /// Clone the current object to the other
        /// </summary>
        /// <param name="dest"></param>
        public void CopyTo(ICopyable dest)
        {
            // The cast throws InvalidCastException when dest is any other ICopyable, so callers
            // must pass an MI2DVSettings. The copy then goes into dest's own sub-objects, leaving
            // the two instances independent.
            MI2DVSettings ds = (MI2DVSettings)dest;
            VideoBasic.CopyTo(ds.VideoBasic);
            AudioBasic.CopyTo(ds.AudioBasic);
        }
        /// <summary>
        /// Video Basic Settings
        /// </summary>
        public MI2DVVideoBasic VideoBasic;
        /// <summary>
        /// Audio Basic Settings
        /// </summary>
        public MI2DVAudioBasic AudioBasic;
    }

    /// <summary>
    /// XmlRoot makes a saved preset start with an MI2Preset element instead of the class name, and
    /// Load expects that element when reading it back.
    /// </summary>
    [XmlRoot("MI2Preset")]
    public class MI2EncoderStreamSettings
    {
        /// <summary>
        /// Stream/Compressed Type
        /// </summary>
        [XmlAttribute]
        public EncoderStreamingType StreamingType;
        /// <summary>
        /// Enncoder streaming settings
        /// </summary>
        public WebRTCSettings WebRTC;
        /// <summary>
        /// Stream compressed settings
        /// </summary>
        public MI2EncoderCompressionSettings Compressed;
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2EncoderStreamSettings()
        {
        }
        /// <summary>
        /// Clone the current object to the other
        /// </summary>
        public void CopyTo(MI2EncoderStreamSettings _dest)
        {
            // A null Compressed or WebRTC in the source is skipped, so the destination keeps
            // whatever it held for that part. A non-null one is copied into a newly created object
            // and never shared with the source.
            _dest.StreamingType = this.StreamingType;
            if (this.Compressed != null)
            {
                _dest.Compressed = new MI2EncoderCompressionSettings();
                this.Compressed.CopyTo(_dest.Compressed);
            }
            if (this.WebRTC != null)
            {
                _dest.WebRTC = new WebRTCSettings();
                this.WebRTC.CopyTo(_dest.WebRTC);
            }
        }

        /// <summary>
        /// Load the settings from the file
        /// </summary>
        /// <param name="_filename">Filename</param>
        /// <returns></returns>
        public static MI2EncoderStreamSettings Load(string _filename)
        {
            // Returns null for a null name. Any other name is opened read-only, so a missing file
            // or malformed XML surfaces as an exception from FileStream or Deserialize.
            if (_filename == null)
                return null;
            XmlSerializer xs = new XmlSerializer(typeof(MI2EncoderStreamSettings));
            FileStream fs = new FileStream(_filename, FileMode.Open, FileAccess.Read);
            MI2EncoderStreamSettings ss = (MI2EncoderStreamSettings)xs.Deserialize(fs);
            fs.Close();
            return ss;
        }

        /// <summary>
        /// Save the settings
        /// </summary>
        /// <param name="_settings">Settings</param>
        /// <param name="_filename">Filename</param>
        /// <returns></returns>
        public static bool Save(MI2EncoderStreamSettings _settings, string _filename)
        {
            // StreamWriter creates the file or overwrites an existing one. The method returns true
            // whenever serialization completes, and failures arrive as exceptions rather than as
            // false.
            XmlSerializer xs = new XmlSerializer(typeof(MI2EncoderStreamSettings));
            TextWriter tw = new StreamWriter(_filename);
            xs.Serialize(tw, _settings);
            tw.Close();
            return true;
        }
        /// <summary>
        /// Build the temporary file with the encoder config
        /// </summary>
        [XmlIgnore]
        public FileInfo FileInfo
        {
            get
            {
                // Every read of this property writes a new file with a GUID name in the temp
                // folder, so two reads give two different .mi2esx files; the caller receives the
                // FileInfo and owns the file.
                string txmlFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".mi2esx");
                TextWriter fs = new StreamWriter(txmlFile);
                XmlSerializer xs;
                // For a Compressed preset only the Compressed object is written, under that type's
                // own root element. Every other streaming type gets the full preset with the
                // MI2Preset root, WebRTC part included.
                if (this.StreamingType == EncoderStreamingType.Compressed)
                {
                    xs = new XmlSerializer(typeof(MI2EncoderCompressionSettings));
                    xs.Serialize(fs, this.Compressed);
                }
                else
                {
                    xs = new XmlSerializer(typeof(MI2EncoderStreamSettings));
                    xs.Serialize(fs, this);
                }
                // The writer is closed before the FileInfo is built so the content is flushed to
                // disk when the caller reads it.
                fs.Close();
                FileInfo fi = new FileInfo(txmlFile);
                return fi;
            }
        }
    }
    /// <summary>
    /// Without XmlAttribute markers, every public field serializes as a child element of the WebRTC
    /// element in a preset.
    /// </summary>
    public class WebRTCSettings
    {
        public string Name;
        public string Room;
        public string SignallingServer;
        public int ConnectionTimeout;
        public _WebRTCMode Mode;
        public bool EnableAudio;
        public bool EnableVideo;
        public bool EnablePeerVideo;
        public bool EnablePeerAudio;
        public _WebRTCAudioBalance PeerAudioBalance;
        public string AudioBitrate;
        public string VideoBitrate;
        public string VideoBitrateMin;
        public _WebRTCAudioCodec AudioCodec;
        public _WebRTCVideoCodec VideoCodec;
        public string StunServer;
        public string TurnServer;
        public string TurnServerUserName;
        public string TurnServerPassword;
        public string MulticastServer;
        public string MulticastType;
        public int Width;
        public int Height;
        /// <summary>
        /// Bitrate strings start empty rather than null, audio and video are enabled, and the mode
        /// allows both sending and receiving. VideoCodec, the peer flags, width, height and the
        /// server fields keep their default zero, false or null.
        /// </summary>
        public WebRTCSettings()
        {
            this.AudioBitrate = "";
            this.VideoBitrate = "";
            this.VideoBitrateMin = "";
            this.ConnectionTimeout = 4;
            this.Mode = _WebRTCMode.WebRTC_TRANSMIT_AND_RECEIVE;
            this.PeerAudioBalance = _WebRTCAudioBalance.WebRTC_LEFT_RIGHT;
            this.EnableVideo = true;
            this.EnableAudio = true;
            this.AudioCodec = _WebRTCAudioCodec.WebRTC_OPUS;
        }
        /// <summary>
        /// Plain assignment of each field, so strings end up shared between source and dest. This
        /// method is internal and is called from MI2EncoderStreamSettings.CopyTo on a freshly
        /// created destination.
        /// </summary>
        internal void CopyTo(WebRTCSettings dest)
        {
            dest.Name = this.Name;
            dest.Room = this.Room;
            dest.SignallingServer = this.SignallingServer;
            dest.ConnectionTimeout = this.ConnectionTimeout;
            dest.Mode = this.Mode;
            dest.EnableAudio = this.EnableAudio;
            dest.EnableVideo = this.EnableVideo;
            dest.EnablePeerVideo = this.EnablePeerVideo;
            dest.EnablePeerAudio = this.EnablePeerAudio;
            dest.PeerAudioBalance = this.PeerAudioBalance;
            dest.AudioBitrate = this.AudioBitrate;
            dest.VideoBitrate = this.VideoBitrate;
            dest.VideoBitrateMin = this.VideoBitrateMin;
            dest.AudioCodec = this.AudioCodec;
            dest.VideoCodec = this.VideoCodec;
            dest.StunServer = this.StunServer;
            dest.TurnServer = this.TurnServer;
            dest.TurnServerUserName = this.TurnServerUserName;
            dest.TurnServerPassword = this.TurnServerPassword;
            dest.MulticastServer = this.MulticastServer;
            dest.MulticastType = this.MulticastType;
            dest.Width = this.Width;
            dest.Height = this.Height;
        }
        /// <summary>
        /// Builds the native structure from the managed fields and renames several of them on the
        /// way, for example PeerAudioBalance goes to PeerBalance and Width to lWidth.
        /// </summary>
        internal _WebRTCSettings ToNativeSettings()
        {
            // Each bool becomes a short, true as -1 and false as 0, so EnableAudio true and
            // EnableVideo false give bEnableAudio -1 and bEnableVideo 0. HandlePeerPreview is
            // always -1 whatever the managed settings hold.
            return new _WebRTCSettings()
            {
                Name = Name,
                Room = Room,
                SignallingServer = SignallingServer,
                lConnectionTimeout = ConnectionTimeout,
                Mode = Mode,
                bEnableAudio = (short)(EnableAudio ? -1 : 0),
                bEnableVideo = (short)(EnableVideo ? -1 : 0),
                bEnablePeerVideo = (short)(EnablePeerVideo ? -1 : 0),
                bEnablePeerAudio = (short)(EnablePeerAudio ? -1 : 0),
                PeerBalance = PeerAudioBalance,
                AudioBitrate = AudioBitrate,
                VideoBitrate = VideoBitrate,
                VideoBitrateMin = VideoBitrateMin,
                AudioCodec = AudioCodec,
                VideoCodec = VideoCodec,
                StunServer = StunServer,
                TurnServer = TurnServer,
                TurnServerUserName = TurnServerUserName,
                TurnServerPassword = TurnServerPassword,
                MulticastServer = MulticastServer,
                MulticastType = MulticastType,
                HandlePeerPreview = -1,
                lWidth = Width,
                lHeight = Height
            };
        }
    }
}
