using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using IngestCoreLib;

namespace Engine.Settings
{
    /// <summary>
    /// Uncompressed video settings
    /// </summary>
    public class MI2StreamUncompressedSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2StreamUncompressedSettings()
        {
            // Created eagerly so that CopyTo always has non-null sub-objects to fill.
            VideoBasic = new MI2StreamUncompressedVideoBasic();
            AudioBasic = new MI2StreamUncompressedAudioBasic();
        }

        /// <summary>
        /// Clone the settings to the other
        /// </summary>
        /// <param name="_dest">Destation settings</param>
        public void CopyTo(MI2StreamUncompressedSettings _dest)
        {
            // The destination's sub-objects must already exist; they are filled, not replaced.
            VideoBasic.CopyTo(_dest.VideoBasic);
            AudioBasic.CopyTo(_dest.AudioBasic);
        }

        /// <summary>
        /// Basic video settings
        /// </summary>
        public MI2StreamUncompressedVideoBasic VideoBasic;
        /// <summary>
        /// Basic audio settings
        /// </summary>
        public MI2StreamUncompressedAudioBasic AudioBasic;
    }

    /// <summary>
    /// Uncompressed video basic settings
    /// </summary>
    public class MI2StreamUncompressedVideoBasic
    {
        /// <summary>
        /// Whether encoder should use video stream
        /// </summary>
        [XmlAttribute]
        public int UseVideo;
        /// <summary>
        /// The width of the generated stream
        /// </summary>
        [XmlAttribute]
        public int Width;
        /// <summary>
        /// The height of the generated stream
        /// </summary>
        [XmlAttribute]
        public int Height;
        /// <summary>
        /// The framerate of the stream
        /// </summary>
        [XmlAttribute]
        public int FrameRate;

        /// <summary>
        /// Constructor
        /// </summary>
        public MI2StreamUncompressedVideoBasic()
        {
        }

        /// <summary>
        /// Clone the settings to the other object
        /// </summary>
        /// <param name="_dest">Destation settings</param>
        public void CopyTo(MI2StreamUncompressedVideoBasic _dest)
        {
            // Value copy; the destination keeps its own instance.
            _dest.UseVideo = this.UseVideo;
            _dest.Width = this.Width;
            _dest.Height = this.Height;
            _dest.FrameRate = this.FrameRate;
        }
    }

    /// <summary>
    /// Uncompressed audio stream settings
    /// </summary>
    public class MI2StreamUncompressedAudioBasic
    {
        /// <summary>
        /// Whether encoder should use audio stream
        /// </summary>
        [XmlAttribute]
        public int UseAudio;
        /// <summary>
        /// Number of audio channels
        /// </summary>
        [XmlAttribute]
        public int Channels;
        /// <summary>
        /// Sampling rate of the stream
        /// </summary>
        [XmlAttribute]
        public int SampleRate;
        /// <summary>
        /// Number of bits per sample
        /// </summary>
        [XmlAttribute]
        public int SampleBitrate;

        /// <summary>
        /// Constructor
        /// </summary>
        public MI2StreamUncompressedAudioBasic()
        {
        }

        /// <summary>
        /// Clone the settings to the other object
        /// </summary>
        /// <param name="_dest">Destation settings</param>
        public void CopyTo(MI2StreamUncompressedAudioBasic _dest)
        {
            // Value copy of the four audio fields into an existing destination.
            _dest.UseAudio = this.UseAudio;
            _dest.Channels = this.Channels;
            _dest.SampleRate = this.SampleRate;
            _dest.SampleBitrate = this.SampleBitrate;
        }
    }
}
