/*
 * Describes an output made of several audio streams, each listing one source channel number per
 * target channel, and converts it to and from a space-separated command string. The string holds
 * two command words, the stream count, the channels-per-stream count, the channel numbers stream
 * by stream, and the source channel count as its last token. The container classes create empty
 * lists in their constructors, so the parser can add to them directly.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Engine.Settings
{
    public class MI2AudioStreamMixerSettings
    {
        #region Variables

        [XmlAttribute]
        public int SourceChannelCount;
        [XmlAttribute]
        public int TargetChannelCount;
        [XmlAttribute]
        public int TargetStreamCount;
        [XmlArray("Streams"), XmlArrayItem("Stream")]
        public List<MI2AudioStream> Streams;

        #endregion

        #region Methods

        public MI2AudioStreamMixerSettings()
        {
            this.Streams = new List<MI2AudioStream>(2);
        }

        /// <summary>
        /// Expects 4 + streams × channels + 1 tokens. Example: "-adec mix 2 2 1 2 3 4 4" gives
        /// stream 1 with sources 1 and 2, stream 2 with 3 and 4, and a source count of 4. Fewer
        /// than 4 + streams × channels tokens throw IndexOutOfRangeException, and a non-numeric
        /// token throws FormatException.
        /// </summary>
        public static MI2AudioStreamMixerSettings FromString(string strSett)
        {
            MI2AudioStreamMixerSettings sett = new MI2AudioStreamMixerSettings();
            string[] arStrSett = strSett.Split(' ');
            // Tokens 0 and 1 are the command words, so the counts sit at indexes 2 and 3.
            int targetStreamCount = int.Parse(arStrSett[2]);
            int targetChannelCount = int.Parse(arStrSett[3]);
            // The source count always comes from the last token, whatever the two counts before it
            // say.
            int sourceChannelCount = int.Parse(arStrSett[arStrSett.Length - 1]);
            sett.TargetStreamCount = targetStreamCount;
            sett.TargetChannelCount = targetChannelCount;
            sett.SourceChannelCount = sourceChannelCount;

            int start = 4;
            for (int sn = 0; sn < targetStreamCount; sn++)
            {
                MI2AudioStream stream = new MI2AudioStream();
                stream.StreamNo = sn + 1;

                for (int cn = 0; cn < targetChannelCount; cn++)
                {
                    MI2AudioStreamChannel ch = new MI2AudioStreamChannel(int.Parse(arStrSett[start]));
                    stream.Channels.Add(ch);
                    start++;
                }
                sett.Streams.Add(stream);
            }

            return sett;
        }

        /// <summary>
        /// Writes exactly TargetChannelCount numbers per stream: missing channels are written as 0
        /// and channels beyond the count are left out. A stream holding only source 3 with
        /// TargetChannelCount 2 adds " 3 0". The source count goes last, where FromString looks for
        /// it.
        /// </summary>
        public string ToSettingsString()
        {
            string strSett = "-adec mix " + TargetStreamCount.ToString() + " " + TargetChannelCount.ToString();
            for (int i = 0; i < Streams.Count; i++)
            {
                MI2AudioStream stream = Streams[i];

                for (int ch = 0; ch < TargetChannelCount; ch++)
                {
                    if (ch < stream.Channels.Count)
                    {
                        strSett = strSett + " " + stream.Channels[ch].SourceChannel.ToString();
                    }
                    else
                    {
                        strSett += " 0";
                    }
                }
            }
            strSett = strSett + " " + this.SourceChannelCount.ToString();
            return strSett;
        }

        #endregion
    }

    /// <summary>
    /// One output stream; the position of an entry in Channels is its target channel, and the
    /// entry's value is the source channel feeding it.
    /// </summary>
    public class MI2AudioStream
    {
        #region Variables

        /// <summary>
        /// Not written to XML, so it reads back as 0 after deserialization unless set again;
        /// FromString numbers streams from 1, and ToString shows only this number.
        /// </summary>
        [XmlIgnore]
        public int StreamNo;
        [XmlArray("Channels"), XmlArrayItem("Channel")]
        public List<MI2AudioStreamChannel> Channels;

        #endregion

        #region Methods

        public MI2AudioStream()
        {
            this.Channels = new List<MI2AudioStreamChannel>(2);
        }

        public override string ToString()
        {
            return StreamNo.ToString();
        }

        #endregion
    }

    /// <summary>
    /// Holds a single source channel number, not a bitmask as in MI2AudioMixerChannel; 0 is what
    /// ToSettingsString writes for a missing channel.
    /// </summary>
    public class MI2AudioStreamChannel
    {
        #region Variables

        [XmlAttribute]
        public int SourceChannel;

        #endregion

        #region Methods

        public MI2AudioStreamChannel()
        {

        }

        public MI2AudioStreamChannel(int srcCh)
        {
            SourceChannel = srcCh;
        }

        #endregion
    }
}
