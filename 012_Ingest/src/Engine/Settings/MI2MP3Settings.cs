/*
 * Holds five integer encoder values as XML attributes and copies them between instances through
 * ICopyable.
 */
using Engine;
using System;

namespace Engine.Settings
{
    public class MI2MP3Settings : IFileFormatSettings, ICopyable
    {
        #region MP3 - Variables

        [System.Xml.Serialization.XmlAttribute]
        public Int32 AudioMode;
        [System.Xml.Serialization.XmlAttribute]
        public Int32 SampleRate;
        [System.Xml.Serialization.XmlAttribute]
        public Int32 SampleBitrate;
        [System.Xml.Serialization.XmlAttribute]
        public Int32 Bitrate;
        [System.Xml.Serialization.XmlAttribute]
        public Int32 Quality;

        #endregion

        #region MP3 - Methods

        /// <summary>
        /// dest must be an MI2MP3Settings, or the cast throws InvalidCastException; all five fields
        /// are copied.
        /// </summary>
        public void CopyTo(ICopyable dest)
        {
            MI2MP3Settings mpDest = (MI2MP3Settings)dest;
            mpDest.AudioMode = this.AudioMode;
            mpDest.SampleBitrate = this.SampleBitrate;
            mpDest.SampleRate = this.SampleRate;
            mpDest.Bitrate = this.Bitrate;
            mpDest.Quality = this.Quality;
        }

        #endregion
    }
}
