using System;
using IngestCoreLib;
using System.Xml.Serialization;

namespace Engine.Settings
{
    /// <summary>
    /// PCM audio raw settings: Normal/Double MS-Wav
    /// </summary>
    public class MI2PCMAudioSettings
    {
        /// <summary>
        /// No compression - normal PCM
        /// </summary>
        [XmlAttribute]
        public int Type;
        /// <summary>
        /// Whether the file has audio or not
        /// </summary>
        [XmlAttribute]
        public int UseAudio;
        /// <summary>
        /// Channel count
        /// </summary>
        [XmlAttribute]
        public int ChannelCount;
        /// <summary>
        /// Sample rate in Hz
        /// </summary>
        [XmlAttribute]
        public int SampleRate;
        /// <summary>
        /// Bits per sample
        /// </summary>
        [XmlAttribute]
        public int BitsPerSample;
        /// <summary>
        /// AES3 Layout
        /// </summary>
        [XmlAttribute]
        public int AudioLayer;
        /// <summary>
        /// Stereo to Two streams
        /// </summary>
        [XmlAttribute]
        public int Channels2Streams;

        /// <summary>
        /// Constructor
        /// </summary>
        public MI2PCMAudioSettings()
        {
            // Defaults give two channels of 16-bit audio at 48000 Hz, with audio enabled.
            Type = 4; // Normal MSWav
            UseAudio = 1;
            ChannelCount = 2;
            SampleRate = 48000;
            BitsPerSample = 16;
            AudioLayer = 12;
            Channels2Streams = 0;
        }

        /// <summary>
        /// Clone settings to another object
        /// </summary>
        /// <param name="_dest">Destation</param>
        public void CopyTo(MI2PCMAudioSettings _dest)
        {
            // Copies all seven fields into an existing destination.
            _dest.Type = this.Type;
            _dest.UseAudio = this.UseAudio;
            _dest.ChannelCount = this.ChannelCount;
            _dest.SampleRate = this.SampleRate;
            _dest.BitsPerSample = this.BitsPerSample;
            _dest.AudioLayer = this.AudioLayer;
            _dest.Channels2Streams = this.Channels2Streams;
        }
    }
}
