/*
 * Describes how output audio channels are fed from input channels, and converts that mapping to
 * and from a space-separated command string. Each MI2AudioMixerChannel pairs a target channel
 * number with a bitmask of source channels, where bit n-1 stands for source n. FromString and
 * ToSettingsString share one token layout: two command words, the target count, the source count,
 * then target/source pairs. When a Channels list already exists, CopyTo and
 * UpdateChannelsByChannelCounts clear and refill it in place instead of replacing it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Engine.Settings
{
    public class MI2AudioMixerSettings
    {
        #region Variables
        
        [XmlAttribute]
        public int SourceChannelCount;
        [XmlAttribute]
        public int TargetChannelCount;
        [XmlArray("Channels"), XmlArrayItem("Channel")]
        public List<MI2AudioMixerChannel> Channels;

        #endregion

        #region Methods

        /// <summary>
        /// Copies the counts and gives sett its own clone of every channel, so later edits to
        /// either object's channels do not reach the other. A null source list leaves sett with an
        /// empty list.
        /// </summary>
        public void CopyTo(MI2AudioMixerSettings sett)
        {
            sett.SourceChannelCount = this.SourceChannelCount;
            sett.TargetChannelCount = this.TargetChannelCount;
            if (sett.Channels == null)
            {
                sett.Channels = new List<MI2AudioMixerChannel>();
            }
            else
            {
                sett.Channels.Clear();
            }
            if (this.Channels != null)
            {
                for (int i = 0; i < this.Channels.Count; i++)
                {
                    sett.Channels.Add(this.Channels[i].Clone());
                }
            }
        }

        /// <summary>
        /// Rebuilds a one-to-one map: target n takes source n while n is within SourceChannelCount,
        /// and the remaining targets get mask 0. Example: SourceChannelCount 2 and
        /// TargetChannelCount 4 give 1&lt;-1, 2&lt;-2, then 3 and 4 with no source. A
        /// TargetChannelCount of zero or less leaves the list empty.
        /// </summary>
        public void UpdateChannelsByChannelCounts()
        {
            if (Channels == null)
            {
                Channels = new List<MI2AudioMixerChannel>();
            }
            else
            {
                Channels.Clear();
            }
            for (int ci = 1; ci <= TargetChannelCount; ci++)
            {
                MI2AudioMixerChannel ch = new MI2AudioMixerChannel(ci, 0);
                if (ci <= SourceChannelCount)
                {
                    ch.AddSourceChannel(ci);
                }
                Channels.Add(ch);
            }
        }

        /// <summary>
        /// Reads tokens by position and ignores tokens 0 and 1. Example: "-adec mxr 2 2 1 1 2 2"
        /// gives both counts as 2 and channels 1&lt;-1 and 2&lt;-2. Pairs whose source is 0 are
        /// dropped, each remaining pair becomes its own channel with one bit set, and a non-numeric
        /// token throws FormatException.
        /// </summary>
        public static MI2AudioMixerSettings FromString(string strSett)
        {
            string[] arStrSett = strSett.Split(' ');
            int targetChannelCount = int.Parse(arStrSett[2]);
            int sourceChannelCount = int.Parse(arStrSett[3]);

            MI2AudioMixerSettings sett = new MI2AudioMixerSettings();
            sett.TargetChannelCount = targetChannelCount;
            sett.SourceChannelCount = sourceChannelCount;
            sett.Channels = new List<MI2AudioMixerChannel>(targetChannelCount);
            int ind = 4;
            while (ind < arStrSett.Length)
            {
                int tch = int.Parse(arStrSett[ind]);
                // A trailing token without its partner makes this index run past the array and
                // throw IndexOutOfRangeException.
                int srcch = int.Parse(arStrSett[ind + 1]);
                if (srcch != 0)
                {
                    MI2AudioMixerChannel ch = new MI2AudioMixerChannel(tch, 0);
                    ch.AddSourceChannel(srcch);
                    sett.Channels.Add(ch);
                }
                ind += 2;
            }
            return sett;
        }

        /// <summary>
        /// Writes the layout FromString reads, with one target/source pair per set bit. A channel
        /// on target 2 with mask 5 adds " 2 1 2 3", and a channel with mask 0 adds nothing.
        /// Channels must be non-null, or the loop throws.
        /// </summary>
        public string ToSettingsString()
        {
            string strSett = "-adec mxr " + TargetChannelCount.ToString() + " " + SourceChannelCount.ToString();
            for (int i = 0; i < Channels.Count; i++)
            {
                MI2AudioMixerChannel ch = Channels[i];
                List<int> srcChs = ch.GetSourceChannelList();
                for (int cch = 0; cch < srcChs.Count; cch++)
                {
                    strSett = strSett + " " + ch.TargetChannel.ToString() + " " + srcChs[cch].ToString();
                }
            }
            return strSett;
        }
        #endregion
    }

    /// <summary>
    /// One output channel: TargetChannel is its number and SourceChannels is a bitmask of the input
    /// channels mixed into it.
    /// </summary>
    public class MI2AudioMixerChannel
    {
        #region Variables

        [XmlAttribute]
        public int TargetChannel;
        [XmlAttribute]
        public int SourceChannels;

        #endregion

        #region Methods

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create Channel elements when
        /// reading.
        /// </summary>
        public MI2AudioMixerChannel()
        {
        }

        public MI2AudioMixerChannel(int targetCh, int srcCh)
        {
            this.TargetChannel = targetCh;
            this.SourceChannels = srcCh;
        }

        /// <summary>
        /// Sets bit chNo-1 with OR, so adding the same channel twice changes nothing. For example,
        /// chNo 3 gives 2^2 = 4, which turns a mask of 1 into 5.
        /// </summary>
        public void AddSourceChannel(int chNo)
        {
            SourceChannels |= (int)Math.Ceiling(Math.Pow(2, (chNo - 1)));
        }

        /// <summary>
        /// Tests bits 0 to 15 and returns their 1-based channel numbers in ascending order, so mask
        /// 5 gives [1, 3]. Bits above 15 are not reported.
        /// </summary>
        public List<int> GetSourceChannelList()
        {
            if (this.SourceChannels == 0)
            {
                return new List<int>();
            }
            List<int> res = new List<int>();
            for (int i = 0; i < 16; i++)
            {
                int srcCh = (int)Math.Ceiling(Math.Pow(2, i));
                if ((srcCh & this.SourceChannels) == srcCh)
                {
                    res.Add(i + 1);
                }
            }
            return res;
        }

        /// <summary>
        /// MemberwiseClone is a complete copy here because both fields are ints.
        /// </summary>
        public MI2AudioMixerChannel Clone()
        {
            return (MI2AudioMixerChannel)this.MemberwiseClone();
        }
        #endregion
    }

    /// <summary>
    /// Source channel masks of a new mixer channel.
    /// </summary>
    public static class MI2AudioMix
    {
        /// <summary>
        /// No source channel yet; AddSourceChannel adds them.
        /// </summary>
        public const int SourceChannel = 0;
    }
}
